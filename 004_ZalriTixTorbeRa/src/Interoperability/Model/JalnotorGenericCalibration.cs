/*
 * Holds two optional calibrations, calibrationT and calibrationRH. It offers a copy method,
 * ObjectEquality-based comparison and a hash of both members.
 */
using ZalriTix.TorbeRa.Common.Tools;
using JalnotorSoftwareCommon.Tools.Equality;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorGenericCalibration
    {
        public JalnotorBaseCalibration? calibrationT { get; set; } = null;
        public JalnotorBaseCalibration? calibrationRH { get; set; } = null;

        #region general
        /// <summary>
        /// Assigns both references from o, so the two objects share the same calibration instances
        /// afterwards. A null o throws.
        /// </summary>
        public void copy(JalnotorGenericCalibration o)
        {
            calibrationT = o.calibrationT;
            calibrationRH = o.calibrationRH;
        }
        #endregion

        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(calibrationT, calibrationRH);
        }

    }
}
