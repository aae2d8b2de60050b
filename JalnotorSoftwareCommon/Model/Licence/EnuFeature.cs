namespace JalnotorSoftwareCommon.Model.Licence
{
    /// <summary>
    /// The licensed features, in the order of 008's LicenceFeature; None is 0.
    /// </summary>
    public enum EnuFeature
    {
        None = 0,
        All,
        Bluetooth,
        Synovio,
        LoRa,
        Quuppa,
        MsBluetoothBase,
        MsBluetoothMaster,
        MsSynovioBase,
        eRTLS,
        DeviceManager
    }

    public static class TranslateEnuFeature
    {
        /// <summary>
        /// The feature of that name, else None.
        /// </summary>
        public static EnuFeature toEnum(string feature)
        {
            return System.Enum.TryParse(feature, out EnuFeature value) ? value : EnuFeature.None;
        }
    }
}
