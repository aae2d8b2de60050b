/*
 * Lets the user choose whether the Synovio network section of the user preferences shows its
 * values in decimal or in hexadecimal. On construction it fills the combo box with the two display
 * keys and attaches the selection handler. It then sets the starting selection from the network
 * section's forced-hexadecimal flag. A selection change rewrites the display mode of that section
 * in the shared preference settings and saves them straight away. Through the dialog interface,
 * the control hands back those same shared settings and forwards update notifications unchanged.
 */
namespace BraviRen.Dialog.Controls
{
    using BraviRen.Components.Basics;
    using BraviRen.Components.Hardware.Configuration.NfcAdapter;
    using BraviRen.Tools;
    using JalnotorSoftwareCommon.Interfaces;
    using JalnotorSoftwareCommon.Model.Themes;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SynovioUserSettings.xaml
    /// </summary>
    public partial class SynovioUserSettings : UserControl, IUserControlBase, IDialogInterface, IUserTheme
    {
        /// <summary>
        /// These strings are both the combo box items and the values the selection handler compares
        /// against.
        /// </summary>
        private const string KEY_HEXADECIMAL = "Hexadecimal";
        private const string KEY_DECIMAL = "Decimal";

        public SynovioUserSettings()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #region IUserControlBase Implementation

        public void initializeInternalComponents()
        {

        }

        public void localizeComponents()
        {
            // The locale is set before any lookup so that every get call below returns text for
            // the current thread's culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);
            cbbDisplayHexaNetwork.setDisplayLabel(LibLocalization.getInstance().TranslationDictionnary.get("Synovio_Display_Settings_ID_Hexadecimal"));
            List<string> lstValues = new List<string>();
            // The order the items are added in fixes the indexes: 0 is Decimal and 1 is
            // Hexadecimal, which is what setSelectedIndex relies on below.
            lstValues.Add(KEY_DECIMAL);
            lstValues.Add(KEY_HEXADECIMAL);
            cbbDisplayHexaNetwork.addValues(lstValues);
            // The handler is attached before the initial index is set, so any selection event that
            // setSelectedIndex raises also reaches it.
            cbbDisplayHexaNetwork.evSelectionChanged += CbbDisplayHexaNetwork_evSelectionChanged;
            var networkSection = TagFactoryWrapperUserPreferences.getInstance().UserSettings.getSection(TagFactoryWrapperUserPreferences.KEY_SYNOVIO, TagFactorySynovioWrapper.KEY_SECTION_SYNOVIO_NETWORK);
            // If the network section is not found, no index is set and the combo box keeps its
            // default selection.
            if (networkSection != null)
            {
                // For example, a flag set to true selects index 1, which shows Hexadecimal.
                if (networkSection.bIsSectionForcedHexadecimal)
                {
                    cbbDisplayHexaNetwork.setSelectedIndex(1);
                }
                else
                {
                    cbbDisplayHexaNetwork.setSelectedIndex(0);
                }
            }

            // Options section
            tbOptionsSectionDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("Synovio_Features_Section");
        }
        #endregion

        #region IDialogInterface implementation

        public event NotifyObjectUpdatedEventHandler evObjectUpdated;

        public object getValues()
        {
            // Returns the settings held by the preferences instance rather than a value read from
            // this control.
            return TagFactoryWrapperUserPreferences.getInstance().UserSettings;
        }

        public void onNotifyUpdate(object target)
        {
            // The target is passed to listeners exactly as received.
            this.evObjectUpdated?.Invoke(this, target);    
        }

        /// <summary>
        /// Incoming values are ignored; the control reads its state from the preferences instance
        /// instead.
        /// </summary>
        public void setValues(object values)
        {
        }
        #endregion

        #region IUserTheme implementation

        public void updateUserTheme(UserTheme theme)
        {
            // Uses the theme's component colours, whereas the message controls use the main
            // colours.
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            Background = ColorAdapter.getBrush(uitheme.background);
            rectSep.Fill = ColorAdapter.getBrush(uitheme.text_input);
            tbOptionsSectionDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_input);
            cbbDisplayHexaNetwork.updateUserTheme(uitheme);
        }

        #endregion

        /// <summary>
        /// Only the synovio network section is switched; other sections keep their display mode.
        /// Any item other than KEY_DECIMAL selects hexadecimal, and each change is saved at once
        /// with quickSave.
        /// </summary>
        private void CbbDisplayHexaNetwork_evSelectionChanged(object sender, object item)
        {
            // Both the settings and their synovio part must exist; otherwise the change is dropped
            // and nothing is saved.
            if (TagFactoryWrapperUserPreferences.getInstance().UserSettings != null && TagFactoryWrapperUserPreferences.getInstance().UserSettings.synovio != null)
            {
                foreach(var section in TagFactoryWrapperUserPreferences.getInstance().UserSettings.synovio.settings)
                {
                    if(section.SectionKey.Equals(TagFactorySynovioWrapper.KEY_SECTION_SYNOVIO_NETWORK))
                    {
                        if((item as string).Equals(KEY_DECIMAL))
                        {
                            section.switchAllDiplayToHexadecimal(false);
                            TagFactoryWrapperUserPreferences.getInstance().quickSave();
                        }
                        else
                        {
                            section.switchAllDiplayToHexadecimal(true);
                            TagFactoryWrapperUserPreferences.getInstance().quickSave();
                        }
                        // The loop stops at the first section whose key matches, so a duplicate
                        // key later in the list is left unchanged.
                        break;
                    }
                }
            }
        }
    }
}
