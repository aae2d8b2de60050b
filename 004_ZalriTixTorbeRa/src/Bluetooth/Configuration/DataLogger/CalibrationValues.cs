/*
 * A calibration point made of an integer id, a measured value and a target value, which can
 * round-trip through System.Text.Json. fromJson deserializes into a temporary instance and copies
 * its three fields over this one, returning false instead of throwing on bad input. toJson
 * serializes and turns the escaped plus sign back into a literal "+".
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using JalnotorSoftwareCommon.Interfaces;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.DataLogger
{
    public class CalibrationValues : IJson
    {
        public int calibrationId { get; set; }
        public double measuredValue { get; set; }
        public double targetValue { get; set; }

        public CalibrationValues()
        {
            this.calibrationId = 0;
            this.measuredValue = 0;
            this.targetValue = 0;
        }

        public void copy(CalibrationValues c)
        {
            this.calibrationId = c.calibrationId;
            this.measuredValue = c.measuredValue;
            this.targetValue = c.targetValue;
        }

        public bool fromJson(string json)
        {
            try
            {
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.Converters.Add(new ObjectToInferredTypesConverter());

                // JSON "null" deserializes to null, so copy throws and false is returned; members
                // missing from the JSON arrive as 0 and overwrite the current values.
                this.copy(JsonSerializer.Deserialize<CalibrationValues>(json, options));
                return (true);
            }
            catch
            {
                return (false);
            }
        }

        public string toJson()
        {
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
            };

            string t = JsonSerializer.Serialize<CalibrationValues>(this, options).Replace("\\u002B", "+");
            return (t);
        }
    }
}
