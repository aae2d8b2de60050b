namespace BraviRen.Components.Hardware.Configuration.NfcAdapter
{
    /// <summary>
    /// Keys of the Synovio technology in the display preferences.
    /// </summary>
    public class TagFactorySynovioWrapper
    {
        /// <summary>
        /// Section of the Synovio network identifiers.
        /// </summary>
        public const string KEY_SECTION_SYNOVIO_NETWORK = "network";
    }
}
