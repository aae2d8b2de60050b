namespace JalnotorSoftwareCommon.Model.Themes
{
    /// <summary>
    /// A user's theme: one UITheme for the main windows, one for the components, one for the menus.
    /// A new UserTheme holds the default colours in all three.
    /// </summary>
    public class UserTheme
    {
        public UITheme main = new UITheme();
        public UITheme component = new UITheme();
        public UITheme menu = new UITheme();
    }
}
