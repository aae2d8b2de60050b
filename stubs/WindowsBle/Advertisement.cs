// Stand-in for the Windows BLE advertisement API (Windows.Devices.Bluetooth.Advertisement): the watcher
// replays the advertisements of the device file (DeviceFile.cs) as Received events.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;
using WindowsBle;

namespace Windows.Devices.Bluetooth.Advertisement
{
    public enum BluetoothLEScanningMode
    {
        Passive = 0,
        Active = 1,
    }

    /// <summary>
    /// The Windows enum also has Stopping (2) between Started and Stopped; this stub lacks it, so
    /// Stop moves Status straight to Stopped.
    /// </summary>
    public enum BluetoothLEAdvertisementWatcherStatus
    {
        Created = 0,
        Started = 1,
        Stopped = 3,
        Aborted = 4,
    }

    public class BluetoothLEManufacturerData
    {
        public ushort CompanyId { get; set; }
        public IBuffer Data { get; set; }
    }

    public class BluetoothLEAdvertisementDataSection
    {
        public byte DataType { get; set; }
        public IBuffer Data { get; set; }
    }

    public class BluetoothLEAdvertisement
    {
        public string LocalName { get; set; } = string.Empty;
        public IList<BluetoothLEManufacturerData> ManufacturerData { get; } = new List<BluetoothLEManufacturerData>();
        public IList<BluetoothLEAdvertisementDataSection> DataSections { get; } = new List<BluetoothLEAdvertisementDataSection>();

        private const byte TYPE_SHORTENED_LOCAL_NAME = 0x08;
        private const byte TYPE_COMPLETE_LOCAL_NAME = 0x09;
        private const byte TYPE_MANUFACTURER_SPECIFIC_DATA = 0xFF;

        // Splits advertising data (length, type, value structures) into sections, as the adapter does.
        internal static BluetoothLEAdvertisement parse(byte[] data)
        {
            BluetoothLEAdvertisement advertisement = new BluetoothLEAdvertisement();
            int index = 0;
            while (index < data.Length && data[index] > 0 && index + data[index] < data.Length)
            {
                int length = data[index];
                byte type = data[index + 1];
                byte[] value = new byte[length - 1];
                Array.Copy(data, index + 2, value, 0, value.Length);
                advertisement.DataSections.Add(new BluetoothLEAdvertisementDataSection { DataType = type, Data = new Windows.Storage.Streams.Buffer(value) });
                if (type == TYPE_COMPLETE_LOCAL_NAME || type == TYPE_SHORTENED_LOCAL_NAME)
                {
                    advertisement.LocalName = Encoding.UTF8.GetString(value);
                }
                else if (type == TYPE_MANUFACTURER_SPECIFIC_DATA && value.Length >= 2)
                {
                    byte[] manufacturerData = new byte[value.Length - 2];
                    Array.Copy(value, 2, manufacturerData, 0, manufacturerData.Length);
                    advertisement.ManufacturerData.Add(new BluetoothLEManufacturerData { CompanyId = (ushort)(value[0] | (value[1] << 8)), Data = new Windows.Storage.Streams.Buffer(manufacturerData) });
                }
                index += length + 1;
            }
            return advertisement;
        }
    }

    public class BluetoothLEAdvertisementReceivedEventArgs
    {
        public ulong BluetoothAddress { get; internal set; }
        public short RawSignalStrengthInDBm { get; internal set; }
        public BluetoothLEAdvertisement Advertisement { get; internal set; }
    }

    public class BluetoothLEAdvertisementWatcher
    {
        private CancellationTokenSource m_replay;

        /// <summary>
        /// The mode is kept, but the replay is the same for both values; on Windows, Active
        /// scanning also asks devices for scan responses.
        /// </summary>
        public BluetoothLEScanningMode ScanningMode { get; set; } = BluetoothLEScanningMode.Passive;
        public BluetoothLEAdvertisementWatcherStatus Status { get; private set; } = BluetoothLEAdvertisementWatcherStatus.Created;

        /// <summary>
        /// Only Received exists here; the Windows watcher also raises Stopped, even on an abort,
        /// while this Start just sets Status to Aborted.
        /// </summary>
        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;

        // Without a device file there is no radio: the watcher aborts.
        public void Start()
        {
            DeviceFile file = DeviceFile.read();
            if (file == null)
            {
                Status = BluetoothLEAdvertisementWatcherStatus.Aborted;
                return;
            }
            m_replay?.Cancel();
            CancellationTokenSource replay = new CancellationTokenSource();
            m_replay = replay;
            Status = BluetoothLEAdvertisementWatcherStatus.Started;
            Task.Run(() =>
            {
                foreach (AdvertisementLine line in file.Advertisements)
                {
                    if (replay.IsCancellationRequested)
                    {
                        return;
                    }
                    Received?.Invoke(this, new BluetoothLEAdvertisementReceivedEventArgs
                    {
                        BluetoothAddress = line.Address,
                        RawSignalStrengthInDBm = line.Rssi,
                        Advertisement = BluetoothLEAdvertisement.parse(line.Data),
                    });
                }
            });
        }

        public void Stop()
        {
            m_replay?.Cancel();
            Status = BluetoothLEAdvertisementWatcherStatus.Stopped;
        }
    }
}
