/*
 * Gives the V400 tag configuration equality and hashing over its inherited sections. Equality is
 * handed to ObjectEquality.ObjectEquals.
 */
using ZalriTix.TorbeRa.Telvovo.Configuration;
using System;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.V400 {
    public class TagBleV400 : TagTelvovoBase {
        public TagBleV400() : base() {
        }

        public override bool Equals(object o) {
            return JalnotorSoftwareCommon.Tools.Equality.ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode() {
            // System.HashCode is seeded per process, so the hash of these thirteen fields differs
            // between runs and should not be stored.
            HashCode hash = new();
            hash.Add( version_firm );
            hash.Add( info_app );
            hash.Add( release_state );
            hash.Add( version_telvovo );
            hash.Add( target_microprocessor );
            hash.Add( git_firm_version );
            hash.Add( properties );
            hash.Add( calibration );
            hash.Add( datalogger );
            hash.Add( production );
            hash.Add( scanner );
            hash.Add( security );
            hash.Add( custom_frame );

            return hash.ToHashCode();
        }
    }
}
