/*
 * Presets a TagWle with the 1.1.0 title and the Synovio info text. Another TagWleV110 is compared
 * member by member, while any other TagWle goes to TagWle.Equals, which accepts only an exact
 * TagWle. The hash mixes info, title and the full JSON.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common;
using System;

namespace ZalriTix.TorbeRa.Synovio.Configuration.V110
{
    public class TagWleV110 : TagWle
    {
        public TagWleV110(){
            this.title = TagWleFactory.KEY_VERSION_1_1_0;
            this.info = TagWleFactory.KEY_SYNOVIO_INFO;
        }


        public override bool Equals(object o)
        {
            if (o == null)
            {
                return false;
            }

            if(o is TagWleV110)
                return ObjectEquality.ObjectEquals(this, o);

            if (o is TagWle)
                return (base.Equals(o));

            return false;
        }
        public override int GetHashCode(){
            int hash = 16;
            // A null info or title throws NullReferenceException here.
            hash = hash * 486452165 + info.GetHashCode();
            hash = hash * 486452165 + title.GetHashCode();
            hash = hash * 744548484 + toJson().GetHashCode();
            return hash;
        }
    }
}
