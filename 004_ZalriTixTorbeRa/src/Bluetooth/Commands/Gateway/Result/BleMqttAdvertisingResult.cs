/*
 * Holds the fields of a gateway advertisement report and converts between that object and JSON.
 * fromJson parses into a temporary instance and copies its fields in, while toJson writes only the
 * non-null fields.
 */
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Mqtt;
using ZalriTix.TorbeRa.Common.Tools;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using JalnotorSoftwareCommon.Interfaces;



namespace ZalriTix.TorbeRa.Bluetooth.Commands.Gateway.Result
{
    public class BleMqttAdvertisingResult : IJson
    {
        public int? flags { get; set; }            // 24
        public double? timestamp { get; set; }     // 1.6063926472260237e+09
        public string? local_name { get; set; }      // "TG-P0-B007"
        public bool? connectable { get; set; }     // true
        public int? rssi { get; set; }            // -60

        public void copy(BleMqttAdvertisingResult ar)
        {
            this.flags = ar.flags;
            this.timestamp = ar.timestamp;
            this.local_name = ar.local_name;
            this.connectable = ar.connectable;
            this.rssi = ar.rssi;
        }

        #region IJson
        /// <summary>
        /// Deserialize a string into Json object type
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public bool fromJson(string json)
        {
            // When this returns false the existing fields are unchanged. A failed Deserialize
            // throws before copy runs, and a null result throws at the first read inside copy, so
            // no assignment happens in either case.
            try
            {

                var options = new JsonSerializerOptions
                {
                    Converters = { new ObjectToInferredTypesConverter() }
                };
                // ObjectToInferredTypesConverter is registered here even though every property has
                // a concrete nullable type.
                var r = JsonSerializer.Deserialize<BleMqttAdvertisingResult>(json, options);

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
