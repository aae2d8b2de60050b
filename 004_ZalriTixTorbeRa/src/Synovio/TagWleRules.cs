/*
 * Static validators for tag configuration values: each match method takes an untyped object and
 * answers whether it is acceptable, returning false for a type it does not handle. Numeric checks
 * funnel into matchRange with inclusive bounds taken from two-element [min, max] arrays. String
 * checks either run an anchored fixed-length hexadecimal regex, look for an exact case-sensitive
 * entry in an allowed-value array, or accept any text parsable as an int. Several methods take
 * optional bounds or an item list from the caller that replace the built-in defaults, and suffixes
 * such as 110, 210, 220 and stack5 pick the tables for each configuration layout.
 */
using System;
using System.Text.RegularExpressions;
using JalnotorSoftwareCommon.Tools;

namespace ZalriTix.TorbeRa.Synovio
{
    public class TagWleRules
    {
        /// <summary>
        /// Expected lengths, returned unchanged by the get...Length methods below.
        /// </summary>
        public static readonly int I_LENGTH_NETWORK_ID = 6;
        public static readonly int I_LENGTH_NETWORK_CHANNEL = 2;
        public static readonly int I_LENGTH_ROLE_NODE = 2;
        public static readonly int I_LENGTH_START_VALUE = 10;

        // V1.0
        public const int MAX_WP_ADDRESS = 6;    // config v1.0
        public const int MAX_WP_NAME_ID = 6;    // config v1.0
        public const int MAX_WP_CHANNEL = 2;    // config v1.0
        /// <summary>
        /// Each pattern is anchored at both ends, so the whole string must be hex digits of exactly
        /// the given count, in either letter case. For example, "0a1B2c" passes while "0a1B2" and
        /// "0a1B2cd" fail.
        /// </summary>
        private static readonly string REG_MATCH_WP_ADDRESS = @"^[a-fA-F0-9]{6,6}$";
        private static readonly string REG_MATCH_WP_NAME_ID = @"^[a-fA-F0-9]{6,6}$";
        private static readonly string REG_MATCH_WP_CHANNEL = @"^[a-fA-F0-9]{2,2}$";
        /// <summary>
        /// The UUID must be 32 bare hex digits. The usual 36-character hyphenated form fails this
        /// pattern.
        /// </summary>
        private static readonly string REG_MATCH_WP_UUID    = @"^[a-fA-F0-9]{32,32}$";
        private static readonly string REG_MATCH_WP_MINOR   = @"^[a-fA-F0-9]{4,4}$";
        private static readonly string REG_MATCH_WP_MAJOR   = @"^[a-fA-F0-9]{4,4}$";

        /// <summary>
        /// Each array below is an inclusive [min, max] pair read at index 0 and 1 by matchRange.
        /// This one is in seconds, while the _old variant is in milliseconds.
        /// </summary>
        private static int[] bluetooth_emit_period = { 1, 10 };                                             // [1..10] sec
        private static int[] bluetooth_emit_period_old = { 100, 10000 };                         // [100..10000] ms
        private static int[] bluetooth_pmin = { 15, 64800 };                                                   // [15..64800] sec
        private static int[] bluetooth_pmax = { 15, 64800 };                                                   // [15..64800] sec
        private static int[] synovio_period = { 15, 1800 };                                             // [15..1800] sec
        private static int[] bluetooth_mode = { 1, 4 };
        /// <summary>
        /// Integer form of the class: 249..255 equals hexadecimal F9..FF, the same span that
        /// allowed_class_array lists as strings.
        /// </summary>
        private static int[] synovio_class_100 = { 249, 255 };
        private static int[] synovio_mag_lat = { 0, 1 };                                             // [0..1] Hour
        private static int[] synovio_mov_lat = { 0, 1 };                                             // [0..1] Hour

