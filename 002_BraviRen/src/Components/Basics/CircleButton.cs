/*
 * Builds a round, clickable pictogram control in code. A 32-unit Border with a 16-unit corner
 * radius holds a centred TextBlock whose text comes from getGlyph, and a StackPanel tooltip holds
 * the title and the explanation. updateUserTheme paints the brushes and keeps a UITheme built from
 * its argument in m_theme, which the mouse enter and leave handlers read later to swap between
 * hover_effect and background. The constructor runs updateUserTheme once with a default theme, so
 * the button has colours before any caller theme arrives.
 */
namespace BraviRen.Components.Basics
{
    using BraviRen.Tools;
    using JalnotorSoftwareCommon.Icons;
    using JalnotorSoftwareCommon.Model.Themes;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public delegate void CircleButtonClickEventHandler(object sender);

    /// <summary>
    /// A round button showing one Segoe MDL2 pictogram, with a two-line tooltip (title, then
    /// explanation). A left click raises evCircleButtonClick while the button is enabled.
    /// </summary>
    public class CircleButton : UserControl
    {
        /// <summary>
        /// Used for both width and height, and halved for the corner radius, so changing it keeps
        /// the shape round.
        /// </summary>
        private const double SIZE = 32;

        public event CircleButtonClickEventHandler evCircleButtonClick;

        private readonly Border m_circle = new Border();
        private readonly TextBlock m_picto = new TextBlock();
        private readonly TextBlock m_tooltipTitle = new TextBlock();
        private readonly TextBlock m_tooltipExplanation = new TextBlock();
        private UITheme m_theme = new UITheme();

        public CircleButton()
        {
            m_picto.FontFamily = new FontFamily("Segoe MDL2 Assets");
            m_picto.FontSize = 14;
            m_picto.HorizontalAlignment = HorizontalAlignment.Center;
            m_picto.VerticalAlignment = VerticalAlignment.Center;

            m_circle.Width = SIZE;
            m_circle.Height = SIZE;
            // Half of SIZE (32 / 2 = 16) makes the rounded corners meet, so the square border is
            // drawn as a full circle.
            m_circle.CornerRadius = new CornerRadius(SIZE / 2);
            m_circle.BorderThickness = new Thickness(1);
            m_circle.Margin = new Thickness(2);
            m_circle.Child = m_picto;
            m_circle.Cursor = Cursors.Hand;
            this.Content = m_circle;

            m_tooltipTitle.FontWeight = FontWeights.Bold;
            m_tooltipExplanation.TextWrapping = TextWrapping.Wrap;
            m_tooltipExplanation.MaxWidth = 300;
            StackPanel tooltip = new StackPanel();
            tooltip.Children.Add(m_tooltipTitle);
            tooltip.Children.Add(m_tooltipExplanation);
            this.ToolTip = tooltip;

            // m_theme is read when the event fires, not when the handler is attached, so a later
            // updateUserTheme changes the hover colour without re-subscribing.
            m_circle.MouseEnter += (s, e) => m_circle.Background = ColorAdapter.getBrush(m_theme.hover_effect);
            // Restores the same background brush that updateUserTheme sets, so leaving the button
            // undoes the hover colour.
            m_circle.MouseLeave += (s, e) => m_circle.Background = ColorAdapter.getBrush(m_theme.background);
            m_circle.MouseLeftButtonUp += (s, e) =>
            {
                // The sender passed on is this CircleButton, not the inner Border that received
                // the mouse event.
                if (this.IsEnabled)
                    this.evCircleButtonClick?.Invoke(this);
            };
            // Gives the circle, border and pictogram their default colours until a caller supplies
            // a theme.
            updateUserTheme(m_theme);
        }

        public void setPictogram(SegeoPictogram pictogram)
        {
            m_picto.Text = getGlyph(pictogram);
        }

        public void setTooltipTitle(string title)
        {
            m_tooltipTitle.Text = title;
        }

        public void setTooltipExplanation(string explanation)
        {
            m_tooltipExplanation.Text = explanation;
        }

        /// <summary>
        /// A disabled button is dimmed and raises no click.
        /// </summary>
        public void enable(bool bEnable)
        {
            this.IsEnabled = bEnable;
            // 0.4 opacity is the dimmed look of a disabled button; 1.0 restores it.
            this.Opacity = bEnable ? 1.0 : 0.4;
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // This copy is kept only for the hover handlers; the brushes below are taken from the
            // argument directly.
            m_theme = new UITheme(uitheme);
            m_circle.Background = ColorAdapter.getBrush(uitheme.background);
            m_circle.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
            m_picto.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }

        /// <summary>
        /// Segoe MDL2 Assets code points of the pictograms the BraviRen buttons show; any other
        /// pictogram is shown by its name.
        /// </summary>
        private static string getGlyph(SegeoPictogram pictogram)
        {
            switch (pictogram)
            {
                case SegeoPictogram.Add: return "\uE710";
                case SegeoPictogram.Back: return "\uE72B";
                case SegeoPictogram.Delete: return "\uE74D";
                case SegeoPictogram.Edit: return "\uE70F";
                case SegeoPictogram.OpenFile: return "\uE8E5";
                case SegeoPictogram.SaveAs: return "\uE792";
                default: return pictogram.ToString();
            }
        }
    }
}
