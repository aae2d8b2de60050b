namespace BraviRen.Components.Basics
{
    using BraviRen.Tools;
    using JalnotorSoftwareCommon.Interfaces;
    using JalnotorSoftwareCommon.Model.Themes;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// An expander titled with a display value (its key as tooltip) holding a stack of
    /// elements. A theme given to it is passed on to the elements that take one.
    /// </summary>
    public class ExpanderContainer : UserControl, IUserTheme
    {
        private readonly Expander m_expander = new Expander();
        private readonly StackPanel m_elements = new StackPanel();

        public ExpanderContainer()
        {
            m_expander.Content = m_elements;
            m_expander.Margin = new Thickness(2);
            this.Content = m_expander;
        }

        /// <summary>
        /// The header shows value; key is its tooltip, as the section's identity.
        /// </summary>
        public void setTitles(string key, string value)
        {
            m_expander.Header = value;
            m_expander.ToolTip = key;
        }

        public void addUIElement(UIElement element)
        {
            m_elements.Children.Add(element);
        }

        public List<UIElement> getCurrentUIElements()
        {
            List<UIElement> elements = new List<UIElement>();
            foreach (UIElement e in m_elements.Children)
                elements.Add(e);
            return elements;
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            m_expander.Background = ColorAdapter.getBrush(uitheme.background);
            m_expander.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            foreach (UIElement e in m_elements.Children)
            {
                if (e is IUserTheme)
                    (e as IUserTheme).updateUserTheme(uitheme);
            }
        }
    }
}
