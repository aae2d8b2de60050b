using static ZalriTix.TorbeRa.Quuppa.TagQpFactory;
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Quuppa.Configuration
{
    /// <summary>
    /// Classe représentant le modèle du Tag Quuppa de version 1.0.0 d'après la spécification EMC
    /// </summary>
    public class TagQpV100 : TagQp
    {
        /// <summary>
        /// Preset title and info mark an instance as version 1.0.0 for the factory keys.
        /// </summary>
        public TagQpV100()
        {
            this.title = KEY_VERSION_1_0_0;
            this.info = KEY_TARGET_FIRMWARE;
        }

        /// <summary>
        ///  'about equals' utilisée pour fournir les instances de version normal; update et enum
        /// </summary>
        /// <param name="o">Object en test dont la classe soit identique à la classe courante</param>
        /// <returns>boolean</returns>
        public override bool Equals(object o)
        {
            if (o == null)
            {
                return false;
            }
            // Only an exact TagQpV100 or a plain TagQp can compare equal. Other subclasses,
            // including other versions, are always unequal.
            if (!o.GetType().Equals(typeof(TagQpV100)) && !o.GetType().Equals(typeof(TagQp)))
            {
                return false;
            }
            if (o is TagQpV100)
            {
                return ObjectEquality.ObjectEquals(this, o);
            }
            
            if (o is TagQp)
            {
                // A plain TagQp is compared with the base rule, so equality with a base tag
                // depends on TagQp.Equals.
                return base.Equals(o);
            }

            return false;
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        public override string ToString()
        {
            return base.ToString();
        }
    }
}
