namespace BraviRen.Components.Hardware.Configuration.NfcAdapter
{
    using System.Collections.Generic;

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
            foreach (TechnologySettings technology in new List<TechnologySettings>() { synovio })
            {
                if (technology == null || technology.settings == null || technology.technology != technologyKey)
                    continue;
                foreach (SectionSettings section in technology.settings)
                {
                    if (section.SectionKey == sectionKey)
                        return section;
                }
            }
            return null;
        }
    }
}
