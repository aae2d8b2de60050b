/*
 * Shows one section's display switches and its entries in a data grid, and converts between
 * SectionSettings and that view. update sets the three switches and keeps the section key and
 * display name in fields. It also turns each EntrySettings into a UiDisplayEntrySettings row whose
 * list fields are flattened to separator-joined strings. get does the reverse, splitting those
 * strings back into lists. For editing, the Edit button records the selected row index and opens a
 * dialog with the row converted by WrapperEntrySettings.get; the callback then replaces that row
 * when an EntrySettings comes back.
 */
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using BraviRen.Dialog;
using BraviRen.Tools;
using JalnotorSoftwareCommon.Interfaces;
using JalnotorSoftwareCommon.Model.Themes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace BraviRen.Components.Hardware.Configuration
{
    /// <summary>
    /// Interaction logic for UIWrapperItemSection.xaml
    /// </summary>
    public partial class UIWrapperItemSection : UserControl, IUserTheme, IUserControlBase, INotifyPropertyChanged
    {
        private UITheme m_currentUiTheme = new UserTheme().main;

        private string m_sSectionKey = string.Empty;
        private string m_sSectionDisplayedUser = string.Empty;

        /// <summary>
        /// Owner window (for modality). Can be null.
        /// </summary>
        private Window m_owner = null;
        /// <summary>
        /// Row index awaiting a dialog result; -1 means no edit is pending. The Edit button sets it
        /// and the callback resets it whatever the outcome.
        /// </summary>
        private int m_iCurrentTargetIndex = -1;
        /// <summary>
        /// One row per entry of the current section. The grid is bound to it, so Clear, Add, Insert
        /// and RemoveAt show on screen.
        /// </summary>
        public ObservableCollection<UiDisplayEntrySettings> UiProperties = new ObservableCollection<UiDisplayEntrySettings>();

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public UIWrapperItemSection(Window parent = null)
        {
            InitializeComponent();
            m_owner = parent;

            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            gridData.DataContext = UiProperties;
            btnAdd.setPictogram(JalnotorSoftwareCommon.Icons.SegeoPictogram.Add);
            btnAdd.evCircleButtonClick += BtnAdd_evCircleButtonClick;
            btnEdit.setPictogram(JalnotorSoftwareCommon.Icons.SegeoPictogram.Edit);
            btnEdit.evCircleButtonClick += BtnEdit_evCircleButtonClick;
            updateUserTheme(new UserTheme());
        }

        public void localizeComponents()
        {
            // Selects the locale from the current thread culture before any lookup, so every
            // tooltip and label below uses that language.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            btnAdd.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_btnAdd"));
            btnAdd.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_btnAdd_explanation"));
            
            btnEdit.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_btnEdit"));
            btnEdit.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_btnEdit_explanation"));

            swDisplayUser.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_swDisplayUser"));
            swDisplayCollapsed.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_swDisplayCollapsed"));
            swDisplayForceHexadecimal.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("UIWrapperItemSection_swDisplayForceHexadecimal"));
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridMain.Background = BraviRen.Tools.ColorAdapter.getBrush(uitheme.background);
            btnAdd.updateUserTheme(uitheme);
            btnEdit.updateUserTheme(uitheme);
            swDisplayUser.updateUserTheme(uitheme);
            swDisplayCollapsed.updateUserTheme(uitheme);
            swDisplayForceHexadecimal.updateUserTheme(uitheme);

            m_currentUiTheme = new UITheme(uitheme);
        }

        public void update(SectionSettings section)
        {
            swDisplayUser.setSwitchState(section.bDisplaySection);
            swDisplayCollapsed.setSwitchState(section.bSectionCollapsed);
            swDisplayForceHexadecimal.setSwitchState(section.bIsSectionForcedHexadecimal);
            m_sSectionKey = section.SectionKey;
            m_sSectionDisplayedUser = section.SectionDisplayUserValue;

            // Rows of a previous section are dropped first, so repeated updates do not accumulate
            // entries.
            UiProperties.Clear();
            foreach (EntrySettings settings in section.EntrySettings)
            {
                UiProperties.Add(new UiDisplayEntrySettings()
                {
                    CheckVisibility = settings.bEntryVisible,
                    CheckEditable = settings.bEntryEditable,
                    CheckHexadecimal = settings.bEntryDisplayedHexadecimal,
                    SoftwareKey = settings.sSoftwareCoreKey,
                    Translations = get(settings.lUserTranslations),
                    DisplayType = settings.eKeyDisplayType,
                    OriginalItems = get(settings.lOriginalItems),
                    DisplayUserItems = get(settings.lDisplayedUserValues),
                    AvailableTechnos = get(settings.lAvailableTechnologies)
                });
            }
        }

        public SectionSettings get()
        {
            SectionSettings section = new SectionSettings();
            section.bDisplaySection = swDisplayUser.getSwitchState();
            section.bSectionCollapsed = swDisplayCollapsed.getSwitchState();
            section.bIsSectionForcedHexadecimal = swDisplayForceHexadecimal.getSwitchState();
            section.SectionKey = m_sSectionKey;
            section.SectionDisplayUserValue = m_sSectionDisplayedUser;
            // EntrySettings is assigned only when at least one row exists; with no rows it keeps
            // whatever new SectionSettings() holds.
            if (UiProperties.Count > 0)
            {
                section.EntrySettings = new List<EntrySettings>();
                foreach (UiDisplayEntrySettings uiDisplay in UiProperties)
                {
                    section.EntrySettings.Add(new EntrySettings()
                    {
                        bEntryDisplayedHexadecimal = uiDisplay.CheckHexadecimal,
                        bEntryEditable = uiDisplay.CheckEditable,
                        bEntryVisible = uiDisplay.CheckVisibility,
                        sSoftwareCoreKey = uiDisplay.SoftwareKey,
                        eKeyDisplayType = uiDisplay.DisplayType,
                        lAvailableTechnologies = getList(uiDisplay.AvailableTechnos),
                        lDisplayedUserValues = getList(uiDisplay.DisplayUserItems),
                        lUserTranslations = getList(uiDisplay.Translations),
                        lOriginalItems = getListInteger(uiDisplay.OriginalItems)
                    });
                }
            }
            return section;
        }

        private void BtnAdd_evCircleButtonClick(object sender)
        {
            // can't add because can't know the structure :(
        }

        private void BtnEdit_evCircleButtonClick(object sender)
        {
            // Without a selection no dialog opens, and the user is asked to pick a row.
            if(gridData.SelectedItem != null)
            {
                // The index is stored because the callback receives only the edited object, not
                // its position.
                m_iCurrentTargetIndex = gridData.SelectedIndex;
                // Passes the callback, the current theme and the owner window; ShowDialog makes
                // the dialog modal.
                DialogFactory.getUIWrapperEntrySettings(WrapperEntrySettings.get(gridData.SelectedItem as UiDisplayEntrySettings), SelectedSetting_evObjectUpdated, m_currentUiTheme, m_owner).ShowDialog();
            }
            else
            {
                MessageBox.Show("Please select an objet in the datagrid.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private void SelectedSetting_evObjectUpdated(object sender, object target)
        {
            // The stored index is checked against the current row count before use, and a result
            // that is not an EntrySettings is ignored.
            if(m_iCurrentTargetIndex >= 0 && m_iCurrentTargetIndex < UiProperties.Count)
            {
                if (target is EntrySettings)
                {
                    // Replaces the row in place: with index 2, inserting puts the new row at 2 and
                    // shifts the old one to 3, which the next line removes.
                    UiProperties.Insert(m_iCurrentTargetIndex, WrapperEntrySettings.get(target as EntrySettings));
                    UiProperties.RemoveAt(m_iCurrentTargetIndex + 1);
                }
            }
            m_iCurrentTargetIndex = -1;
        }

        /// <summary>
        /// Identity overload, so a string argument to get is returned unchanged.
        /// </summary>
        private string get(string objs)
        {
            return objs;
        }

        internal static string get(List<string> objs)
        {
            // Null becomes KEY_NONE_ENTRY, which getList turns back into null, so a missing list
            // survives the round trip.
            if (objs == null)
                return WrapperEntrySettings.KEY_NONE_ENTRY;

            // Each item is followed by the separator, and the trailing one is then cut off. For
            // example, ["a", "b"] gives "a" + separator + "b", and an empty list gives an empty
            // string.
            string r = string.Empty;
            foreach (var p in objs)
            {
                r += p.ToString() + WrapperEntrySettings.KEY_SETTINGS_SEPARATOR;
            }

            if (!r.Equals(string.Empty) && r.Length >= WrapperEntrySettings.KEY_SETTINGS_SEPARATOR.Length)
                r = r.Remove(r.Length - WrapperEntrySettings.KEY_SETTINGS_SEPARATOR.Length, WrapperEntrySettings.KEY_SETTINGS_SEPARATOR.Length);

            return r;
        }

        internal static string get(List<int> objs)
        {
            if (objs == null)
                return WrapperEntrySettings.KEY_NONE_ENTRY;

            // Unlike the string version, this keeps the trailing separator: [3, 7] gives 3,
            // separator, 7, separator. getListInteger skips the empty piece after the last
            // separator.
            string r = string.Empty;
            foreach (var p in objs)
            {
                r += p.ToString() + WrapperEntrySettings.KEY_SETTINGS_SEPARATOR;
            }

            return r;
        }

        internal static List<string> getList(string s)
        {
            if (s.Equals(WrapperEntrySettings.KEY_NONE_ENTRY))
                return null;

            List<string> r = new List<string>();
            // Splits on every character of the separator separately, so a multi-character
            // separator leaves empty pieces, which the check below drops.
            string[] entries = s.Split(WrapperEntrySettings.KEY_SETTINGS_SEPARATOR.ToCharArray());
            foreach (var p in entries)
            {
                if (!p.Equals(string.Empty))
                    r.Add(p);
            }
            return r;
        }

        internal static List<int> getListInteger(string s)
        {
            if (s.Equals(WrapperEntrySettings.KEY_NONE_ENTRY))
                return null;

            List<int> r = new List<int>();
            string[] entries = s.Split(WrapperEntrySettings.KEY_SETTINGS_SEPARATOR.ToCharArray());
            foreach (var p in entries)
            {
                int i = 0;
                // Pieces that do not parse are skipped, including the empty tail left by
                // get(List<int>), so [3, 7] comes back as [3, 7].
                if(int.TryParse(p, out i))
                    r.Add(i);
            }
            return r;
        }
    }
}
