/*
 * A TagBle type whose Equals accepts only an exact TagBleV200, compared with
 * ObjectEquality.ObjectEquals, or an exact TagBle, handed to base equality; derived types such as
 * TagBleV210 compare unequal. GetHashCode and ToString defer to the base.
 */
using System;
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.V200
{
    public class TagBleV200 : TagBleBase200
    {
        protected const String KEY_TITLE_VERSION_200 = "v2.0.0";

        public TagBleV200() : base()
        {
        }

        public override bool Equals(object o)
        {
            if (o == null)
                return (false);
            if (!o.GetType().Equals(typeof(TagBleV200)) && !o.GetType().Equals(typeof(TagBle)))
                return (false);
            if (o is TagBleV200)
                return (ObjectEquality.ObjectEquals(this, o));
            else if (o is TagBle)
                return (base.Equals(o));
            return (false);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return (base.ToString());
        }
    }
}
