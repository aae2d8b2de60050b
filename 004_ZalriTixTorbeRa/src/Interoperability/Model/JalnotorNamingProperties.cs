/*
 * Gathers the naming settings a device can carry as optional property objects. These are its name,
 * Synovio identifier, iBeacon and Eddystone identifiers, virtual MAC, loraDevEUI and manufacturer
 * data.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorNamingProperties
    {
        #region Name Id

        /// <summary>
        /// Every member starts null, and a null member means that naming setting is absent.
        /// </summary>
        public JalnotorPropertyObject? name { get; set; } = null;
        public JalnotorPropertyObject? synovioIdentifiant { get; set; } = null;
        public JalnotorPropertyObject? iBeaconUUID { get; set; } = null;

        public JalnotorPropertyObject? iBeaconMajor { get; set; } = null;

        public JalnotorPropertyObject? iBeaconMinor { get; set; } = null;

        public JalnotorPropertyObject? eddystoneNID { get; set; } = null;

        public JalnotorPropertyObject? eddystoneBID { get; set; } = null;

        public JalnotorPropertyObject? virtualMacAddress { get; set; } = null;

        public JalnotorPropertyObject? loraDevEUI { get; set; } = null;

        public JalnotorPropertyObject? manufacturerData { get; set; } = null;

        public override bool Equals(object? o)
        {
            return (ObjectEquality.ObjectEquals(this, o));
        }

        public override int GetHashCode()
        {
            // Ten members are added one by one because HashCode.Combine takes at most eight. Each
            // contributes the content hash of JalnotorPropertyObject, or zero when it is null.
            HashCode hash = new HashCode();
            hash.Add(name);
            hash.Add(synovioIdentifiant);
            hash.Add(iBeaconUUID);
            hash.Add(iBeaconMajor);
            hash.Add(iBeaconMinor);
            hash.Add(eddystoneNID);
            hash.Add(eddystoneBID);
            hash.Add(virtualMacAddress);
            hash.Add(loraDevEUI);
            hash.Add(manufacturerData);
            return hash.ToHashCode();
        }
        #endregion
    }
}
