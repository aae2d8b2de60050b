/*
 * Drives BlueZ over the D-Bus system bus. initialize creates proxies for adapter hci0 and for the
 * object manager, and every other call checks for them, so it must run first. Scanning subscribes
 * to new device objects and to each device's property changes, and pushes a freshly read snapshot
 * to the handler on every change. Connecting builds the device path from the MAC address, waits
 * until the services are resolved, and finds the UART characteristics among the managed objects.
 * Replies then flow from RX notifications into the shared UartExchange, which sendCommandAsync
 * waits on after writing to TX.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using bluez.DBus;
using Tmds.DBus;

using lanlaZa.Controller.Bluetooth;
using lanlaZa.Interfaces.Bluetooth;
using lanlaZa.Model.Bluetooth;

using melvoFen.Core.Configuration;
using melvoFen.Core.Wrapper;

using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Log;

namespace melvoFen.Core.Controller.Bluetooth
{
    /// <summary>
    /// Bluetooth connector on BlueZ over D-Bus (Raspberry Pi): adapter discovery feeds the device handler
    /// with the devices' properties, and a connected device is spoken to as text over the Nordic UART service.
    /// </summary>
    public class BluetoothRPi : IBluetoothCommunication
    {
        private const string BLUEZ_SERVICE = "org.bluez";
        /// <summary>
        /// Only this first adapter is used, and every device path built in connectDeviceAsync hangs
        /// under it.
        /// </summary>
        private const string ADAPTER_PATH = "/org/bluez/hci0";
        private const string DEVICE_INTERFACE = "org.bluez.Device1";
        private const string GATT_CHARACTERISTIC_INTERFACE = "org.bluez.GattCharacteristic1";

        /// <summary>
        /// This is the upper bound for polling ServicesResolved in connectDeviceAsync. With steps
        /// of 100 ms that allows about 100 waits before the connect gives up.
        /// </summary>
        private const int SERVICES_RESOLVED_TIMEOUT_MS = 10000;

        //! Handler fed with the scanned devices
        private BluetoothDeviceHandler m_bluetoothHandler;
        /// <summary>
        /// Serializes pushes into the handler, because each property change runs pushDevice on its
        /// own task and these tasks can overlap.
        /// </summary>
        private readonly object m_handlerLock = new object();

        private Connection m_connection = null;
        private IAdapter1 m_adapter = null;
        private IObjectManager m_objectManager = null;

        //! Watchers of the scan: new devices, and the properties of each device seen
        private IDisposable m_interfacesWatcher = null;
        /// <summary>
        /// The keys are device object paths. A null value marks a path whose watcher is still being
        /// set up, so a second watchDevice call for that path returns early instead of subscribing
        /// twice.
        /// </summary>
        private Dictionary<ObjectPath, IDisposable> m_deviceWatchers = new Dictionary<ObjectPath, IDisposable>();

        //! Connected device and its UART
        private IDevice1 m_device = null;
        /// <summary>
        /// These proxies are null whenever no connection has completed. disconnectDeviceAsync
        /// resets them all, and sendCommandAsync uses m_uartTx as its test for a live connection.
        /// </summary>
        private IGattCharacteristic1 m_uartRx = null;
        private IGattCharacteristic1 m_uartTx = null;
        private IDisposable m_uartRxWatcher = null;

        //! Reply packets received for the command in progress
        private UartExchange m_uart = new UartExchange();

        public BluetoothRPi(BluetoothDeviceHandler handler)
        {
            m_bluetoothHandler = handler;
        }

        /// <summary>
        /// The proxies are created only while m_adapter is null, so a repeated call keeps the
        /// existing ones and returns OK. An exception while creating them is logged and reported as
        /// an initialization failure.
        /// </summary>
        public uint initialize(object obj)
        {
            try
            {
                if (m_adapter == null)
                {
                    m_connection = Connection.System;
                    m_adapter = m_connection.CreateProxy<IAdapter1>(BLUEZ_SERVICE, ADAPTER_PATH);
                    m_objectManager = m_connection.CreateProxy<IObjectManager>(BLUEZ_SERVICE, ObjectPath.Root);
                }

                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(ex));
            }

            return ErrorServiceHandlerBase.ERR_BLUETOOTH_INITIALIZATION_FAILED;
        }

        /// <summary>
        /// Scanning is stopped and the device disconnected before the proxies are dropped.
        /// stopBluetoothScannerAsync returns early when m_adapter is null, so in the other order
        /// its watchers would never be disposed.
        /// </summary>
        public uint release(object obj)
        {
            stopBluetoothScanner(obj);
            disconnectDeviceAsync(obj).GetAwaiter().GetResult();

            m_adapter = null;
            m_objectManager = null;

            return ErrorServiceHandlerBase.ERR_OK;
        }

        public uint startBluetoothScanner(object obj)
        {
            // Blocks the calling thread on the async version and passes its result code through
            // unchanged.
            return startBluetoothScannerAsync(obj).GetAwaiter().GetResult();
        }

        public async Task<uint> startBluetoothScannerAsync(object obj)
        {
            if (m_adapter == null)
            {
                return ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT;
            }

            try
            {
                // Limits discovery to LE and asks BlueZ to report repeated advertisements. That
                // way RSSI and advertisement data keep changing on the device objects and keep
                // reaching the property watchers.
                await m_adapter.SetDiscoveryFilterAsync(new Dictionary<string, object> { { "Transport", "le" }, { "DuplicateData", true } });

                // A watcher left over from an earlier start is dropped, so a restart does not
                // subscribe twice.
                m_interfacesWatcher?.Dispose();
                // The added-signal watcher is registered before the existing objects are listed,
                // so a device appearing in between is still caught. watchDevice ignores a path it
                // already has. The callback returns at once and runs watchDevice on its own task.
                m_interfacesWatcher = await m_objectManager.WatchInterfacesAddedAsync(added =>
                {
                    if (added.interfaces.ContainsKey(DEVICE_INTERFACE))
                    {
                        Task.Run(() => watchDevice(added.@object));
                    }
                });

                // devices BlueZ knows already
                foreach (KeyValuePair<ObjectPath, IDictionary<string, IDictionary<string, object>>> managed in await m_objectManager.GetManagedObjectsAsync())
                {
                    // Only objects that expose Device1 are watched; the rest of BlueZ's object
                    // tree is skipped.
                    if (managed.Value.ContainsKey(DEVICE_INTERFACE))
                    {
                        await watchDevice(managed.Key);
                    }
                }

                // Discovery starts only after both sources of devices are being handled, so each
                // device it reports reaches watchDevice.
                await m_adapter.StartDiscoveryAsync();

                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(ex));
            }

            return ErrorServiceHandlerBase.ERR_BLUETOOTH_START_SCANNER_FAILED;
        }

        //! Pushes the device now and each time its properties (RSSI, data) change
        private async Task watchDevice(ObjectPath path)
        {
            try
            {
                lock (m_deviceWatchers)
                {
                    if (m_deviceWatchers.ContainsKey(path))
                    {
                        return;
                    }
                    // The path is reserved under the lock before the awaits below. This leaves
                    // exactly one watcher per device even when the added signal and the initial
                    // listing race for the same path.
                    m_deviceWatchers[path] = null;
                }

                IDevice1 device = m_connection.CreateProxy<IDevice1>(BLUEZ_SERVICE, path);
                // Each change triggers a full re-read in pushDevice instead of using the changed
                // values, so the handler always receives a complete snapshot.
                IDisposable watcher = await device.WatchPropertiesAsync(changes => Task.Run(() => pushDevice(device)));

                lock (m_deviceWatchers)
                {
                    m_deviceWatchers[path] = watcher;
                }

                // The first snapshot is pushed after the watcher exists, so no change is lost in
                // between. The cost is that the same state can be pushed twice.
                await pushDevice(device);
            }
            catch (Exception ex)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(ex));
            }
        }

        private async Task pushDevice(IDevice1 device)
        {
            try
            {
                // GetAllAsync reads every Device1 property in one call, and WrapScanDevicesBle
                // converts that reply into the handler's scanned-device type.
                BleScannedDevice scanned = WrapScanDevicesBle.getScannedDevice(await device.GetAllAsync());

                lock (m_handlerLock)
                {
                    m_bluetoothHandler.push(scanned);
                }
            }
            catch (Exception ex)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(ex));
            }
        }

        public uint stopBluetoothScanner(object obj)
        {
            return stopBluetoothScannerAsync(obj).GetAwaiter().GetResult();
        }

        public async Task<uint> stopBluetoothScannerAsync(object obj)
        {
            if (m_adapter == null)
            {
                return ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT;
            }

            try
            {
                // Watchers are disposed before StopDiscovery so that no further callbacks push
                // devices. Clearing the map lets a later start watch the same paths again; null
                // entries that are still being set up are skipped by ?.
                m_interfacesWatcher?.Dispose();
                m_interfacesWatcher = null;

                lock (m_deviceWatchers)
                {
                    foreach (IDisposable watcher in m_deviceWatchers.Values)
                    {
                        watcher?.Dispose();
                    }
                    m_deviceWatchers.Clear();
                }

                await m_adapter.StopDiscoveryAsync();

                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(ex));
            }

            return ErrorServiceHandlerBase.ERR_BLUETOOTH_STOP_SCANNER_FAILED;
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
            if (m_adapter == null)
            {
                return ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT;
            }

            try
            {
                // BlueZ names device objects after the MAC in upper case with underscores, so
                // aa:bb:cc:dd:ee:ff becomes /org/bluez/hci0/dev_AA_BB_CC_DD_EE_FF.
                string devicePath = $"{ADAPTER_PATH}/dev_{macAddress.ToUpper().Replace(":", "_")}";

                // m_device is assigned before connecting, so every failure path below can reach it
                // through disconnectDeviceAsync.
                m_device = m_connection.CreateProxy<IDevice1>(BLUEZ_SERVICE, devicePath);
                await m_device.ConnectAsync();

                // the GATT objects exist once the services are resolved
                int waited = 0;
                // The GATT objects do not exist before the services are resolved. On timeout the
                // half-open link is torn down before failure is returned.
                while (!await m_device.GetAsync<bool>("ServicesResolved"))
                {
                    if (waited >= SERVICES_RESOLVED_TIMEOUT_MS)
                    {
                        await disconnectDeviceAsync(null);
                        return ErrorServiceHandlerBase.ERR_BLUETOOTH_CONNECT_DEVICE_FAILED;
                    }
                    await Task.Delay(100);
                    waited += 100;
                }

                foreach (KeyValuePair<ObjectPath, IDictionary<string, IDictionary<string, object>>> managed in await m_objectManager.GetManagedObjectsAsync())
                {
                    // The trailing slash limits matches to objects below this device. UUIDs are
                    // lowered before they are compared with the constants, so the case BlueZ
                    // reports does not matter.
                    if (managed.Key.ToString().StartsWith(devicePath + "/") && managed.Value.TryGetValue(GATT_CHARACTERISTIC_INTERFACE, out IDictionary<string, object> properties))
                    {
                        string uuid = properties["UUID"].ToString().ToLower();
                        if (uuid == UartExchange.UUID_NORDIC_UART_RX)
                        {
                            m_uartRx = m_connection.CreateProxy<IGattCharacteristic1>(BLUEZ_SERVICE, managed.Key);
                        }
                        else if (uuid == UartExchange.UUID_NORDIC_UART_TX)
                        {
                            m_uartTx = m_connection.CreateProxy<IGattCharacteristic1>(BLUEZ_SERVICE, managed.Key);
                        }
                    }
                }

                // Both characteristics are required: RX carries the replies and TX the commands.
                if (m_uartRx == null || m_uartTx == null)
                {
                    await disconnectDeviceAsync(null);
                    return ErrorServiceHandlerBase.ERR_BLUETOOTH_CONNECT_DEVICE_FAILED;
                }

                // The Value watcher is registered before notifications start, so the first
                // notified packet already has a receiver.
                m_uartRxWatcher = await m_uartRx.WatchPropertiesAsync(UartRx_PropertiesChanged);
                await m_uartRx.StartNotifyAsync();

                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(ex));
                await disconnectDeviceAsync(null);
            }

            return ErrorServiceHandlerBase.ERR_BLUETOOTH_CONNECT_DEVICE_FAILED;
        }

        /// <summary>
        /// Notifications arrive as changes of the characteristic's Value property. Other changed
        /// properties, and values that are not byte arrays, are ignored.
        /// </summary>
        private void UartRx_PropertiesChanged(PropertyChanges changes)
        {
            foreach (KeyValuePair<string, object> changed in changes.Changed)
            {
                if (changed.Key == "Value" && changed.Value is byte[] data)
                {
                    m_uart.received(data);
                }
            }
        }

        /// <summary>
        /// Each step runs only if its object exists, so calling this with nothing connected returns
        /// OK. The fields are cleared after the try even on failure, so a later connect starts from
        /// an empty state. An error in StopNotifyAsync skips DisconnectAsync and is reported as a
        /// disconnect failure.
        /// </summary>
        public async Task<uint> disconnectDeviceAsync(object obj)
        {
            uint rtCode = ErrorServiceHandlerBase.ERR_OK;

            try
            {
                m_uartRxWatcher?.Dispose();
                if (m_uartRx != null)
                {
                    await m_uartRx.StopNotifyAsync();
                }
                if (m_device != null)
                {
                    await m_device.DisconnectAsync();
                }
            }
            catch (Exception ex)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(ex));
                rtCode = ErrorServiceHandlerBase.ERR_BLUETOOTH_DISCONNECT_DEVICE_FAILED;
            }

            m_uartRxWatcher = null;
            m_uartRx = null;
            m_uartTx = null;
            m_device = null;

            return rtCode;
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

            // UartExchange frames the command and gathers the reply packets; this lambda only
            // writes the bytes. The write has no status to check, so it returns true, and a failed
            // D-Bus call surfaces as an exception instead.
            return await m_uart.sendAsync(command, async text =>
            {
                await m_uartTx.WriteValueAsync(text, new Dictionary<string, object>());
                return true;
            });
        }
    }
}
