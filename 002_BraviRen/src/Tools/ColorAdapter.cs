namespace BraviRen.Tools
{
    using System;
    using System.Windows.Media;

    /// <summary>
    /// Turns the colour strings of a theme ("#AARRGGBB", "#RRGGBB" or a colour name) into brushes.
    /// </summary>
    public class ColorAdapter
    {
        /// <summary>
        /// A frozen solid brush of the colour, or null (no brush) when the string is empty or not a
        /// colour.
        /// </summary>
        public static Brush getBrush(string color)
        {
            if (string.IsNullOrWhiteSpace(color))
                return null;
            try
            {
                SolidColorBrush brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
                brush.Freeze();
                return brush;
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
