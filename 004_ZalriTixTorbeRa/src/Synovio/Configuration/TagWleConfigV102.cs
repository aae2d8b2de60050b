/*
 * Serializes a version 1.0.1 tag configuration as version 1.0.2 by reusing the base JSON and
 * swapping the version id in it. Equality requires the exact V102 type, and the hash is built from
 * that JSON.
 */
using ZalriTix.TorbeRa.Common.Items;
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    public class TagWleConfigV102 : TagWleConfigV101
    {
        // ******************************** [ Constructor ] ************************************ 

        public TagWleConfigV102() : base() { }

        //==================================================================================

        // **************************************************************************************
        public override string toJson()
        {
            string s = base.toJson();
            // This runs after base.toJson(), so the base text still carries the 1.0.1 id and the
            // Replace below rewrites every occurrence of it. A call to toJson therefore also
            // changes title.
            title = TagWleFactory.KEY_VERSION_1_0_2_ID;
            return s.Replace(TagWleFactory.KEY_VERSION_1_0_1_ID, TagWleFactory.KEY_VERSION_1_0_2_ID);
        }

        //******************************[EqualOperator]*****************************************

        public override bool Equals(object o)
        {
            if (o == null) return false;
            // Only an exact type match passes, so a TagWleConfigV101 or any subclass of this class
            // never compares equal.
            if (!o.GetType().Equals(typeof(TagWleConfigV102))) return false;

            return ObjectEquality.ObjectEquals(this, o);
        }

        //**************************************************************************************

        public override int GetHashCode()
        {
            string json = toJson();
            // With t = title hash and j = JSON hash the result is (14 + t) * 2 + j. It wraps on
            // overflow in the default unchecked context.
            return ((7 * 2 + title.GetHashCode()) * 2 + json.GetHashCode());
        }

        //=================================================================================
    }
}
