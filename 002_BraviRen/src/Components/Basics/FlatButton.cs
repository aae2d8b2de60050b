/*
 * Wraps a WPF Button as a themed text button. The inner Button's Click is re-raised as evClick,
 * with the FlatButton itself as sender. Hover handlers swap between the stored theme's
 * hover_effect and background brushes. updateUserTheme stores a UITheme built from its argument
 * for those handlers and repaints at once; the constructor runs it with a default theme.
 */
namespace BraviRen.Components.Basics
{
    using BraviRen.Tools;
    using JalnotorSoftwareCommon.Model.Themes;
    using System.Windows;
    using System.Windows.Controls;

    public delegate void FlatButtonClickEventHandler(object sender);

    /// <summary>
    /// A flat text button; a default button also answers the Enter key of its window.
    /// </summary>
    public class FlatButton : UserControl
    {
        public event FlatButtonClickEventHandler evClick;

        private readonly Button m_button = new Button();
        private UITheme m_theme = new UITheme();

        public FlatButton()
        {
            // 15 units left and right and 5 above and below give the text room inside the border.
            m_button.Padding = new Thickness(15, 5, 15, 5);
            m_button.Margin = new Thickness(5);
            m_button.BorderThickness = new Thickness(1);
            m_button.Click += (s, e) => this.evClick?.Invoke(this);
            m_button.MouseEnter += (s, e) => m_button.Background = ColorAdapter.getBrush(m_theme.hover_effect);
            // Must match the background brush set in updateUserTheme, so leaving the button
            // restores its normal look.
            m_button.MouseLeave += (s, e) => m_button.Background = ColorAdapter.getBrush(m_theme.background);
            this.Content = m_button;
            updateUserTheme(m_theme);
        }

        public void setDefault(bool bDefault)
        {
            m_button.IsDefault = bDefault;
        }

        public void setButtonText(string text)
        {
            m_button.Content = text;
        }

        public void updateUserTheme(UITheme uitheme)
        {
            m_theme = new UITheme(uitheme);
            m_button.Background = ColorAdapter.getBrush(uitheme.background);
            m_button.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            m_button.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
        }
    }
}
