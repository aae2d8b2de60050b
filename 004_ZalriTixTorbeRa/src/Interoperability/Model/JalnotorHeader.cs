/*
 * Holds a device's version and build descriptors. All of them are optional strings except
 * applicationInfo, which starts as ApplicationInfo.unknown. Equality goes through ObjectEquality.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorHeader
    {
        public string? versionModel { get; set; } = null;
        public string? versionFirmware { get; set; } = null;
        public string? versionTelvovo { get; set; } = null;
        public ApplicationInfo applicationInfo { get; set; } = ApplicationInfo.unknown;
        public string? stackVersion { get; set; } = null;
        public string? releaseState { get; set; } = null;
        public string? targetMicroprocessor { get; set; } = null;
        public string? gitFirmwareCodeVersion { get; set; } = null;

        public override bool Equals(object? o)
        {
            return (ObjectEquality.ObjectEquals(this, o));
        }

        public override int GetHashCode()
        {
            // There are exactly eight members, the most HashCode.Combine takes. A ninth member
            // would need the HashCode.Add form.
            return HashCode.Combine(versionModel, versionFirmware, versionTelvovo, applicationInfo, stackVersion, releaseState, targetMicroprocessor, gitFirmwareCodeVersion);
        }
    }
}
