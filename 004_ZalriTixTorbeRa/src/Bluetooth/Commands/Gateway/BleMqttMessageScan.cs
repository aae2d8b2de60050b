using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Mqtt;
using ZalriTix.TorbeRa.Common.Tools;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using JalnotorSoftwareCommon.Interfaces;


namespace ZalriTix.TorbeRa.Bluetooth.Commands.Gateway
{
    /// <summary>
    /// The scan command payload. Null fields are omitted, so only the options that were set reach
    /// the gateway.
    /// </summary>
    public class BleMqttMessageScan : IJson
    {
        // Implementation of mqtt scanner (see BLE gateway mqtt API)
        // It supports 2 ways of getting the scan
        // Start : you have to ask each time for scan (ep: scan topic is scan/gatewayname and command is start)
        // time_scan : it's an auto scan executed with a timer
        // including timeout and summary (result) parameters... the
        // timeout parameter specifies the maximum number of seconds to scan.


        public string? command { get; set; }                // “start”, “stop”, “time_scan” * use
        public int? timeout { get; set; }                  // It specifies the maximum number of seconds scanned by the gateway.
        public double? period { get; set; }                  // It specifies the delay period of time_scan in seconds. Up to millisecond precision supported via decimal.
        public string? result { get; set; }                 // "summary", "devices", "none", "devices_type_messages", "standard_and_secure_ssi". default is "none": results will not contain the devices field, and will only contain the size field.
        public string? advertisement { get; set; }          // OPTIONAL "event" and "event_messages" used by LanroDor only -- Switches the output devices messages from advertisements (adv_messages) to events (event_messages)
        public bool? sub_topics { get; set; }                // Specifies if LanroDor should sub-segment its topics into discrete topic names for each topic component, each with its own subtopic node and be published on other MQTT topics with the results of the scan.
        public double? adv_interval { get; set; }            // OPTIONAL with "event_messages" only: in "event_messages" mode, LanroDor will publish event messages is its adv_inteval elapsed on an advertisement from a peripheral.
        

        /// <summary>
        /// Default constructor
        /// </summary>
        public BleMqttMessageScan() 
        {
            // Every field starts as null, so a new instance serializes to {} until fields are set.
            this.command = null;        // “start”, “stop”, “time_scan” * use
            this.timeout = null;        // It specifies the maximum number of seconds scanned by the gateway.
            this.result = null;         // "summary", "devices", "none", "devices_type_messages", "standard_and_secure_ssi". default is "none": results will not contain the devices field, and will only contain the size field.
            this.period = null;         // It specifies the delay period of time_scan in seconds. Up to millisecond precision supported via decimal.
            this.advertisement = null;  // OPTIONAL "event" and "event_messages" used by LanroDor only -- Switches the output devices messages from advertisements (adv_messages) to events (event_messages)
            this.sub_topics = null;    // Specifies if LanroDor should sub-segment its topics into discrete topic names for each topic component, each with its own subtopic node and be published on other MQTT topics with the results of the scan.
            this.adv_interval = null;  // OPTIONAL with "event_messages" only: in "event_messages" mode, LanroDor will publish event messages is its adv_inteval elapsed on an advertisement from a peripheral.
        }

        public void copy(BleMqttMessageScan m)
        {
            this.command = m.command;
            this.timeout = m.timeout;
            this.period= m.period;
            this.result= m.result;
            this.advertisement = m.advertisement;
            this.sub_topics = m.sub_topics;
            this.adv_interval = m.adv_interval; ;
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
                var r = JsonSerializer.Deserialize<BleMqttMessageScan>(json, options);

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
        /// <returns></returns>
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
}
