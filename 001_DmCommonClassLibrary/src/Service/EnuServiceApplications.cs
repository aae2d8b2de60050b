namespace DmCommonClassLibrary.Service
{
    /// <summary>
    /// Target application of a request; None is the default when unset.
    /// </summary>
    public enum EnuServiceApplications
    {
        //// GENERIC STATES /////
        None,

        //// Bluetooth partner ////
        Bluetooth_Windows,

        /// MQTT Service ////
        Mqtt,

        /// MQTT partner ////
        Mqtt_synovio,
        Mqtt_Lora,
    }
}
