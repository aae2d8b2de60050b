/*
 * Builds a fixed description record and serializes its public fields with System.Text.Json. The
 * record holds a version title, an info string, and a format listing two sensors, with values T
 * and RHT, each initialised to none. The constructor replaces every field initializer's default.
 */
using ZalriTix.TorbeRa.Common.Json;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace ZalriTix.TorbeRa.Lora.Configuration
{
    public class TagLoraV001
    {
        public string title = "default";
        public string info = "default";
        public Format format = new Format();
        public TagLoraV001()
        {
            title = "v0.0.1";
            info = "JALNOTOR_Lora";
            format.numsensors = 2;
            format.sensors = new List<JsonField>();
            JsonField sensor1 = new JsonField();
            sensor1.init = "none";
            sensor1.value = "T";
            JsonField sensor2 = new JsonField();
            sensor2.init = "none";

            sensor2.value = "RHT";
            format.sensors.Add(sensor1);
            format.sensors.Add(sensor2);
        }

        public string toJson()
        {
            // IncludeFields is needed because title, info and format are fields, which the
            // serializer otherwise skips. Null members are omitted.
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
                IncludeFields = true,
            };
            string json = JsonSerializer
                .Serialize(this, options)
                .Replace("\\u002B", "+");
            return json;
        }

        public class Format
        {
            /// <summary>
            /// Declared as object, so the serializer uses the runtime value and writes the
            /// constructor's 2 as a number.
            /// </summary>
            public object numsensors { get; set; }
            public List<JsonField> sensors { get; set; }
        }

    }
}
