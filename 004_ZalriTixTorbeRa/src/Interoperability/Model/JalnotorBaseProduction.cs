/*
 * Records production data for a device, such as serial and command numbers, manufacturing date,
 * mounted LED and buzzer, board detection, diagnostic flag, product range and fast-connect
 * settings, all nullable or reference types so missing values stay null.
 */
using System;
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorBaseProduction
    {

        public string SerialNumber { get; set; }
        public string CommandNumber { get; set; }
        public DateTimeOffset? ManufacturingDate { get; set; }
        public bool? IsLedMounted { get; set; }
        public bool? IsBuzzerMounted { get; set; }

        public uint? UseBoardDetection { get; set; }

        public uint? DiagnosticFlag { get; set; }

        public string ProductRange { get; set; }

        public bool? ColdChainMode { get; set; }

        public bool? FastConnectAfterNfrEnable { get; set; }

        public uint? FastConnectAfterNfcTime { get; set; }
        public override bool Equals(object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // All eleven properties feed the hash in declaration order; strings hash by content,
            // and a nullable without a value adds the same hash as null.
            var hash = new System.HashCode();
            hash.Add(SerialNumber);
            hash.Add(CommandNumber);
            hash.Add(ManufacturingDate);
            hash.Add(IsLedMounted);
            hash.Add(IsBuzzerMounted);
            hash.Add(UseBoardDetection);
            hash.Add(DiagnosticFlag);
            hash.Add(ProductRange);
            hash.Add(ColdChainMode);
            hash.Add(FastConnectAfterNfrEnable);
            hash.Add(FastConnectAfterNfcTime);
            return hash.ToHashCode();
        }
    }
}
