namespace ZalriTix.TorbeRa.Bluetooth.Configuration
{
    /// <summary>
    /// "values" section for JSON configuration file v1.1
    /// </summary>
    public class TagBleValuesV08 : TagBleValuesV07
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public TagBleValuesV08()
        {
        }
    }
}
