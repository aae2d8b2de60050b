/*
 * Decodes a binary stream made of blocks and recovers BleDevice objects from concatenated XML.
 * Each block is a one-byte id, a four-byte big-endian length and that many value bytes. All the
 * numeric readers treat data as big-endian and reverse the bytes on little-endian hosts before
 * BitConverter runs. getListString walks consecutive blocks through getBlock and getString, while
 * getFromXml cuts the XML at each closing BleDevice tag and hands every piece to
 * BleDevice.xmlDeserialize. The MAC helpers convert between a ulong and colon-separated hex.
 */
using JalnotorSoftwareCommon.Log;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace DmCommonClassLibrary.Model.Bluetooth
{
    public class BleDeviceTools
    {
        /// <summary>
        /// Byte widths of the big-endian short, int and ulong fields read below.
        /// </summary>
        private static int LENGTH_SHORT = 2;
        private static int LENGTH_INTEGER = 4;
        private static int LENGTH_LONG = 8;

        #region fields
        /// <summary>
        /// Block id values; zero is left out because getBlock treats an id of zero as an empty
        /// block.
        /// </summary>
        public static readonly Byte ID_START_FRAME = 0x01;
        public static readonly Byte ID_END_FRAME = 0x02;
        public static readonly Byte ID_CONNECTION_ID = 0x03;
        public static readonly Byte ID_RSSI = 0x04;
        public static readonly Byte ID_LOCAL_NAME = 0x05;
        public static readonly Byte ID_BLE_ADDRESS = 0x06;
        public static readonly Byte ID_BLE_TIMESTAMP = 0x07;
        public static readonly Byte ID_BLE_TIME_ELLAPSED = 0x08;
        public static readonly Byte ID_HARWDWARE_NAME = 0x09;
        public static readonly Byte ID_MANUFACTURER_DATA_BUFFER = 0x0A;
        public static readonly Byte ID_MANUFACTURER_DATA_ITEM = 0x0B;
        public static readonly Byte ID_ADVERT_TYPE = 0x0C;
        public static readonly Byte ID_ADVERT_FLAGS = 0x0D;
        public static readonly Byte ID_SERVICES_UUID_BUFFER = 0x0E;
        public static readonly Byte ID_SERVICES_UUID_ITEM = 0x0F;
        public static readonly Byte ID_SATA_SECTION_BUFFER = 0x10;
        public static readonly Byte ID_SATA_SECTION_ITEM = 0x11;
        #endregion

        #region methods public

        /// <summary>
        /// Returns the id, the value length, a copy of the value bytes and the total bytes the
        /// block takes, header included. For id 0x01 followed by the length bytes 00 00 00 03, the
        /// result is (1, 3, three value bytes, 8).
        /// </summary>
        private static Tuple<byte, int, byte[], int> getBlock(byte[] data, int offset)
        {
            byte idItem = data[offset];

            if (idItem != 0x0)
            {
                int lenghtValue = getInt(data, offset + 1);
                int offsetBeginData = 0x01 + BleDeviceTools.LENGTH_INTEGER;
                // A negative length, or one that runs past the end of the array, throws instead of
                // copying, which keeps the BlockCopy below inside the array.
                if (lenghtValue < 0 || lenghtValue > data.Length - (offset + offsetBeginData))
                {
                    throw new ArgumentOutOfRangeException(nameof(data), "Block length exceeds the available data.");
                }
                byte[] bytesValue = new byte[lenghtValue];
                Buffer.BlockCopy(data, offset + offsetBeginData, bytesValue, 0, lenghtValue);
                return new Tuple<byte, int, byte[], int>(idItem, lenghtValue, bytesValue, offsetBeginData + lenghtValue);
            }
            else
            {
                // An id of zero yields a zero length and a one-byte zero value, with no bytes
                // reported as consumed.
                return new Tuple<byte, int, byte[], int>(0x0, 0, new byte[1] { 0x0 }, 0);
            }
        }

        #region translate
        public static short getShort(byte[] data, int offset)
        {
            byte[] lBytes = new byte[BleDeviceTools.LENGTH_SHORT];
            Buffer.BlockCopy(data, offset, lBytes, 0, BleDeviceTools.LENGTH_SHORT);

            // Wire order is big-endian: the bytes 01 02 read as 258 on any host.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(lBytes);
            }

            return BitConverter.ToInt16(lBytes, 0);
        }

        public static int getInt(byte[] data, int offset)
        {
            byte[] lBytes = new byte[BleDeviceTools.LENGTH_INTEGER];
            Buffer.BlockCopy(data, offset, lBytes, 0, BleDeviceTools.LENGTH_INTEGER);

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(lBytes);
            }

            return BitConverter.ToInt32(lBytes, 0);
        }

        public static UInt64 getULong(byte[] data, int offset)
        {
            byte[] lBytes = new byte[BleDeviceTools.LENGTH_LONG];
            Buffer.BlockCopy(data, offset, lBytes, 0, BleDeviceTools.LENGTH_LONG);

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(lBytes);
            }

            return BitConverter.ToUInt64(lBytes, 0);
        }

        public static String getString(byte[] data, int offset, int dataLen)
        {
            // Bounds are checked by subtraction, so adding offset and length cannot overflow.
            if (dataLen < 0 || offset < 0 || offset > data.Length - dataLen)
            {
                throw new ArgumentOutOfRangeException(nameof(dataLen), "String length exceeds the available data.");
            }
            byte[] lBytes = new byte[dataLen];
            Buffer.BlockCopy(data, offset, lBytes, 0, dataLen);
            // The byte order is reversed on little-endian hosts, so the characters come out
            // reversed there: the bytes for A, B and C give "CBA". Bytes above 0x7F decode as '?'.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(lBytes);
            }
            return Encoding.ASCII.GetString(lBytes, 0, dataLen);
        }

        /// <summary>
        /// Reads six consecutive big-endian ints, 24 bytes in all, as year, month, day, hour,
        /// minute and second, with a zero offset. Out-of-range parts make the DateTimeOffset
        /// constructor throw.
        /// </summary>
        public static DateTimeOffset getDateTimeOffset(byte[] data, int offset)
        {
            int currentOffset = offset;

            int year = getInt(data, currentOffset);
            currentOffset += BleDeviceTools.LENGTH_INTEGER;

            int month = getInt(data, currentOffset);
            currentOffset += BleDeviceTools.LENGTH_INTEGER;

            int day = getInt(data, currentOffset);
            currentOffset += BleDeviceTools.LENGTH_INTEGER;

            int hour = getInt(data, currentOffset);
            currentOffset += BleDeviceTools.LENGTH_INTEGER;

            int minute = getInt(data, currentOffset);
            currentOffset += BleDeviceTools.LENGTH_INTEGER;

            int second = getInt(data, currentOffset);
            currentOffset += BleDeviceTools.LENGTH_INTEGER;

            DateTimeOffset returned = new DateTimeOffset(year, month, day, hour, minute, second, new TimeSpan());
            return returned;
        }

        /// <summary>
        /// Reads four ints, 16 bytes in all, as hours, minutes, seconds and microseconds, with
        /// milliseconds set to zero; the values 1, 2, 3 and 500 give 1 hour, 2 minutes and 3.0005
        /// seconds.
        /// </summary>
        public static TimeSpan getTimespan(byte[] data, int offset)
        {
            int currentOffset = offset;

            int hours = getInt(data, currentOffset);
            currentOffset += BleDeviceTools.LENGTH_INTEGER;

            int minute = getInt(data, currentOffset);
            currentOffset += BleDeviceTools.LENGTH_INTEGER;

            int second = getInt(data, currentOffset);
            currentOffset += BleDeviceTools.LENGTH_INTEGER;

            int usecond = getInt(data, currentOffset);
            currentOffset += BleDeviceTools.LENGTH_INTEGER;

            TimeSpan returned = new TimeSpan(0, hours, minute, second, 0, usecond);
            return returned;
        }

        /// <summary>
        /// offset is where the first block starts, and lengthBlock is the number of bytes the list
        /// spans; the loop stops once the consumed bytes reach or pass it. Two strings of 1 and 2
        /// characters take 6 and 7 bytes, ending at 13.
        /// </summary>
        public static List<String> getListString(byte[] data, int offset, int lengthBlock)
        {
            int currentOffset = 0;
            List<String> lReturned = new List<string>();

            if (lengthBlock <= 0)
            {
                return lReturned;
            }

            do
            {
                Tuple<byte, int, byte[], int> block = getBlock(data, offset + currentOffset);
                lReturned.Add(BleDeviceTools.getString(block.Item3, 0, block.Item2));
                // Advances past the one-byte id, the four-byte length and the value; a zero-id
                // block still advances five bytes.
                currentOffset += 0x01 + 0x04 + block.Item2;
            } while (currentOffset < lengthBlock);

            return lReturned;
        }

        public static ulong macAdressHexaToLong(String input)
        {
            // Colons are dropped and the rest is parsed as base 16: "AA:BB:CC:DD:EE:FF" gives
            // 0xAABBCCDDEEFF. Non-hex text throws FormatException, and more than 16 digits throw
            // OverflowException.
            return Convert.ToUInt64(input.Replace(":", ""), 16);
        }

        /// <summary>
        /// Uppercase hex, padded to 12 digits, with a colon after every pair but the last.
        /// 0xAABBCCDDEEFF gives "AA:BB:CC:DD:EE:FF", and 0x0ABBCCDDEEFF gives "0A:BB:CC:DD:EE:FF".
        /// </summary>
        public static String macAdressLongToHexa(ulong adress)
        {
            string hex = string.Format("{0:X12}", adress);
            var formatted = Regex.Replace(hex, "([0-9A-F]{2})(?!$)", "$1" + ":");
            return formatted;
        }

        public static List<BleDevice> getFromXml(String xml)
        {
            List<BleDevice> lReturned = new List<BleDevice>();

            int countOcOpen = CountStringOccurrences(xml, BleDevice.XML_BLEDEVICE_OPEN_TAG);
            int countOcClose = CountStringOccurrences(xml, BleDevice.XML_BLEDEVICE_END_TAG);

            String strXml = xml;

            String strStream = String.Empty;

            // Any exception during trimming or in the loop ends the work silently, and the devices
            // parsed so far are returned.
            try
            {
                // With more opening tags than closing ones, the text after the last closing tag,
                // an unfinished device, is cut off.
                if (countOcOpen > countOcClose)
                {
                    strXml = xml.Substring(0, strXml.LastIndexOf(BleDevice.XML_BLEDEVICE_END_TAG) + BleDevice.XML_BLEDEVICE_END_TAG.Length);
                } else if (countOcOpen < countOcClose)
                {
                    // With more closing tags than opening ones, the text before the first XML
                    // declaration, the tail of an earlier device, is dropped.
                    strXml = xml.Substring(xml.IndexOf(BleDevice.XML_VERSION), Math.Abs(xml.Length - xml.IndexOf(BleDevice.XML_VERSION)));
                }

                do
                {
                    // Each pass takes the text up to and including the next closing tag as one
                    // device and keeps the rest for the next pass; a piece that fails to parse is
                    // skipped.
                    strStream = strXml.Substring(0, strXml.IndexOf(BleDevice.XML_BLEDEVICE_END_TAG) + BleDevice.XML_BLEDEVICE_END_TAG.Length);
                    strXml = strXml.Substring(strStream.Length, Math.Abs(strXml.Length - strStream.Length));
                    BleDevice bleDevice = new BleDevice();

                    if (bleDevice.xmlDeserialize(strStream))
                    {
                        lReturned.Add(bleDevice);
                    }

                } while (!strXml.Equals(String.Empty));

            }
            catch
            {
            }

            return lReturned;
        }

        public static int CountStringOccurrences(string text, string pattern)
        {
            // Loop through all instances of 'pattern' in 'text'.
            int count = 0;
            int i = 0;
            // Matches do not overlap, since the search restarts past each match: "aaaa" holds "aa"
            // twice.
            while ((i = text.IndexOf(pattern, i)) != -1)
            {
                i += pattern.Length;
                count++;
            }
            return count;
        }
        #endregion
        #endregion
    }
}
