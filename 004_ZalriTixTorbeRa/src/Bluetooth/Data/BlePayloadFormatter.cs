/*
 * Builds and reads BLE advertising data held as hex strings. formatBluezDataPair writes a service
 * id and its value as "UUID:id;Buffer:hex". getPayloadFromServiceId turns a list of such strings,
 * plus a local name, into one hex payload: the flags record "020106", then one service-data record
 * per recognised service, then a name record. The extract methods go the other way, each scanning
 * a received hex payload on its own for manufacturer records, short service ids, a local name,
 * iBeacon or Eddystone fields, or a battery voltage. All members are static and only read the
 * static fields, so calls can come in any order.
 */
namespace ZalriTix.TorbeRa.Bluetooth.Data
{
    using JalnotorSoftwareCommon.Tools;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    public class BlePayloadFormatter
    {
        /// <summary>
        /// Marks the id part of a pair string written by formatBluezDataPair; getBufferValues does
        /// not strip it, since it reads only the part after KEY_SEP.
        /// </summary>
        private static string KEY_UUID = "UUID:";
        /// <summary>
        /// Marks the value part; getBufferValues removes it, together with BitConverter's dashes,
        /// to leave bare hex.
        /// </summary>
        private static string KEY_BUFFER = "Buffer:";
        /// <summary>
        /// Splits a pair string into its parts; getBufferValues keeps only the second part, so any
        /// text after a further ';' in the value is dropped.
        /// </summary>
        private static char KEY_SEP = ';';
        /// <summary>
        /// Start of every generated payload: length 02, type 01, value 06. isBluetoothPayload
        /// accepts it anywhere in a string, extractDeviceName only at the start.
        /// </summary>
        private static string START_BLE_GENERIC = "020106";
        /// <summary>
        /// Same record with value 04, accepted by the same two checks.
        /// </summary>
        private static string START_BLE_APPLE_GENERIC = "020104";
        /// <summary>
        /// A payload starting with this type byte is read by extractDeviceName as a bare name
        /// record whose length byte follows the type.
        /// </summary>
        private static string START_BLE_NAME_PART = "09";
        /// <summary>
        /// Caps a generated name at 15 characters, so its length byte (name plus type byte) is at
        /// most 16; extractDeviceName also passes it as the number base 16.
        /// </summary>
        private const int MAX_BLE_LEN = 16;

        /// <summary>
        /// Returns the value part of a "UUID:id;Buffer:hex" string as lowercase hex without dashes,
        /// so "UUID:x;Buffer:0A-1B" gives "0a1b". With no ';' the result is empty, which
        /// getPayloadFromServiceId turns into a record with no data bytes and length byte "03".
        /// </summary>
        private static string getBufferValues(string value)
        {
            string result = string.Empty;

            string[] valuesTab = value.Split(KEY_SEP);
            if (valuesTab.Length > 1)
            {
                result = valuesTab[1].Replace(KEY_BUFFER, string.Empty);
                result = result.Replace("-", string.Empty);
            }
            return result.ToLower();
        }

        /// <summary>
        /// True when key occurs and at least count characters follow its first occurrence, which
        /// keeps the Substring calls in extractServiceId in range. Example: a 4-char key at index 2
        /// of a 10-char payload leaves exactly 4 chars, so count 4 passes and count 6 fails.
        /// </summary>
        private static bool hasValueAfter(string payload, string key, int count)
        {
            int index = payload.IndexOf(key);
            return index >= 0 && index + key.Length + count <= payload.Length;
        }

        /// <summary>
        /// A substring match anywhere in the string, not only at the start, so a longer string
        /// holding either prefix counts.
        /// </summary>
        public static bool isBluetoothPayload(string payload)
        {
            // Check if contains BLE generic payload
            if (payload.Contains(START_BLE_GENERIC) || payload.Contains(START_BLE_APPLE_GENERIC))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Byte arrays are written with BitConverter.ToString, so {0x0A, 0x1B} becomes "0A-1B",
        /// which getBufferValues later turns back into "0a1b"; any other value is written with its
        /// ToString.
        /// </summary>
        public static string formatBluezDataPair(string key, object value)
        {
            string result = string.Empty;
            if(value is byte[] || value is byte[])
            {
                result = $"{KEY_UUID}{key}{KEY_SEP}{KEY_BUFFER}{BitConverter.ToString((byte[])value)}";
            } else {
                result = $"{KEY_UUID}{key}{KEY_SEP}{KEY_BUFFER}{value.ToString()}";
            }
            return result;
        }
        /// <summary>
        /// Services are processed in list order. Each id is matched by substring against the long
        /// uuids in the fixed order below, and only the first match counts, so an id that contains
        /// none of them adds nothing. The output mixes uppercase hex from X2 and ToHex with
        /// lowercase buffer hex.
        /// </summary>
        public static string getPayloadFromServiceId(List<string> serviceIds, string localname)
        {
            string result = string.Empty;
            // Every generated payload begins with this prefix, which is the first shape
            // extractDeviceName reads.
            result += START_BLE_GENERIC;
            foreach (string serviceId in serviceIds)
            {
                bool validUuid = false;
                string uuid = string.Empty;
                // Filter JALNOTOR services
                if (serviceId.Contains(JalnotorServiceConstant.UUID_TEMPERATURE))
                {
                    uuid = JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TEMPERATURE;
                    validUuid = true;
                }
                else if (serviceId.Contains(JalnotorServiceConstant.UUID_HUMIDITY))
                {
                    uuid = JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HUMIDITY;
                    validUuid = true;
                }
                else if (serviceId.Contains(JalnotorServiceConstant.UUID_ALERT_LEVEL))
                {
                    uuid = JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL;
                    validUuid = true;
                }
                else if (serviceId.Contains(JalnotorServiceConstant.UUID_ALERT_STATUS))
                {
                    uuid = JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_STATUS;
                    validUuid = true;
                }
                else if (serviceId.Contains(JalnotorServiceConstant.UUID_MAGNETIC_FLUX_DENSITY_3D))
                {
                    uuid = JalnotorServiceConstant.UUID_JALNOTOR_SHORT_MAGNETIC_FLUX_DENSITY_3D;
                    validUuid = true;
                }
                else if (serviceId.Contains(JalnotorServiceConstant.UUID_ANALOG))
                {
                    uuid = JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ANALOG;
                    validUuid = true;
                }
                else if (serviceId.Contains(JalnotorServiceConstant.UUID_HEIGHT))
                {
                    uuid = JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HEIGHT;
                    validUuid = true;
                }
                else if (serviceId.Contains(JalnotorServiceConstant.UUID_ALTITUDE))
                {
                    uuid = JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALTITUDE;
                    validUuid = true;
                }
                else if (serviceId.Contains(JalnotorServiceConstant.UUID_ALERT_NOTIFICATION))
                {
                    uuid = JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_NOTIFICATION;
                    validUuid = true;
                }
                else if (serviceId.Contains(JalnotorServiceConstant.UUID_VOLTAGE))
                {
                    uuid = JalnotorServiceConstant.UUID_JALNOTOR_SHORT_VOLTAGE;
                    validUuid = true;
                }
                else if (serviceId.Contains(JalnotorServiceConstant.UUID_ELECTRIC_CURRENT))
                {
                    uuid = JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ELECTRIC_CURRENT;
                    validUuid = true;
                }
                else if (serviceId.Contains(JalnotorServiceConstant.UUID_TIME_S_32))
                {
                    uuid = JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TIME_S_32;
                    validUuid = true;
                }
                // The length byte counts the type byte, the 2-byte uuid and the data bytes. With
                // values "0a1b" the length is 5, which gives "05" + "16" + uuid + "0a1b".
                if (validUuid)
                {
                    string values = getBufferValues(serviceId);
                    // values.Length / 2 is the byte count of the hex. X2 writes the total as two
                    // uppercase hex digits, so 14 data bytes give 17, written "11".
                    result += (values.Length / 2 + 3).ToString("X2");
                    // Type 16 is the BLE service-data record with a 16-bit uuid, which matches the
                    // two-byte short uuid written next.
                    result += "16";
                    result += uuid;
                    result += values;
                }
            }
            // The name record is appended only for a non-empty name, and always after all the
            // service records.
            if (!localname.Equals(string.Empty))
            {
                // Size if lower than MAX_BLE_LEN so set it; a longer name is cut to fit its length byte
                string name = localname.Substring(0, Math.Min(localname.Length, MAX_BLE_LEN - 1));
                // The length byte counts the name characters plus the type byte. For "Sensor" the
                // code writes "07", then "09", then "53656E736F72".
                result += (name.Length + 1).ToString("X2");
                result += "09";
                // ToHex gives "0x53 0x65 ...", and removing each "0x" and the spaces leaves two
                // hex digits per character.
                string hexa = name.ToHex().Replace("0x", "");
                hexa = hexa.Replace(" ", "");
                result += hexa;
            }
            return result;
        }

        /// <summary>
        /// Reads the manufacturer-specific record whose id is JALNOTOR_MANUFACTURER_ID and maps
        /// each sensor sub-record to a short service id with its raw hex value. The result is empty
        /// when the record is absent, too short, or a read runs out of range.
        /// </summary>
        public static List<Tuple<string, string>> extractManufacturerId(string payload)
        {
            List<Tuple<string, string>> result = new List<Tuple<string, string>>();

            int index = payload.IndexOf(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID);
            int last_index = payload.IndexOf(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID);
            int len = JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID.Length;
            // sizePos points at the length byte four hex chars before the first occurrence of the
            // id, and posStart at the byte just before the id. When the id is absent, IndexOf
            // gives -1, sizePos is -5, and the method returns early.
            int sizePos = (payload.IndexOf(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID) - 4);
            int posStart = (payload.IndexOf(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID) - 2);
            if (sizePos < 0)
            {
                // Does not contain manufacturer ID with its size
                return new List<Tuple<string, string>>();
            }
            // manufacturerId holds the two hex chars just before the id, not the id itself; they
            // are removed from data below.
            string manufacturerId = payload.Substring(posStart, 2);
            // The length byte counts bytes from posStart on, so it is doubled into hex chars: "05"
            // gives a 10-char slice starting at the byte before the id. A non-hex length byte
            // throws FormatException here, outside the try below.
            int size = Convert.ToInt32(payload.Substring(sizePos, 2), 16) * 2;
            if (size > payload.Length || (posStart + size) > payload.Length)
            {
                // Size doesn't fit with payload
                return new List<Tuple<string, string>>();
            }
            // data covers the record from the byte before the id through its last byte.
            string data = payload.Substring(posStart, size);
            Regex regex = new Regex(Regex.Escape(manufacturerId));
            // Removes only the first copy of the byte before the id, which is the one at the start
            // of data. The next line removes every copy of the id itself, leaving the sensor
            // sub-records.
            data = regex.Replace(data, "", 1);
            data = data.Replace(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID, "");
            // max bounds the loop. Each pass tries every sub-record prefix once in the fixed order
            // below, so one pass can consume several sub-records, and a pass that matches nothing
            // leaves data unchanged. The loop stops when data is empty or max reaches data's
            // current length; an unknown 2-char remainder ends it after two passes.
            int max = 0;
            // Any read past the end of payload or data throws ArgumentOutOfRangeException, and the
            // catch then returns an empty list, discarding the entries already found.
            try
            {
                do
                {
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_TEMPERATURE))
                    {
                        // The value is read from the whole payload just after the first occurrence
                        // of the prefix, not from data, as in the branches below; temperature
                        // takes 4 hex chars.
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_TEMPERATURE) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_TEMPERATURE.Length;
                        string val = payload.Substring(index, 4);
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TEMPERATURE, val));
                        // Replace with the first six chars removes every occurrence of that text
                        // in data, not only the leading one; the same holds for each removal
                        // below.
                        data = data.Replace(data.Substring(0, 6), "");
                    }
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_HUMIDITY))
                    {
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_HUMIDITY) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_HUMIDITY.Length;
                        // Humidity takes 2 hex chars and drops the first 4 chars of data.
                        string val = payload.Substring(index, 2);
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HUMIDITY, val));
                        data = data.Replace(data.Substring(0, 4), "");

                        // After humidity, a temperature reading is taken from data when its
                        // sub-record comes right after.
                        if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_TEMPERATURE))
                        {
                            index = data.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_TEMPERATURE) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_TEMPERATURE.Length;
                            val = data.Substring(index, 4);
                            result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TEMPERATURE, val));
                            data = data.Replace(data.Substring(0, 6), "");
                        }

                    }
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_MAGNETIC))
                    {
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_MAGNETIC) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_MAGNETIC.Length;
                        string val = payload.Substring(index, 4);
                        // MAGNETIC, MOVEMENT, DIGI_IN, DIGI_OUT and PIR sub-records all report
                        // under the alert level id. Each is followed by an alert status entry that
                        // tells them apart: "00" here, then "01", "02", "03" and "04".
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL, val));
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_STATUS, "00"));

                        data = data.Replace(data.Substring(0, 6), "");
                    }
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_MOVEMENT))
                    {
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_MOVEMENT) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_MOVEMENT.Length;
                        string val = payload.Substring(index, 4);
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL, val));
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_STATUS, "01"));

                        data = data.Replace(data.Substring(0, 6), "");
                    }
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_ANGULAR))
                    {
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_ANGULAR) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_ANGULAR.Length;
                        // ANGULAR takes 12 hex chars under the 3D flux id and drops 14 chars of
                        // data.
                        string val = payload.Substring(index, 12);
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_MAGNETIC_FLUX_DENSITY_3D, val));

                        data = data.Replace(data.Substring(0, 14), "");
                    }
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DIGI_IN))
                    {
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DIGI_IN) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DIGI_IN.Length;
                        string val = payload.Substring(index, 4);
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL, val));
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_STATUS, "02"));

                        data = data.Replace(data.Substring(0, 6), "");
                    }
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_ANALOG_IN_MV))
                    {
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_ANALOG_IN_MV) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_ANALOG_IN_MV.Length;
                        string val = payload.Substring(index, 4);
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ANALOG, val));

                        data = data.Replace(data.Substring(0, 6), "");
                    }
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DIGI_OUT))
                    {
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DIGI_OUT) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DIGI_OUT.Length;
                        // DIGI_OUT takes 12 hex chars as its level and drops 6 chars of data.
                        string val = payload.Substring(index, 12);
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL, val));
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_STATUS, "03"));

                        data = data.Replace(data.Substring(0, 6), "");
                    }
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_PIR))
                    {
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_PIR) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_PIR.Length;
                        string val = payload.Substring(index, 4);
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL, val));
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_STATUS, "04"));

                        data = data.Replace(data.Substring(0, 6), "");
                    }
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_PROXIR))
                    {
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_PROXIR) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_PROXIR.Length;
                        string val = payload.Substring(index, 4);
                        // PROXIR, TOUCH, DOT and ANALOG_IN_MA map to the height, altitude,
                        // notification and current ids, each with a 4-char value and 6 chars
                        // dropped.
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HEIGHT, val));

                        data = data.Replace(data.Substring(0, 6), "");
                    }
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_TOUCH))
                    {
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_TOUCH) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_TOUCH.Length;
                        string val = payload.Substring(index, 4);
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALTITUDE, val));

                        data = data.Replace(data.Substring(0, 6), "");
                    }
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DOT))
                    {
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DOT) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DOT.Length;
                        string val = payload.Substring(index, 4);
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_NOTIFICATION, val));

                        data = data.Replace(data.Substring(0, 6), "");
                    }
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_ANALOG_IN_MA))
                    {
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_ANALOG_IN_MA) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_ANALOG_IN_MA.Length;
                        string val = payload.Substring(index, 4);
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ELECTRIC_CURRENT, val));

                        data = data.Replace(data.Substring(0, 6), "");
                    }
                    if (data.StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DTM_TIMER))
                    {
                        index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DTM_TIMER) + JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_DTM_TIMER.Length;
                        // DTM_TIMER takes 4 hex chars under the TIME_S_32 id and drops 8 chars of
                        // data.
                        string val = payload.Substring(index, 4);
                        result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TIME_S_32, val));

                        data = data.Replace(data.Substring(0, 8), "");
                    }
                    max++;
                } while (data.Length > 0 && max < data.Length);
            }
            catch (ArgumentOutOfRangeException)
            {
                // Values don't fit with payload
                return new List<Tuple<string, string>>();
            }
            return result;
        }

        /// <summary>
        /// Looks for each short service id anywhere in the payload, ignoring record boundaries, and
        /// reads a fixed-width value after its first occurrence: 2 hex chars for humidity and alert
        /// status, 12 for 3D flux, 6 for TIME_S_32, and 4 for the rest. hasValueAfter skips an id
        /// whose value would run past the end. Results come in the order of the checks, at most one
        /// per id, whatever their order in the payload.
        /// </summary>
        public static List<Tuple<string, string>> extractServiceId(string payload)
        {
            List<Tuple<string, string>> result = new List<Tuple<string, string>>();

            if (payload.Contains(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TEMPERATURE) && hasValueAfter(payload, JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TEMPERATURE, 4))
            {
                int index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TEMPERATURE) + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TEMPERATURE.Length;
                string val = payload.Substring(index, 4);
                result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TEMPERATURE, val));

            }
            if (payload.Contains(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HUMIDITY) && hasValueAfter(payload, JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HUMIDITY, 2))
            {
                int index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HUMIDITY) + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HUMIDITY.Length;
                string val = payload.Substring(index, 2);
                result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HUMIDITY, val));
            }
            if (payload.Contains(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL) && hasValueAfter(payload, JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL, 4))
            {
                int index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL) + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL.Length;
                string val = payload.Substring(index, 4);
                result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_LEVEL, val));

            }
            if (payload.Contains(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_STATUS) && hasValueAfter(payload, JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_STATUS, 2))
            {
                int index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_STATUS) + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_STATUS.Length;
                string val = payload.Substring(index, 2);
                result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_STATUS, val));
            }
            if (payload.Contains(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_MAGNETIC_FLUX_DENSITY_3D) && hasValueAfter(payload, JalnotorServiceConstant.UUID_JALNOTOR_SHORT_MAGNETIC_FLUX_DENSITY_3D, 12))
            {
                int index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_MAGNETIC_FLUX_DENSITY_3D) + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_MAGNETIC_FLUX_DENSITY_3D.Length;
                string val = payload.Substring(index, 12);
                result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_MAGNETIC_FLUX_DENSITY_3D, val));

            }
            if (payload.Contains(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ANALOG) && hasValueAfter(payload, JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ANALOG, 4))
            {
                int index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ANALOG) + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ANALOG.Length;
                string val = payload.Substring(index, 4);
                result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ANALOG, val));
            }
            if (payload.Contains(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_RAINFALL) && hasValueAfter(payload, JalnotorServiceConstant.UUID_JALNOTOR_SHORT_RAINFALL, 4))
            {
                int index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_RAINFALL) + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_RAINFALL.Length;
                string val = payload.Substring(index, 4);
                result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_RAINFALL, val));
            }
            if (payload.Contains(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HEIGHT) && hasValueAfter(payload, JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HEIGHT, 4))
            {
                int index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HEIGHT) + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HEIGHT.Length;
                string val = payload.Substring(index, 4);
                result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_HEIGHT, val));

            }
            if (payload.Contains(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALTITUDE) && hasValueAfter(payload, JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALTITUDE, 4))
            {
                int index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALTITUDE) + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALTITUDE.Length;
                string val = payload.Substring(index, 4);
                result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALTITUDE, val));

            }
            if (payload.Contains(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_NOTIFICATION) && hasValueAfter(payload, JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_NOTIFICATION, 4))
            {
                int index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_NOTIFICATION) + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_NOTIFICATION.Length;
                string val = payload.Substring(index, 4);
                result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ALERT_NOTIFICATION, val));
            }
            if (payload.Contains(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_VOLTAGE) && hasValueAfter(payload, JalnotorServiceConstant.UUID_JALNOTOR_SHORT_VOLTAGE, 4))
            {
                int index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_VOLTAGE) + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_VOLTAGE.Length;
                string val = payload.Substring(index, 4);
                result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_VOLTAGE, val));
            }
            if (payload.Contains(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ELECTRIC_CURRENT) && hasValueAfter(payload, JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ELECTRIC_CURRENT, 4))
            {
                int index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ELECTRIC_CURRENT) + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ELECTRIC_CURRENT.Length;
                string val = payload.Substring(index, 4);
                result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_ELECTRIC_CURRENT, val));
            }
            if (payload.Contains(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TIME_S_32) && hasValueAfter(payload, JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TIME_S_32, 6))
            {
                int index = payload.IndexOf(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TIME_S_32) + JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TIME_S_32.Length;
                string val = payload.Substring(index, 6);
                result.Add(new Tuple<string, string>(JalnotorServiceConstant.UUID_JALNOTOR_SHORT_TIME_S_32, val));
            }
            return result;
        }

        /// <summary>
        /// Reads a local-name record in one of two shapes and decodes its bytes as UTF-8. Any
        /// exception, such as a non-hex length byte or a slice out of range, gives an empty string.
        /// </summary>
        public static string extractDeviceName(string payload)
        {
            string result = string.Empty;
            try
            {
                if (payload.StartsWith(START_BLE_GENERIC) || payload.StartsWith(START_BLE_APPLE_GENERIC))
                {
                    // For a payload starting with a flags prefix, the name is taken at the last
                    // "09" in the string, with its length byte just before it. Example:
                    // "020106070953656e736f72" has "09" at 8 and "07" at 6, so 6 bytes (12 chars)
                    // are read from 10, giving "Sensor"; 10 + 12 = 22 fits the 22-char payload. A
                    // later "09" inside other hex would be picked instead.
                    int last_index = payload.LastIndexOf("09");
                    if (last_index > 0 && (last_index - 2) > 0)
                    {
                        int len_local_name = Convert.ToInt32(payload.Substring(last_index - 2, 2), 16) - 1;
                        if (len_local_name > 0 && ((last_index + 2) + (len_local_name * 2)) <= payload.Length)
                        {
                            byte[] data = ConversionTools.ToByteArray(payload.Substring(last_index + 2, len_local_name * 2));
                            result = Encoding.UTF8.GetString(data);
                        }
                    }
                    return result;

                }
                else if (payload.StartsWith(START_BLE_NAME_PART))
                {
                    // Manage BLE name value part
                    int start_pos = payload.IndexOf("09");
                    // Here start_pos is 0, since the payload starts with "09". The length byte
                    // follows the type and includes it, so len * 2 - 2 chars are read from 4:
                    // "090753656e736f72" gives "Sensor". MAX_BLE_LEN serves as the number base 16.
                    if (start_pos >= 0)
                    {
                        // If a start found
                        int len = Convert.ToInt32(payload.Substring(start_pos + 2, 2), MAX_BLE_LEN);
                        if (len > 0)
                        {
                            byte[] data = ConversionTools.ToByteArray(payload.Substring(start_pos + 4, len * 2 - 2));
                            result = Encoding.UTF8.GetString(data);
                        }
                    }
                    return result;
                }
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Finds the first record holding JALNOTOR_MANUFACTURER_ID, ignoring case. It returns the
        /// lowercase content without the byte before the id, without the id, and without
        /// JALNOTOR_MANUFACTURER_ID_PREFIX if present. There is no try, so a non-hex length byte
        /// throws FormatException to the caller.
        /// </summary>
        public static string extractManufacturerIdName(string payload)
        {
            string result = string.Empty;
            int index = payload.ToLower().IndexOf(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID.ToLower());
            int last_index = payload.ToLower().IndexOf(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID.ToLower());
            int len = JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID.Length;
            int sizePos = (payload.ToLower().IndexOf(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID.ToLower()) - 4);
            int posStart = (payload.ToLower().IndexOf(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID.ToLower()) - 2);
            if (sizePos < 0)
            {
                // Does not contain manufacturer ID with its size
                return result;
            }
            string manufacturerId = payload.Substring(posStart, 2);
            int size = Convert.ToInt32(payload.Substring(sizePos, 2), 16) * 2;
            if (size > payload.Length || (posStart + size) > payload.Length)
            {
                // Size doesn't fit with payload
                return result;
            }
            string data = payload.ToLower().Substring(posStart, size);
            // Removes every copy of that two-char text anywhere in data, not only the first as
            // extractManufacturerId does.
            data = data.ToLower().Replace(manufacturerId.ToLower(), "");
            data = data.ToLower().Replace(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID.ToLower(), "");
            // StartsWith compares against lowercased data, so the prefix matches only if the
            // constant is lowercase; the prefix is cut only when something follows it.
            if (data.ToLower().StartsWith(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID_PREFIX) && (data.Length - JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID_PREFIX.Length) > 0)
            {
                data = data.ToLower().Substring(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID_PREFIX.Length, data.Length - JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID_PREFIX.Length);
            }
            // Content shorter than 12 hex chars (6 bytes) gives an empty string.
            if (data.Length >= 12)
            {
                result = data;
            }
            return result;
        }

        /// <summary>
        /// Reads iBeacon fields from the first record holding APPLE_MANUFACTURER_ID: a 32-char
        /// uuid, a 4-char major and a 4-char minor, all lowercase hex. A missing or short record
        /// gives three empty strings; a non-hex length byte throws FormatException.
        /// </summary>
        public static Tuple<string, string, string> extractIbeacon(string payload)
        {
            string uuid = string.Empty;
            string major = string.Empty;
            string minor = string.Empty;
            int index = payload.ToLower().IndexOf(JalnotorServiceConstant.APPLE_MANUFACTURER_ID.ToLower());
            int last_index = payload.ToLower().IndexOf(JalnotorServiceConstant.APPLE_MANUFACTURER_ID.ToLower()) + JalnotorServiceConstant.APPLE_MANUFACTURER_ID.ToLower().Length;
            int sizePos = (payload.ToLower().IndexOf(JalnotorServiceConstant.APPLE_MANUFACTURER_ID.ToLower()) - 4);
            int posStart = (payload.ToLower().IndexOf(JalnotorServiceConstant.APPLE_MANUFACTURER_ID.ToLower()) - 2);
            if(index < 0 || last_index < 0 || sizePos < 0 || posStart < 0)
            {
                // Does not contain apple manufacturer ID
                return new Tuple<string, string, string>(string.Empty, string.Empty, string.Empty);
            }
            string manufacturerId = payload.Substring(posStart, 2);
            // Same layout as in extractManufacturerId: the length byte four chars before the id,
            // doubled into hex chars, sets how much is taken from the byte before the id.
            int size = Convert.ToInt32(payload.Substring(sizePos, 2), 16) * 2;
            if (size > payload.Length || (posStart + size) > payload.Length)
            {
                // Size doesn't fit with payload
                return new Tuple<string, string, string>(string.Empty, string.Empty, string.Empty);
            }
            string data = payload.Substring(posStart, size);
            // The first 10 hex chars (5 bytes) of the slice are skipped, and the remainder must
            // hold at least 40. Example: length byte "1a" is 26 bytes, a 52-char slice, leaving
            // 42. The uuid is then chars 0-31, major 32-35 and minor 36-39, and the last 2 are not
            // read.
            if (data.ToLower().Length > 10)
            {
                data = data.ToLower().Substring(10, data.ToLower().Length - 10);
                if (data.Length >= 40)
                {
                    uuid = data.Substring(0, 32);
                    major = data.Substring(32, 4);
                    minor = data.Substring(36, 4);
                }
            }

            return new Tuple<string, string, string>(uuid, major, minor); ;
        }

        /// <summary>
        /// Reads the ids after the last occurrence of GOOGLE_MANUFACTURER_ID. start skips the id
        /// and two further bytes, then 32 hex chars split into a 20-char (10-byte) namespace and a
        /// 12-char (6-byte) instance. Hex case is kept as in the payload; a missing id or a short
        /// payload gives two empty strings.
        /// </summary>
        public static Tuple<string, string> extractEddystone(string payload)
        {
            string namespaceId = string.Empty;
            string instanceId = string.Empty;
            if (payload.ToLower().Contains(JalnotorServiceConstant.GOOGLE_MANUFACTURER_ID.ToLower()))
            {
                int start = payload.ToLower().LastIndexOf(JalnotorServiceConstant.GOOGLE_MANUFACTURER_ID.ToLower()) + JalnotorServiceConstant.GOOGLE_MANUFACTURER_ID.Length + 2 + 2;
                if (payload.Length >= (start + 32))
                {
                    string data = payload.Substring(start, 32);
                    if (data.Length >= 32)
                    {
                        namespaceId = data.Substring(0, 20);
                        instanceId = data.Substring(20, 12);
                    }
                }
            }
            return new Tuple<string, string>(namespaceId, instanceId);
        }
        /// <summary>
        /// Returns the battery voltage in volts, read from the last Jalnotor manufacturer record.
        /// It gives 0.0 when the record is absent, malformed or of another shape.
        /// </summary>
        public static double extractBattVoltage(string payload)
        {
            double value = 0.0;
            try
            {
                // Uses the last record, unlike the other readers. An index below 4 means the id is
                // absent (-1) or there is no room for the length byte and the byte before it.
                int index = payload.ToLower().LastIndexOf(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID.ToLower());

                if (index < 4)
                {
                    return 0.0;
                }
                int len = JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID.Length;

                int sizePos = (index - 4);
                int posStart = (index - 2);
                string manufacturerId = payload.Substring(posStart, 2);
                int size = Convert.ToInt32(payload.Substring(sizePos, 2), 16) * 2;
                if (size > payload.Length || (posStart + size) > payload.Length)
                {
                    // Size doesn't fit with payload
                    return 0.0;
                }
                string data = payload.ToLower().Substring(posStart, size);
                // Every copy of the byte before the id and of the id is removed, which should
                // leave only the battery sub-record.
                data = data.ToLower().Replace(manufacturerId.ToLower(), "");
                data = data.ToLower().Replace(JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID.ToLower(), "");
                if (data.ToLower().StartsWith(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_BATT) && (data.Length - JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_BATT.Length) > 0)
                {
                    data = data.ToLower().Substring(JalnotorServiceConstant.UUID_JALNOTOR_MAN_SHORT_BATT.Length, data.Length - JalnotorServiceConstant.JALNOTOR_MANUFACTURER_ID_PREFIX.Length);
                    // Only a remainder of exactly 4 hex chars is used; any Substring or parse
                    // failure is caught below and gives 0.0.
                    if (data.Length == 4)
                    {

                        // The two bytes are little-endian thousandths of a volt: "e80c" becomes
                        // "0ce8" = 3304, returned as 3.304.
                        string hexValue = data.Substring(2, 2) + data.Substring(0, 2);
                        value = (double)(int.Parse(hexValue, NumberStyles.HexNumber)) / 1000;

                    }
                }
            }
            catch
            {
                value = 0.0;
            }
            return value;
        }

        /// <summary>
        /// Takes hex chars 8-9 and 6-7 of blocValue, drops any dashes among them, and parses the
        /// pair as one hex number with the two bytes swapped: "001122e80c" gives "0c" + "e8" =
        /// 3304. Unlike extractBattVoltage, the result is not divided by 1000, and parse errors are
        /// not caught.
        /// </summary>
        public static double GetBattVoltage(string blocValue)
        {
            return (Convert.ToInt32((new string(blocValue.Skip(8).Take(2).ToArray())).Replace("-", "") + (new string(blocValue.Skip(6).Take(2).ToArray())).Replace("-", ""), 16));
        }
    }
}