        // V1.1.0
        private static int[] synovio_id_110 = { 1, 16777215 };                        // [1..16.777.215]
        /// <summary>
        /// Typed uint so the upper bound 4294967295 (UInt32.MaxValue) can be written. matchRange
        /// accepts any boxed integral bound.
        /// </summary>
        private static uint[] synovio_id_stack5 = { 1, 4_294_967_295 };             // UInt32 from 1 to Max
        /// <summary>
        /// Like synovio_id_110, the top is 16777215 = 2^24 - 1, the largest 24-bit value, and zero
        /// is excluded.
        /// </summary>
        private static int[] synovio_address_110 = { 1, 16777215 };            // [1..16.777.215]
        private static int[] synovio_channel_110 = { 0, 255 };                        // [0..255]
        /// <summary>
        /// The string lists below are compared with string.Equals, which is ordinal and
        /// case-sensitive, so "f9" does not match "F9" and "anchor" does not match "Anchor".
        /// </summary>
        private static string[] allowed_class_array = { "F9", "FA", "FB", "FC", "FD", "FE", "FF" };
        private static string[] allowed_format_array = { "ID", "T", "RHT", "DI", "DO", "AT", "MAG" };
        private static string[] allowed_format_array_110 = { "NA", "T", "RHT", "MAG", "MOV", "ANG", "AI", "Digi IN", "Digi OUT", "AT" };
        private static string[] allowed_format_array_210 = { "No Sensor", "T", "RHT", "MAG", "MOV", "ANG", "AI", "Digi IN", "Digi OUT", "AT", "T Probe", "PIR", "Touch" };
        private static string[] allowed_role_array = { "01", "02", "41", "42" };
        private static string[] allowed_role_array_110 = { "ANCHOR", "TAG NRLS", "TAG AS", "AUTOROLE" };
        private static string[] allowed_role_array_210 = { "Anchor", "Mobile", "Mobile +", "Mobile HC", "Sensor" };
        private static string[] allowed_role_array_220 = { "Anchor", "Mobile", "Mobile +", "Mobile AC", "Sensor AR", "Sensor R", "Sensor NR" };
        /// <summary>
        /// Three-state range 0..2, wider than the 0 or 1 accepted by matchEnableBluetooth.
        /// </summary>
        private static int[] bluetooth_bluettooth_enable_v100 = { 0, 2 };
        private static int[] range_threshold = { 32, 8000 };                                 // [32..8000]
        private static int[] synovio_level = { 0, 3 };                       // [0..3]
        private static string[] allowed_ble_format_array = { "Id", "iBeacon" };

        // Lengths
        public static int getNetworkIdLength()
        {
            return I_LENGTH_NETWORK_ID;
        }

        public static int getNetworkChannelLength()
        {
            return I_LENGTH_NETWORK_CHANNEL;
        }

        public static int getNodeRoleLength()
        {
            return I_LENGTH_ROLE_NODE;
        }

        public static int getStartValueLength()
        {
            return I_LENGTH_START_VALUE;
        }

        // Generical functions
        public static bool matchSynovioAddress(object o)
        {
            // Only a string passes; a numeric address is rejected here, unlike
            // matchSynovioAddress110.
            if (!(o is string)) { return false; }
            // Longer strings are refused before a Regex is built. The anchored pattern would
            // refuse them as well.
            if ((o as string).Length > MAX_WP_ADDRESS) { return false; }
            Regex pattern = new Regex(REG_MATCH_WP_ADDRESS);
            return pattern.Match(o as string).Success;
        }

        public static bool matchSynovioAddress110(object o)
        {
            // Numeric form of the address, so only boxed integral or floating values can pass. The
            // string "12" fails while 12 passes, and 0 and 16777216 fall outside [1..16777215].
            return matchRange(o, synovio_address_110[0], synovio_address_110[1]);
        }

        public static bool matchSynovioChannel110(object o)
        {
            return matchRange(o, synovio_channel_110[0], synovio_channel_110[1]);
        }

        public static bool matchTagNameId(object o)
        {
            if (!(o is string)) { return false; }
            if ((o as string).Length > MAX_WP_NAME_ID) { return false; }
            Regex pattern = new Regex(REG_MATCH_WP_NAME_ID);
            return pattern.Match(o as string).Success;
        }

        public static bool matchTagNameId_110(object o)
        {
            return matchRange(o, synovio_id_110[0], synovio_id_110[1]);
        }

        public static bool matchTagNameId_stack5(object o)
        {
            // Any value from 1 to UInt32.MaxValue passes, while 0 and a ulong of 4294967296 fail.
            return matchRange(o, synovio_id_stack5[0], synovio_id_stack5[1]);
        }

        public static bool matchTagChannel(object o)
        {
            if (!(o is string)) { return false; }
            if ((o as string).Length > MAX_WP_CHANNEL) { return false; }
            // Exactly two hex digits such as "0B". A one-digit "B" fails the anchored pattern.
            Regex pattern = new Regex(REG_MATCH_WP_CHANNEL);
            return pattern.Match(o as string).Success;
        }

