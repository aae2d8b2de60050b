/*
 * Shows a message that the caller supplies, coloured with the main theme colours. Because it has
 * no localized text of its own, its text stays empty until setUserMessage is called. As a dialog
 * content it always reports true as its value and sends that value to listeners on any update.
 */
namespace BraviRen.Dialog.Controls
{
    using JalnotorSoftwareCommon.Interfaces;
    using JalnotorSoftwareCommon.Model.Themes;
    using System.Windows;
    using System.Windows.Controls;

    public partial class UserMessage : UserControl, IUserControlBase, IUserTheme, IDialogInterface
    {
        public UserMessage()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #region IUserControlBase Implementation

        public void initializeInternalComponents()
        {
            // A default UserTheme is applied at construction, so the control has colours even
            // before a caller applies its own theme.
            updateUserTheme(new UserTheme());
        }

        public void localizeComponents()
        {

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
            // This is the only place the text gets set; localizeComponents leaves it empty.
            tbUserDisplayMessage.Text = message;
        }

        #region IDialogInterface implementation

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public object getValues()
        {
            // There is nothing to edit here, so the value is a constant true.
            return true;
        }

        public void setValues(object values)
        {

        }

        public void onNotifyUpdate(object target)
        {
            // The target is ignored, and listeners receive getValues(), which is always true.
            this.evObjectUpdated?.Invoke(this, getValues());
        }

        #endregion
    }
}
