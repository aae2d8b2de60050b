/*
 * Text helpers for streams of MqttReceivedObejct XML: they remove NUL characters, split a stream
 * into one string per object, and count complete objects by their tags.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DmCommonClassLibrary.Model.Mqtt
{
    public class MqttObjectFactory
    {
        private static readonly String STR_TAG_OPEN_MQTT = "<MqttReceivedObejct";
        private static readonly String STR_TAG_CLOSE_MQTT = "</MqttReceivedObejct>";
        private static readonly string STR_ADDITIONNAL_DELIMITER = ";str_split_delimiter;";

        public static String clean(String xml)
        {
            return xml.Replace("\0", "");
        }

        public static List<String> extractMultipleBleDevice(String xml)
        {
            List<String> values = new List<String>();

            // A marker is appended after every closing tag so that each piece keeps its own
            // closing tag; the marker holds no regex metacharacters, so Regex.Split matches it
            // literally. Empty pieces, such as the one after a final closing tag, are dropped,
            // while text after the last closing tag stays as a piece of its own.
            xml = xml.Replace(STR_TAG_CLOSE_MQTT, STR_TAG_CLOSE_MQTT + STR_ADDITIONNAL_DELIMITER);

            string[] words = Regex.Split(xml, STR_ADDITIONNAL_DELIMITER);
            foreach (string word in words)
            {
                if (!word.Equals(String.Empty))
                {
                    values.Add(word);
                }
            }

            return values;
        }

        public static int quickCountMqttReceivedObject(String xml)
        {
            int occurencesOpen = Regex.Matches(xml, STR_TAG_OPEN_MQTT).Count;
            int occurencesClose = Regex.Matches(xml, STR_TAG_CLOSE_MQTT).Count;
            // Takes the smaller of the two counts, so an object cut off at either end is not
            // counted.
            return (Math.Min(occurencesClose, occurencesOpen));
        }
    }
}
