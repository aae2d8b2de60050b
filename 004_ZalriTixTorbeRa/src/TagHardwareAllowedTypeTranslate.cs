/*
 * Maps tag hardware types between three forms: EnuTagHardwareType values, official key strings,
 * and integer codes 0 to 6. getHardwareKey and getFromEnum start from the enum, while
 * getEnumeration and getFromKey start from an exact key. match does a case-insensitive lookup by
 * walking getHardwareKeys and passing the found key to getEnumeration. Fallbacks differ by
 * direction: conversions to a string or an integer fall back to Puck or 0, and conversions to the
 * enum fall back to Unknwon.
 */
namespace ZalriTix.TorbeRa{
    public class TagHardwareAllowedTypeTranslate{
        public static readonly string STR_OFFICIAL_PUCK = "Puck";
        public static readonly string STR_OFFICIAL_COIN = "Coin";
        public static readonly string STR_OFFICIAL_SLIM = "Slim";
        /// <summary>
        /// The constant is named LIGHT but holds "Lite", which pairs with enum member lite and
        /// I_VAL_OFFICIAL_LITE; callers must use the constant, not a spelling guessed from its
        /// name.
        /// </summary>
        public static readonly string STR_OFFICIAL_LIGHT = "Lite";
        public static readonly string STR_OFFICIAL_ANCHOR = "Anchor";
        public static readonly string STR_OFFICIAL_AERO = "Aero";
        public static readonly string STR_OFFICIAL_WATCH = "Watch";

        /// <summary>
        /// Each code equals that key's index in getHardwareKeys, e.g. "Anchor" is at index 4 and
        /// its code is 4, so reordering one means reordering the other.
        /// </summary>
        public static readonly int I_VAL_OFFICIAL_PUCK = 0;
        public static readonly int I_VAL_OFFICIAL_COIN = 1;
        public static readonly int I_VAL_OFFICIAL_SLIM = 2;
        public static readonly int I_VAL_OFFICIAL_LITE = 3;
        public static readonly int I_VAL_OFFICIAL_ANCHOR = 4;
        public static readonly int I_VAL_OFFICIAL_AERO = 5;
        public static readonly int I_VAL_OFFICIAL_WATCH = 6;

        /// <summary>
        /// Every enum value outside the seven, Unknwon included, yields "Puck", so
        /// getEnumeration(getHardwareKey(Unknwon)) returns puck rather than Unknwon.
        /// </summary>
        public static string getHardwareKey(EnuTagHardwareType type){
            if(type.Equals(EnuTagHardwareType.puck)){
                return STR_OFFICIAL_PUCK;
            }else if(type.Equals(EnuTagHardwareType.coin)){
                return STR_OFFICIAL_COIN;
            }else if(type.Equals(EnuTagHardwareType.slim)){
                return STR_OFFICIAL_SLIM;
            }else if(type.Equals(EnuTagHardwareType.lite)){
                return STR_OFFICIAL_LIGHT;
            }else if(type.Equals(EnuTagHardwareType.anchor)){
                return STR_OFFICIAL_ANCHOR;
            }else if(type.Equals(EnuTagHardwareType.aero)){
                return STR_OFFICIAL_AERO;
            }else if(type.Equals(EnuTagHardwareType.watch)){
                return STR_OFFICIAL_WATCH;
            }else{ //par defaut
                return STR_OFFICIAL_PUCK;
            }
        }

        /// <summary>
        /// A new list is built on each call, so a caller may change it without affecting later
        /// calls or match.
        /// </summary>
        public static System.Collections.Generic.List<string> getHardwareKeys(){
            return new System.Collections.Generic.List<string>(){
                STR_OFFICIAL_PUCK,
                STR_OFFICIAL_COIN,
                STR_OFFICIAL_SLIM,
                STR_OFFICIAL_LIGHT,
                STR_OFFICIAL_ANCHOR,
                STR_OFFICIAL_AERO,
                STR_OFFICIAL_WATCH
            };
        }

