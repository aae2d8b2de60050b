using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using JalnotorSoftwareCommon.Interfaces;


namespace ZalriTix.TorbeRa.Bluetooth.Commands.Gateway
{
    /// <summary>
    /// One characteristic action inside a gateway GATT command's action_set array. Null properties
    /// are left out of the JSON.
    /// </summary>
    public class BleMqttMessageActionSet : IJson
    {
        public string? characteristic { get; set; }     // Hexadecimal string representing the 16 -or 128 bits- UUID, 0x is optional: *NOTE* --One of “write”/“read”/“enable_indications”/“enable_notifications” or characteristic is required
        public int? type { get; set; }                 // Characteristic action type: *NOTE* --One of “write”/“read”/“enable_indications”/“enable_notifications” or characteristic is required
        public object? value { get; set; }              // Data to write as a string for write. Input a number k to do a blocking GATT read of up to k bytes (default is 160 maximum allowed), or -1 for dynamically sized

        /// <summary>
        /// Default constructor
        /// </summary>
        public BleMqttMessageActionSet() { }

        /// <summary>
        /// contructor with copy of the object and all its children
        /// </summary>
        /// <param name="actionSet"></param>
        public BleMqttMessageActionSet(BleMqttMessageActionSet actionSet)
        {
            // The value is copied by reference, so both instances share the same object.
            this.characteristic = actionSet.characteristic;
            this.type = actionSet.type;
            this.value = actionSet.value;
        }

        /// <summary>
        /// copy an existing object into the current
        /// </summary>
        /// <param name="o"></param>
        public void copy(BleMqttMessageActionSet o)
        {
            this.characteristic = o.characteristic;
            this.type = o.type;
            this.value = o.value;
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
                // The converter maps untyped JSON values in value to inferred CLR types rather
                // than JsonElement.
                var r = JsonSerializer.Deserialize<BleMqttMessageActionSet>(json, options);

                // If the JSON text is the literal null, r is null and copy throws. That exception
                // is caught, and the method returns false.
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
