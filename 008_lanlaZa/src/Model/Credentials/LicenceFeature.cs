/*
 * Licence features; Unkown is explicitly 0, so default(LicenceFeature) is Unkown and the rest
 * count up from 1.
 */
namespace lanlaZa.Model.Credentials
{
    public enum LicenceFeature
    {
        Unkown          = 0,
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
}
