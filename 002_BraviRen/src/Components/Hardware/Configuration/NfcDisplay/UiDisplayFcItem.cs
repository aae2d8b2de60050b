namespace BraviRen.Components.Hardware.Configuration.NfcDisplay
{
    /// <summary>
    /// One row of the custom-frame grid.
    /// </summary>
    public class UiDisplayFcItem
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
