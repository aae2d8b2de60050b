using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DmCommonClassLibrary.Model.Bluetooth
{
    public class BluetoothObjectFactory
    {
        private static readonly string STR_TAG_CLOSE_BLEDEVICE = "</BleDevice>";

        /// <summary>
        /// Marker inserted after each closing tag; XML containing this exact text would be split at
        /// the wrong place.
        /// </summary>
        private static readonly string STR_ADDITIONNAL_DELIMITER = ";str_split_delimiter;";

        /// <summary>
        /// Cette méthode est utilisée pour ajouter à la suite du xml décrivant un objet "BleDevice"
        /// un nouveau délimiteur "new". La méthode split(BleDevice) est utilisée pour extraires les
        /// éléments du xml en ne séparant pas le contenu des balises
        /// Ainsi, il faut également spécifier la méthode extractMultibleDevice qui à partir de la liste contenant 
        /// les objets Ble xml, créer la liste d'objet Ble. 
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static List<string> extractMultipleBleDevice(string xml)
        {
            List<string> strObjectsXmlBle = new List<string>();

            // Appending after the close tag keeps every piece a whole element. Example:
            // "<BleDevice/>x</BleDevice><BleDevice>y</BleDevice>" gives two devices plus a
            // trailing empty string.
            xml = xml.Replace(STR_TAG_CLOSE_BLEDEVICE, STR_TAG_CLOSE_BLEDEVICE + STR_ADDITIONNAL_DELIMITER);

            // This method is needed to split the string on the BleDevice
            // to isolate each BleDevice into a string
            foreach (string s in Regex.Split(xml, STR_ADDITIONNAL_DELIMITER))
            {
                // The last item is empty or text after the final device; callers must skip it. A
                // leading XML declaration stays attached to the first item.
                strObjectsXmlBle.Add(s);
            }
            return strObjectsXmlBle;
        }

        public static int quickCountBleDevice(string xml)
        {
            // Also matches longer names that start with BleDevice, such as BleDeviceList.
            int countOpenTag = Regex.Matches(xml, "<BleDevice").Count;

            int countEndTag = Regex.Matches(xml, STR_TAG_CLOSE_BLEDEVICE).Count;

            // The minimum counts only pairs, so a truncated trailing device is not counted.
            return Math.Min(countEndTag, countOpenTag);
        }

        /// <summary>
        /// This method quickly check if a BleDevice xml format includes a tag BleDevice
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static bool quickCheckBleDeviceObject(string xml)
        {
            // Loose test: any occurrence of the text matches, including inside values.
            return xml.Contains("BleDevice");
        }

        /// <summary>
        /// This method quickly check if a BluetoothReceiver xml format includes a tag BleDevice
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static bool quickCheckBluetoothReceiver(string xml)
        {
            return xml.Contains("BluetoothReceiver");
        }

        /// <summary>
        /// Return true if the xml is a valid BleDevice object
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static bool isXmlBleDeviceObject(string xml)
        {
            // The order of checks is cheap containment first, then the prolog and the exact
            // ending.
            if (!xml.Contains("<BleDevice"))
            {
                return false;
            }

            if (!xml.Contains(STR_TAG_CLOSE_BLEDEVICE))
            {
                return false;
            }

            // Requires an XML declaration, so serializer output without a prolog or with leading
            // whitespace or a BOM fails.
            if (!xml.StartsWith("<?xml version="))
            {
                return false;
            }

            // Trailing whitespace or a newline after the closing tag also fails this check.
            if (!xml.EndsWith(STR_TAG_CLOSE_BLEDEVICE))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same rules as isXmlBleDeviceObject, for a BluetoothReceiver root.
        /// </summary>
        public static bool isXmlBluetoothReceiverObject(string xml)
        {
            if (!xml.Contains("<BluetoothReceiver"))
            {
                return false;
            }

            if (!xml.Contains("</BluetoothReceiver>"))
            {
                return false;
            }

            if (!xml.StartsWith("<?xml version="))
            {
                return false;
            }

            if (!xml.EndsWith("</BluetoothReceiver>"))
            {
                return false;
            }
            return true;
        }
    }
}
