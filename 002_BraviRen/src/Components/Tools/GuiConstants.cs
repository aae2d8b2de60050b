namespace BraviRen.Components.Tools
{
    using System.Windows;

    /// <summary>
    /// Sizes shared by the BraviRen controls.
    /// </summary>
    public class GuiConstants
    {
        /// <summary>
        /// Widest a labelled component or a button row may grow.
        /// </summary>
        public const double COMPONENT_MAX_WIDTH = 400;

        public static void setComponentMaxWidth(FrameworkElement element)
        {
            element.MaxWidth = COMPONENT_MAX_WIDTH;
        }
    }
}