        /// <summary>
        /// The comparison is case-sensitive: "puck" returns Unknwon here, while match("puck")
        /// returns puck. A null key throws.
        /// </summary>
        public static EnuTagHardwareType getEnumeration(string key){
            if(key.Equals(STR_OFFICIAL_PUCK)){
                return EnuTagHardwareType.puck;
            }else if(key.Equals(STR_OFFICIAL_COIN)){
                return EnuTagHardwareType.coin;
            }else if(key.Equals(STR_OFFICIAL_SLIM)){
                return EnuTagHardwareType.slim;
            }else if(key.Equals(STR_OFFICIAL_LIGHT)){
                return EnuTagHardwareType.lite;
            }else if(key.Equals(STR_OFFICIAL_ANCHOR)){
                return EnuTagHardwareType.anchor;
            }else if(key.Equals(STR_OFFICIAL_AERO)){
                return EnuTagHardwareType.aero;
            }else if(key.Equals(STR_OFFICIAL_WATCH)){
                return EnuTagHardwareType.watch;
            }else{ //par defaut
                return EnuTagHardwareType.Unknwon;
            }
        }

        /// <summary>
        /// Both sides are lowercased, and the matching list entry, not the caller's text, is passed
        /// on, so the exact check in getEnumeration succeeds. For example, "ANCHOR" lowers to
        /// "anchor", equals the lowered "Anchor", and getEnumeration("Anchor") returns anchor.
        /// </summary>
        public static EnuTagHardwareType match(string key){
            string query = key;
            foreach(string hk in getHardwareKeys()){
                if(query.ToLower().Equals(hk.ToLower())){
                    return getEnumeration(hk);
                }
            }
            return EnuTagHardwareType.Unknwon;
        }

        /// <summary>
        /// An unrecognized key returns 0, the same as "Puck", so a caller cannot tell them apart.
        /// Matching is case-sensitive, so "lite" also gives 0.
        /// </summary>
        public static int getFromKey(string key){
            if(key.Equals(STR_OFFICIAL_PUCK)){
                return I_VAL_OFFICIAL_PUCK;
            }else if(key.Equals(STR_OFFICIAL_COIN)){
                return I_VAL_OFFICIAL_COIN;
            }else if(key.Equals(STR_OFFICIAL_SLIM)){
                return I_VAL_OFFICIAL_SLIM;
            }else if(key.Equals(STR_OFFICIAL_LIGHT)){
                return I_VAL_OFFICIAL_LITE;
            }else if(key.Equals(STR_OFFICIAL_ANCHOR)){
                return I_VAL_OFFICIAL_ANCHOR;
            }else if(key.Equals(STR_OFFICIAL_AERO)){
                return I_VAL_OFFICIAL_AERO;
            }else if(key.Equals(STR_OFFICIAL_WATCH)){
                return I_VAL_OFFICIAL_WATCH;
            }else{ //par defaut
                return I_VAL_OFFICIAL_PUCK;
            }
        }

        /// <summary>
        /// Unknwon and any other unlisted value give 0, the Puck code.
        /// </summary>
        public static int getFromEnum(EnuTagHardwareType e){
            if(e.Equals(EnuTagHardwareType.puck)){
                return I_VAL_OFFICIAL_PUCK;
            }else if(e.Equals(EnuTagHardwareType.coin)){
                return I_VAL_OFFICIAL_COIN;
            }else if(e.Equals(EnuTagHardwareType.slim)){
                return I_VAL_OFFICIAL_SLIM;
            }else if(e.Equals(EnuTagHardwareType.lite)){
                return I_VAL_OFFICIAL_LITE;
            }else if(e.Equals(EnuTagHardwareType.anchor)){
                return I_VAL_OFFICIAL_ANCHOR;
            }else if(e.Equals(EnuTagHardwareType.aero)){
                return I_VAL_OFFICIAL_AERO;
            }else if(e.Equals(EnuTagHardwareType.watch)){
                return I_VAL_OFFICIAL_WATCH;
            }else{ //par defaut
                return I_VAL_OFFICIAL_PUCK;
            }
        }
    }
}
