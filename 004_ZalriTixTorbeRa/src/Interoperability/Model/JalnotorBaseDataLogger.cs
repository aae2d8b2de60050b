/*
 * Carries data-logger settings and a calibration report (measured and target value lists, report
 * count and result) as nullable or reference properties, so unset values stay null; equality goes
 * through ObjectEquality and hashing through HashCode.
 */
using System;
using System.Collections.Generic;
using JalnotorSoftwareCommon;
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorBaseDataLogger
    {

        public bool? isEnable { get; set; }
        public JalnotorPropertyObject DataloggerPeriod { get; set; }
        public JalnotorPropertyObject DataloggerPeriod2 { get; set; }
        public DateTimeOffset? DateCalibration { get; set; }
        public System.DateTimeOffset? DataValueReport { get; set; }

        public uint? NumberReportValules { get; set; }

        /// <summary>
        /// Starts null, not empty, so readers must check before iterating.
        /// </summary>
        public List<double> MeasuredValues { get; set; } = null;
        public List<double> TargetValues { get; set; } = null;
        public JalnotorPropertyObject ReportResult { get; set; }

        public JalnotorPropertyObject BlocSize { get; set; }
        public JalnotorPropertyObject MiniDataloggerSize { get; set; }

        public override bool Equals(object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // HashCode.Add mixes values in call order, so reordering these lines changes every
            // hash; the two lists add reference hashes, so equal contents held in different list
            // instances usually hash apart.
            var hash = new System.HashCode();
            hash.Add(isEnable);
            hash.Add(DataloggerPeriod);
            hash.Add(DateCalibration);
            hash.Add(DataValueReport);
            hash.Add(NumberReportValules);
            hash.Add(MeasuredValues);
            hash.Add(TargetValues);
            hash.Add(ReportResult);
            hash.Add(BlocSize);
            hash.Add(MiniDataloggerSize);
            return hash.ToHashCode();
        }
        
    }
}
