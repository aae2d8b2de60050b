namespace BraviRen.Components.Basics
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// A text box that shows a grey hint (the placeholder) while it is empty.
    /// </summary>
    public class PlaceholderText : UserControl
    {
        private readonly TextBox m_textbox = new TextBox();
        private readonly TextBlock m_placeholder = new TextBlock();

        public PlaceholderText()
        {
            Grid grid = new Grid();
            m_placeholder.Foreground = Brushes.Gray;
            m_placeholder.IsHitTestVisible = false;
            m_placeholder.VerticalAlignment = VerticalAlignment.Center;
            grid.Children.Add(m_textbox);
            grid.Children.Add(m_placeholder);
            this.Content = grid;
            m_textbox.TextChanged += (s, e) => updatePlaceholder();
        }

        /// <summary>
        /// The same padding for the text and for the hint, so the hint sits where the text starts.
        /// </summary>
        public void setPadding(Thickness padding)
        {
            m_textbox.Padding = padding;
            m_placeholder.Margin = new Thickness(padding.Left + 3, padding.Top, padding.Right, padding.Bottom);
        }

        public void setPlaceholderValue(string placeholder)
        {
            m_placeholder.Text = placeholder;
        }

        public void clearValue()
        {
            m_textbox.Clear();
        }

        public string getValue()
        {
            return m_textbox.Text;
        }

        private void updatePlaceholder()
        {
            m_placeholder.Visibility = m_textbox.Text.Length == 0 ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
