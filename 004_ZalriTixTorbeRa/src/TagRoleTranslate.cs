/*
 * Converts tag roles, given as the EnuTagRole enum, to and from the forms other code uses:
 * two-character stack codes, integer keys, mode numbers, fixed official names and localized
 * display labels. Every member is static, and the class keeps no mutable state; the only outside
 * dependency is the LorneLinLocalization singleton, read for the router-family labels. The
 * conversions come in pairs: getFirmwareKey with getTagRole(string), getTelvovoFirmwareKey with
 * getTagRole(Object), and getTranslated with getEnumeration. Unmatched input falls back to a
 * default that is also a valid output, so a fallback looks the same as a real match.
 */
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa
{
    public class TagRoleTranslate
    {
        /// <summary>
        /// These are the stack codes that getFirmwareKey returns and getTagRole(string) parses
        /// back. Each router/non-router pair differs only in its second character ("01"/"02",
        /// "41"/"42", "11"/"12"). Matching is exact and the first branch that matches wins, so two
        /// codes with the same text would resolve to whichever role is tested first.
        /// </summary>
        static public readonly string STR_OFFICIAL_STACK_ROLE_ROUTER = "01";
        static public readonly string STR_OFFICIAL_STACK_ROLE_NONROUTER = "02";
        static public readonly string STR_OFFICIAL_STACK_ROLE_ROUTER_AUTO_ROLE = "41";
        static public readonly string STR_OFFICIAL_STACK_ROLE_NONROUTER_AUTO_ROLE = "42";
        static public readonly string STR_OFFICIAL_STACK_ROLE_ROUTER_LOW_LATENCY = "11";
        static public readonly string STR_OFFICIAL_STACK_ROLE_NONROUTER_LOW_LATENCY = "12";

        /// <summary>
        /// Some of these share text with the codes above: BASIC_ROUTER and ROUTER are both "01",
        /// and BASIC_NONROUTER and NONROUTER are both "02". As a result, getTagRole(string) reads a
        /// basic code back as Router or NonRouter. STANDARD, LOW_LATENCY and AUTO_MODE ("00", "10",
        /// "40") have no branch in getTagRole(string), so they come back as Unknown.
        /// </summary>
        static public readonly string STR_OFFICIAL_STACK_ROLE_BASIC_ROUTER = "01";
        static public readonly string STR_OFFICIAL_STACK_ROLE_BASIC_NONROUTER = "02";
        static public readonly string STR_OFFICIAL_STACK_ROLE_STANDARD = "00";
        static public readonly string STR_OFFICIAL_STACK_ROLE_LOW_LATENCY = "10";
        static public readonly string STR_OFFICIAL_STACK_ROLE_AUTO_MODE = "40";
        /// <summary>
        /// The three router variants all map to the basic router code. Every other role, including
        /// Unknown, the anchors and the mobiles, maps to the basic non-router code. Example:
        /// RouterAutoMode gives "01" and NonRouterLowLatency gives "02".
        /// </summary>
        static public string getNodeRoleFirmwateV005AndUpper(EnuTagRole role)
        {
            if (role.Equals(EnuTagRole.Router) ||
                role.Equals(EnuTagRole.RouterAutoMode) ||
                role.Equals(EnuTagRole.RouterLowLatency))
            {
                return STR_OFFICIAL_STACK_ROLE_BASIC_ROUTER;
            }
            else
            {
                return  STR_OFFICIAL_STACK_ROLE_BASIC_NONROUTER;
            }
        }

        static public string getNodeRoleFlagFirmwateV005AndUpper(EnuTagRole role)
        {
            if (role.Equals(EnuTagRole.Router) ||
                role.Equals(EnuTagRole.RouterAutoMode) ||
                role.Equals(EnuTagRole.RouterLowLatency))
            {
                return STR_OFFICIAL_STACK_ROLE_STANDARD;
            }
            else
            {
                return STR_OFFICIAL_STACK_ROLE_STANDARD;
            }
        }

        /// <summary>
        /// These are the mode numbers returned by getModeFirmwateV005 and getModeFirmwateV006. They
        /// are readonly ints, so callers compare them by value.
        /// </summary>
        static public readonly int MODE_NRLS_1 = 1;
        static public readonly int MODE_AUTOSCAN_TAG_2 = 2;
        static public readonly int MODE_AUTOSCAN_ANCHOR_3 = 3; //not used
        static public readonly int MODE_OPP_ANCHOR_4 = 4;
        /// <summary>
        /// Router variants get mode 4. Every other role, including Unknown and the non-router
        /// variants, gets mode 2. This is the only point where it differs from getModeFirmwateV006,
        /// which uses 1 as its default.
        /// </summary>
        static public int getModeFirmwateV005(EnuTagRole role)
        {
            if (role.Equals(EnuTagRole.Router) ||
                role.Equals(EnuTagRole.RouterLowLatency) ||
                role.Equals(EnuTagRole.RouterAutoMode))
            {
                return MODE_OPP_ANCHOR_4;
            }
            else
            {
                return MODE_AUTOSCAN_TAG_2;// mode role
            }
        }

        /// <summary>
        /// Gives the same "01"/"02" split as getNodeRoleFirmwateV005AndUpper, but it uses literals
        /// rather than the BASIC constants. Editing those constants therefore changes only the V005
        /// method, not this one.
        /// </summary>
        static public string getNodeRoleFirmwareV100AndUpper(EnuTagRole role)
        {
            string ret;
            if (role.Equals(EnuTagRole.Router) ||
                role.Equals(EnuTagRole.RouterLowLatency) ||
                role.Equals(EnuTagRole.RouterAutoMode))
            {
                ret = "01";
            }
            else
            {
                ret = "02";
            }
            return ret;
        }

        /// <summary>
        /// These official role names are shared by getFirmwareKey, getTranslated, getEnumeration
        /// and getTagRole(string). Matching uses string.Equals, which is ordinal and
        /// case-sensitive. So "ANCHOR" and "Anchor" stay two separate roles, Anchor and Anchor210.
        /// </summary>
        static public readonly string STR_OFFICIAL_ROLE_ANCHOR= "ANCHOR";
        static public readonly string STR_OFFICIAL_ROLE_TAGNRLS = "TAG NRLS";
        static public readonly string STR_OFFICIAL_ROLE_TAGAS = "TAG AS";
        static public readonly string STR_OFFICIAL_ROLE_AUTOROLE = "AUTOROLE";
        static public readonly string STR_OFFICIAL_ROLE_ANCHOR_210 = "Anchor";
        static public readonly string STR_OFFICIAL_ROLE_MOBILE = "Mobile";
        static public readonly string STR_OFFICIAL_ROLE_MOBILE_PLUS = "Mobile +";
        static public readonly string STR_OFFICIAL_ROLE_MOBILE_HC= "Mobile HC";
        static public readonly string STR_OFFICIAL_ROLE_SENSOR = "Sensor";
        static public readonly string STR_OFFICIAL_ROLE_MOBILE_AS = "Mobile AS";
        static public readonly string STR_OFFICIAL_ROLE_SENSOR_AR = "Sensor AR";
        static public readonly string STR_OFFICIAL_ROLE_SENSOR_R = "Sensor R";
        static public readonly string STR_OFFICIAL_ROLE_SENSOR_NR = "Sensor NR";

        /// <summary>
        /// Uses the same router test as getModeFirmwateV005, but every other role gets mode 1
        /// instead of 2. Example: NonRouter gives 1 here and 2 in the V005 method.
        /// </summary>
        static public int getModeFirmwateV006(EnuTagRole role)
        {
            if (role.Equals(EnuTagRole.Router) ||
                role.Equals(EnuTagRole.RouterLowLatency) || 
                role.Equals(EnuTagRole.RouterAutoMode))
            {
                return MODE_OPP_ANCHOR_4;
            }
            else
            {    
                return MODE_NRLS_1;
            }
        }

        /// <summary>
        /// Integer keys 0 to 7 for the newer role family. getTelvovoFirmwareKey writes them and
        /// getTagRole(Object) reads them back. Zero also serves as the fallback in both directions.
        /// </summary>
        static public readonly int OFFICIAL_ROLE_ANCHOR_LE = 0;
        static public readonly int OFFICIAL_ROLE_ANCHOR_LL = 1;
        static public readonly int OFFICIAL_ROLE_SENSOR_ROUTER = 2;
        static public readonly int OFFICIAL_ROLE_SENSOR_NON_ROUTER = 3;
        static public readonly int OFFICIAL_ROLE_SENSOR_AUTOROLE = 4;
        static public readonly int OFFICIAL_ROLE_MOBILE_NRLS = 5;
        static public readonly int OFFICIAL_ROLE_MOBILE_NRLS_PLUS = 6;
        static public readonly int OFFICIAL_ROLE_MOBILE_AUTOSCAN = 7;

        /// <summary>
        /// Display names for the same eight roles. getTranslated and getEnumeration use them as
        /// they are, with no localization lookup, unlike the router-family labels.
        /// </summary>
        static public readonly string STR_OFFICIAL_ROLE_ANCHOR_LE = "Anchor LE";
        static public readonly string STR_OFFICIAL_ROLE_ANCHOR_LL = "Anchor LL";
        static public readonly string STR_OFFICIAL_ROLE_SENSOR_ROUTER = "Sensor Router";
        static public readonly string STR_OFFICIAL_ROLE_SENSOR_NON_ROUTER = "Sensor Non Router";
        static public readonly string STR_OFFICIAL_ROLE_SENSOR_AUTOROLE = "Sensor Autorole";
        static public readonly string STR_OFFICIAL_ROLE_MOBILE_NRLS = "Tag Mobile NRLS";
        static public readonly string STR_OFFICIAL_ROLE_MOBILE_NRLS_PLUS = "Tag Mobile NRLS+";
        static public readonly string STR_OFFICIAL_ROLE_MOBILE_AUTOSCAN = "Tag Mobile Autoscan";
        /// <summary>
        /// Maps a role to its firmware string. The six router/non-router variants get stack codes,
        /// and the older anchor, tag, mobile and sensor roles get their official names. Unknown,
        /// SimpleTag and the eight newer roles from AnchorLE to MobileAutoscan reach the final else
        /// and get "01". Example: getFirmwareKey(SimpleTag) yields "01", and getTagRole(string) on
        /// that result returns Router, not SimpleTag.
        /// </summary>
        static public string getFirmwareKey(EnuTagRole type)
        {
            if (type.Equals(EnuTagRole.Router))
            {
                return STR_OFFICIAL_STACK_ROLE_ROUTER;
            }
            else if (type.Equals(EnuTagRole.NonRouter))
            {
                return STR_OFFICIAL_STACK_ROLE_NONROUTER;
            }
            else if (type.Equals(EnuTagRole.RouterAutoMode))
            {
                return STR_OFFICIAL_STACK_ROLE_ROUTER_AUTO_ROLE;
            }
            else if (type.Equals(EnuTagRole.NonRouterAutoMode))
            {
                return STR_OFFICIAL_STACK_ROLE_NONROUTER_AUTO_ROLE;
            }
            else if (type.Equals(EnuTagRole.RouterLowLatency))
            {
                return STR_OFFICIAL_STACK_ROLE_ROUTER_LOW_LATENCY;
            }
            else if (type.Equals(EnuTagRole.NonRouterLowLatency))
            {
                return STR_OFFICIAL_STACK_ROLE_NONROUTER_LOW_LATENCY;
            }
            else if (type.Equals(EnuTagRole.Anchor))
            {
                // From Anchor onward, the firmware string is the official role name itself rather
                // than a numeric code. getTagRole(string) checks for exactly these names.
                return STR_OFFICIAL_ROLE_ANCHOR;
            }
            else if (type.Equals(EnuTagRole.TagNrls))
            {
                return STR_OFFICIAL_ROLE_TAGNRLS;
            }
            else if (type.Equals(EnuTagRole.TagAS))
            {
                return STR_OFFICIAL_ROLE_TAGAS;
            }
            else if (type.Equals(EnuTagRole.AutoRole))
            {
                return STR_OFFICIAL_ROLE_AUTOROLE;
            }
            else if (type.Equals(EnuTagRole.Anchor210))
            {
                return STR_OFFICIAL_ROLE_ANCHOR_210;
            }
            else if (type.Equals(EnuTagRole.Mobile))
            {
                return STR_OFFICIAL_ROLE_MOBILE;
            }
            else if (type.Equals(EnuTagRole.MobilePlus))
            {
                return STR_OFFICIAL_ROLE_MOBILE_PLUS;
            }
            else if (type.Equals(EnuTagRole.MobileHC))
            {
                return STR_OFFICIAL_ROLE_MOBILE_HC;
            }
            else if (type.Equals(EnuTagRole.Sensor))
            {
                return STR_OFFICIAL_ROLE_SENSOR;
            }
            else if (type.Equals(EnuTagRole.MobileAS))
            {
                return STR_OFFICIAL_ROLE_MOBILE_AS;
            }
            else if (type.Equals(EnuTagRole.SensorAR))
            {
                return STR_OFFICIAL_ROLE_SENSOR_AR;
            }
            else if (type.Equals(EnuTagRole.SensorR))
            {
                return STR_OFFICIAL_ROLE_SENSOR_R;
            }
            else if (type.Equals(EnuTagRole.SensorNR))
            {
                return STR_OFFICIAL_ROLE_SENSOR_NR;
            }
            else
            {
                return STR_OFFICIAL_STACK_ROLE_ROUTER;
            }
        }

        /// <summary>
        /// This is the integer counterpart of getFirmwareKey, covering the eight newer roles. Any
        /// other role, such as Router or Unknown, falls to the else and returns 0, the same value
        /// as AnchorLE. Passing that result to getTagRole(Object) therefore gives AnchorLE.
        /// </summary>
        static public int getTelvovoFirmwareKey(EnuTagRole type)
        {
            if (type.Equals(EnuTagRole.AnchorLE))
            {
                return OFFICIAL_ROLE_ANCHOR_LE;
            }
            else if (type.Equals(EnuTagRole.AnchorLL))
            {
                return OFFICIAL_ROLE_ANCHOR_LL;
            }
            else if (type.Equals(EnuTagRole.SensorRouter))
            {
                return OFFICIAL_ROLE_SENSOR_ROUTER;
            }
            else if (type.Equals(EnuTagRole.SensorNonRouter))
            {
                return OFFICIAL_ROLE_SENSOR_NON_ROUTER;
            }
            else if (type.Equals(EnuTagRole.SensorAutorole))
            {
                return OFFICIAL_ROLE_SENSOR_AUTOROLE;
            }
            else if (type.Equals(EnuTagRole.MobileNrls))
            {
                return OFFICIAL_ROLE_MOBILE_NRLS;
            }
            else if (type.Equals(EnuTagRole.MobileNrlsPlus))
            {
                return OFFICIAL_ROLE_MOBILE_NRLS_PLUS;
            }
            else if (type.Equals(EnuTagRole.MobileAutoscan))
            {
                return OFFICIAL_ROLE_MOBILE_AUTOSCAN;
            }
            else
            {
                return OFFICIAL_ROLE_ANCHOR_LE;
            }
        }


        /// <summary>
        /// Builds the label shown for a role. The first eight roles, Unknown through
        /// NonRouterLowLatency, are looked up by key in the localization singleton, so their text
        /// follows whatever that lookup returns. All other roles return fixed official names that
        /// are the same in every language. getEnumeration tests these same strings, so a change
        /// here needs the matching change there to keep the round trip working.
        /// </summary>
        static public string getTranslated (EnuTagRole type)
        {
            if (type.Equals (EnuTagRole.Unknown ))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter("Generic_Unknown");
            }
            else if (type.Equals(EnuTagRole.SimpleTag))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_SimpleTag");
            }
            else if (type.Equals(EnuTagRole.Router))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_Router");
            }
            else if (type.Equals(EnuTagRole.NonRouter))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_NonRouter");
            }
            else if (type.Equals(EnuTagRole.RouterAutoMode))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_RouterAutoMode");
            }
            else if (type.Equals(EnuTagRole.NonRouterAutoMode))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_NonRouterAutoMode");
            }
            else if (type.Equals(EnuTagRole.RouterLowLatency))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_RouterLowLatency");
            }
            else if (type.Equals(EnuTagRole.NonRouterLowLatency))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_NonRouterLowLatency");
            }
            else if (type.Equals(EnuTagRole.Anchor))
            {
                // From here on, the label is the fixed official name. For Anchor through SensorNR,
                // it equals the string getFirmwareKey sends for the same role.
                return STR_OFFICIAL_ROLE_ANCHOR;
            }
            else if (type.Equals(EnuTagRole.TagNrls))
            {
                return STR_OFFICIAL_ROLE_TAGNRLS;
            }
            else if (type.Equals(EnuTagRole.TagAS))
            {
                return STR_OFFICIAL_ROLE_TAGAS;
            }
            else if (type.Equals(EnuTagRole.AutoRole))
            {
                return STR_OFFICIAL_ROLE_AUTOROLE;
            }
            else if (type.Equals(EnuTagRole.Anchor210))
            {
                return STR_OFFICIAL_ROLE_ANCHOR_210;
            }
            else if (type.Equals(EnuTagRole.Mobile))
            {
                return STR_OFFICIAL_ROLE_MOBILE;
            }
            else if (type.Equals(EnuTagRole.MobilePlus))
            {
                return STR_OFFICIAL_ROLE_MOBILE_PLUS;
            }
            else if (type.Equals(EnuTagRole.MobileHC))
            {
                return STR_OFFICIAL_ROLE_MOBILE_HC;
            }
            else if (type.Equals(EnuTagRole.Sensor))
            {
                return STR_OFFICIAL_ROLE_SENSOR;
            }
            else if (type.Equals(EnuTagRole.MobileAS))
            {
                return STR_OFFICIAL_ROLE_MOBILE_AS;
            }
            else if (type.Equals(EnuTagRole.SensorAR))
            {
                return STR_OFFICIAL_ROLE_SENSOR_AR;
            }
            else if (type.Equals(EnuTagRole.SensorR))
            {
                return STR_OFFICIAL_ROLE_SENSOR_R;
            }
            else if (type.Equals(EnuTagRole.SensorNR))
            {
                return STR_OFFICIAL_ROLE_SENSOR_NR;
            }
            else if (type.Equals(EnuTagRole.AnchorLE))
            {
                // The eight newer roles have display names here but only integer keys in
                // getTelvovoFirmwareKey, so their label text never matches a firmware string.
                return STR_OFFICIAL_ROLE_ANCHOR_LE;
            }
            else if (type.Equals(EnuTagRole.AnchorLL))
            {
                return STR_OFFICIAL_ROLE_ANCHOR_LL;
            }
            else if (type.Equals(EnuTagRole.SensorRouter))
            {
                return STR_OFFICIAL_ROLE_SENSOR_ROUTER;
            }  
            else if (type.Equals(EnuTagRole.SensorNonRouter))
            {
                return STR_OFFICIAL_ROLE_SENSOR_NON_ROUTER;
            }
            else if (type.Equals(EnuTagRole.SensorAutorole))
            {
                return STR_OFFICIAL_ROLE_SENSOR_AUTOROLE;
            }
            else if (type.Equals(EnuTagRole.MobileNrls))
            {
                return STR_OFFICIAL_ROLE_MOBILE_NRLS;
            }
            else if (type.Equals(EnuTagRole.MobileNrlsPlus))
            {
                return STR_OFFICIAL_ROLE_MOBILE_NRLS_PLUS;
            }
            else if (type.Equals(EnuTagRole.MobileAutoscan))
            {
                return STR_OFFICIAL_ROLE_MOBILE_AUTOSCAN;
            }
            // Only an enum value with no branch above reaches this line. It returns the same
            // localized text as Unknown, and getEnumeration maps that text back to Unknown.
            return LorneLinLocalization.getInstance().getLocalizedParameter("Generic_Unknown");
        }

        /// <summary>
        /// Reverses getTranslated, for example on a label taken from getAvailableBleTagsTranslated.
        /// The argument must not be null, because Equals is called on it. Localized labels are
        /// checked first, so if a localized text ever equaled one of the fixed names, the localized
        /// role would win. Example: "Sensor R" returns SensorR, while "sensor r" returns Unknown
        /// because the comparison is case-sensitive.
        /// </summary>
        static public EnuTagRole getEnumeration(string translated)
        {
            // Each localized label is fetched again for its comparison, so the test uses whatever
            // text the localization singleton returns for that key at the time of the call.
            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("Generic_Unknown")))
            {  
                return EnuTagRole.Unknown;
            }
            else if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_SimpleTag")))
            {
                return EnuTagRole.SimpleTag;
            }
            else if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_Router")))
            {
                return EnuTagRole.Router;
            }
            else if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_NonRouter")))
            {
                return EnuTagRole.NonRouter;
            }
            else if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_RouterAutoMode")))
            {
                return EnuTagRole.RouterAutoMode;
            }
            else if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_NonRouterAutoMode")))
            {
                return EnuTagRole.NonRouterAutoMode;
            }
            else if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_RouterLowLatency")))
            {
                return EnuTagRole.RouterLowLatency;
            }
            else if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagRoleTranslate_NonRouterLowLatency")))
            {
                return EnuTagRole.NonRouterLowLatency;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_ANCHOR))
            {
                // The fixed names are compared without localization, matching the strings
                // getTranslated returns for these roles.
                return EnuTagRole.Anchor;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_TAGNRLS))
            {
                return EnuTagRole.TagNrls;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_TAGAS))
            {
                return EnuTagRole.TagAS;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_AUTOROLE))
            {
                return EnuTagRole.AutoRole;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_ANCHOR_210))
            {
                return EnuTagRole.Anchor210;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_MOBILE))
            {
                return EnuTagRole.Mobile;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_MOBILE_PLUS))
            {
                return EnuTagRole.MobilePlus;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_MOBILE_HC))
            {
                return EnuTagRole.MobileHC;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_SENSOR))
            {
                return EnuTagRole.Sensor;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_MOBILE_AS))
            {
                return EnuTagRole.MobileAS;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_SENSOR_AR))
            {
                return EnuTagRole.SensorAR;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_SENSOR_R))
            {
                return EnuTagRole.SensorR;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_SENSOR_NR))
            {
                return EnuTagRole.SensorNR;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_ANCHOR_LE))
            {
                return EnuTagRole.AnchorLE;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_ANCHOR_LL))
            {
                return EnuTagRole.AnchorLL;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_SENSOR_ROUTER))
            {
                return EnuTagRole.SensorRouter;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_SENSOR_NON_ROUTER))
            {
                return EnuTagRole.SensorNonRouter;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_SENSOR_AUTOROLE))
            {
                return EnuTagRole.SensorAutorole;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_MOBILE_NRLS))
            {
                return EnuTagRole.MobileNrls;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_MOBILE_NRLS_PLUS))
            {
                return EnuTagRole.MobileNrlsPlus;
            }
            else if (translated.Equals(STR_OFFICIAL_ROLE_MOBILE_AUTOSCAN))
            {
                return EnuTagRole.MobileAutoscan;
            }
            // Unmatched text, including an empty string, maps to Unknown, the same result as the
            // localized unknown label.
            return EnuTagRole.Unknown;
        }
 

        /// <summary>
        /// Builds a new list on every call, so callers may change it without affecting later calls.
        /// It holds 28 roles: every value that getTranslated has a branch for, except Unknown. A
        /// selection built from it therefore never offers Unknown.
        /// </summary>
        static public List<EnuTagRole> getAvailableRoles() 
        {
            return new List<EnuTagRole>
            {
               EnuTagRole.SimpleTag,
               EnuTagRole.Router,
               EnuTagRole.NonRouter,
               EnuTagRole.RouterAutoMode,
               EnuTagRole.NonRouterAutoMode,
               EnuTagRole.RouterLowLatency,
               EnuTagRole.NonRouterLowLatency,
               EnuTagRole.Anchor,
               EnuTagRole.TagNrls,
               EnuTagRole.TagAS,
               EnuTagRole.AutoRole,
               EnuTagRole.Anchor210,
               EnuTagRole.Mobile,
               EnuTagRole.MobilePlus,
               EnuTagRole.MobileHC,
               EnuTagRole.Sensor,
               EnuTagRole.MobileAS,
               EnuTagRole.SensorAR,
               EnuTagRole.SensorR,
               EnuTagRole.SensorNR,
               EnuTagRole.AnchorLE,
               EnuTagRole.AnchorLL,
               EnuTagRole.SensorRouter,
               EnuTagRole.SensorNonRouter,
               EnuTagRole.SensorAutorole,
               EnuTagRole.MobileNrls,
               EnuTagRole.MobileNrlsPlus,
               EnuTagRole.MobileAutoscan
            };
        }

        /// <summary>
        /// Translates each role from getAvailableRoles in order, so entry i of the result is the
        /// label of entry i of that list. Every listed role has its own branch in getTranslated, so
        /// no entry here comes from the fallback at its end.
        /// </summary>
        static public List<string> getAvailableBleTagsTranslated()
        {
            List<EnuTagRole> typesAvailes = getAvailableRoles();
            List<string> retour = new List<string>();
            foreach(EnuTagRole type in typesAvailes)
            {
                retour.Add(getTranslated(type));
            }

            return retour;
        }
        /// <summary>
        /// Parses a firmware string from getFirmwareKey back into a role; the argument must not be
        /// null. Checks run in order and compare exactly, so "01" matches the first branch and
        /// returns Router. Only the six stack codes and eleven official names are recognised. The
        /// eight newer role names, and codes such as "00", return Unknown.
        /// </summary>
        static public EnuTagRole getTagRole(string role)
        {
            if (role.Equals(STR_OFFICIAL_STACK_ROLE_ROUTER))
            {
                return EnuTagRole.Router;
            }
            else if (role.Equals(STR_OFFICIAL_STACK_ROLE_NONROUTER))
            {
                return EnuTagRole.NonRouter;
            }
            else if (role.Equals(STR_OFFICIAL_STACK_ROLE_ROUTER_AUTO_ROLE))
            {
                return EnuTagRole.RouterAutoMode;
            }
            else if (role.Equals(STR_OFFICIAL_STACK_ROLE_NONROUTER_AUTO_ROLE))
            {
                return EnuTagRole.NonRouterAutoMode;
            }
            else if (role.Equals(STR_OFFICIAL_STACK_ROLE_ROUTER_LOW_LATENCY))
            {
                return EnuTagRole.RouterLowLatency;
            }
            else if (role.Equals(STR_OFFICIAL_STACK_ROLE_NONROUTER_LOW_LATENCY))
            {
                return EnuTagRole.NonRouterLowLatency;
            }
            else if (role.Equals(STR_OFFICIAL_ROLE_ANCHOR))
            {
                return EnuTagRole.Anchor;
            }
            else if (role.Equals(STR_OFFICIAL_ROLE_TAGNRLS))
            {
                return EnuTagRole.TagNrls;
            }
            else if (role.Equals(STR_OFFICIAL_ROLE_TAGAS))
            {
                return EnuTagRole.TagAS;
            }
            else if (role.Equals(STR_OFFICIAL_ROLE_AUTOROLE))
            {
                return EnuTagRole.AutoRole;
            }
            else if (role.Equals(STR_OFFICIAL_ROLE_ANCHOR_210))
            {
                return EnuTagRole.Anchor210;
            }
            else if (role.Equals(STR_OFFICIAL_ROLE_MOBILE))
            {
                return EnuTagRole.Mobile;
            }
            else if (role.Equals(STR_OFFICIAL_ROLE_MOBILE_PLUS))
            {
                return EnuTagRole.MobilePlus;
            }
            else if (role.Equals(STR_OFFICIAL_ROLE_MOBILE_HC))
            {
                return EnuTagRole.MobileHC;
            }
            else if (role.Equals(STR_OFFICIAL_ROLE_SENSOR))
            {
                return EnuTagRole.Sensor;
            }
            else if (role.Equals(STR_OFFICIAL_ROLE_MOBILE_AS))
            {
                return EnuTagRole.MobileAS;
            }
            else if (role.Equals(STR_OFFICIAL_ROLE_SENSOR_AR))
            {
                return EnuTagRole.SensorAR;
            }
            else if (role.Equals(STR_OFFICIAL_ROLE_SENSOR_R))
            {
                return EnuTagRole.SensorR;
            }
            else if (role.Equals(STR_OFFICIAL_ROLE_SENSOR_NR))
            {
                return EnuTagRole.SensorNR;
            }
            return EnuTagRole.Unknown;
        }

        /// <summary>
        /// Parses an integer key from any object through its ToString text; the argument must not
        /// be null. int.TryParse accepts surrounding whitespace and a sign, so " 3 " gives
        /// SensorNonRouter. Text that is not an integer, or an integer outside 0 to 7 such as 9,
        /// falls past every check and returns AnchorLE, the same result as an input of 0.
        /// </summary>
        static public EnuTagRole getTagRole(Object role)
        {
            if(int.TryParse(role.ToString(), out var nbTest))
            {
                if (nbTest == OFFICIAL_ROLE_ANCHOR_LE)
                {
                    return EnuTagRole.AnchorLE;
                }
                if (nbTest == OFFICIAL_ROLE_ANCHOR_LL)
                {
                    return EnuTagRole.AnchorLL;
                }
                if (nbTest == OFFICIAL_ROLE_SENSOR_ROUTER)
                {
                    return EnuTagRole.SensorRouter;
                }
                if (nbTest == OFFICIAL_ROLE_SENSOR_NON_ROUTER)
                {
                    return EnuTagRole.SensorNonRouter;
                }
                if (nbTest == OFFICIAL_ROLE_SENSOR_AUTOROLE)
                {
                    return EnuTagRole.SensorAutorole;
                }
                if (nbTest == OFFICIAL_ROLE_MOBILE_NRLS)
                {
                    return EnuTagRole.MobileNrls;
                }
                if (nbTest == OFFICIAL_ROLE_MOBILE_NRLS_PLUS)
                {
                    return EnuTagRole.MobileNrlsPlus;
                }
                if (nbTest == OFFICIAL_ROLE_MOBILE_AUTOSCAN)
                {
                    return EnuTagRole.MobileAutoscan;
                }
            }
     
            // This default is shared by unparsable and out-of-range input. It matches
            // OFFICIAL_ROLE_ANCHOR_LE, which is also the fallback value in getTelvovoFirmwareKey.
            return EnuTagRole.AnchorLE;
        }
    }
}
