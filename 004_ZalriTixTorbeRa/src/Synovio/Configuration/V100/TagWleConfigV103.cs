/*
 * Relabels the 1.0.2 tag configuration as version 1.0.3: serialization comes from the base class
 * with the version id swapped, equality needs an exact TagWleConfigV103, and the hash mixes title
 * with the JSON.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;

namespace ZalriTix.TorbeRa.Synovio.Configuration.V100
{
    public class TagWleConfigV103 : TagWleConfigV102
    {

        public TagWleConfigV103() { }

        public override string toJson()
        {
            // base.toJson runs before title changes, so its text still carries the old value; the
            // Replace swaps every 1.0.2 id in it, wherever that id appears.
            string aux = base.toJson();
            title = TagWleFactory.KEY_VERSION_1_0_3_ID;

            return aux.Replace(TagWleFactory.KEY_VERSION_1_0_2_ID, TagWleFactory.KEY_VERSION_1_0_3_ID);
        }

        public override bool Equals(object o)
        {
            if (o == null)
            {
                return false;
            }

            if (!o.GetType().Equals(typeof(TagWleConfigV103)))
            {
                return false;
            }

            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode(){
            int hash = 9;
            // toJson sets title, so it runs first and title is hashed after it.
            string json = toJson();
            hash = hash * 11 + title.GetHashCode();
            hash = hash * 11 + json.GetHashCode();
            return hash;
        }
    }

}
