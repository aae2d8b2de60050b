/*
 * Shows a warning message whose default text is the localized string under the
 * "UserWriteAcceptance_UserMessage" key, the same key UserWriteAcceptance uses. The constructor
 * applies a default theme and then loads that text. A caller can replace the text afterwards with
 * setUserMessage. As a dialog content it always reports true and sends that value to listeners
 * whenever onNotifyUpdate is called.
 */
namespace BraviRen.Dialog.Controls
{
    using JalnotorSoftwareCommon.Interfaces;
    using JalnotorSoftwareCommon.Model.Themes;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;

    public partial class UserWarningMessage : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        public UserWarningMessage()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #region IUserControlBase Implementation

        public void initializeInternalComponents()
        {
            // Applying the default theme here gives the message and picto their text_main colour
            // before any caller theme arrives.
            updateUserTheme(new UserTheme());
        }

        public void localizeComponents()
        {
            // Localize
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);
            // Setting the locale first means this default text follows the current thread culture;
            // a later setUserMessage call overwrites it.
            setUserMessage(LibLocalization.getInstance().TranslationDictionnary.get("UserWriteAcceptance_UserMessage"));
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

        public void setUserMessage(string message)
        {
            tbUserDisplayMessage.Text = message;
        }

        #region IDialogInterface implementation

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public object getValues()
        {
            // The value is constant because the warning has nothing to edit.
            return true;
        }

        public void setValues(object values)
        {

        }

        public void onNotifyUpdate(object target)
        {
            // Listeners always receive true, whatever target is passed in.
            this.evObjectUpdated?.Invoke(this, getValues());
        }

        #endregion
    }
}
