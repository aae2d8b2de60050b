namespace BraviRen.Components.Hardware.Configuration
{
    using System.Collections.Generic;

    /// <summary>
    /// How one entry (one value of a device configuration, named by its software key) is shown to
    /// the user: visible, editable, in hexadecimal, its translations, and the user texts shown for
    /// its original values, for the technologies it applies to. A null list means "not set".
    /// </summary>
    public class EntrySettings
    {
        public bool bEntryVisible;
        public bool bEntryEditable;
        public bool bEntryDisplayedHexadecimal;
        public string sSoftwareCoreKey;
        /// <summary>
        /// Kind of display of the entry, as written in the preferences file.
        /// </summary>
        public string eKeyDisplayType;
        public List<string> lUserTranslations;
        public List<string> lDisplayedUserValues;
        public List<string> lAvailableTechnologies;
        public List<int> lOriginalItems;
    }
}
