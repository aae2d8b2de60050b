/*
 * Lays out a label, an editable colour text and a 24-pixel swatch in one three-column row. The
 * swatch is repainted on every change of the text, so a value set through setColor or typed by the
 * user shows at once. getColor reads back the raw text.
 */
namespace BraviRen.Components.Labelized
{
    using BraviRen.Tools;
    using JalnotorSoftwareCommon.Model.Themes;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A label, a text box holding a colour string ("#AARRGGBB" or a colour name) and a swatch
    /// showing that colour as it is typed.
    /// </summary>
    public class LabelizedColorPicker : UserControl
    {
        private readonly Label m_label = new Label();
        private readonly TextBox m_color = new TextBox();
        private readonly Border m_swatch = new Border();

        public LabelizedColorPicker()
        {
            Grid grid = new Grid();
            // The label and the text box split the leftover width equally; the Auto third column
            // is only as wide as the swatch plus its margins, 24 + 5 + 5 = 34 pixels.
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            m_label.VerticalAlignment = VerticalAlignment.Center;
            m_color.Margin = new Thickness(5);
            m_color.VerticalAlignment = VerticalAlignment.Center;
            m_swatch.Width = 24;
            m_swatch.Height = 24;
            m_swatch.BorderThickness = new Thickness(1);
            m_swatch.Margin = new Thickness(5);
            Grid.SetColumn(m_color, 1);
            Grid.SetColumn(m_swatch, 2);
            // The label gets no Grid.SetColumn, so it stays in column 0.
            grid.Children.Add(m_label);
            grid.Children.Add(m_color);
            grid.Children.Add(m_swatch);
            this.Content = grid;
            // ColorAdapter.getBrush gives null for blank or unparseable text, which clears the
            // swatch until the text parses. Text set through setColor raises this handler too.
            m_color.TextChanged += (s, e) => m_swatch.Background = ColorAdapter.getBrush(m_color.Text);
        }

        public void setDisplayLabel(string label)
        {
            m_label.Content = label;
        }

        public void setColor(string color)
        {
            m_color.Text = color;
        }

        /// <summary>
        /// Returns the text as typed; it is not checked to be a colour.
        /// </summary>
        public string getColor()
        {
            return m_color.Text;
        }

        /// <summary>
        /// The swatch border takes the same main text colour as the label.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            m_label.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            m_color.Foreground = ColorAdapter.getBrush(uitheme.text_input);
            m_swatch.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
        }
    }
}
