/*
 * Groups intelligent-mode settings: a transmit mode, event transmit time, two edge-detection
 * values, sensor detection info, two thresholds and a timer-counter switch with its minimum
 * datalog period, compared through ObjectEquality and hashed from all of them.
 */
using JalnotorSoftwareCommon.Interfaces;
using System.Text.Json.Serialization;
using System.Text.Json;
using ZalriTix.TorbeRa.Interoperability.PolymorphicSerialization;
using ZalriTix.TorbeRa.CustomFrames.Identifiants;
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorBaseIntelligentMode
    {

        public JalnotorPropertyObject DataTransmitMode { get; set; }
        public JalnotorPropertyObject EventTxTimeMs { get; set; }
        public JalnotorPropertyObject SensorEdgeDetectDT1 { get; set; }
        public JalnotorPropertyObject SensorEdgeDetectDT2 { get; set; }
        public JalnotorPropertyObject DTSensorInfoDetect { get; set; }
        public JalnotorPropertyObject SensorThreshold01 { get; set; }
        public JalnotorPropertyObject SensorThreshold02 { get; set; }

        /// <summary>
        /// Nullable, so an unset switch stays distinct from false.
        /// </summary>
        public bool? TimerCounterEnable { get; set; }
        public JalnotorPropertyObject TimerDatalogMinimumPeriod { get; set; }

        public override bool Equals(object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // All nine properties are added in declaration order; HashCode.Add is order-sensitive,
            // so moving a line here changes the result, and a null property contributes the hash
            // of null.
            var hash = new System.HashCode();
            hash.Add(DataTransmitMode);
            hash.Add(EventTxTimeMs);
            hash.Add(SensorEdgeDetectDT1);
            hash.Add(SensorEdgeDetectDT2);
            hash.Add(DTSensorInfoDetect);
            hash.Add(SensorThreshold01);
            hash.Add(SensorThreshold02);
            hash.Add(TimerCounterEnable);
            hash.Add(TimerDatalogMinimumPeriod);
            return hash.ToHashCode();
        }
    }
}
