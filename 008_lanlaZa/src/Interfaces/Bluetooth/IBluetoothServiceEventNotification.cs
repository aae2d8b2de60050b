using lanlaZa.Model.Bluetooth;

namespace lanlaZa.Interfaces.Bluetooth
{
    // define a delegate
    public delegate void NewDeviceScannedDetected(object sender, BleScannedDevice device);
}
