namespace BraviRen.Components.Basics
{
    using System.Windows.Controls;

    /// <summary>
    /// A password box that shows a grey hint (the placeholder) while it is empty.
    /// </summary>
    public class PlaceholderPassword : PlaceholderBase
    {
        private readonly PasswordBox m_password = new PasswordBox();

        public PlaceholderPassword()
        {
            setInput(m_password);
            m_password.PasswordChanged += (s, e) => updatePlaceholder(m_password.Password.Length == 0);
        }

        public void clearPassword()
        {
            m_password.Clear();
        }

        public string getPassword()
        {
            return m_password.Password;
        }
    }
}
