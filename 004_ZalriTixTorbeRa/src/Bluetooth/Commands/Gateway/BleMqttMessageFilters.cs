using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using JalnotorSoftwareCommon.Interfaces;

namespace ZalriTix.TorbeRa.Bluetooth.Commands.Gateway
{
    /// <summary>
    /// One gateway advertisement filter. type selects which of the other fields apply, and null
    /// fields are omitted.
    /// </summary>
    public class BleMqttMessageFilter : IJson
    {
        public string? type { get; set; }                       // Must be either rssi , white_list , starts_with (inclusive), mfg_id_eq (equal) and connectable .
        public int? min_rssi { get; set; }                     // The minimum rssi for the message to be forwarded.
        public string? match_string { get; set; }               // Matching string for starts_with and mfg_id_eq.
        public List<string>? addresses { get; set; }            // Required for white_list filter. The list of MAC addresses to forward.
        public bool? connectable_flag { get; set; }            //  Optional for the connectable filter. If specified the filter will only forward advertisements that are (true) or are not (false) connectable.
        public int? mfg_id { get; set; }                        // Required for the mfg_id_eq filter. The value to match the “Manufacturer Specific ID”

        /// <summary>
        /// Default constructor
        /// </summary>
        public BleMqttMessageFilter() { }

        /// <summary>
        /// Copy an existing BleMqttMessageFilter into the current instance
        /// </summary>
        /// <param name="m"></param>
        public void copy(BleMqttMessageFilter m)
        {
            this.type = m.type;
            this.min_rssi = m.min_rssi;
            this.match_string = m.match_string;
            this.connectable_flag = m.connectable_flag;
            this.mfg_id = m.mfg_id;
            // The address list is copied into a new list, so it is not shared with the source.
            if (m.addresses != null)
            {
                this.addresses = new List<string>();
                foreach (string address in m.addresses)
                {
                    this.addresses.Add(address);
                }
            }
        }

        #region IJson
        /// <summary>
        /// Deserialize a string into Json object type
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public bool fromJson(string json)
        {
            try
            {

                var options = new JsonSerializerOptions
                {
                    Converters = { new ObjectToInferredTypesConverter() }
                };


                // JSON null makes copy throw, which results in false.
                var r = JsonSerializer.Deserialize<BleMqttMessageFilter>(json, options);

                copy(r);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Serializer current Json object type to string
        /// </summary>
        /// <returns>MQTT json message string</returns>
        public string toJson()
        {
            var options = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
            };


            return JsonSerializer.Serialize(this, options).Replace("\\u002B", "+");
        }
        #endregion
    }

    /// <summary>
    /// A list of filters. The gateway expects only the bare JSON array, which is produced by
    /// toJsonGatewayFormatted.
    /// </summary>
    public class BleMqttMessageFilters : IJson
    {
        /// <summary>
        /// This must match the serialized key exactly, including the quotes, colon and lack of
        /// spaces, or the Replace in toJsonGatewayFormatted finds nothing.
        /// </summary>
        private static readonly string FILTERS_KEY = "\"filters\":";

        public List<BleMqttMessageFilter>? filters { get; set; }

        public void addFilter(BleMqttMessageFilter filter)
        {
            if (filters == null)
            {
                this.filters = new List<BleMqttMessageFilter>();
            }
            filters.Add(filter);
        }

        public void clearFilters()
        {
            if (this.filters != null)
            {
                this.filters.Clear();
            }
        }

        /// <summary>
        /// The list is new, but the filter objects inside it are shared with the source.
        /// </summary>
        public void copy(BleMqttMessageFilters m)
        {
            if (m.filters != null)
            {
                this.filters = new List<BleMqttMessageFilter>();
                foreach(BleMqttMessageFilter filter in m.filters)
                {
                    this.filters.Add(filter);
                }
            }
        }

        #region IJson
        /// <summary>
        /// Deserialize a string into Json object type
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public bool fromJson(string json)
        {
            try
            {

                var options = new JsonSerializerOptions
                {
                    Converters = { new ObjectToInferredTypesConverter() }
                };


                // JSON null makes copy throw, which results in false.
                var r = JsonSerializer.Deserialize<BleMqttMessageFilters>(json, options);

                copy(r);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Serializer current Json object type to string
        /// </summary>
        /// <returns>MQTT json message as string</returns>
        public string toJson()
        {
            var options = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
            };


            return JsonSerializer.Serialize(this, options).Replace("\\u002B", "+");
        }

        /// <summary>
        /// Serialize output as follow: {"filters": []}, then remove the "filters" key and the outer braces
        /// </summary>
        /// <returns></returns>
        public string toJsonGatewayFormatted()
        {
            // For example, {"filters":[{"type":"rssi","min_rssi":-70}]} becomes
            // [{"type":"rssi","min_rssi":-70}]. When filters is null, the result is an empty
            // string.
            string strJsonMessage = this.toJson().Replace(FILTERS_KEY, "");
            // Only a single outer brace is removed at each end, so the array's inner objects keep
            // their braces.
            if (strJsonMessage.StartsWith("{"))
            {
                strJsonMessage = strJsonMessage.Remove(0, 1);
            }
            if (strJsonMessage.EndsWith("}"))
            {
                strJsonMessage = strJsonMessage.Remove(strJsonMessage.Length - 1, 1);
            }
            return strJsonMessage;
        }
        #endregion
    }
}
