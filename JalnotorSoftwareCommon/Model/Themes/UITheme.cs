/*
 * Holds the ten colour strings of one user interface part, starting from a light scheme of white
 * background and black text, and can be built as a field-by-field copy of another theme so that a
 * caller can change one colour without touching the source theme.
 */
namespace JalnotorSoftwareCommon.Model.Themes
{
    /// <summary>
    /// The colours of one part of the user interface, each a colour string ("#AARRGGBB" or a
    /// colour name) as a colour converter reads it.
    /// </summary>
    public class UITheme
    {
        /// <summary>
        /// Every default starts with FF, so in the "#AARRGGBB" form each colour is fully opaque.
        /// </summary>
        public string background = "#FFFFFFFF";
        public string background_empty_components = "#FFF0F0F0";
        public string text_main = "#FF000000";
        public string text_subtitle = "#FF505050";
        public string text_input = "#FF000000";
        public string hover_effect = "#FFCCE4F7";
        public string level_error = "#FFFF0000";
        public string level_exception = "#FF8B0000";
        public string level_information = "#FF0000FF";
        public string level_warning = "#FFFFA500";

        public UITheme()
        {
        }

        /// <summary>
        /// A null theme throws a NullReferenceException when its first field is read.
        /// </summary>
        public UITheme(UITheme theme)
        {
            this.background = theme.background;
            this.background_empty_components = theme.background_empty_components;
            this.text_main = theme.text_main;
            this.text_subtitle = theme.text_subtitle;
            this.text_input = theme.text_input;
            this.hover_effect = theme.hover_effect;
            this.level_error = theme.level_error;
            this.level_exception = theme.level_exception;
            this.level_information = theme.level_information;
            this.level_warning = theme.level_warning;
        }
    }
}
