namespace BraviRen.Components.Basics
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// A password box that shows a grey hint (the placeholder) while it is empty.
    /// </summary>
    public class PlaceholderPassword : UserControl
    {
        private readonly PasswordBox m_password = new PasswordBox();
        private readonly TextBlock m_placeholder = new TextBlock();

        public PlaceholderPassword()
        {
            Grid grid = new Grid();
            m_placeholder.Foreground = Brushes.Gray;
            m_placeholder.IsHitTestVisible = false;
            m_placeholder.VerticalAlignment = VerticalAlignment.Center;
            grid.Children.Add(m_password);
            grid.Children.Add(m_placeholder);
            this.Content = grid;
            m_password.PasswordChanged += (s, e) => updatePlaceholder();
        }

        /// <summary>
        /// The same padding for the password and for the hint, so the hint sits where the text starts.
        /// </summary>
        public void setPadding(Thickness padding)
        {
            m_password.Padding = padding;
            m_placeholder.Margin = new Thickness(padding.Left + 3, padding.Top, padding.Right, padding.Bottom);
        }

        public void setPlaceholderValue(string placeholder)
        {
            m_placeholder.Text = placeholder;
        }

        public void clearPassword()
        {
            m_password.Clear();
        }

        public string getPassword()
        {
            return m_password.Password;
        }

        private void updatePlaceholder()
        {
            m_placeholder.Visibility = m_password.Password.Length == 0 ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
