/*
 * Edits a whole UserTheme through three tabs, each holding a UIThemeDefinition panel for the main,
 * component or menu part. The code finds each tab by comparing its header with the key constants.
 * The control never applies a theme itself. Apply, Default and Open raise evNotifyUpdateUserTheme,
 * the first two only after a confirmation dialog, and Save writes the current tab values to a
 * file. updateUserTheme styles the control, the tabs and the child panels, and keeps a copy of
 * that styling in m_currentTheme for the confirmation dialogs.
 */
namespace BraviRen.Components.Basics
{
    using BraviRen.Components.Tools;
    using BraviRen.Dialog;
    using BraviRen.Tools;
    using JalnotorSoftwareCommon.Crypto;
    using JalnotorSoftwareCommon.Icons;
    using JalnotorSoftwareCommon.Interfaces;
    using JalnotorSoftwareCommon.Model.Themes;
    using JalnotorSoftwareCommon.Tools.Files;
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Logique d'interaction pour UserThemeDefinition.xaml
    /// </summary>
    public delegate void UpdateUserThemeEventHandler(object sender, UserTheme theme);

    public partial class UserThemeDefinition : UserControl, IUserControlBase ,IUserTheme
    {
        #region Events

        /// <summary>
        /// evNotifyUpdateUserTheme
        /// </summary>
        public event UpdateUserThemeEventHandler evNotifyUpdateUserTheme;

        #endregion

        #region Constants

        /// <summary>
        /// These strings are both the visible tab headers and the keys that updateDisplaytUserTheme
        /// and getUserTheme match by value. Changing a header's text, for example by translating
        /// it, would stop that tab's part from being loaded or read.
        /// </summary>
        public static readonly string KEY_MAIN_THEME        = "main";
        public static readonly string KEY_COMPONENT_THEME   = "component";
        public static readonly string KEY_MENU_THEME        = "menu";

        #endregion

        #region Members

        /// <summary>
        /// m_owner
        /// </summary>
        private Window m_owner = null;

        /// <summary>
        /// m_currentTheme
        /// </summary>
        private UITheme m_currentTheme= new UITheme();
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public UserThemeDefinition(Window parent = null)
        {
            // The XAML must be loaded before the tab control and buttons are used in
            // initializeInternalComponents.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            // m_owner is set after initialisation, so it is still null during construction. It is
            // only read later by the confirmation dialogs in the click handlers.
            this.m_owner = parent;
        }

        #endregion

        #region Interface

        /// <summary>
        /// initializeInternalComponents
        /// </summary>
        public void initializeInternalComponents()
        {
            // Each tab gets its own UIThemeDefinition instance, so the three parts of the theme
            // are edited separately.
            TabItem tab1 = new TabItem();
            tab1.Header = KEY_MAIN_THEME;
            tab1.Content = new UIThemeDefinition();

            TabItem tab2 = new TabItem();
            tab2.Header = KEY_COMPONENT_THEME;
            tab2.Content = new UIThemeDefinition();

            TabItem tab3 = new TabItem();
            tab3.Header = KEY_MENU_THEME;
            tab3.Content = new UIThemeDefinition();

            this.tabUserTheme.Items.Add(tab1);
            this.tabUserTheme.Items.Add(tab2);
            this.tabUserTheme.Items.Add(tab3);

            // The buttons are wired once, here, so each click raises the handler once for each
            // constructed control.
            this.btnApply.evClick += BtnApply_evClick;
            this.btnDefault.evClick += BtnDefault_evClick;

            this.btnOpenTheme.setPictogram(SegeoPictogram.OpenFile);
            this.btnSaveTheme.setPictogram(SegeoPictogram.SaveAs);
            this.btnOpenTheme.evCircleButtonClick += BtnOpenTheme_evCircleButtonClick;
            this.btnSaveTheme.evCircleButtonClick += BtnSaveTheme_evCircleButtonClick;
            // Styles everything with a default UserTheme, which also sets m_currentTheme before
            // any dialog can use it.
            this.updateUserTheme(new UserTheme());
        }

        /// <summary>
        /// localizeComponents
        /// </summary>
        public void localizeComponents()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            this.btnApply.setButtonText(LibLocalization.getInstance().TranslationDictionnary.get("UserThemeDefinition_btnApply"));
            this.btnDefault.setButtonText(LibLocalization.getInstance().TranslationDictionnary.get("UserThemeDefinition_btnDefault"));

            this.btnOpenTheme.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UserThemeDefinition_btnOpenTheme"));
            this.btnSaveTheme.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UserThemeDefinition_btnSaveTheme"));
            this.btnOpenTheme.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UserThemeDefinition_btnOpenTheme_explain"));
            this.btnSaveTheme.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UserThemeDefinition_btnSaveTheme_explain"));

            GuiConstants.setComponentMaxWidth(this.btnApply);
            GuiConstants.setComponentMaxWidth(this.btnDefault);
        }

        /// <summary>
        /// updateUserTheme
        /// </summary>
        /// <param name="theme"></param>
        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        /// <summary>
        /// updateUserTheme
        /// </summary>
        /// <param name="uitheme"></param>
        public void updateUserTheme(UITheme uitheme)
        {
            // Styling uses only the main part of the theme. The tab control, every tab and every
            // child panel all take that same UITheme.
            this.tabUserTheme.Background = ColorAdapter.getBrush(uitheme.background);
            this.tabUserTheme.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
            foreach (UIElement o in this.tabUserTheme.Items)
            {
                if (o is TabItem)
                {
                    (o as TabItem).BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
                    (o as TabItem).Foreground = ColorAdapter.getBrush(uitheme.text_main);
                    (o as TabItem).Background = ColorAdapter.getBrush(uitheme.background);
                    // Each panel is styled with the main theme, whatever part of the theme it
                    // edits.
                    if((o as TabItem).Content is UIThemeDefinition)
                        ((o as TabItem).Content as UIThemeDefinition).updateUserTheme(uitheme);
                }
            }

            this.btnApply.updateUserTheme(uitheme);
            this.btnDefault.updateUserTheme(uitheme);
            this.btnOpenTheme.updateUserTheme(uitheme);
            this.btnSaveTheme.updateUserTheme(uitheme);

            // A new UITheme is built from the argument instead of keeping the caller's reference.
            // The confirmation dialogs use it as their styling.
            this.m_currentTheme = new UITheme(uitheme);
        }

