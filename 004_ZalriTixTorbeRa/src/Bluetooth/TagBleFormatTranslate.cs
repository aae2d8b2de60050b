/*
 * Converts tag BLE formats among three forms: the EnuTagBleFormat enumeration used by the library,
 * the key strings that appear in firmware JSON, and display text for the user interface.
 * getFirmwareKey and getEnuFromKey map between enumeration and firmware key, while getTranslated
 * and getEnumeration map between enumeration and display text by asking the LorneLinLocalization
 * singleton for resources named by the private STR_ constants. The list methods supply the keys
 * and formats offered for selection, and getAvailableBleTagsTranslated runs each listed format
 * through getTranslated. Each mapping is a chain of exact equality checks that returns at the
 * first match, with a fixed fallback when nothing matches, and the class holds no mutable state.
 */
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Bluetooth
{
    /// <summary>
    /// THIS CLASS MAKES TRANSLATIONS BETWEEN THE FIRMWARE (PRIMITIVES), THE LIBRARY (ENUMERATION) AND THE GRAPHICAL TRANSLATIONS
    /// </summary>
    public class TagBleFormatTranslate
    {
        ///
        /// THIS KEYS MUST BE ALWAYS THE SAME OFFICIAL FIRMWARE KEYS. DO NOT CHANGE THEM!
        /// THE STRINGS MUST BE ALWAYS EQUAL TO THE .json FILES
        ///
        public static readonly string STR_OFFICIAL_FIRM_KEY_ID = "Id";
        /// <summary>
        /// These readonly strings are used both ways: getFirmwareKey returns them, getEnuFromKey
        /// compares incoming keys against them, and getTranslated and getEnumeration reuse the
        /// iBeacon and Eddystone keys as display text, so changing one value changes all four
        /// mappings at once.
        /// </summary>
        public static readonly string STR_OFFICIAL_FIRM_KEY_IBEACON = "iBeacon";
        public static readonly string STR_OFFICIAL_FIRM_KEY_EDDYSTONE = "Eddystone";
        public static readonly string STR_OFFICIAL_FIRM_KEY_T = "T";
        public static readonly string STR_OFFICIAL_FIRM_KEY_RHT = "RHT";
        public static readonly string STR_OFFICIAL_FIRM_KEY_MAG = "MAG";
        public static readonly string STR_OFFICIAL_FIRM_KEY_MOV = "MOV";
        public static readonly string STR_OFFICIAL_FIRM_KEY_ANG = "ANG";
        /// <summary>
        /// The version suffix in parentheses is part of the key itself, so an incoming key must
        /// carry it exactly; "TOR IN (v1.0.0)" maps to InTor, while "TOR IN" alone ends in Unknown
        /// in getEnuFromKey.
        /// </summary>
        public static readonly string STR_OFFICIAL_FIRM_KEY_IN_TOR = "TOR IN (v1.0.0)";
        public static readonly string STR_OFFICIAL_FIRM_KEY_OUT_TOR = "TOR OUT (v1.0.0)";
        public static readonly string STR_OFFICIAL_FIRM_KEY_IN_DI = "Digi IN";
        public static readonly string STR_OFFICIAL_FIRM_KEY_OUT_DO = "Digi OUT";
        public static readonly string STR_OFFICIAL_FIRM_KEY_IN_AN = "Analog IN";
        public static readonly string STR_OFFICIAL_FIRM_KEY_PIR = "PIR";
        public static readonly string STR_OFFICIAL_FIRM_KEY_TD = "TD";
        /// <summary>
        /// Keys may contain spaces and share prefixes, as "T EN" and "TD EN" do; because every
        /// comparison is whole-string equality, "T EN" never matches TDEN and "T" never matches
        /// "TD".
        /// </summary>
        public static readonly string STR_OFFICIAL_FIRM_KEY_T_EN = "T EN";
        public static readonly string STR_OFFICIAL_FIRM_KEY_TD_EN = "TD EN";
        public static readonly string STR_OFFICIAL_FIRM_KEY_T_PROBE = "T Probe";
        public static readonly string STR_OFFICIAL_FIRM_KEY_PROXIR = "ProxIR";
        public static readonly string STR_OFFICIAL_FIRM_KEY_TOUCH = "Touch";
        public static readonly string STR_OFFICIAL_FIRM_KEY_DOT = "DOT";

        /// <summary>
        /// TAKES THE ENUMERATION AND RETURNS THE EXACT FIRMWARE FORMAT 
        /// </summary>
        /// <param name="type">THE CURRENT TAG BLE FORMAT ENUMERATION</param>
        /// <returns>A NON TRANSLATED FORMAT KEY JSON-COMPLAINANT</returns>
        public static string getFirmwareKey(EnuTagBleFormat type)
        {
            // Tests type against each enumeration value in turn and returns the matching public
            // key constant, the exact spelling used in firmware JSON; for example Temperature
            // returns "T" and InAn returns "Analog IN". For each value that has a branch here and
            // in getEnuFromKey, the two methods undo each other.
            if (type.Equals(EnuTagBleFormat.Identification))
            {
                return STR_OFFICIAL_FIRM_KEY_ID;
            }

            if (type.Equals(EnuTagBleFormat.iBeacon))
            {
                return STR_OFFICIAL_FIRM_KEY_IBEACON;
            }

            if (type.Equals(EnuTagBleFormat.Eddystone))
            {
                return STR_OFFICIAL_FIRM_KEY_EDDYSTONE;
            }

            if (type.Equals(EnuTagBleFormat.Temperature))
            {
                return STR_OFFICIAL_FIRM_KEY_T;
            }
            
            if (type.Equals(EnuTagBleFormat.Rht))
            {
                return STR_OFFICIAL_FIRM_KEY_RHT;
            }
            
            if (type.Equals(EnuTagBleFormat.Mag))
            {
                return STR_OFFICIAL_FIRM_KEY_MAG;
            }
            
            if (type.Equals(EnuTagBleFormat.Mov))
            {
                return STR_OFFICIAL_FIRM_KEY_MOV;
            }
            
            if (type.Equals(EnuTagBleFormat.Ang))
            {
                return STR_OFFICIAL_FIRM_KEY_ANG;
            }
            
            if (type.Equals(EnuTagBleFormat.InTor))
            {
                return STR_OFFICIAL_FIRM_KEY_IN_TOR;
            }
            
            if (type.Equals(EnuTagBleFormat.OutTor))
            {
                return STR_OFFICIAL_FIRM_KEY_OUT_TOR;
            }
            
            // DigiOut is tested before DigiIn here, and in the other order elsewhere in the class;
            // since each test is an exact equality on a distinct value, the order of these
            // branches does not change any result.
            if (type.Equals(EnuTagBleFormat.DigiOut))
            {
                return STR_OFFICIAL_FIRM_KEY_OUT_DO;
            }
            
            if (type.Equals(EnuTagBleFormat.DigiIn))
            {
                return STR_OFFICIAL_FIRM_KEY_IN_DI;
            }
            
            if (type.Equals(EnuTagBleFormat.InAn))
            {
                return STR_OFFICIAL_FIRM_KEY_IN_AN;
            }
            
            if (type.Equals(EnuTagBleFormat.Pir))
            {
                return STR_OFFICIAL_FIRM_KEY_PIR;
            }
            
            if (type.Equals(EnuTagBleFormat.TD))
            {
                return STR_OFFICIAL_FIRM_KEY_TD;
            }
            
            if (type.Equals(EnuTagBleFormat.TEN))
            {
                return STR_OFFICIAL_FIRM_KEY_T_EN;
            }
            
            if (type.Equals(EnuTagBleFormat.TDEN))
            {
                return STR_OFFICIAL_FIRM_KEY_TD_EN;
            }

            if (type.Equals(EnuTagBleFormat.TProbe))
            {
                return STR_OFFICIAL_FIRM_KEY_T_PROBE;
            }
            
            if (type.Equals(EnuTagBleFormat.Proxir))
            {
                return STR_OFFICIAL_FIRM_KEY_PROXIR;
            }
            
            if (type.Equals(EnuTagBleFormat.Touch))
            {
                return STR_OFFICIAL_FIRM_KEY_TOUCH;
            }
            
            if (type.Equals(EnuTagBleFormat.Dot))
            {
                return STR_OFFICIAL_FIRM_KEY_DOT;
            }

            // Any value without a branch above, Unknown included, falls back to the identification
            // key "Id", so this method always returns one of the key constants and never null.
            return STR_OFFICIAL_FIRM_KEY_ID;
        }

        /// <summary>
        /// TAKES THE FIRMWARE JSON KEY AND RETURNS THE APPLICATION ENUM
        /// </summary>
        /// <param name="key">THE CURRENT JSON CONTENT</param>
        /// <returns>AN ENUM FROM EnuTagBleFormat</returns>
        public static EnuTagBleFormat getEnuFromKey(string key)
        {
            // The try block turns any exception from the comparisons, such as calling Equals on a
            // null key, into Unknown, so callers parsing JSON get a value rather than an
            // exception.
            try
            {
                // String.Equals with a string argument is ordinal and case-sensitive, so
                // "ibeacon", or "iBeacon" with a trailing space, does not match any branch and the
                // method ends in Unknown.
                if (key.Equals(STR_OFFICIAL_FIRM_KEY_ID))
                {
                    return EnuTagBleFormat.Identification;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_IBEACON))
                {
                    return EnuTagBleFormat.iBeacon;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_EDDYSTONE))
                {
                    return EnuTagBleFormat.Eddystone;
                }
                
                // "T" is tested here before "TD" and "T EN", but since the whole string must
                // match, the order of tests does not matter: "TD" skips this branch and returns TD
                // further down.
                if (key.Equals(STR_OFFICIAL_FIRM_KEY_T))
                {
                    return EnuTagBleFormat.Temperature;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_RHT))
                {
                    return EnuTagBleFormat.Rht;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_MAG))
                {
                    return EnuTagBleFormat.Mag;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_MOV))
                {
                    return EnuTagBleFormat.Mov;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_ANG))
                {
                    return EnuTagBleFormat.Ang;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_IN_TOR))
                {
                    return EnuTagBleFormat.InTor;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_OUT_TOR))
                {
                    return EnuTagBleFormat.OutTor;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_OUT_DO))
                {
                    return EnuTagBleFormat.DigiOut;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_IN_DI))
                {
                    return EnuTagBleFormat.DigiIn;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_IN_AN))
                {
                    return EnuTagBleFormat.InAn;
                }
                
                if (key.Equals(STR_OFFICIAL_FIRM_KEY_PIR))
                {
                    return EnuTagBleFormat.Pir;
                }
                
                if (key.Equals(STR_OFFICIAL_FIRM_KEY_TD))
                {
                    return EnuTagBleFormat.TD;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_T_EN))
                {
                    return EnuTagBleFormat.TEN;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_TD_EN))
                {
                    return EnuTagBleFormat.TDEN;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_T_PROBE))
                {
                    return EnuTagBleFormat.TProbe;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_PROXIR))
                {
                    return EnuTagBleFormat.Proxir;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_TOUCH))
                {
                    return EnuTagBleFormat.Touch;
                }

                if (key.Equals(STR_OFFICIAL_FIRM_KEY_DOT))
                {
                    return EnuTagBleFormat.Dot;
                }

                // Unlike getFirmwareKey, an unmatched key does not fall back to Identification:
                // "Digi IN" returns DigiIn, while any key not among the constants above returns
                // Unknown.
                return EnuTagBleFormat.Unknown;
            }
            catch(Exception)
            {
                return EnuTagBleFormat.Unknown;
            }
        }

        /// <summary>
        /// RETURNS A LIST OF SIMPLY THE OFFICIAL FORMAT KEYS
        /// </summary>
        /// <returns></returns>
        public static List<string> getFirmwareKey()
        {
            // Builds a fresh list on each call, so a caller may change it without affecting later
            // calls; it shares its name with the enumeration-to-key method and is told apart only
            // by having no parameter.
            return new List<string>{
                                        STR_OFFICIAL_FIRM_KEY_ID,
                                        STR_OFFICIAL_FIRM_KEY_IBEACON,
                                        STR_OFFICIAL_FIRM_KEY_EDDYSTONE,
                                        STR_OFFICIAL_FIRM_KEY_T,
                                        STR_OFFICIAL_FIRM_KEY_RHT,
                                        STR_OFFICIAL_FIRM_KEY_MAG,
                                        STR_OFFICIAL_FIRM_KEY_MOV,
                                        STR_OFFICIAL_FIRM_KEY_ANG,
                                        STR_OFFICIAL_FIRM_KEY_IN_TOR,
                                        STR_OFFICIAL_FIRM_KEY_OUT_TOR,
                                        STR_OFFICIAL_FIRM_KEY_IN_DI,
                                        STR_OFFICIAL_FIRM_KEY_OUT_DO,
                                        STR_OFFICIAL_FIRM_KEY_IN_AN,
                                        STR_OFFICIAL_FIRM_KEY_PIR,
                                        STR_OFFICIAL_FIRM_KEY_T_EN,
                                        STR_OFFICIAL_FIRM_KEY_T_PROBE,
                                        STR_OFFICIAL_FIRM_KEY_PROXIR,
                                        STR_OFFICIAL_FIRM_KEY_TOUCH,
                                        STR_OFFICIAL_FIRM_KEY_DOT
                                    };
        }

        /// <summary>
        /// RETURNS A NEW STRING WITH THE TRANSLATED TAG FORMAT NUMERATION INPUT
        /// </summary>
        /// <param name="type">THE CURRENT FORMAT PROPERTY</param>
        /// <returns>A TRANSLATED FORMAT PROPERTY</returns>
        public static string getTranslated(EnuTagBleFormat type)
        {
            // Unknown is tested first and resolved through the generic unknown resource, the same
            // resource that the final fallback returns, so Unknown and any unmatched value produce
            // identical text.
            if (type.Equals(EnuTagBleFormat.Unknown)){

                // The text is looked up on the LorneLinLocalization instance by resource name
                // rather than stored here, so what the user sees is whatever that instance returns
                // for "Generic_Unknown".
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_GEN_UNKNOWN);
            }

            if (type.Equals(EnuTagBleFormat.Identification))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_ID);
            }

            // iBeacon and Eddystone are returned as their firmware key strings with no
            // localization lookup, so they read the same in every language, and getEnumeration
            // matches them by the same raw strings.
            if (type.Equals(EnuTagBleFormat.iBeacon))
            {
                return STR_OFFICIAL_FIRM_KEY_IBEACON;
            }

            if (type.Equals(EnuTagBleFormat.Eddystone))
            {
                return STR_OFFICIAL_FIRM_KEY_EDDYSTONE;
            }

            if (type.Equals(EnuTagBleFormat.Temperature))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_T);
            }

            // Humidity and MagOrMov have display texts here even though getEnuFromKey never
            // produces them from a firmware key, so they can only reach this method from other
            // code.
            if (type.Equals(EnuTagBleFormat.Humidity))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_HUMIDITY);
            }

            if (type.Equals(EnuTagBleFormat.Rht))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_RHT);
            }

            if (type.Equals(EnuTagBleFormat.Mag))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_MAG);
            }

            if (type.Equals(EnuTagBleFormat.Mov))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_MOV);
            }

            if (type.Equals(EnuTagBleFormat.MagOrMov))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_MAG_OR_MOV);
            }

            if (type.Equals(EnuTagBleFormat.Ang))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_ANG);
            }

            if (type.Equals(EnuTagBleFormat.InTor))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_IN_TOR);
            }

            if (type.Equals(EnuTagBleFormat.OutTor))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_OUT_TOR);
            }

            if (type.Equals(EnuTagBleFormat.DigiIn))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_DI);
            }

            if (type.Equals(EnuTagBleFormat.DigiOut))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_DO);
            }

            if (type.Equals(EnuTagBleFormat.InAn))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_AN);
            }

            if (type.Equals(EnuTagBleFormat.Pir))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_PIR);
            }

            if (type.Equals(EnuTagBleFormat.TD))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_TD);
            }

            if (type.Equals(EnuTagBleFormat.TEN))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_T_EN);
            }

            if (type.Equals(EnuTagBleFormat.TDEN))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_TD_EN);
            }

            if (type.Equals(EnuTagBleFormat.TProbe))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_T_PROBE);
            }

            if (type.Equals(EnuTagBleFormat.Proxir))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_PROX);
            }

            if (type.Equals(EnuTagBleFormat.Touch))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_TOUCH);
            }

            if (type.Equals(EnuTagBleFormat.Dot))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_DOT);
            }

            // Any enumeration value without a branch above yields the same localized unknown text
            // as Unknown itself.
            return LorneLinLocalization.getInstance().getLocalizedParameter(STR_GEN_UNKNOWN);
        }

        /// <summary>
        /// TAKES THE TRANSLATION AND RETURNS THE ORIGINAL ENUMEARTION OF EnuTagBleFormat
        /// </summary>
        /// <param name="translated">THE CURRENT STRING STATE OF THE TRANSLATED OBJECT</param>
        /// <returns>THE ENUMERATION OF CURRENT STRING</returns>
        public static EnuTagBleFormat getEnumeration(string translated)
        {
            // Reverses getTranslated by asking the localization for each resource again and
            // comparing its text to translated with ordinal equality, so the input must be text
            // produced by the same localization to map back; for example the text getTranslated
            // gave for Temperature returns Temperature only while the resource still yields that
            // text. translated has no null check or try block here, so a null argument throws at
            // this first Equals call, whereas getEnuFromKey returns Unknown for it.
            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_GEN_UNKNOWN)))
            {
                return EnuTagBleFormat.Unknown;
            }

            // The checks run in the order below and the first equal text wins, so if two resources
            // ever yield the same text, the enumeration value tested earlier is returned for both.
            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_ID)))
            {
                return EnuTagBleFormat.Identification;
            }

            // iBeacon and Eddystone are compared with the raw firmware keys, matching the
            // untranslated strings getTranslated returns for them.
            if (translated.Equals(STR_OFFICIAL_FIRM_KEY_IBEACON))
            {
                return EnuTagBleFormat.iBeacon;
            }

            if (translated.Equals(STR_OFFICIAL_FIRM_KEY_EDDYSTONE))
            {
                return EnuTagBleFormat.Eddystone;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_T)))
            {
                return EnuTagBleFormat.Temperature;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_HUMIDITY)))
            {
                return EnuTagBleFormat.Humidity;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_RHT)))
            {
                return EnuTagBleFormat.Rht;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_MAG)))
            {
                return EnuTagBleFormat.Mag;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_MOV)))
            {
                return EnuTagBleFormat.Mov;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_MAG_OR_MOV)))
            {
                return EnuTagBleFormat.MagOrMov;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_ANG)))
            {
                return EnuTagBleFormat.Ang;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_IN_TOR)))
            {
                return EnuTagBleFormat.InTor;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_OUT_TOR)))
            {
                return EnuTagBleFormat.OutTor;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_DI)))
            {
                return EnuTagBleFormat.DigiIn;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_DO)))
            {
                return EnuTagBleFormat.DigiOut;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_AN)))
            {
                return EnuTagBleFormat.InAn;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_PIR)))
            {
                return EnuTagBleFormat.Pir;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_TD)))
            {
                return EnuTagBleFormat.TD;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_T_EN)))
            {
                return EnuTagBleFormat.TEN;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_TD_EN)))
            {
                return EnuTagBleFormat.TDEN;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_T_PROBE)))
            {
                return EnuTagBleFormat.TProbe;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_PROX)))
            {
                return EnuTagBleFormat.Proxir;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_TOUCH)))
            {
                return EnuTagBleFormat.Touch;
            }

            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter(STR_TRANSL_DOT)))
            {
                return EnuTagBleFormat.Dot;
            }

            // Text that matches no entry yields Unknown, the same result as the generic unknown
            // text tested at the top.
            return EnuTagBleFormat.Unknown;
        }

        /// <summary>
        /// RETURNS A LIST OF TAGS ENUMERATION AVAILABLE IN ENUMERATION
        /// </summary>
        /// <returns>LIST OF EnuTagBleFormat INSIDE A List<></returns>
        public static List<EnuTagBleFormat> getAvailableBleTags()
        {
            // Returns a new list on every call, in the order used to build the display list in
            // getAvailableBleTagsTranslated; Unknown is not in it, so a selection built from this
            // list never offers Unknown.
            return new List<EnuTagBleFormat> { 
                                                EnuTagBleFormat.Identification, 
                                                EnuTagBleFormat.iBeacon, 
                                                EnuTagBleFormat.Eddystone, 
                                                EnuTagBleFormat.Temperature,
                                                EnuTagBleFormat.Rht,
                                                EnuTagBleFormat.Mag, 
                                                EnuTagBleFormat.Mov, 
                                                EnuTagBleFormat.Ang, 
                                                EnuTagBleFormat.InTor, 
                                                EnuTagBleFormat.OutTor, 
                                                EnuTagBleFormat.DigiIn, 
                                                EnuTagBleFormat.DigiOut,
                                                EnuTagBleFormat.OutTor, 
                                                EnuTagBleFormat.InAn, 
                                                EnuTagBleFormat.Pir, 
                                                EnuTagBleFormat.TEN, 
                                                EnuTagBleFormat.TProbe, 
                                                EnuTagBleFormat.Proxir, 
                                                EnuTagBleFormat.Touch,
                                                EnuTagBleFormat.Dot
                                            };
        }

        /// <summary>
        /// RETURNS A LIST OF TAGS AVAILABLE AS TRANSLATED
        /// </summary>
        /// <returns>LIST OF TAGS INSIDE A List<></returns>
        public static List<string> getAvailableBleTagsTranslated()
        {
            // Each element of t is translated in order and appended to z, so z has the same length
            // and order as getAvailableBleTags and position i of z is the display text of element
            // i; for example iBeacon at position 1 gives "iBeacon" at position 1, since
            // getTranslated returns its raw key.
            List<EnuTagBleFormat> t = getAvailableBleTags();
            List<string> z = new List<string>();

            foreach(EnuTagBleFormat i in t)
            {
                z.Add(
                    getTranslated(i)    
                );  
            }

            return z;
        }

        /// <summary>
        /// RETURNS THE ENUM GETTED FROM AN OBJECT
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static EnuTagBleFormat getFromObject(Object o)
        {
            // The pattern match fails for null and for any object whose runtime type is not
            // EnuTagBleFormat, such as the string "Mag", and those cases reach the Unknown at the
            // end of the method.
            if(o is EnuTagBleFormat format)
            {
                // Each matched value is returned unchanged, so the chain works as a filter: the
                // values from Identification through Dot pass through, while enumeration values
                // without a branch, such as Humidity, MagOrMov or Unknown, become Unknown.
                if (format.Equals(EnuTagBleFormat.Identification))
                {
                    return EnuTagBleFormat.Identification;
                }

                if (format.Equals(EnuTagBleFormat.iBeacon))
                {
                    return EnuTagBleFormat.iBeacon;
                }

                if (format.Equals(EnuTagBleFormat.Eddystone))
                {
                    return EnuTagBleFormat.Eddystone;
                }

                if (format.Equals(EnuTagBleFormat.Temperature))
                {
                    return EnuTagBleFormat.Temperature;
                }

                if (format.Equals(EnuTagBleFormat.Rht))
                {
                    return EnuTagBleFormat.Rht;
                }

                if (format.Equals(EnuTagBleFormat.Mag))
                {
                    return EnuTagBleFormat.Mag;
                }

                if (format.Equals(EnuTagBleFormat.Mov))
                {
                    return EnuTagBleFormat.Mov;
                }

                if (format.Equals(EnuTagBleFormat.Ang))
                {
                    return EnuTagBleFormat.Ang;
                }

                if (format.Equals(EnuTagBleFormat.InTor))
                {
                    return EnuTagBleFormat.InTor;
                }

                if (format.Equals(EnuTagBleFormat.OutTor))
                {
                    return EnuTagBleFormat.OutTor;
                }

                if (format.Equals(EnuTagBleFormat.DigiIn))
                {
                    return EnuTagBleFormat.DigiIn;
                }

                if (format.Equals(EnuTagBleFormat.DigiOut))
                {
                    return EnuTagBleFormat.DigiOut;
                }

                if (format.Equals(EnuTagBleFormat.InAn))
                {
                    return EnuTagBleFormat.InAn;
                }

                if (format.Equals(EnuTagBleFormat.Pir))
                {
                    return EnuTagBleFormat.Pir;
                }

                if (format.Equals(EnuTagBleFormat.TD))
                {
                    return EnuTagBleFormat.TD;
                }

                if (format.Equals(EnuTagBleFormat.TEN))
                {
                    return EnuTagBleFormat.TEN;
                }

                if (format.Equals(EnuTagBleFormat.TDEN))
                {
                    return EnuTagBleFormat.TDEN;
                }

                if (format.Equals(EnuTagBleFormat.TProbe))
                {
                    return EnuTagBleFormat.TProbe;
                }

                if (format.Equals(EnuTagBleFormat.Proxir))
                {
                    return EnuTagBleFormat.Proxir;
                }

                if (format.Equals(EnuTagBleFormat.Touch))
                {
                    return EnuTagBleFormat.Touch;
                }

                if (format.Equals(EnuTagBleFormat.Dot))
                {
                    return EnuTagBleFormat.Dot;
                }

                return EnuTagBleFormat.Unknown;
            }

            // Reached only when o is not a boxed EnuTagBleFormat, null included.
            return EnuTagBleFormat.Unknown;
        }

        #region PRIVATE_STRINGS

        /// <summary>
        /// These are resource names passed to getLocalizedParameter, not display text;
        /// getTranslated and getEnumeration use the same constants, which keeps the two directions
        /// consistent as long as each name exists in the localization data.
        /// </summary>
        private const string STR_GEN_UNKNOWN = "Generic_Unknown";
        private const string STR_TRANSL_ID = "TagBleFormatTranslate_Identification";
        private const string STR_TRANSL_T = "TagBleFormatTranslate_Temperature";
        private const string STR_TRANSL_HUMIDITY = "TagBleFormatTranslate_Humidity";
        private const string STR_TRANSL_RHT = "TagBleFormatTranslate_Rht";
        private const string STR_TRANSL_MAG = "TagBleFormatTranslate_Mag";
        private const string STR_TRANSL_MOV = "TagBleFormatTranslate_Mov";
        private const string STR_TRANSL_MAG_OR_MOV = "TagBleFormatTranslate_MagOrMov";
        private const string STR_TRANSL_ANG = "TagBleFormatTranslate_Ang";
        private const string STR_TRANSL_IN_TOR = "TagBleFormatTranslate_InTor";
        private const string STR_TRANSL_OUT_TOR = "TagBleFormatTranslate_OutTor";
        private const string STR_TRANSL_DI = "TagBleFormatTranslate_DigiIn";
        private const string STR_TRANSL_DO = "TagBleFormatTranslate_DigiOut";
        private const string STR_TRANSL_AN = "TagBleFormatTranslate_InAn";
        private const string STR_TRANSL_PIR = "TagBleFormatTranslate_Pir";
        private const string STR_TRANSL_TD = "TagBleFormatTranslate_TD";
        private const string STR_TRANSL_T_EN = "TagBleFormatTranslate_T_EN";
        private const string STR_TRANSL_TD_EN = "TagBleFormatTranslate_TD_EN";
        private const string STR_TRANSL_T_PROBE = "TagBleFormatTranslate_T_Probe";
        private const string STR_TRANSL_PROX = "TagBleFormatTranslate_Proxir";
        private const string STR_TRANSL_TOUCH = "TagBleFormatTranslate_Touch";
        private const string STR_TRANSL_DOT = "TagBleFormatTranslate_Dot";

        #endregion
    }
}
