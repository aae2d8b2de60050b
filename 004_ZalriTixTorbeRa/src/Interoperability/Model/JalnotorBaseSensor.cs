/*
 * Holds a sensor's configuration as nullable settings and converts it to and from JSON text.
 * toJson writes the object and leaves out null members. fromJson parses the text into a temporary
 * instance and then loads it into this one through copy. If parsing fails, this object is left
 * unchanged and the method returns false. copy assigns references, so afterwards this instance
 * shares its lists and property objects with the source. Equality goes through ObjectEquality, and
 * GetHashCode mixes the hash of each member.
 */
using System.Text.Json;
using ZalriTix.TorbeRa.Common.Tools;
using JalnotorSoftwareCommon.Tools.Equality;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    /// <summary>
    /// Every member defaults to null, so a setting that is never assigned stays null and toJson
    /// leaves it out.
    /// </summary>
    public class JalnotorBaseSensor
    {
        /// <summary>
        /// The list is held by reference. copy shares it, and GetHashCode hashes the list object
        /// rather than its entries, because List does not override GetHashCode.
        /// </summary>
        public List<JalnotorSensorProperty>? SimultSensorConfig { get; set; } = null;

        public JalnotorPropertyObject? SensorMeasPeriod { get; set; } = null;

        public JalnotorPropertyObject? SensorMeasPeriod2 { get; set; } = null;

        public JalnotorPropertyObject? AccLatency { get; set; } = null;

        public JalnotorPropertyObject? MagLatency { get; set; } = null;

        public JalnotorPropertyObject? PirSensivityLevel { get; set; } = null;

        public JalnotorPropertyObject? TdRangeMode { get; set; } = null;

        public JalnotorPropertyObject? DotRssiLevel { get; set; } = null;

        public JalnotorPropertyObject? DotActivationDelay { get; set; } = null;

        public JalnotorPropertyObject? DotDisableDelay { get; set; } = null;

        public JalnotorPropertyObject? DotResetTime { get; set; } = null;

        public bool? BinarySensorHoldEnable { get; set; } = null;

        public JalnotorPropertyObject? BinarySensorHoldDuration { get; set; } = null;

        public bool? BinarySensorMinimalDurationEnable { get; set; } = null;

        public JalnotorPropertyObject? BinarySensorMinimalDurationValue { get; set; } = null;

        public JalnotorPropertyObject? SensorAverageDepth { get; set; } = null;


        #region general
        /// <summary>
        /// Shallow copy: each member of o is assigned as it is. There is no null check on o, so a
        /// null o throws NullReferenceException. Members that are null in o overwrite the values
        /// here with null.
        /// </summary>
        public void copy(JalnotorBaseSensor o)
        {
            SimultSensorConfig = o.SimultSensorConfig;
            SensorMeasPeriod = o.SensorMeasPeriod;
            SensorMeasPeriod2 = o.SensorMeasPeriod2;
            AccLatency = o.AccLatency;
            MagLatency = o.MagLatency;
            PirSensivityLevel = o.PirSensivityLevel;
            TdRangeMode = o.TdRangeMode;
            DotRssiLevel = o.DotRssiLevel;
            DotActivationDelay = o.DotActivationDelay;
            DotDisableDelay = o.DotDisableDelay;
            DotResetTime = o.DotResetTime;
            BinarySensorHoldEnable = o.BinarySensorHoldEnable;
            BinarySensorHoldDuration = o.BinarySensorHoldDuration;
            BinarySensorMinimalDurationEnable = o.BinarySensorMinimalDurationEnable;
            BinarySensorMinimalDurationValue = o.BinarySensorMinimalDurationValue;
            SensorAverageDepth = o.SensorAverageDepth;
        }
        #endregion

        #region json
        public string toJson()
        {
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
            };
            string ret = JsonSerializer.Serialize(this, options);
            return ret.Replace(@"\u002B", @"+");
        }
        #endregion

        #region json
        public bool fromJson(string json)
        {
            try
            {
                JsonSerializerOptions options = new JsonSerializerOptions();
                // Untyped values, such as the object members of JalnotorPropertyObject, are mapped
                // by this converter to inferred types instead of being left as JsonElement.
                options.Converters.Add(new ObjectToInferredTypesConverter());
                // The JSON literal null deserializes to null, which makes copy throw. The catch
                // then returns false, just as it does for malformed text.
                JalnotorBaseSensor o = JsonSerializer.Deserialize<JalnotorBaseSensor>(json, options);
                copy(o);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region equality
        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }
        #endregion

        #region equality
        /// <summary>
        /// Hashes the same sixteen members that copy transfers, so a new member belongs in both
        /// places.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode code = new HashCode();
            code.Add(SimultSensorConfig);
            code.Add(SensorMeasPeriod);
            code.Add(SensorMeasPeriod2);
            code.Add(AccLatency);
            code.Add(MagLatency);
            code.Add(PirSensivityLevel);
            code.Add(TdRangeMode);
            code.Add(DotRssiLevel);
            code.Add(DotActivationDelay);
            code.Add(DotDisableDelay);
            code.Add(DotResetTime);
            code.Add(BinarySensorHoldEnable);
            code.Add(BinarySensorHoldDuration);
            code.Add(BinarySensorMinimalDurationEnable);
            code.Add(BinarySensorMinimalDurationValue);
            code.Add(SensorAverageDepth);
            return code.ToHashCode();
        }
        #endregion
    }
}