        /// <summary>
        /// updateDisplaytUserTheme
        /// </summary>
        /// <param name="theme"></param>
        public void updateDisplaytUserTheme(UserTheme theme)
        {
            // Sends each part of the UserTheme to the panel whose tab header matches its key, so
            // the pickers show those colours for editing. The styling is left unchanged.
            foreach (UIElement o in this.tabUserTheme.Items)
            {
                if (o is TabItem)
                {
                    if ((o as TabItem).Header.Equals(KEY_MAIN_THEME))
                    {
                        if ((o as TabItem).Content is UIThemeDefinition)
                            ((o as TabItem).Content as UIThemeDefinition).updateDisplaytUserTheme(theme.main);
                    }
                    else if ((o as TabItem).Header.Equals(KEY_COMPONENT_THEME))
                    {
                        if ((o as TabItem).Content is UIThemeDefinition)
                            ((o as TabItem).Content as UIThemeDefinition).updateDisplaytUserTheme(theme.component);
                    }
                    else if ((o as TabItem).Header.Equals(KEY_MENU_THEME))
                    {
                        if ((o as TabItem).Content is UIThemeDefinition)
                            ((o as TabItem).Content as UIThemeDefinition).updateDisplaytUserTheme(theme.menu);
                    }
                }
            }
        }

        /// <summary>
        /// getUserTheme
        /// </summary>
        /// <returns></returns>
        public UserTheme getUserTheme()
        {
            // Starts from a default UserTheme, so a part whose tab is not found keeps its default.
            // The parts that are found are replaced by new UITheme objects built from each panel's
            // values.
            UserTheme theme = new UserTheme();
            foreach (UIElement o in this.tabUserTheme.Items)
            {
                if (o is TabItem)
                {
                    if ((o as TabItem).Header.Equals(KEY_MAIN_THEME))
                    {
                        if ((o as TabItem).Content is UIThemeDefinition)
                        {
                            UITheme t = ((o as TabItem).Content as UIThemeDefinition).getUserTheme();
                            theme.main = new UITheme(t);
                        }
                    }
                    else if ((o as TabItem).Header.Equals(KEY_COMPONENT_THEME))
                    {
                        if ((o as TabItem).Content is UIThemeDefinition)
                        {
                            UITheme t = ((o as TabItem).Content as UIThemeDefinition).getUserTheme();
                            theme.component = new UITheme(t);
                        }
                    }
                    else if ((o as TabItem).Header.Equals(KEY_MENU_THEME))
                    {
                        if ((o as TabItem).Content is UIThemeDefinition)
                        {
                            UITheme t = ((o as TabItem).Content as UIThemeDefinition).getUserTheme();
                            theme.menu = new UITheme(t);
                        }
                    }
                }
            }
            return theme;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// BtnDefault_evClick
        /// </summary>
        /// <param name="sender"></param> 
        private void BtnDefault_evClick(object sender)
        {
            // The modal confirmation uses m_owner and the current styling. Only a true result
            // raises the event, and it carries a fresh default UserTheme. This control's own
            // pickers are not reset here.
            if (DialogFactory.getUserMessage(LibLocalization.getInstance().TranslationDictionnary.get("UserThemeDefinition_AskDefault"), this.m_owner, this.m_currentTheme).ShowDialog() == true)
                this.evNotifyUpdateUserTheme?.Invoke(this, new UserTheme());
        }

        /// <summary>
        /// BtnApply_evClick
        /// </summary>
        /// <param name="sender"></param>
        private void BtnApply_evClick(object sender)
        {
            // After confirmation, the values are read from all three tabs at that moment and sent
            // to subscribers.
            if (DialogFactory.getUserMessage(LibLocalization.getInstance().TranslationDictionnary.get("UserThemeDefinition_AskUpdate"), this.m_owner,this.m_currentTheme).ShowDialog() == true)
                this.evNotifyUpdateUserTheme?.Invoke(this,this.getUserTheme());
        }
        /// <summary>
        /// Writes the current values of all three tabs to the chosen file. Nothing is written if
        /// the dialog is cancelled.
        /// </summary>
        private void BtnSaveTheme_evCircleButtonClick(object sender)
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = "JALNOTOR Theme Files | *.elatheme";
            if (saveFileDialog.ShowDialog() == true)
            {
                FileUserTheme.saveUserTheme(saveFileDialog.FileName, this.getUserTheme());
            }
        }

        /// <summary>
        /// BtnOpenTheme_evCircleButtonClick
        /// </summary>
        /// <param name="sender"></param>
        private void BtnOpenTheme_evCircleButtonClick(object sender)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "JALNOTOR Theme Files | *.elatheme";
            if (openFileDialog.ShowDialog() == true)
            {
                // The loaded theme is passed straight to subscribers. It is not shown in this
                // control's pickers here, and no confirmation is asked.
                UserTheme ct = FileUserTheme.loadUserTheme(openFileDialog.FileName);
                this.evNotifyUpdateUserTheme?.Invoke(this, ct);
            }
        }

        #endregion
    }
}
