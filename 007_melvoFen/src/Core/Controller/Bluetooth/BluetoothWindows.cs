/*
 * Implements the same connector contract on the Windows BLE API. initialize creates an
 * active-scanning advertisement watcher, and every advertisement it receives is converted and
 * pushed to the handler unfiltered. Connecting turns the MAC into a numeric address, takes the
 * first UART service and its first RX and TX characteristics, and enables notifications on RX.
 * closeDevice is the one teardown path, used by release, by disconnect and by the failure branches
 * of connect. Notified bytes feed the shared UartExchange that sendCommandAsync waits on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

using lanlaZa.Controller.Bluetooth;
using lanlaZa.Interfaces.Bluetooth;
using lanlaZa.Model.Bluetooth;

using melvoFen.Core.Configuration;
using melvoFen.Core.Wrapper;

using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Log;

using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Storage.Streams;

namespace melvoFen.Core.Controller.Bluetooth
{
    /// <summary>
    /// Bluetooth connector on the Windows BLE API: an advertisement watcher feeds the device handler, and a
    /// connected device is spoken to as text over the Nordic UART service.
    /// </summary>
    public class BluetoothWindows : IBluetoothCommunication
    {
        //! Handler fed with the scanned devices
        private BluetoothDeviceHandler m_bluetoothHandler;

        /// <summary>
        /// Null until initialize and again after release; the scanner calls check it and report the
        /// interface as not initialized.
        /// </summary>
        private BluetoothLEAdvertisementWatcher m_watcher = null;

        //! Connected device and its UART
        private BluetoothLEDevice m_device = null;
        private GattDeviceService m_uartService = null;
        private GattCharacteristic m_uartRx = null;
        private GattCharacteristic m_uartTx = null;

        //! Reply packets received for the command in progress
        private UartExchange m_uart = new UartExchange();

        public BluetoothWindows(BluetoothDeviceHandler handler)
        {
            m_bluetoothHandler = handler;
        }

        public uint initialize(object obj)
        {
            if (m_watcher == null)
            {
                m_watcher = new BluetoothLEAdvertisementWatcher();
                // Active scanning also requests scan responses, so data that devices send only
                // there reaches the handler.
                m_watcher.ScanningMode = BluetoothLEScanningMode.Active;
                // The handler is attached only when the watcher is created and detached in
                // release, so repeated initialize calls never add a second one.
                m_watcher.Received += Watcher_Received;
            }

            return ErrorServiceHandlerBase.ERR_OK;
        }

        public uint release(object obj)
        {
            if (m_watcher != null)
            {
                m_watcher.Stop();
                m_watcher.Received -= Watcher_Received;
                m_watcher = null;
            }

            closeDevice();

            return ErrorServiceHandlerBase.ERR_OK;
        }

        private void Watcher_Received(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementReceivedEventArgs args)
        {
            // Runs once for each received advertisement, repeats from the same device included.
            m_bluetoothHandler.push(WrapScanDevicesBle.getScannedDevice(args));
        }

        public uint startBluetoothScanner(object obj)
        {
            if (m_watcher == null)
            {
                return ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT;
            }

            m_watcher.Start();

            // Status is read right after Start to catch a watcher that aborted at once. Such a
            // watcher is reported as a start failure instead of OK.
            if (m_watcher.Status == BluetoothLEAdvertisementWatcherStatus.Aborted)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem("[BluetoothWindows] the advertisement watcher aborted (no Bluetooth radio?)", EnuLogLevel.ERROR));
                return ErrorServiceHandlerBase.ERR_BLUETOOTH_START_SCANNER_FAILED;
            }

            return ErrorServiceHandlerBase.ERR_OK;
        }

        public Task<uint> startBluetoothScannerAsync(object obj)
        {
            // There is no async work here; the synchronous result is wrapped in a completed task.
            return Task.FromResult(startBluetoothScanner(obj));
        }

        public uint stopBluetoothScanner(object obj)
        {
            if (m_watcher == null)
            {
                return ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT;
            }

            m_watcher.Stop();

            return ErrorServiceHandlerBase.ERR_OK;
        }

        public Task<uint> stopBluetoothScannerAsync(object obj)
        {
            return Task.FromResult(stopBluetoothScanner(obj));
        }

        //! Scanned devices go to the handler as they come
        public List<BleScannedDevice> getLastScannedDevices()
        {
            return new List<BleScannedDevice>();
        }

        //! The controller keeps and applies the scan filter
        public uint setScannerFilter(BleScanFilter filter)
        {
            return ErrorServiceHandlerBase.ERR_OK;
        }

        public BleScanFilter getScannerFilter()
        {
            return new BleScanFilter();
        }

        public async Task<uint> connectDeviceAsync(string macAddress)
        {
            try
            {
                // Any earlier connection is closed first, so at most one device and its UART are
                // held.
                closeDevice();

                // The MAC becomes its 48-bit number, so aa:bb:cc:dd:ee:ff parses as hex
                // 0xAABBCCDDEEFF. A string that is not hex throws FormatException, which the catch
                // below logs.
                ulong address = ulong.Parse(macAddress.Replace(":", string.Empty), NumberStyles.HexNumber);

                m_device = await BluetoothLEDevice.FromBluetoothAddressAsync(address);
                // A null result means no device object was obtained. Nothing else has been opened
                // at this point, so returning needs no teardown.
                if (m_device == null)
                {
                    return ErrorServiceHandlerBase.ERR_BLUETOOTH_CONNECT_DEVICE_FAILED;
                }

                GattDeviceServicesResult services = await m_device.GetGattServicesForUuidAsync(new Guid(UartExchange.UUID_NORDIC_UART_SERVICE));
                if (services.Status != GattCommunicationStatus.Success || services.Services.Count == 0)
                {
                    closeDevice();
                    return ErrorServiceHandlerBase.ERR_BLUETOOTH_CONNECT_DEVICE_FAILED;
                }
                // Only the first matching service is kept. It is disposed in closeDevice together
                // with the device.
                m_uartService = services.Services[0];

                GattCharacteristicsResult rx = await m_uartService.GetCharacteristicsForUuidAsync(new Guid(UartExchange.UUID_NORDIC_UART_RX));
                GattCharacteristicsResult tx = await m_uartService.GetCharacteristicsForUuidAsync(new Guid(UartExchange.UUID_NORDIC_UART_TX));
                // Both characteristics are required; if either query fails or finds nothing,
                // everything opened so far is closed.
                if (rx.Status != GattCommunicationStatus.Success || rx.Characteristics.Count == 0 || tx.Status != GattCommunicationStatus.Success || tx.Characteristics.Count == 0)
                {
                    closeDevice();
                    return ErrorServiceHandlerBase.ERR_BLUETOOTH_CONNECT_DEVICE_FAILED;
                }
                m_uartRx = rx.Characteristics[0];
                m_uartTx = tx.Characteristics[0];

                // The handler is attached before notifications are enabled, so no notification
                // arrives without a receiver. If the device refuses the descriptor write, the
                // device is closed.
                m_uartRx.ValueChanged += UartRx_ValueChanged;
                if (await m_uartRx.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify) != GattCommunicationStatus.Success)
                {
                    closeDevice();
                    return ErrorServiceHandlerBase.ERR_BLUETOOTH_CONNECT_DEVICE_FAILED;
                }

                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(ex));
                closeDevice();
            }

            return ErrorServiceHandlerBase.ERR_BLUETOOTH_CONNECT_DEVICE_FAILED;
        }

        public Task<uint> disconnectDeviceAsync(object obj)
        {
            closeDevice();

            return Task.FromResult(ErrorServiceHandlerBase.ERR_OK);
        }

        private void closeDevice()
        {
            // The handler can only be detached while the characteristic is still referenced, so
            // this happens before the field is nulled. The service is disposed before the device
            // it belongs to.
            if (m_uartRx != null)
            {
                m_uartRx.ValueChanged -= UartRx_ValueChanged;
            }
            m_uartRx = null;
            m_uartTx = null;

            m_uartService?.Dispose();
            m_uartService = null;

            m_device?.Dispose();
            m_device = null;
        }

        private void UartRx_ValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            // The array is sized from the buffer length, so ReadBytes fills it exactly.
            byte[] data = new byte[args.CharacteristicValue.Length];

            using (var reader = DataReader.FromBuffer(args.CharacteristicValue))
            {
                reader.ReadBytes(data);
            }

            m_uart.received(data);
        }

        /// <summary>
        /// Sends the command as one text line "command [password] [arguments]" and returns the text the device
        /// notifies back: its packets until none comes for a short while.
        /// </summary>
        public async Task<BluetoothResults> sendCommandAsync(BleConnectedCommand command)
        {
            if (m_uartTx == null)
            {
                return new BluetoothResults(ErrorServiceHandlerBase.ERR_BLUETOOTH_NO_CONNECTION_ESTABLISHED, ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerBase.ERR_BLUETOOTH_NO_CONNECTION_ESTABLISHED));
            }

            return await m_uart.sendAsync(command, async text =>
            {
                using (var writer = new DataWriter())
                {
                    writer.WriteBytes(text);
                    // The write counts as sent only when GATT reports Success, and that boolean is
                    // what UartExchange receives. DetachBuffer hands the written bytes to the
                    // call.
                    return await m_uartTx.WriteValueAsync(writer.DetachBuffer()) == GattCommunicationStatus.Success;
                }
            });
        }
    }
}
