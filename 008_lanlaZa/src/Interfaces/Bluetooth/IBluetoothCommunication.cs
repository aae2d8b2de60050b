/*
 * Contract for a Bluetooth link: lifecycle calls, a scanner with sync and async start and stop, a
 * settable scan filter, polling of scanned devices, and async connect, disconnect and command
 * sending. Most calls report a uint code, directly or through a Task, while sendCommandAsync
 * yields BluetoothResults.
 */
using lanlaZa.Controller.Bluetooth;
using lanlaZa.Model.Bluetooth;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace lanlaZa.Interfaces.Bluetooth
{
    public interface IBluetoothCommunication
    {
        uint initialize(object obj);

        uint release(object obj);

        uint startBluetoothScanner(object obj);

        Task<uint> startBluetoothScannerAsync(object obj);

        List<BleScannedDevice> getLastScannedDevices();

        uint stopBluetoothScanner(object obj);

        Task<uint> stopBluetoothScannerAsync(object obj);

        uint setScannerFilter(BleScanFilter filter);

        BleScanFilter getScannerFilter();

        Task<uint> connectDeviceAsync(string macAddress);

        Task<uint> disconnectDeviceAsync(object obj);

        Task<BluetoothResults> sendCommandAsync(BleConnectedCommand command);
    }
}
