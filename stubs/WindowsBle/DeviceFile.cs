// Stand-in for the BLE devices around the Windows Bluetooth adapter: a plain text file that the run names
// in the environment variable JALNOTOR_BLE_DEVICE_FILE (else devices.txt beside the program). It is read
// again each time a watcher starts and each time a device is opened.
//
//   adv;<mac>;<rssi>;<advertising data hex>     one advertisement, replayed once per watcher start, in file order
//                                              (advertising data as sent on air: length, type, value structures)
//   reply;<mac>;<command text>;<reply text>     what the device at <mac> notifies on its UART when it receives
//                                              <command text>; a device appears in an adv or a reply line
//   lines starting with # and blank lines are skipped; <mac> as AA:BB:CC:DD:EE:FF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace WindowsBle
{
    internal class AdvertisementLine
    {
        public ulong Address;
        public short Rssi;
        public byte[] Data;
    }

    internal class DeviceFile
    {
        public const string ENV_DEVICE_FILE = "JALNOTOR_BLE_DEVICE_FILE";

        public readonly List<AdvertisementLine> Advertisements = new List<AdvertisementLine>();
        // (address, command text) -> reply text
        public readonly Dictionary<(ulong, string), string> Replies = new Dictionary<(ulong, string), string>();
        public readonly HashSet<ulong> Devices = new HashSet<ulong>();

        public static string getPath()
        {
            return Environment.GetEnvironmentVariable(ENV_DEVICE_FILE) ?? Path.Combine(AppContext.BaseDirectory, "devices.txt");
        }

        // Null when the file does not exist (no radio, no device).
        public static DeviceFile read()
        {
            string path = getPath();
            if (!File.Exists(path))
            {
                return null;
            }
            DeviceFile file = new DeviceFile();
            int lineNumber = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNumber++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] fields = line.Split(';', 4);
                if (fields.Length != 4 || (fields[0] != "adv" && fields[0] != "reply"))
                {
                    throw new FormatException($"{path}:{lineNumber}: expected adv;mac;rssi;hex or reply;mac;command;reply");
                }
                ulong address = parseAddress(fields[1]);
                file.Devices.Add(address);
                if (fields[0] == "adv")
                {
                    file.Advertisements.Add(new AdvertisementLine { Address = address, Rssi = short.Parse(fields[2], CultureInfo.InvariantCulture), Data = Convert.FromHexString(fields[3].Trim()) });
                }
                else
                {
                    file.Replies[(address, fields[2])] = fields[3];
                }
            }
            return file;
        }

        private static ulong parseAddress(string mac)
        {
            return ulong.Parse(mac.Trim().Replace(":", ""), NumberStyles.HexNumber);
        }
    }
}
