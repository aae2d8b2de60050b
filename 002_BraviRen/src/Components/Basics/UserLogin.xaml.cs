/*
 * Shows a login form and checks what the user types against a built-in administrator login and a
 * list of users. That list is filled once at construction from the keystore file. A good match, or
 * the Back button, raises evUserSignIn: a match passes the signed-in user, and Back passes null. A
 * hyperlink opens a new-user dialog, and ValuesUpdated_evObjectUpdated receives the finished
 * account. That handler adds the user to the in-memory list, appends an encrypted keystore line,
 * and writes a profile file into a per-login folder.
 */
using BraviRen.Dialog;
using BraviRen.Tools;
using JalnotorSoftwareCommon.Crypto;
using JalnotorSoftwareCommon.Icons;
using JalnotorSoftwareCommon.Interfaces;
using JalnotorSoftwareCommon.Model.Users;
using JalnotorSoftwareCommon.Tools;
using JalnotorSoftwareCommon.Tools.Files;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace BraviRen.Components.Basics
{
    /// <summary>
    /// Logique d'interaction pour UserLogin.xaml
    /// </summary>
    public delegate void UserSignedInEventHandler(object sender, UserBase user);
    public partial class UserLogin : UserControl, IUserControlBase
    {
        /// <summary>
        /// These constants are joined with plain string formatting, so STR_DEFAULT_HOME and
        /// STR_APP_USER_FOLDER must keep their trailing slash. For example, home plus folder plus
        /// "bob" gives ".../users/bob".
        /// </summary>
        private const string STR_DEFAULT_HOME           = "C:/jalnotor/";
        private const string STR_APP_USER_FOLDER        = "devicemanager/users/";
        private const string STR_USER_PROFILE           = "user_profile.xml";
        public  const string STR_USER_SETTINGS          = "user_settings.xml";
        public  const string STR_DEFAULT_USERS          = ".default_users";


        #region Events

        /// <summary>
        /// Raised with the matched UserBase on a successful sign-in, and with null when Back is
        /// pressed, so subscribers must treat null as "no user".
        /// </summary>
        public event UserSignedInEventHandler evUserSignIn;

        #endregion

        #region Members

        /// <summary>
        /// m_trustedUser
        /// </summary>
        private List<UserBase> m_trustedUser = new List<UserBase>();
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public UserLogin()
        {
            // The XAML must be loaded before initializeInternalComponents, which uses the named
            // inputs and buttons and fills m_trustedUser.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #endregion

        #region Methods

        /// <summary>
        /// cleanLoginInformations()
        /// </summary>
        public void cleanLoginInformations()
        {
            this.lblError.Visibility = System.Windows.Visibility.Collapsed;
            this.phLogin.clearValue();
            this.phPassword.clearPassword();
        }

        /// <summary>
        /// Set the display value of the link
        /// </summary>
        /// <param name="displayValue"></param>
        public void setHyperlink(string displayValue)
        {
            try
            {
                // Replaces the hyperlink's whole text with one Run. Any exception is swallowed, so
                // a failure leaves the link text as it was without notice.
                this.hyperlinkValue.Inlines.Clear();
                Run run = new Run(displayValue);
                this.hyperlinkValue.Inlines.Add(run);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Interface

        /// <summary>
        /// initializeInternalComponents
        /// </summary>
        public void initializeInternalComponents()
        {
            this.phLogin.setPadding(new System.Windows.Thickness(5, 5, 5, 5));
            this.phPassword.setPadding(new System.Windows.Thickness(5, 5, 5, 5));
            this.lblError.Visibility = System.Windows.Visibility.Collapsed;
            this.btnConnection.setDefault(true);
            this.btnConnection.evClick += BtnConnection_evClick;
            this.btnBack.setPictogram(SegeoPictogram.Back);
            this.btnBack.evCircleButtonClick += BtnBack_evCircleButtonClick;
            // Loads every keystore entry found in the users folder into m_trustedUser. Because
            // this runs only in the constructor, later changes to the file are not seen unless
            // added through ValuesUpdated_evObjectUpdated.
            foreach (var item in Keystore.getItems(string.Format("{0}{1}", JALNOTORFileSystem.getInstance().DeviceManagerFileSystem.AppUsersFolder, Keystore.FILE_KEYSTORE)))
            {
                UserBase u = new UserBase();
                u.StrLogin = item.Login;
                u.StrUserPassword = item.Password;
                u.ERole = UserRoles.getRole(item.UserRole);
                // If the stored role text is not recognised by getRole, it is parsed again as an
                // enum name. For example, a role saved through ERole.ToString() by the new-user
                // path can still be resolved.
                if (u.ERole.Equals(EnuUserType.UNKNONW))
                    u.ERole = UserRoles.getRoleFromStringEnum(item.UserRole);
                m_trustedUser.Add(u);
            }
        }

        /// <summary>
        /// localizeComponents
        /// </summary>
        public void localizeComponents()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            this.phLogin.setPlaceholderValue(LibLocalization.getInstance().TranslationDictionnary.get("UserLogin_phLogin"));
            this.phPassword.setPlaceholderValue(LibLocalization.getInstance().TranslationDictionnary.get("UserLogin_phPassword"));
            this.btnConnection.setButtonText(LibLocalization.getInstance().TranslationDictionnary.get("UserLogin_btnConnection"));
            this.lblIdentification.Content = LibLocalization.getInstance().TranslationDictionnary.get("UserLogin_lblIdentification");
            this.lblError.Text = LibLocalization.getInstance().TranslationDictionnary.get("UserLogin_lblError");
            this.setHyperlink(LibLocalization.getInstance().TranslationDictionnary.get("UserLogin_huperlinkCreateNewAccount"));
        }

        /// <summary>
        /// getUser
        /// </summary>
        /// <param name="login"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public UserBase getUser(string login, string password)
        {
            // Returns the first stored user whose login and password both match exactly. The match
            // is case-sensitive, so "Bob" does not match a stored "bob". Returns null if nothing
            // matches.
            foreach (UserBase u in this.m_trustedUser)
            {
                if (u.StrLogin.Equals(login) && u.StrUserPassword.Equals(password))
                    return u;
            }
            return null;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// BtnConnection_evClick
        /// </summary>
        /// <param name="sender"></param>

        private void BtnConnection_evClick(object sender)
        {
            UserBase u = new UserBase();
            u.StrLogin = this.phLogin.getValue();
            u.StrUserPassword = this.phPassword.getPassword();

            // The administrator check runs before the trusted list and builds a new UserBase from
            // the typed values with the ADMIN role. The admin account never has to appear in the
            // keystore.
            if (u.StrLogin.Equals(Keystore.getAdministratorUserLogin()) && u.StrUserPassword.Equals(Keystore.getAdministratorUserPassword()))
            {
                u.ERole = EnuUserType.ADMIN;
                cleanLoginInformations();
                this.evUserSignIn?.Invoke(this, u);
            }
            else
            {
                // When there is no match, the error label is shown and the typed values are left
                // in place for correction. On success, the form is cleared before the event is
                // raised.
                UserBase user = this.getUser(u.StrLogin, u.StrUserPassword);

                if (user != null)
                {
                    cleanLoginInformations();
                    this.evUserSignIn?.Invoke(this, user);
                }
                else
                    this.lblError.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// BtnBack_evCircleButtonClick
        /// </summary>
        /// <param name="sender"></param>
        private void BtnBack_evCircleButtonClick(object sender)
        {
            cleanLoginInformations();
            // Clears the form and then raises the sign-in event with null, which subscribers read
            // as leaving the login screen.
            this.evUserSignIn?.Invoke(this, null);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// ValuesUpdated_evObjectUpdated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="target"></param>
        private void ValuesUpdated_evObjectUpdated(object sender, object target)
        {
            // Only an ExtendedUser is handled; any other target, including null, is ignored.
            if (target != null && target is ExtendedUser)
            {
                string usersFolderPath  = string.Format("{0}{1}", STR_DEFAULT_HOME, STR_APP_USER_FOLDER);
                string userFolderPath   = string.Format("{0}{1}{2}", STR_DEFAULT_HOME, STR_APP_USER_FOLDER, (target as ExtendedUser).StrLogin);
                // The login becomes part of a folder path. GetFullPath resolves "..", so a login
                // such as "../x" resolves to C:\jalnotor\devicemanager\x and is rejected before
                // anything is stored or written.
                if (!isInsideFolder(usersFolderPath, userFolderPath))
                    return;
                // Registration is refused when the login is already known, ignoring case. An
                // existing "Bob" therefore blocks "bob", although getUser compares logins with
                // case.
                if (this.m_trustedUser.Exists(x => string.Equals(x.StrLogin, (target as ExtendedUser).StrLogin, StringComparison.OrdinalIgnoreCase)))
                    return;
                // The user joins the in-memory list before any file work, so they can sign in
                // during this session even if a later write fails.
                this.m_trustedUser.Add((target as UserBase));
                //Update key store.
                var            entry    = new KeystoreItem(((target as ExtendedUser) as UserBase).StrLogin, ((target as ExtendedUser) as UserBase).StrUserPassword,((target as ExtendedUser) as UserBase).ERole.ToString()).getCypheredEntry();
                // The per-login folder must exist before the profile is serialized into it below.
                if (!System.IO.Directory.Exists(userFolderPath))
                    System.IO.Directory.CreateDirectory(userFolderPath);
                // The encrypted entry is appended, one line per user, only if the default-users
                // file already exists. Otherwise no keystore line is written, but the profile file
                // is still created.
                if (System.IO.File.Exists(string.Format("{0}{1}{2}", STR_DEFAULT_HOME, STR_APP_USER_FOLDER, STR_DEFAULT_USERS)))
                    System.IO.File.AppendAllText(string.Format("{0}{1}{2}", STR_DEFAULT_HOME, STR_APP_USER_FOLDER, STR_DEFAULT_USERS), entry + System.Environment.NewLine);
                //Create the new users profile.
                (target as ExtendedUser).serialize(string.Format("{0}/{1}", userFolderPath, STR_USER_PROFILE));
            }
        }

        /// <summary>
        /// isInsideFolder
        /// </summary>
        /// <param name="baseFolder"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool isInsideFolder(string baseFolder, string path)
        {
            string fullBase = System.IO.Path.GetFullPath(baseFolder);
            if (!fullBase.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                fullBase += System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Events
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Opens the new-user dialog modally and passes ValuesUpdated_evObjectUpdated to the
            // dialog factory. No other line in this class subscribes that handler.
            DialogFactory.getNewUser(ValuesUpdated_evObjectUpdated).ShowDialog();
        }
        #endregion
    }
}
