/*
 * Maps field by field between the EntrySettings model and its UiDisplayEntrySettings grid row, in
 * both directions. The visibility, editable and hexadecimal flags, the software key and the
 * display type are copied as they are. The four list fields are turned into strings by
 * UIWrapperItemSection.get and parsed back by its getList and getListInteger.
 */
namespace BraviRen.Components.Hardware.Configuration.NfcDisplay
{
    /// <summary>
    /// Converts an EntrySettings to its grid row and back, with the list conversions of
    /// UIWrapperItemSection: a null list becomes KEY_NONE_ENTRY and comes back null.
    /// </summary>
    public class WrapperEntrySettings
    {
        public const string KEY_NONE_ENTRY = "<none>";
        public const string KEY_SETTINGS_SEPARATOR = ";";

        /// <summary>
        /// Builds a new EntrySettings from a grid row; ui must not be null, since every field is
        /// read from it.
        /// </summary>
        public static EntrySettings get(UiDisplayEntrySettings ui)
        {
            return new EntrySettings()
            {
                bEntryVisible = ui.CheckVisibility,
                bEntryEditable = ui.CheckEditable,
                bEntryDisplayedHexadecimal = ui.CheckHexadecimal,
                sSoftwareCoreKey = ui.SoftwareKey,
                eKeyDisplayType = ui.DisplayType,
                lUserTranslations = UIWrapperItemSection.getList(ui.Translations),
                lDisplayedUserValues = UIWrapperItemSection.getList(ui.DisplayUserItems),
                lAvailableTechnologies = UIWrapperItemSection.getList(ui.AvailableTechnos),
                lOriginalItems = UIWrapperItemSection.getListInteger(ui.OriginalItems)
            };
        }

        /// <summary>
        /// Builds the grid row for an EntrySettings; settings must not be null, since every field
        /// is read from it.
        /// </summary>
        public static UiDisplayEntrySettings get(EntrySettings settings)
        {
            return new UiDisplayEntrySettings()
            {
                CheckVisibility = settings.bEntryVisible,
                CheckEditable = settings.bEntryEditable,
                CheckHexadecimal = settings.bEntryDisplayedHexadecimal,
                SoftwareKey = settings.sSoftwareCoreKey,
                DisplayType = settings.eKeyDisplayType,
                Translations = UIWrapperItemSection.get(settings.lUserTranslations),
                DisplayUserItems = UIWrapperItemSection.get(settings.lDisplayedUserValues),
                AvailableTechnos = UIWrapperItemSection.get(settings.lAvailableTechnologies),
                OriginalItems = UIWrapperItemSection.get(settings.lOriginalItems)
            };
        }
    }
}