        public static bool matchSynovioBleEmitPeriod(object o, object min = null, object max = null)
        {
            // Caller bounds replace the default 1..10 only when both are given and min is an
            // integral type; max is not type-checked. Example: int bounds 5 and 20 accept 15, but
            // a double min of 5.0 falls back to 1..10 and rejects 15.
            if (min != null && max != null)
            {
                if (min is byte || min is short || min is int || min is long || min is ushort || min is uint || min is ulong)
                {
                    return matchRange(o, ConversionTools.getLong(min), ConversionTools.getLong(max));
                }
                else
                {
                    return matchRange(o, bluetooth_emit_period[0], bluetooth_emit_period[1]);
                }
            }
            else
            {
                return matchRange(o, bluetooth_emit_period[0], bluetooth_emit_period[1]);
            }
        }

        public static bool matchSynovioBleEmitPeriodOld(object o)
        {
            // Milliseconds, 100..10000, with no caller override.
            return matchRange(o, bluetooth_emit_period_old[0], bluetooth_emit_period_old[1]);
        }

        public static bool matchEnable(object o)
        {
            // Accepts only a boxed bool, so 1 or "true" fail here, unlike matchEnable110.
            return matchBoolean(o);
        }

        public static bool matchEnable110(object o)
        {
            // Accepts a bool, an integral 0 or 1, or the strings "true" and "false" in any letter
            // case.
            return matchBooleanCodedInteger(o);
        }

        public static bool matchEnableBluetooth(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        public static bool matchEnableBluetoothv110(object o)
        {
            // Plain range check, so 2 passes here even though matchEnableBluetooth would reject
            // it.
            return matchRange(o, bluetooth_bluettooth_enable_v100[0], bluetooth_bluettooth_enable_v100[1]);
        }

        public static bool matchBoolean(object o)
        {
            if (o is bool) { return true; }
            return false;
        }

        public static bool matchRange(object o, object omin, object omax)
        {
            // Integral and floating values take identical paths. Each number and both bounds are
            // turned into text and parsed back as double, then compared inclusively: 15 against
            // [15..64800] passes and 14.9 fails. Strings, decimal, sbyte, char and null match
            // neither type list and return false.
            if (o is byte || o is short || o is int || o is long || o is ushort || o is uint || o is ulong)
            {
                // ToString is called on omin and omax, so they must be non-null. Every caller in
                // this class passes array elements or caller bounds already checked for null.
                double value = double.Parse(o.ToString());
                double min = double.Parse(omin.ToString());
                double max = double.Parse(omax.ToString());
                if (value < min) { return false; }
                if (value > max) { return false; }
                return true;
            }
            else if (o is float || o is double)
            {
                double value = double.Parse(o.ToString());
                double min = double.Parse(omin.ToString());
                double max = double.Parse(omax.ToString());
                if (value < min) { return false; }
                if (value > max) { return false; }
                return true;
            }
            return false;
        }

        private static bool matchBooleanCodedInteger(object o)
        {
            if (o is byte || o is short || o is int || o is long || o is ushort || o is uint || o is ulong)
            {
                // Integral input is parsed as int and must be 0 or 1, so 2 or -1 return false.
                int value = int.Parse(o.ToString());
                if (value >= 0 && value < 2) { return true; }
                return false;
            }
            else if (o is string)
            {
                string value = o as string;
                // bool.ToString yields "True" and "False", so lowercasing both sides lets "TRUE",
                // "true" and "False" pass. "yes" or the string "1" fail.
                if (value.ToLower().Equals(true.ToString().ToLower())) { return true; }
                if (value.ToLower().Equals(false.ToString().ToLower())) { return true; }
                return false;
            }
            else if (o is bool) { return true; }
            return false;
        }

        public static bool matchEnablePmin(object o, object min=null, object max=null)
        {
            // Caller bounds override the default only when both are set and min is integral.
            // Otherwise the range is the 15..64800 pair read from bluetooth_pmax.
            if (min != null && max != null)
            {
                if (min is byte || min is short || min is int || min is long || min is ushort || min is uint || min is ulong)
                {
                    return matchRange(o, ConversionTools.getLong(min), ConversionTools.getLong(max));
                }
                else
                {
                    return matchRange(o, bluetooth_pmax[0], bluetooth_pmax[1]);
                }     
            }
            else
            {
                return matchRange(o, bluetooth_pmax[0], bluetooth_pmax[1]);
            }
        }

        public static bool matchEnablePmax(object o, object min = null, object max = null)
        {
            // Same override rule as matchEnablePmin, with the same 15..64800 fallback.
            if (min != null && max != null)
            {
                if (min is byte || min is short || min is int || min is long || min is ushort || min is uint || min is ulong)
                {
                    return matchRange(o, ConversionTools.getLong(min), ConversionTools.getLong(max));
                }
                else
                {
                    return matchRange(o, bluetooth_pmax[0], bluetooth_pmax[1]);
                }
            }
            else
            {
                return matchRange(o, bluetooth_pmax[0], bluetooth_pmax[1]);
            }
        }

        public static bool matchEnablePeriod(object o)
        {
            // 15..1800 seconds, with no caller override.
            return matchRange(o, synovio_period[0], synovio_period[1]);
        }

        public static bool matchTagMode(object o)
        {
            // Integral 1..4 pass. A floating value such as 2.5 also passes, since matchRange
            // compares as double.
            return matchRange(o, bluetooth_mode[0], bluetooth_mode[1]);
        }

        public static bool matchTagClass(object o)
        {
            // Only the exact uppercase strings "F9" to "FF" pass. The integer form 249 is checked
            // by matchTagClassInteger instead.
            if (o is string)
            {
                string value = o as string;
                foreach (string s in allowed_class_array)
                {
                    if (s.Equals(value)) { return true; }
                }
                return false;
            }
            return false;
        }

        public static bool matchTagClassInteger(object o, object minimum = null, object maximum = null)
        {
            // Same override rule as matchSynovioBleEmitPeriod, with a fallback of 249..255.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte || minimum is short || minimum is int || minimum is long || minimum is ushort || minimum is uint || minimum is ulong)
                {
                    return matchRange(o, ConversionTools.getLong(minimum), ConversionTools.getLong(maximum));
                }
                else
                {
                    return matchRange(o, synovio_class_100[0], synovio_class_100[1]);
                }
            }
            else
            {
                return matchRange(o, synovio_class_100[0], synovio_class_100[1]);
            }
        }

