/*
 * Holds the NFC password, three BLE passwords, two AES-ECB 128-bit keys, a security mode flag and
 * two authentication strings, compared through ObjectEquality and hashed by content.
 */
using JalnotorSoftwareCommon.Interfaces;
using JalnotorSoftwareCommon.Tools.Equality;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorBaseSecurty
    {
        public string NFCPassword { get; set; }
        public string BLEPasswordLv1 { get; set; }
        public string BLEPasswordLv2 { get; set; }
        public string BLEPasswordLv3 { get; set; }
        public string AesEcb128BitsKey { get; set; }
        public string AesEcb128BitsKey2 { get; set; }
        public bool? SecurityMode { get; set; }
        public string SuperUserAuthent { get; set; }
        public string ReadOnlyAuthentication { get; set; }

        public override bool Equals(object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // Each of the nine properties is added; .NET randomises string hashes per process, so
            // this value must not be stored or compared across runs.
            var hash = new System.HashCode();
            hash.Add(NFCPassword);
            hash.Add(BLEPasswordLv1);
            hash.Add(BLEPasswordLv2);
            hash.Add(BLEPasswordLv3);
            hash.Add(AesEcb128BitsKey);
            hash.Add(AesEcb128BitsKey2);
            hash.Add(SecurityMode);
            hash.Add(SuperUserAuthent);
            hash.Add(ReadOnlyAuthentication);
            return hash.ToHashCode();
        }
    }
}
