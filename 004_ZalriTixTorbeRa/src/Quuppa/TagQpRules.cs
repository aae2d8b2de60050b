/*
 * Static checks for single tag settings; each returns false rather than throwing when a value has
 * the wrong type. Names and MAC addresses are checked by length and regular expression. Numeric
 * settings are checked against an inclusive range through matchRange. The four on/off settings
 * share matchBooleanCodedInteger.
 */
using System;
using System.Text.RegularExpressions;
using System.Text.Json;
using System.Globalization;

namespace ZalriTix.TorbeRa.Quuppa
{
    public class TagQpRules
    {
        #region Fields
        public static readonly int MAX_QP_NAME_ID = 12;
        public static readonly int MAX_QP_MAC_ADDRESS = 14;
        /// <summary>
        /// Allows letters, digits, space, underscore and hyphen, 1 to 12 characters, so an empty
        /// name fails.
        /// </summary>
        private static readonly string REG_MATCH_QP_NAME = "^[a-zA-Z0-9 _-]{1,12}$";
        /// <summary>
        /// Allows 8 to 14 hex digits; for example, the default "123456789ABC" has 12 and passes.
        /// </summary>
        private static readonly string REG_MATCH_QP_MAC_ADDRESS = "^[a-fA-F0-9]{8,14}$";
        private static readonly string REG_MATCH_QP_ACC_THRESH = "^[a-zA-Z0-9]{4}$";
        /// <summary>
        /// This range applies to the hex-string form of AccThresh; the 1.1.0 range applies to
        /// numeric values.
        /// </summary>
        private static int[] acc_threshold_range = { 0, 65535 };
        private static int[] acc_threshold_range_v110 = { 32, 8000 };
        #endregion Fields
        #region Constructor
        public TagQpRules()
        {
        }
        #endregion Constructor
        #region Public Methods
        public static bool matchTagName(Object o)
        {
            if (!(o is String))
            {
                return false;
            }
            if ((o as String).Length > MAX_QP_NAME_ID)
            {
                return false;
            }
            Regex reg = new Regex(REG_MATCH_QP_NAME);
            return reg.Match(o as String).Success;
        }

        public static bool matchTagMacAddress(Object o)
        {
            if (!(o is String))
            {
                return false;
            }
            if ((o as String).Length > MAX_QP_MAC_ADDRESS)
            {
                return false;
            }
            Regex reg = new Regex(REG_MATCH_QP_MAC_ADDRESS);
            return reg.Match(o as String).Success;
        }

        /// <summary>
        /// Accepts only the seven integer types listed, or Single or Double. Any other value,
        /// decimal and strings included, returns false. Bounds are inclusive and are compared
        /// through their text form: 315 against 32 and 8000 is true, while 8001 is false. A null
        /// bound throws.
        /// </summary>
        public static bool matchRange(Object o, Object omin, Object omax)
        {
            if (o is Byte || o is Int16 || o is Int32 || o is Int64 || o is UInt16 || o is UInt32 || o is UInt64)
            {
                Double val = Double.Parse(o.ToString());
                Double min = Double.Parse(omin.ToString());
                Double max = Double.Parse(omax.ToString());
                if (val < min)
                {
                    return false;
                }
                if (val > max)
                {
                    return false;
                }
                return true;
            }
            else if (o is Single || o is Double)
            {
                Double val = Double.Parse(o.ToString());
                Double min = Double.Parse(omin.ToString());
                Double max = Double.Parse(omax.ToString());
                if (val < min)
                {
                    return false;
                }
                if (val > max)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public static bool matchAccThreshold(Object o)
        {
            bool match;
            // A string must be exactly four letters or digits and is then read as hexadecimal; for
            // example, "0050" is 0x50 = 80, inside 0 to 65535. Letters beyond F pass the pattern
            // but fail the parse, which gives false.
            if (o is String)
            {
                Regex reg = new Regex(REG_MATCH_QP_ACC_THRESH);
                if (!reg.Match(o as String).Success)
                {
                    return false;
                }
                try
                {
                    match = matchRange(Int32.Parse(o as string, NumberStyles.HexNumber),
                                        acc_threshold_range[0],
                                        acc_threshold_range[1]);
                }
                catch
                {
                    match = false;
                }
            }
            else
            {
                // Numbers are held to the 1.1.0 range of 32 to 8000 instead, and floating-point
                // values are rejected here.
                if (o is Byte || o is Int16 || o is Int32 || o is Int64 || o is UInt16 || o is UInt32 || o is UInt64)
                {
                    return matchRange(o,
                                        acc_threshold_range_v110[0],
                                        acc_threshold_range_v110[1]);
                }
                return false;
            }

            return match;
        }

        public static bool matchAccThreshold110(Object o)
        {
            return matchRange(o, acc_threshold_range_v110[0], acc_threshold_range_v110[1]);
        }

        public static bool matchMovLat(Object o)
        {
            return matchBooleanCodedInteger(o);
        }

        public static bool matchEnableState(Object o)
        {
            return matchBooleanCodedInteger(o);
        }

        public static bool matchLongSleepEnable(Object o)
        {
            return matchBooleanCodedInteger(o);
        }

        public static bool matchAcceleroEnable(Object o)
        {
            return matchBooleanCodedInteger(o);
        }
        /// <summary>
        /// Integers pass only as 0 or 1. Strings pass when they equal true or false ignoring case,
        /// so "TRUE" passes and "1" fails. Any bool passes, and every other type fails.
        /// </summary>
        private static bool matchBooleanCodedInteger(Object o)
        {
            if (o is Byte || o is Int16 || o is Int32 || o is Int64 || o is UInt16 || o is UInt32 || o is UInt64)
            {
                int val = Int32.Parse(o.ToString());
                if (val >= 0 && val < 2)
                {
                    return true;
                }
                return false;
            }
            else if (o is String)
            {
                String val = o as String;
                if (val.ToLower().Equals(true.ToString().ToLower()))
                {
                    return true;
                }
                if (val.ToLower().Equals(false.ToString().ToLower()))
                {
                    return true;
                }
                return false;
            }
            else if (o is Boolean)
            {
                return true;
            }

            return false;
        }
        #endregion Public Methods
    }
}