        public static bool matchMagLat(object o)
        {
            // 0 or 1 hour, with no caller override.
            return matchRange(o, synovio_mag_lat[0], synovio_mag_lat[1]);
        }
        
        public static bool matchMovLat(object o)
        {
            return matchRange(o, synovio_mov_lat[0], synovio_mov_lat[1]);
        }

        public static bool matchTagFormat(object o)
        {
            if (o is string)
            {
                string value = o as string;
                // Uses only the oldest format list. The 110 and 210 variants have their own lists
                // and also accept a caller list.
                foreach (string s in allowed_format_array)
                {
                    if (s.Equals(value)) { return true; }
                }
                return false;
            }
            return false;
        }

        public static bool matchTagFormat110(object o, object items = null)
        {
            if (o is string)
            {
                // A List<object> from the caller replaces the built-in list entirely: non-string
                // elements are skipped, and an empty list rejects every value. A List<string> is
                // not a List<object>, so it falls back to allowed_format_array_110.
                if (items is System.Collections.Generic.List<object>)
                {
                    string value = o as string;
                    foreach (object itm in items as System.Collections.Generic.List<object>)
                    {
                        if (itm is string)
                        {
                            // object.Equals dispatches to string.Equals, so the match is ordinal
                            // and case-sensitive.
                            if (itm.Equals(value)) { return true; }
                        }
                    }
                    return false;
                }
                else
                {
                    string value = o as string;
                    foreach (string s in allowed_format_array_110)
                    {
                        if (s.Equals(value)) { return true; }
                    }
                    return false;
                }
            }
            return false;
        }

        public static bool matchTagFormat210(object o, object items = null)
        {
            if (o is string)
            {
                // Same items rule as matchTagFormat110. The fallback list drops "NA" and adds "No
                // Sensor", "T Probe", "PIR" and "Touch".
                if (items is System.Collections.Generic.List<object>)
                {
                    string value = o as string;
                    foreach (object itm in items as System.Collections.Generic.List<object>)
                    {
                        if (itm is string)
                        {
                            if (itm.Equals(value)) { return true; }
                        }
                    }
                    return false;
                }
                else
                {
                    string value = o as string;
                    foreach (string s in allowed_format_array_210)
                    {
                        if (s.Equals(value)) { return true; }
                    }
                    return false;
                }
            }
            return false;
        }

        public static bool matchTagRole(object o)
        {
            if (o is string)
            {
                string value = o as string;
                // Only the two-digit codes "01", "02", "41" and "42" pass, so "1" fails.
                foreach (string s in allowed_role_array)
                {
                    if (s.Equals(value)) { return true; }
                }
                return false;
            }
            return false;
        }

