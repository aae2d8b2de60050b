using JalnotorSoftwareCommon.Model.Themes;

namespace JalnotorSoftwareCommon.Interfaces
{
    /// <summary>
    /// A control that takes its colours from a theme, whole or one section of it.
    /// </summary>
    public interface IUserTheme
    {
        void updateUserTheme(UserTheme theme);
        void updateUserTheme(UITheme uitheme);
    }
}
