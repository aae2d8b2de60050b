using System;
using System.Collections.Generic;

namespace lanlaZa.Model.Bluetooth
{
    /// <summary>
    /// One scanned BLE advertisement, as the Bluetooth connectors fill it and the device handler
    /// keeps it (latest reading per MAC address).
    /// </summary>
    public class BleScannedDevice
    {
        private const string KEY_SEPARATOR = ";";

        public DateTime timestamp;
        public string localname;
        public string macaddress;
        public int rssi;
        public string payload;
        public bool hasServiceData;
        public List<string> serviceData;
        public bool hasManufacturerData;
        public List<string> manufacturerData;

        /// <summary>
        /// One CSV line of the reading, without the timestamp, so that two readings with the same
        /// content give the same line.
        /// </summary>
        public string getCsv()
        {
            return string.Join(KEY_SEPARATOR,
                               macaddress,
                               localname,
                               rssi,
                               payload,
                               (serviceData == null) ? string.Empty : string.Join("|", serviceData),
                               (manufacturerData == null) ? string.Empty : string.Join("|", manufacturerData));
        }

        /// <summary>
        /// Takes the values of a newer reading of the same device.
        /// </summary>
        public void update(BleScannedDevice device)
        {
            this.timestamp = device.timestamp;
            this.localname = device.localname;
            this.macaddress = device.macaddress;
            this.rssi = device.rssi;
            this.payload = device.payload;
            this.hasServiceData = device.hasServiceData;
            this.serviceData = (device.serviceData == null) ? null : new List<string>(device.serviceData);
            this.hasManufacturerData = device.hasManufacturerData;
            this.manufacturerData = (device.manufacturerData == null) ? null : new List<string>(device.manufacturerData);
        }
    }
}
