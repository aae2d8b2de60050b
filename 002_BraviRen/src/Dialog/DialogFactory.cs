/*
 * Assembles each dialog as a content panel handed to the private DialogWindow together with an
 * onOk callback. The window adds OK and Cancel, and the callback decides whether OK closes it. The
 * public builders fill their controls from translated texts and the theme. They read the controls
 * back only inside the callback, so a handler sees values only when OK is accepted. Texts come
 * from the shared LibLocalization instance, and the two editing dialogs first set its locale from
 * the current thread culture.
 */
namespace BraviRen.Dialog
{
    using BraviRen.Components.Basics;
    using BraviRen.Components.Hardware.Configuration;
    using BraviRen.Components.Hardware.Configuration.NfcDisplay;
    using BraviRen.Dialog.Controls;
    using BraviRen.Tools;
    using JalnotorSoftwareCommon.Model.Themes;
    using JalnotorSoftwareCommon.Model.Users;
    using JalnotorSoftwareCommon.Interfaces;
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Builds the dialog windows of the BraviRen controls: a content above OK and Cancel. OK gives
    /// the dialog result true (after the content's value has been sent to the handler, if any),
    /// Cancel or closing gives false. The caller shows the window with ShowDialog.
    /// </summary>
    public class DialogFactory
    {
        /// <summary>
        /// Asks for the login and password of a new account. On OK with both filled in, handler
        /// gets an ExtendedUser with the role NONE (an account made here is never an administrator).
        /// </summary>
        public static Window getNewUser(NotifyObjectUpdatedEventHandler handler)
        {
            // The locale is set before any text is read, so the placeholders, error text and title
            // below follow the current thread culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);
            PlaceholderText login = new PlaceholderText();
            PlaceholderPassword password = new PlaceholderPassword();
            // Collapsed, taking no space, until an OK with an empty field shows it; nothing hides
            // it again.
            TextBlock error = new TextBlock() { Visibility = Visibility.Collapsed, TextWrapping = TextWrapping.Wrap };
            login.setPadding(new Thickness(5));
            password.setPadding(new Thickness(5));
            login.setPlaceholderValue(LibLocalization.getInstance().TranslationDictionnary.get("UserLogin_phLogin"));
            password.setPlaceholderValue(LibLocalization.getInstance().TranslationDictionnary.get("UserLogin_phPassword"));
            error.Text = LibLocalization.getInstance().TranslationDictionnary.get("NewUser_Error");
            StackPanel panel = new StackPanel() { Margin = new Thickness(10) };
            panel.Children.Add(login);
            panel.Children.Add(password);
            panel.Children.Add(error);

            // The theme is the main theme of a freshly built UserTheme rather than one passed in.
            // No owner is given, so the window centres on the screen.
            UITheme theme = new UserTheme().main;
            error.Foreground = ColorAdapter.getBrush(theme.level_error);
            return new DialogWindow(LibLocalization.getInstance().TranslationDictionnary.get("NewUser_Title"), panel, null, theme, () =>
            {
                // Only the lengths are checked; either one at zero keeps the window open.
                if (login.getValue().Length == 0 || password.getPassword().Length == 0)
                {
                    error.Visibility = Visibility.Visible;
                    return false;
                }
                ExtendedUser user = new ExtendedUser() { StrLogin = login.getValue(), StrUserPassword = password.getPassword(), ERole = EnuUserType.NONE };
                // The login control is passed as sender. handler may be null, and OK still closes
                // the dialog.
                handler?.Invoke(login, user);
                return true;
            });
        }

        /// <summary>
        /// Shows message; OK answers yes.
        /// </summary>
        public static Window getUserMessage(string message, Window owner, UITheme theme)
        {
            // No locale is set here; the message is shown as given, and only the OK and Cancel
            // texts are translated, by DialogWindow.
            UserMessage content = new UserMessage();
            content.updateUserTheme(theme);
            content.setUserMessage(message);
            // The title is empty and onOk always returns true, so OK gives true and Cancel false;
            // no handler is involved.
            return new DialogWindow(string.Empty, content, owner, theme, () => true);
        }

