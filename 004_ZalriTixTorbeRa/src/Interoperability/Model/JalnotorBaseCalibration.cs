using System.Collections.Generic;
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorBaseCalibration
    {

        public bool? IsEnable { get; set; }
        public uint? NumberCalibrationPoly { get; set; }
        public List<int> CoeffPolynome { get; set; }
        public List<int> ExponentPolynome { get; set; }

        public override bool Equals(object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {

            // Combines the properties using a multiply-and-add chain; unchecked
            // keeps the constant product from failing at compile time. The lists add their
            // reference hash, not their contents, and a null list adds zero.
            return unchecked((((493247 * -4893687 * -4893687 + IsEnable.GetHashCode()) * -4893687
                + NumberCalibrationPoly.GetHashCode()) * -4893687
                + (CoeffPolynome?.GetHashCode() ?? 0)) * -4893687
                + (ExponentPolynome?.GetHashCode() ?? 0));
        }
    }
}
