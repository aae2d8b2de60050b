/*
 * Turns one Bluetooth LE advertisement into a BleScannedDevice, from either a BlueZ D-Bus
 * Device1Properties snapshot or a Windows advertisement event. Both overloads stamp the local
 * time, copy the name, address and signal strength, and render service and manufacturer data as
 * hex text with dash-separated bytes. Any exception is logged with its message and the partly
 * filled object is still returned, so callers never get null but cannot assume every field was
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using bluez.DBus;
using melvoFen.Core.Configuration;
using lanlaZa.Model.Bluetooth;
using JalnotorSoftwareCommon.Log;
using JalnotorSoftwareCommon.Tools;
using ZalriTix.TorbeRa.Bluetooth.Data;


using Windows.Devices.Bluetooth.Advertisement;
using Windows.Storage.Streams;
using System.Text.RegularExpressions;



namespace melvoFen.Core.Wrapper
{
    public class WrapScanDevicesBle
    {

        public static BleScannedDevice getScannedDevice(Device1Properties rpiObject)
        {
            BleScannedDevice oScannedDevice = new BleScannedDevice();

            try
            {
                oScannedDevice.timestamp = DateTime.Now;
                oScannedDevice.localname = rpiObject.Alias;
                oScannedDevice.macaddress = rpiObject.Address;
                oScannedDevice.rssi = rpiObject.RSSI;
                // Payload starts empty and is only replaced when service data is present, so a
                // device without it keeps an empty string rather than null.
                oScannedDevice.payload = string.Empty;

                // Both lists and their flags are only touched when the dictionaries hold entries;
                // otherwise they keep whatever BleScannedDevice starts with.
                if (rpiObject.ServiceData != null && rpiObject.ServiceData.Count > 0)
                {
                    oScannedDevice.hasServiceData = true;
                    oScannedDevice.serviceData = new List<string>();
                    foreach (var serviceData in rpiObject.ServiceData)
                    {
                        // Byte arrays become dashed hex, so key K with bytes 0x01 0xA2 gives
                        // "UUID:K;Buffer:01-A2"; any other value falls back to its ToString text.
                        if (serviceData.Value is System.Byte[] || serviceData.Value is byte[])
                        {
                            oScannedDevice.serviceData.Add($"UUID:{serviceData.Key};Buffer:{BitConverter.ToString(serviceData.Value as byte[])}");
                        }
                        else
                        {
                            oScannedDevice.serviceData.Add($"UUID:{serviceData.Key};Buffer:{serviceData.Value.ToString()}");
                        }
                    }

                    // The formatter receives the finished list of text entries and the alias, not
                    // the raw bytes.
                    oScannedDevice.payload = BlePayloadFormatter.getPayloadFromServiceId(oScannedDevice.serviceData, oScannedDevice.localname);
                }

                if (rpiObject.ManufacturerData != null && rpiObject.ManufacturerData.Count > 0)
                {
                    oScannedDevice.hasManufacturerData = true;
                    oScannedDevice.manufacturerData = new List<string>();

                    foreach (var manufacturerData in rpiObject.ManufacturerData)
                    {
                        if (manufacturerData.Value is System.Byte[] || manufacturerData.Value is byte[])
                        {
                            // Manufacturer entries use the same UUID:...;Buffer:... layout, with
                            // the dictionary key written after UUID.
                            oScannedDevice.manufacturerData.Add(String.Format("UUID:{0};Buffer:{1}", manufacturerData.Key, BitConverter.ToString(manufacturerData.Value as byte[])));
                        }
                        else
                        {
                            oScannedDevice.manufacturerData.Add(String.Format("UUID:{0};Buffer:{1}", manufacturerData.Key, manufacturerData.Value.ToString()));
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Only the exception message is logged, and the partly filled device is still
                // returned below.
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem("Failed to parse received bluetooth advertisement: " + ex.Message));
            }

            return oScannedDevice;
        }


        public static BleScannedDevice getScannedDevice(BluetoothLEAdvertisementReceivedEventArgs windowsObject)
        {
            BleScannedDevice oScannedDevice = new BleScannedDevice();

            try
            {
                // Raw received signal strength in dBm, copied unchanged.
                oScannedDevice.rssi = windowsObject.RawSignalStrengthInDBm;
                oScannedDevice.localname = windowsObject.Advertisement.LocalName;
                // Inserts a colon after every hex pair except the last, so 0xAABBCCDDEEFF becomes
                // "AA:BB:CC:DD:EE:FF". The 48-bit address is written with its 12 digits, leading
                // zeros included, so it always gives six pairs.
                oScannedDevice.macaddress = Regex.Replace(String.Format("{0:X12}", windowsObject.BluetoothAddress), "([0-9A-F]{2})(?!$)", "$1:");
                // The timestamp is the local time at which this method runs; the event's own
                // timestamp is not used.
                oScannedDevice.timestamp = DateTime.Now;
                // Unlike the BlueZ overload, both lists are always created and both flags reset
                // before any data is read, so the lists are non-null unless an earlier line threw.
                oScannedDevice.manufacturerData = new List<string>();
                oScannedDevice.hasManufacturerData = false;

                if (windowsObject.Advertisement.ManufacturerData.Count > 0)
                {
                    oScannedDevice.hasManufacturerData = true;

                    foreach (BluetoothLEManufacturerData manufacturerData in windowsObject.Advertisement.ManufacturerData)
                    {
                        // The array is sized from the buffer length, so ReadBytes fills it
                        // exactly.
                        byte[] data = new byte[manufacturerData.Data.Length];

                        using (var reader = DataReader.FromBuffer(manufacturerData.Data))
                        {
                            reader.ReadBytes(data);

                            // The company id is written in hex without padding, so id 0x4C with
                            // bytes 01 02 becomes "0x4C: 01-02".
                            oScannedDevice.manufacturerData.Add(String.Format("0x{0}: {1}",
                                                                             manufacturerData.CompanyId.ToString("X"),
                                                                             BitConverter.ToString(data)));
                        }
                    }
                }

                oScannedDevice.serviceData = new List<string>();
                oScannedDevice.hasServiceData = false;

                if (windowsObject.Advertisement.DataSections.Count > 0)
                {
                    List<byte> payload = new List<byte>();
                    // Here serviceData holds the hex of every advertisement data section, whatever
                    // its type, not only service-data sections.
                    oScannedDevice.hasServiceData = true;

                    foreach (BluetoothLEAdvertisementDataSection section in windowsObject.Advertisement.DataSections)
                    {
                        // Each section is written as length byte, then type byte, then data, as on
                        // air. The length counts the data plus one, for example 3 data bytes give a
                        // length of 4.
                        payload.Add((byte)(section.Data.Length + 1));
                        payload.Add(section.DataType);

                        byte[] data = new byte[section.Data.Length];

                        using (var reader = DataReader.FromBuffer(section.Data))
                        {
                            reader.ReadBytes(data);
                            payload.AddRange(data);

                            string sHexa = BitConverter.ToString(data);
                            oScannedDevice.serviceData.Add(sHexa);
                        }
                    }

                    // The rebuilt length-type-data bytes are turned into text by ConversionTools
                    // to form the payload field.
                    oScannedDevice.payload = ConversionTools.ByteArrayToString(payload.ToArray());
                }
            }

            catch (Exception ex)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem("Failed to parse received bluetooth advertisement: " + ex.Message));
            }

            return oScannedDevice;
        }
    }
}
