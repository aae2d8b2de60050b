using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Mqtt;
using ZalriTix.TorbeRa.Common.Tools;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using JalnotorSoftwareCommon.Interfaces;

namespace ZalriTix.TorbeRa.Bluetooth.Commands.Gateway
{
    /// <summary>
    /// A GATT command sent to a tag over the gateway's gatt topic. Properties left null are not
    /// written to the JSON.
    /// </summary>
    public class BleMqttMessageCommand : IJson
    {

        // Examples:
        /*
        {"transac_id": 3, "command": "read", "type": 0, "UUID": "0x2A00"}
    
        {"transac_id": 4, "command": "write", "type": 2, "UUID": "0xa72c", "value": 1234}
   
        {"UUID": "0x2A00", "command": "read"}
   
        {"value": "\\xa1\\x02\\x03", "command": "write", "UUID": "0x2B6E"}
   
        {"UUID": "0x2A08", "command": "disconnect"}
    
        {"properties": true, "bond": false, "timeout": 20, "command": "discover", "keep": 10}
   
        {"properties": true, "bond": false, "command": "discover", "keep": 10}
    
        {"value": 19.014285714285716, "type": 3, "command": "write", "UUID": "ffb4"}
        */
        public string? command { get; set; }        // read
        public int? transac_id { get; set; }       // 3
        public string? UUID { get; set; }               // ffb4 or 0x2A08
        // Optional parameters
        public bool? properties { get; set; }      // true when needed (discover)
        public bool? bond { get; set; }            // false when needed (discover)
        public double? keep { get; set; }            // 10 = minimum time to wait after receiving the last response in a multi-packet transfer
        /// <summary>
        /// Null means there is no action_set key in the JSON. addcharacteristic creates the list on
        /// first use.
        /// </summary>
        public List<BleMqttMessageActionSet>? action_set { get; set; }
        
        public void copy(BleMqttMessageCommand o)
        {
            this.command = o.command;
            this.transac_id = o.transac_id;
            this.UUID = o.UUID;
            this.properties = o.properties;
            this.bond = o.bond;
            this.keep = o.keep;
            // Each action is copied into a new instance, so this object's actions can be changed
            // without affecting the source. A null source list leaves this instance's current list
            // untouched.
            if(o.action_set != null)
            {
                this.action_set = new List<BleMqttMessageActionSet>();
                foreach (var actionSet in o.action_set)
                { 
                    action_set.Add(new BleMqttMessageActionSet(actionSet));
                }
            }
        }

        public  void addcharacteristic(BleMqttMessageActionSet action)
        {
            if(action_set == null)
            {
                action_set = new List<BleMqttMessageActionSet>();
            }
            action_set.Add(action);
        }

        /// <summary>
        /// A null value is omitted from the JSON for that action, because of WhenWritingNull.
        /// </summary>
        public void addcharacteristic(string uuid, int type, object value)
        {
            BleMqttMessageActionSet mqttActionSet = new BleMqttMessageActionSet();
            mqttActionSet.characteristic = uuid;
            mqttActionSet.type = type;
            mqttActionSet.value = value;
            addcharacteristic(mqttActionSet);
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


                // The converter infers CLR types for untyped value fields. JSON null makes copy
                // throw, which results in false.
                var r = JsonSerializer.Deserialize<BleMqttMessageCommand>(json, options);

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
