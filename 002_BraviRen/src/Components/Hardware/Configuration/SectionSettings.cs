namespace BraviRen.Components.Hardware.Configuration
{
    using System.Collections.Generic;

    /// <summary>
    /// The display settings of one section of a technology's configuration and of its entries.
    /// </summary>
    public class SectionSettings
    {
        public bool bDisplaySection;
        public bool bSectionCollapsed;
        public bool bIsSectionForcedHexadecimal;
        public string SectionKey;
        public string SectionDisplayUserValue;
        public List<EntrySettings> EntrySettings = new List<EntrySettings>();

        /// <summary>
        /// Shows the whole section, and each of its entries, in hexadecimal (true) or not (false).
        /// </summary>
        public void switchAllDiplayToHexadecimal(bool bHexadecimal)
        {
            this.bIsSectionForcedHexadecimal = bHexadecimal;
            if (this.EntrySettings != null)
            {
                foreach (EntrySettings entry in this.EntrySettings)
                    entry.bEntryDisplayedHexadecimal = bHexadecimal;
            }
        }
    }
}
