/*
 * Version chain of tag configurations from 2.0.0 to 2.2.4, each adding nothing but its own title
 * and info, which its constructor sets from TagWleFactory constants. Equals goes down the
 * hierarchy: an object of the class's own type, or one derived from it, is compared with
 * ObjectEquality.ObjectEquals. An object of a listed ancestor type goes to base.Equals, which
 * repeats the test one level up, and anything else returns false. All subclasses reuse the
 * TagWleV200 hash, which depends on info, title and the inherited toJson output.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Synovio.Configuration.V110;
using System.Text.Json;

namespace ZalriTix.TorbeRa.Synovio.Configuration.V200
{
    public class TagWleV200 : TagWleV110
    {
        /// <summary>
        /// The subclass constructors run after this one and overwrite title, so the last
        /// constructor in the chain decides the version stored.
        /// </summary>
        public TagWleV200()
        {
            title = TagWleFactory.KEY_VERSION_2_0_0;
            info = TagWleFactory.KEY_SYNOVIO_INFO;
        }

        public override bool Equals(object? o)
        {
            if (o == null)
                return false;
            if (o is TagWleV200)
                return ObjectEquality.ObjectEquals(this, o);

            // For example, a TagWleV200 compared with a TagWleV110 takes this branch and defers to
            // TagWleV110.Equals.
            return o is TagWleV110 || o is TagWle ? base.Equals(o) : false;
        }

        public override int GetHashCode()
        {
            // Starts at 12, mixes info and title with one multiplier, then the JSON hash with
            // another. Two versions with identical JSON still differ in title and so usually in
            // hash.
            int hashCode = 12;
            hashCode = hashCode * 186452165 + info.GetHashCode();
            hashCode = hashCode * 186452165 + title.GetHashCode();
            hashCode = hashCode * 844548484 + toJson().GetHashCode();
            return hashCode;
        }
    }

    public class TagWleV210 : TagWleV200
    {
        public TagWleV210()
        {
            title = TagWleFactory.KEY_VERSION_2_1_0;
            info = TagWleFactory.KEY_SYNOVIO_INFO;
        }

        public override bool Equals(object? o)
        {
            if (o == null)
                return false;
            if (o is TagWleV210)
                return ObjectEquality.ObjectEquals(this, o);

            return o is TagWleV200 || o is TagWleV110 || o is TagWle ? base.Equals(o) : false;
        }

        public override int GetHashCode()
        {
            // Keeps the TagWleV200 formula, and the differing title is what separates this
            // version's hash.
            return base.GetHashCode();
        }
    }

    public class TagWleV211 : TagWleV210
    {
        public TagWleV211()
        {
            title = TagWleFactory.KEY_VERSION_2_1_1;
            info = TagWleFactory.KEY_SYNOVIO_INFO;
        }

        public override bool Equals(object? o)
        {
            if (o == null)
                return false;
            if (o is TagWleV211)
                return ObjectEquality.ObjectEquals(this, o);

            return o is TagWleV210 || o is TagWleV200 || o is TagWleV110 || o is TagWle ? base.Equals(o) : false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }
    public class TagWleV212 : TagWleV211
    {
        public TagWleV212()
        {
            title = TagWleFactory.KEY_VERSION_2_1_2;
            info = TagWleFactory.KEY_SYNOVIO_INFO;
        }

        public override bool Equals(object? o)
        {
            if (o == null)
                return false;
            if (o is TagWleV212)
                return ObjectEquality.ObjectEquals(this, o);

            return o is TagWleV211 || o is TagWleV210 || o is TagWleV200 || o is TagWleV110 || o is TagWle ? base.Equals(o) : false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }

    /// <summary>
    /// Derives from TagWleV211, not TagWleV212, so a TagWleV212 is not a TagWleV220. Its Equals
    /// check therefore falls through to the ancestor list.
    /// </summary>
    public class TagWleV220 : TagWleV211
    {
        public TagWleV220()
        {
            title = TagWleFactory.KEY_VERSION_2_2_0;
            info = TagWleFactory.KEY_SYNOVIO_INFO;
        }

        public override bool Equals(object? o)
        {
            if (o == null)
                return false;
            if (o is TagWleV220)
                return ObjectEquality.ObjectEquals(this, o);

            return o is TagWleV211 || o is TagWleV210 || o is TagWleV200 || o is TagWleV110 || o is TagWle ? base.Equals(o) : false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }

    public class TagWleV221 : TagWleV220
    {
        public TagWleV221()
        {
            title = TagWleFactory.KEY_VERSION_2_2_1;
            info = TagWleFactory.KEY_SYNOVIO_INFO;
        }


        public override bool Equals(object? o)
        {
            if (o == null)
                return false;
            // The direct test is for TagWleV220, so any TagWleV220 or subclass, including
            // TagWleV221 itself, goes straight to ObjectEquals.
            if (o is TagWleV220)
                return ObjectEquality.ObjectEquals(this, o);

            return o is TagWleV220 || o is TagWleV211 || o is TagWleV210 || o is TagWleV200 || o is TagWleV110 || o is TagWle ? base.Equals(o) : false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }

    public class TagWleV222 : TagWleV221
    {
        public TagWleV222()
        {
            title = TagWleFactory.KEY_VERSION_2_2_2;
            info = TagWleFactory.KEY_SYNOVIO_INFO;
        }


        public override bool Equals(object? o)
        {
            if (o == null)
                return false;
            // As in TagWleV221, the direct test is for TagWleV220, which takes in every type from
            // TagWleV220 down.
            if (o is TagWleV220)
                return ObjectEquality.ObjectEquals(this, o);

            return o is TagWleV221 || o is TagWleV220 || o is TagWleV211 || o is TagWleV210 || o is TagWleV200 || o is TagWleV110 || o is TagWle ? base.Equals(o) : false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class TagWleV224 : TagWleV222
    {
        public TagWleV224()
        {
            title = TagWleFactory.KEY_VERSION_2_2_4;
            info = TagWleFactory.KEY_SYNOVIO_INFO;
        }


        public override bool Equals(object? o)
        {
            if (o == null)
                return false;
            // A TagWleV224 or subclass goes straight to ObjectEquals, and the listed ancestors go
            // to the TagWleV222 check.
            if (o is TagWleV224)
                return ObjectEquality.ObjectEquals(this, o);

            return o is TagWleV222 || o is TagWleV221 || o is TagWleV220 || o is TagWleV211 || o is TagWleV210 || o is TagWleV200 || o is TagWleV110 || o is TagWle ? base.Equals(o) : false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }
}
