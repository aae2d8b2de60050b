namespace BraviRen.Components.Basics
{
    using System.Windows.Controls;

    /// <summary>
    /// A text box that shows a grey hint (the placeholder) while it is empty.
    /// </summary>
    public class PlaceholderText : PlaceholderBase
    {
        private readonly TextBox m_textbox = new TextBox();

        public PlaceholderText()
        {
            setInput(m_textbox);
            m_textbox.TextChanged += (s, e) => updatePlaceholder(m_textbox.Text.Length == 0);
        }

        public void clearValue()
        {
            m_textbox.Clear();
        }

        public string getValue()
        {
            return m_textbox.Text;
        }
    }
}
