// Stand-in for the Windows BLE device and GATT API (Windows.Devices.Bluetooth,
// Windows.Devices.Bluetooth.GenericAttributeProfile) and for the device at the other end: a device of the
// device file (DeviceFile.cs) offers the Nordic UART service; text written to its write characteristic is
// answered on its notify characteristic with the file's reply for that text (no reply line: no answer).
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Windows.Storage.Streams;
using WindowsBle;

namespace Windows.Devices.Bluetooth
{
    public class BluetoothLEDevice : IDisposable
    {
        // The device's GATT table: the Nordic UART service (UUIDs as in 004's BleMqttMessageFactory).
        internal static readonly Guid UUID_NORDIC_UART_SERVICE = new Guid("6e400001-b5a3-f393-e0a9-e50e24dcca9e");
        internal static readonly Guid UUID_NORDIC_UART_WRITE = new Guid("6e400002-b5a3-f393-e0a9-e50e24dcca9e");
        internal static readonly Guid UUID_NORDIC_UART_NOTIFY = new Guid("6e400003-b5a3-f393-e0a9-e50e24dcca9e");

        private readonly ulong m_address;
        private readonly DeviceFile m_file;
        private readonly GattDeviceService m_uart;

        private BluetoothLEDevice(ulong address, DeviceFile file)
        {
            m_address = address;
            m_file = file;
            m_uart = new GattDeviceService(this);
        }

        // Connected from opening until disposed.
        internal bool Connected { get; private set; } = true;

        // Null when no device of the file has this address.
        public static IAsyncOperation<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress)
        {
            return new AsyncOperation<BluetoothLEDevice>(Task.Run(() =>
            {
                DeviceFile file = DeviceFile.read();
                return (file != null && file.Devices.Contains(bluetoothAddress)) ? new BluetoothLEDevice(bluetoothAddress, file) : null;
            }));
        }

        public IAsyncOperation<GattDeviceServicesResult> GetGattServicesForUuidAsync(Guid serviceUuid)
        {
            GattDeviceServicesResult result = new GattDeviceServicesResult { Status = GattCommunicationStatus.Unreachable, Services = new List<GattDeviceService>() };
            if (Connected)
            {
                result.Status = GattCommunicationStatus.Success;
                if (serviceUuid == UUID_NORDIC_UART_SERVICE)
                {
                    result.Services = new List<GattDeviceService> { m_uart };
                }
            }
            return new AsyncOperation<GattDeviceServicesResult>(Task.FromResult(result));
        }

        // The reply of the device to a command text, or null.
        internal string getReply(string command)
        {
            return m_file.Replies.TryGetValue((m_address, command), out string reply) ? reply : null;
        }

        public void Dispose()
        {
            Connected = false;
        }
    }
}

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    /// <summary>
    /// Windows also defines AccessDenied (3), which this stub lacks and so never returns.
    /// </summary>
    public enum GattCommunicationStatus
    {
        Success = 0,
        Unreachable = 1,
        ProtocolError = 2,
    }

    /// <summary>
    /// Windows also defines Indicate (2); here any value other than None turns notifications on.
    /// </summary>
    public enum GattClientCharacteristicConfigurationDescriptorValue
    {
        None = 0,
        Notify = 1,
    }

    public class GattDeviceServicesResult
    {
        public GattCommunicationStatus Status { get; internal set; }
        public IReadOnlyList<GattDeviceService> Services { get; internal set; }
    }

    public class GattCharacteristicsResult
    {
        public GattCommunicationStatus Status { get; internal set; }
        public IReadOnlyList<GattCharacteristic> Characteristics { get; internal set; }
    }

    public class GattValueChangedEventArgs
    {
        public IBuffer CharacteristicValue { get; internal set; }
    }

    public class GattDeviceService : IDisposable
    {
        private readonly BluetoothLEDevice m_device;
        private readonly GattCharacteristic m_write;
        private readonly GattCharacteristic m_notify;

        internal GattDeviceService(BluetoothLEDevice device)
        {
            m_device = device;
            m_notify = new GattCharacteristic(device, BluetoothLEDevice.UUID_NORDIC_UART_NOTIFY, null);
            m_write = new GattCharacteristic(device, BluetoothLEDevice.UUID_NORDIC_UART_WRITE, m_notify);
        }

        public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsForUuidAsync(Guid characteristicUuid)
        {
            GattCharacteristicsResult result = new GattCharacteristicsResult { Status = GattCommunicationStatus.Unreachable, Characteristics = new List<GattCharacteristic>() };
            if (m_device.Connected)
            {
                result.Status = GattCommunicationStatus.Success;
                List<GattCharacteristic> found = new List<GattCharacteristic>();
                foreach (GattCharacteristic characteristic in new[] { m_write, m_notify })
                {
                    if (characteristic.Uuid == characteristicUuid)
                    {
                        found.Add(characteristic);
                    }
                }
                result.Characteristics = found;
            }
            return new AsyncOperation<GattCharacteristicsResult>(Task.FromResult(result));
        }

        public void Dispose()
        {
        }
    }

    public class GattCharacteristic
    {
        private readonly BluetoothLEDevice m_device;
        // For the write characteristic: where the device notifies its replies.
        private readonly GattCharacteristic m_replyTo;
        private bool m_notifying;

        internal GattCharacteristic(BluetoothLEDevice device, Guid uuid, GattCharacteristic replyTo)
        {
            m_device = device;
            Uuid = uuid;
            m_replyTo = replyTo;
        }

        public Guid Uuid { get; }

        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        public IAsyncOperation<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            if (!m_device.Connected)
            {
                return new AsyncOperation<GattCommunicationStatus>(Task.FromResult(GattCommunicationStatus.Unreachable));
            }
            m_notifying = clientCharacteristicConfigurationDescriptorValue != GattClientCharacteristicConfigurationDescriptorValue.None;
            return new AsyncOperation<GattCommunicationStatus>(Task.FromResult(GattCommunicationStatus.Success));
        }

        // The device reads the value as UTF-8 text and, when the file holds a reply to it, notifies it.
        public IAsyncOperation<GattCommunicationStatus> WriteValueAsync(IBuffer value)
        {
            if (!m_device.Connected)
            {
                return new AsyncOperation<GattCommunicationStatus>(Task.FromResult(GattCommunicationStatus.Unreachable));
            }
            if (m_replyTo == null)
            {
                return new AsyncOperation<GattCommunicationStatus>(Task.FromResult(GattCommunicationStatus.ProtocolError));
            }
            string reply = m_device.getReply(Encoding.UTF8.GetString(((Windows.Storage.Streams.Buffer)value).Bytes));
            if (reply != null)
            {
                Task.Run(() => m_replyTo.notify(Encoding.UTF8.GetBytes(reply)));
            }
            return new AsyncOperation<GattCommunicationStatus>(Task.FromResult(GattCommunicationStatus.Success));
        }

        private void notify(byte[] value)
        {
            if (m_notifying && m_device.Connected)
            {
                ValueChanged?.Invoke(this, new GattValueChangedEventArgs { CharacteristicValue = new Windows.Storage.Streams.Buffer(value) });
            }
        }
    }
}