        /// <summary>
        /// Edits a copy of one entry's display settings; on OK, handler gets the edited EntrySettings.
        /// The software key is shown, not edited.
        /// </summary>
        public static Window getUIWrapperEntrySettings(EntrySettings settings, NotifyObjectUpdatedEventHandler handler, UITheme theme, Window owner)
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);
            // The controls below are filled from ui, and the callback writes back into ui only.
            UiDisplayEntrySettings ui = WrapperEntrySettings.get(settings);
            StackPanel panel = new StackPanel() { Margin = new Thickness(10) };
            Label key = new Label() { Content = LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperEntrySettings_SoftwareKey") + " : " + ui.SoftwareKey };
            key.Foreground = ColorAdapter.getBrush(theme.text_main);
            panel.Children.Add(key);
            // Each helper adds its control to the panel as it is called, so the call order is the
            // top-to-bottom order of the rows.
            LabelizedSwitch visible = addSwitch(panel, "UIWrapperEntrySettings_Visible", ui.CheckVisibility, theme);
            LabelizedSwitch editable = addSwitch(panel, "UIWrapperEntrySettings_Editable", ui.CheckEditable, theme);
            LabelizedSwitch hexadecimal = addSwitch(panel, "UIWrapperEntrySettings_Hexadecimal", ui.CheckHexadecimal, theme);
            LabelizedTextbox displayType = addTextbox(panel, "UIWrapperEntrySettings_DisplayType", ui.DisplayType);
            LabelizedTextbox translations = addTextbox(panel, "UIWrapperEntrySettings_Translations", ui.Translations);
            LabelizedTextbox originalItems = addTextbox(panel, "UIWrapperEntrySettings_OriginalItems", ui.OriginalItems);
            LabelizedTextbox displayUserItems = addTextbox(panel, "UIWrapperEntrySettings_DisplayUserItems", ui.DisplayUserItems);
            LabelizedTextbox availableTechnos = addTextbox(panel, "UIWrapperEntrySettings_AvailableTechnos", ui.AvailableTechnos);

            // The software key doubles as the window title.
            return new DialogWindow(ui.SoftwareKey, panel, owner, theme, () =>
            {
                // All eight values are read back only when OK is clicked; Cancel leaves ui as it
                // was filled.
                ui.CheckVisibility = visible.getSwitchState();
                ui.CheckEditable = editable.getSwitchState();
                ui.CheckHexadecimal = hexadecimal.getSwitchState();
                ui.DisplayType = displayType.getValue();
                ui.Translations = translations.getValue();
                ui.OriginalItems = originalItems.getValue();
                ui.DisplayUserItems = displayUserItems.getValue();
                ui.AvailableTechnos = availableTechnos.getValue();
                // The handler gets a new conversion of ui back to EntrySettings, with the panel as
                // sender. There is no validation, so OK always closes.
                handler?.Invoke(panel, WrapperEntrySettings.get(ui));
                return true;
            });
        }

        /// <summary>
        /// Shared by the three switches: it looks up the label text by key, sets the state, applies
        /// the theme and adds the switch to the panel.
        /// </summary>
        private static LabelizedSwitch addSwitch(Panel panel, string key, bool state, UITheme theme)
        {
            LabelizedSwitch s = new LabelizedSwitch();
            s.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get(key));
            s.setSwitchState(state);
            s.updateUserTheme(theme);
            panel.Children.Add(s);
            return s;
        }

        /// <summary>
        /// Like addSwitch but for text rows: the value is set as given, and no theme is applied
        /// here.
        /// </summary>
        private static LabelizedTextbox addTextbox(Panel panel, string key, string value)
        {
            LabelizedTextbox t = new LabelizedTextbox();
            t.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get(key));
            t.setValue(value);
            panel.Children.Add(t);
            return t;
        }

        /// <summary>
        /// The window of every dialog: content, then OK and Cancel. onOk returns false to keep the
        /// dialog open (input to correct).
        /// </summary>
        private class DialogWindow : Window
        {
            /// <summary>
            /// owner may be null; the window then centres on the screen and gets no Owner.
            /// </summary>
            public DialogWindow(string title, UIElement content, Window owner, UITheme theme, Func<bool> onOk)
            {
                this.Title = title;
                // The window sizes itself to the content, is at least 300 wide and cannot be
                // resized.
                this.SizeToContent = SizeToContent.WidthAndHeight;
                this.MinWidth = 300;
                this.ResizeMode = ResizeMode.NoResize;
                this.WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
                if (owner != null)
                    this.Owner = owner;
                this.Background = ColorAdapter.getBrush(theme.background);

                FlatButton ok = new FlatButton();
                FlatButton cancel = new FlatButton();
                ok.setButtonText(LibLocalization.getInstance().TranslationDictionnary.get("Generic_OK"));
                cancel.setButtonText(LibLocalization.getInstance().TranslationDictionnary.get("Generic_Cancel"));
                ok.setDefault(true);
                ok.updateUserTheme(theme);
                cancel.updateUserTheme(theme);
                // When onOk returns false, DialogResult stays unset and the window stays open.
                // Setting DialogResult to true or false closes a window shown with ShowDialog.
                ok.evClick += (s) =>
                {
                    if (onOk())
                        this.DialogResult = true;
                };
                cancel.evClick += (s) => this.DialogResult = false;

                StackPanel buttons = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
                buttons.Children.Add(ok);
                buttons.Children.Add(cancel);
                // The buttons are docked at the bottom and added first. The content is the last
                // child, so the DockPanel gives it the space left above them.
                DockPanel root = new DockPanel() { Margin = new Thickness(5) };
                DockPanel.SetDock(buttons, Dock.Bottom);
                root.Children.Add(buttons);
                root.Children.Add(content);
                this.Content = root;
            }
        }
    }
}
