/*
 * Shows a fixed, localized acceptance message with a picto, coloured from the main theme colours.
 * Unlike the other message controls, it does not implement the dialog interface and has no method
 * for changing its text. The text is loaded once, at construction, for the culture of the current
 * thread.
 */
namespace BraviRen.Dialog.Controls
{
    using JalnotorSoftwareCommon.Interfaces;
    using JalnotorSoftwareCommon.Model.Themes;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;

    public partial class UserWriteAcceptance : UserControl, IUserControlBase, IUserTheme
    {
        public UserWriteAcceptance()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #region IUserControlBase Implementation

        public void initializeInternalComponents()
        {
            // The default theme is applied before localization, so the colours are set even if a
            // caller never applies a theme.
            updateUserTheme(new UserTheme());
        }

        public void localizeComponents()
        {
            // Localize
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);
            // Reads the same key that UserWarningMessage uses for its default text, so both
            // controls show identical wording.
            tbUserDisplayMessage.Text = LibLocalization.getInstance().TranslationDictionnary.get("UserWriteAcceptance_UserMessage");
        }

        #endregion

        #region IUserTheme Implementation

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            tbUserDisplayMessage.Foreground = Tools.ColorAdapter.getBrush(uitheme.text_main);
            picto.Foreground = Tools.ColorAdapter.getBrush(uitheme.text_main);
        }

        #endregion
    }
}
