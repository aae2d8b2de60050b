/*
 * Stacks a label above a TextBox in a vertical StackPanel and reads and writes the text box's Text
 * directly; it has no theme handling.
 */
namespace BraviRen.Components.Basics
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A label above a text box.
    /// </summary>
    public class LabelizedTextbox : UserControl
    {
        private readonly Label m_label = new Label();
        private readonly TextBox m_textbox = new TextBox();

        public LabelizedTextbox()
        {
            StackPanel panel = new StackPanel();
            // 3 units on every side keep the typed text away from the text box border.
            m_textbox.Padding = new Thickness(3);
            panel.Children.Add(m_label);
            panel.Children.Add(m_textbox);
            this.Content = panel;
        }

        public void setDisplayLabel(string label)
        {
            m_label.Content = label;
        }

        public void setValue(string value)
        {
            m_textbox.Text = value;
        }

        public string getValue()
        {
            return m_textbox.Text;
        }
    }
}
