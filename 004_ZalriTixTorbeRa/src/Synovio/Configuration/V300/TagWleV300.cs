/*
 * Gives the V300 tag configuration value semantics over the TagTelvovoBase fields. Equals hands
 * everything, null included, to ObjectEquality.ObjectEquals.
 */
using System;
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Telvovo.Configuration;
using ZalriTix.TorbeRa.Telvovo.Configuration.Common;
using ZalriTix.TorbeRa.Synovio.Configuration.V110;

namespace ZalriTix.TorbeRa.Synovio.Configuration.V300
{
    /// <summary>
    /// Configuration for the V300 tag, built on the Telvovo base type. The empty constructor
    /// leaves all field defaults to the base class.
    /// </summary>
    public class TagWleV300 : TagTelvovoBase
    {
        public TagWleV300() { }

        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // System.HashCode combines the thirteen fields, treating null as a valid value. It is
            // seeded randomly per process, so the results must not be stored or compared across
            // runs.
            HashCode hashCode = new HashCode();
            hashCode.Add(version_firm);
            hashCode.Add(info_app);
            hashCode.Add(release_state);
            hashCode.Add(version_telvovo);
            hashCode.Add(target_microprocessor);
            hashCode.Add(git_firm_version);
            hashCode.Add(properties);
            hashCode.Add(calibration);
            hashCode.Add(datalogger);
            hashCode.Add(production);
            hashCode.Add(scanner);
            hashCode.Add(security);
            hashCode.Add(custom_frame);
            return hashCode.ToHashCode();
        }
    }
}
