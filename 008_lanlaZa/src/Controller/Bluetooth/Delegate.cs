/*
 * Handler signature taking a sender and one BleScannedDevice.
 */
using lanlaZa.Model.Bluetooth;

namespace lanlaZa.Controller.Bluetooth
{
    public delegate void NewValueIncomingEventHandler(object sender, BleScannedDevice device);
}
