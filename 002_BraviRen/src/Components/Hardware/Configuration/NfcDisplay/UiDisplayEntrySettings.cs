namespace BraviRen.Components.Hardware.Configuration.NfcDisplay
{
    /// <summary>
    /// One row of the entry-settings grid: an EntrySettings with its lists joined into strings
    /// (see WrapperEntrySettings).
    /// </summary>
    public class UiDisplayEntrySettings
    {
        public bool CheckVisibility { get; set; }
        public bool CheckEditable { get; set; }
        public bool CheckHexadecimal { get; set; }
        public string SoftwareKey { get; set; }
        public string Translations { get; set; }
        public string DisplayType { get; set; }
        public string OriginalItems { get; set; }
        public string DisplayUserItems { get; set; }
        public string AvailableTechnos { get; set; }
    }
}
