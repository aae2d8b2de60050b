/*
 * Holds an NFC chip's identifier, password and pack strings; the hash combines all three by
 * content, with a null string adding 0.
 */
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorBaseNfcInfos
    {
        public string NfcChipIdentifiant { get; set; }
        public string NfcPassword { get; set; }
        public string NfcPack { get; set; }

        public override bool Equals(object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(NfcChipIdentifiant, NfcPassword, NfcPack);
        }
    }
}
