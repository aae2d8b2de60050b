namespace BraviRen.Components.Hardware.Configuration.NfcAdapter
{
    /// <summary>
    /// The user's display preferences, one TechnologySettings per technology (null when the
    /// preferences file has none for it).
    /// </summary>
    public class WrapperUserSettings
    {
        public TechnologySettings synovio;

        /// <summary>
        /// The section sectionKey of technology technologyKey, or null when there is none.
        /// </summary>
        public SectionSettings getSection(string technologyKey, string sectionKey)
        {
            if (synovio == null || synovio.settings == null || synovio.technology != technologyKey)
                return null;
            foreach (SectionSettings section in synovio.settings)
            {
                if (section.SectionKey == sectionKey)
                    return section;
            }
            return null;
        }
    }
}
