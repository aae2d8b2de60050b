namespace BraviRen.Components.Hardware.Configuration
{
    using System.Collections.Generic;

    /// <summary>
    /// The display settings of one technology (its key), section by section.
    /// </summary>
    public class TechnologySettings
    {
        public string technology;
        public bool bOverrideJalnotorSection;
        public List<SectionSettings> settings = new List<SectionSettings>();
    }
}