        public static bool matchTagRole110(object o, object items = null)
        {
            if (o is string)
            {
                // Same items rule as matchTagFormat110. The fallback is the uppercase
                // allowed_role_array_110.
                if (items is System.Collections.Generic.List<object>)
                {
                    string value = o as string;
                    foreach (object itm in items as System.Collections.Generic.List<object>)
                    {
                        if (itm is string)
                        {
                            if (itm.Equals(value)) { return true; }
                        }
                    }
                    return false;
                }
                else
                {
                    string value = o as string;
                    foreach (string s in allowed_role_array_110)
                    {
                        if (s.Equals(value)) { return true; }
                    }
                    return false;
                }
            }
            return false;
        }

        public static bool matchTagRole210(object o, object items = null)
        {
            if (o is string)
            {
                // Same items rule as matchTagFormat110, with allowed_role_array_210 as the
                // fallback.
                if (items is System.Collections.Generic.List<object>)
                {
                    string value = o as string;
                    foreach (object itm in items as System.Collections.Generic.List<object>)
                    {
                        if (itm is string)
                        {
                            if (itm.Equals(value)) { return true; }
                        }
                    }
                    return false;
                }
                else
                {
                    string value = o as string;
                    foreach (string s in allowed_role_array_210)
                    {
                        if (s.Equals(value)) { return true; }
                    }
                    return false;
                }
            }
            return false;
        }

        public static bool matchTagRole220(object o, object items = null)
        {
            if (o is string)
            {
                // Same items rule as matchTagFormat110. The fallback allowed_role_array_220 adds
                // "Mobile AC" and three Sensor roles.
                if (items is System.Collections.Generic.List<object>)
                {
                    string value = o as string;
                    foreach (object itm in items as System.Collections.Generic.List<object>)
                    {
                        if (itm is string)
                        {
                            if (itm.Equals(value)) { return true; }
                        }
                    }
                    return false;
                }
                else
                {
                    string value = o as string;
                    foreach (string s in allowed_role_array_220)
                    {
                        if (s.Equals(value)) { return true; }
                    }
                    return false;
                }
            }
            return false;
        }

        public static bool matchTagRoleOld(object o)
        {
            if (o is string)
            {
                int result = 0;
                // Any string int.TryParse can read passes, such as "01", "7" or "-5", without
                // consulting allowed_role_array. Non-strings fail, including a boxed int.
                return int.TryParse(o as string, out result);
            }
            return false;
        }

        public static bool matchTagNodeRoleFlag(object o)
        {
            if (o is string)
            {
                int result = 0;
                // Same int-text rule as matchTagRoleOld.
                return int.TryParse(o as string, out result);
            }
            return false;
        }

        public static bool matchThresold(object o)
        {
            if (o is string)
            {
                int result = 0;
                // Old threshold form: any text parsable as int, with no range. matchThresold_110
                // instead takes a number in 32..8000.
                return int.TryParse(o as string, out result);
            }
            return false;
        }

        public static bool matchThresold_110(object o, object min = null, object max = null)
        {
            // Same override rule as matchSynovioBleEmitPeriod, with a fallback of 32..8000.
            if (min != null && max != null)
            {
                if (min is byte || min is short || min is int || min is long || min is ushort || min is uint || min is ulong)
                {
                    return matchRange(o, ConversionTools.getLong(min), ConversionTools.getLong(max));
                }
                else
                {
                    return matchRange(o, range_threshold[0], range_threshold[1]);
                }
            }
            else
            {
                return matchRange(o, range_threshold[0], range_threshold[1]);
            }
        }

        public static bool matchLevel(object o)
        {
            // 0..3 inclusive, with no caller override.
            return matchRange(o, synovio_level[0], synovio_level[1]);
        }

        public static bool matchSynovioUUID(object o)
        {
            // No separate length check here; the anchored 32-digit pattern alone bounds the
            // length.
            if (!(o is string)) { return false; }
            Regex pattern = new Regex(REG_MATCH_WP_UUID);
            return pattern.Match(o as string).Success;
        }

        public static bool matchSynovioMajor(object o)
        {
            // Major and minor must each be exactly four hex digits, such as "00A1".
            if (!(o is string)) { return false; }
            Regex pattern = new Regex(REG_MATCH_WP_MAJOR);
            return pattern.Match(o as string).Success;
        }

        public static bool matchSynovioMinor(object o)
        {
            if (!(o is string)) { return false; }
            Regex pattern = new Regex(REG_MATCH_WP_MINOR);
            return pattern.Match(o as string).Success;
        }

        public static bool matchSynovioBleFormat(object o)
        {
            // Exact match on "Id" or "iBeacon" only, so "ibeacon" fails.
            if (o is string)
            {
                string value = o as string;
                foreach (string s in allowed_ble_format_array)
                {
                    if (s.Equals(value)) { return true; }
                }
                return false;
            }
            return false;
        }
    }
}
