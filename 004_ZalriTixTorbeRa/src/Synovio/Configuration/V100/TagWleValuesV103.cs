/*
 * Version 1.0.3 of the WLE tag values adds no members to the 1.0.2 class and only redefines
 * equality and hashing. Equals needs an exact TagWleValuesV103 and compares members through
 * ObjectEquality. GetHashCode folds the base hash together with a long list of inherited members.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Synovio.Configuration.V100
{
    public class TagWleValuesV103 : TagWleValuesV102
    {
        public TagWleValuesV103() { }


        /// <summary>
        /// A subclass instance gets false even when its members are equal, since the type check is
        /// for this exact class.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o == null)
            {
                return false;
            }

            if (!o.GetType().Equals(typeof(TagWleValuesV103)))
            {
                return false;
            }

            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode(){
           
            // Each line multiplies the running value by -1521134295 and adds one member's hash,
            // and in the default unchecked context the int overflow wraps instead of throwing.
            // Order matters: the same values listed in another order generally give another hash.
            int hashCode = -1940621506;
            // The base class's own hash comes in first, so whatever TagWleValuesV102 hashes also
            // counts here, on top of the members listed below.
            hashCode = hashCode * -1521134295 + base.GetHashCode();
            // EqualityComparer<string>.Default returns 0 for a null string, so unset string
            // members are hashed without throwing.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(name);
            hashCode = hashCode * -1521134295 + enable.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(node_role);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(node_role_flag);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(network_channel);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(network_id);
            hashCode = hashCode * -1521134295 + rtls.GetHashCode();
            hashCode = hashCode * -1521134295 + period.GetHashCode();
            hashCode = hashCode * -1521134295 + longSleepEN.GetHashCode();
            hashCode = hashCode * -1521134295 + longSleepPeriod.GetHashCode();
            hashCode = hashCode * -1521134295 + bleAdv.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(bleName);
            hashCode = hashCode * -1521134295 + power.GetHashCode();
            hashCode = hashCode * -1521134295 + advRec.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(format);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(accThres);
            hashCode = hashCode * -1521134295 + mode.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_id);
            hashCode = hashCode * -1521134295 + v100_class.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_role);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_chan);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_add);
            hashCode = hashCode * -1521134295 + v100_pmin.GetHashCode();
            hashCode = hashCode * -1521134295 + v100_pmax.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_threshold);
            hashCode = hashCode * -1521134295 + v100_ble_enabe.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_ble_name);
            hashCode = hashCode * -1521134295 + v100_ble_adverting_interval.GetHashCode();
            hashCode = hashCode * -1521134295 + v100_ble_power.GetHashCode();
            hashCode = hashCode * -1521134295 + enableRtls.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v101_class);
            return hashCode;
        }
    }
}
