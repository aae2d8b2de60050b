namespace DraveNex.Microservices.MicroService
{
    /// <summary>
    /// Microservice type list
    /// </summary>
    public enum EnuAllowedMicroService
    {
        /// <summary>
        /// Microservice unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Microservice name Authentication
        /// </summary>
        Authentication = 1,

        /// <summary>
        /// Microservice name BLE_Base
        /// </summary>
        Bluetooth_Base = 2,

        /// <summary>
        /// Microservice name BLE_Configuration_Otap
        /// </summary>
        Bluetooth_Configuration_Otap = 3,

        /// <summary>
        /// Microservice name Synovio_Base
        /// </summary>
        Synovio_Base = 4,

        /// <summary>
        /// Microservice name Synovio_Configuration_Otap
        /// </summary>
        Synovio_Configuration_Otap = 5
    }
}
