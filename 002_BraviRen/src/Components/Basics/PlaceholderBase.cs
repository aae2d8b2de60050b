namespace BraviRen.Components.Basics
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// An input control that shows a grey hint (the placeholder) over itself while it is empty.
    /// </summary>
    public abstract class PlaceholderBase : UserControl
    {
        private Control m_input;
        private readonly TextBlock m_placeholder = new TextBlock();

        /// <summary>
        /// Called once by the constructor of the derived control with its input.
        /// </summary>
        protected void setInput(Control input)
        {
            m_input = input;
            Grid grid = new Grid();
            m_placeholder.Foreground = Brushes.Gray;
            m_placeholder.IsHitTestVisible = false;
            m_placeholder.VerticalAlignment = VerticalAlignment.Center;
            grid.Children.Add(m_input);
            grid.Children.Add(m_placeholder);
            this.Content = grid;
        }

        /// <summary>
        /// The same padding for the input and for the hint, so the hint sits where the text starts.
        /// </summary>
        public void setPadding(Thickness padding)
        {
            m_input.Padding = padding;
            m_placeholder.Margin = new Thickness(padding.Left + 3, padding.Top, padding.Right, padding.Bottom);
        }

        public void setPlaceholderValue(string placeholder)
        {
            m_placeholder.Text = placeholder;
        }

        protected void updatePlaceholder(bool bEmpty)
        {
            m_placeholder.Visibility = bEmpty ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
