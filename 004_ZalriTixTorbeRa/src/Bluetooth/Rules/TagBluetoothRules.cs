/*
 * Holds static checks that decide whether a value is fit to be sent to the tag firmware; each
 * takes an untyped object and returns true or false, and none of them throws for a wrong type.
 * Most checks first test the runtime type. String fields then get a length cap and an anchored
 * regex, and numeric fields are tested against an inclusive range. Many public checks share three
 * private helpers: matchRange for inclusive bounds, matchBooleanCodedInteger for 0/1/true/false
 * flags, and matchUint32 or matchInteger for unsigned 32-bit values. No check changes any state,
 * so they can be called in any order.
 */
using JalnotorSoftwareCommon.Tools;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZalriTix.TorbeRa.Bluetooth.Rules
{
    /// <summary>
    /// The clas contain all methods and flag to control the Tag Bluetooth.
    /// This class is flat to be used for different goals in other classes.
    /// </summary>
    public class TagBluetoothRules
    {
        /** MAX LENGTH LIST **/
        public const int MAX_NAME_LENGTH = 15;
        /// <summary>
        /// Each of these caps is tested before the matching regex and mirrors the repetition count
        /// in that regex, so changing only one of the two leaves the stricter rule in force.
        /// </summary>
        public const int MAX_IBEAUCON_UUID_LENGTH = 32;
        public const int MAX_IBEAUCON_MAJOR = 4;
        public const int MAX_IBEAUCON_MINOR = 4;
        public const int MAX_EDDY_NID_LENGTH = 20;
        public const int MAX_EDDY_BID_LENGTH = 12;
        public const int MAX_MFR_ID_LENGTH = 12;
        public const int MAX_BLE_PASSWORD = 10;
        public const int MAX_PROD_DATE_LENGTH = 8;                          // Format DDMMYYYY always within 8 characters
        public const int MAX_BLE_DL_DATE = 8;                               // Format YYYYMMDD always within 8 characters
        public const int MAX_BLE_DL_HOUR = 8;                               // Format HH:MM:SS always within 8 characters
        public const int MAX_BLE_DL_GMT = 6;                                // Format +HH:MM always within 6 characters

        /** RULES DEFINITIONS **/
        private static readonly string REG_MATCH_NAME = @"^[a-zA-Z0-9 _-]{1,15}$";
        /// <summary>
        /// The fixed counts such as {32,32} mean that a value shorter than its cap still fails,
        /// because the length checks only reject longer strings.
        /// </summary>
        private static readonly string REG_MATCH_UUID = @"^[a-fA-F0-9]{32,32}$";
        private static readonly string REG_MATCH_MAJOR_MINOR = @"^[a-fA-F0-9]{4,4}$";
        private static readonly string REG_MATCH_EDDYSTONE_NID = @"^[a-fA-F0-9]{20,20}$";
        private static readonly string REG_MATCH_EDDYSTONE_BID = @"^[a-fA-F0-9]{12,12}$";
        private static readonly string REG_MATCH_MFR_ID = @"^[a-fA-F0-9]{12,12}$";
        private static readonly string REG_BLE_PASSWORD = @"^[a-fA-F0-9]{10,10}$";
        private static readonly string REG_BLE_DL_DATE = @"^[0-9]{8,8}$";
        /// <summary>
        /// This pattern also lets through letters after f, such as "ZZZZ";
        /// matchAccelerationThreshold rejects those when the hex parse fails inside its try block.
        /// </summary>
        private static readonly string REG_MATCH_ACC_THRESH = @"^[a-zA-Z0-9]{4}$";


        /** ALLOW LISTS **/
        private static int[] allowed_power_array = new int[] { -40, -20, -16, -12, -8, -4, 0, 3, 4, 6 };
        /// <summary>
        /// matchTagFormat compares against these names with case-sensitive Equals, so "ibeacon"
        /// fails where "iBeacon" passes; this list is used only when no items list is given.
        /// </summary>
        private static string[] allowed_format_array = new string[] { "Id", "T", "RHT", "MAG", "MOV", "ANG", "iBeacon", "Eddystone", "Analog IN", "Digi IN", "Digi OUT" };
        /// <summary>
        /// Every range array holds the inclusive minimum at index 0 and the inclusive maximum at
        /// index 1, and matchRange reads it in that order.
        /// </summary>
        private static double[] bluetooth_adverting_range = new double[] { 0.1, 10 };
        private static double[] bluetooth_data_logger_advertising_range = new double[] { 10, 86400 };
        private static int[] acc_threshold_range = new int[] { 0, 65535 };
        /// <summary>
        /// matchAccelerationThreshold applies this range to numeric input and the 0..65535 range to
        /// hex strings, so the same threshold is bounded differently depending on how it arrives.
        /// </summary>
        private static int[] acc_threshold_range_v220 = new int[] { 32, 8000 };

        /// <summary>
        /// matchRange also accepts float and double, so 2.5 passes the 0..4 magnitude latency range
        /// and 0.5 passes the 0..1 movement latency range.
        /// </summary>
        private static int[] mag_lat_range = new int[] { 0, 4 };
        private static int[] mov_lat_range = new int[] { 0, 1 };
        /// <summary>
        /// Here an integer can pass only as 1, since 0 is below 0.1; fractional periods such as 0.5
        /// must be given as float or double.
        /// </summary>
        private static double[] mov_evtrec_range = new double[] { 0.1, 1 };
        private static int[] mov_numitframe_range = new int[] { 1, 50 };
        private static int[] mov_pirlevel_range = new int[] { 0, 3 };


        /** METHODS **/
        /**
         * Check if Name is compliant for Bluetooth Firmware
         */
        public static bool matchName(object o)
        {
            // Null and non-string input both fail this test, because "is string" is false for
            // null.
            if (!(o is string))
            {
                return false;
            }
            if ((o as string).Length > MAX_NAME_LENGTH)
            {
                return false;
            }
            // The regex also requires at least one character, so an empty name fails; only
            // letters, digits, space, underscore and hyphen are allowed, e.g. "Tag_01" passes and
            // "Tag#1" fails.
            Regex regex = new Regex(REG_MATCH_NAME);
            return regex.Match(o as string).Success;
        }

        /**
         * Element enable could be a String or number. Converting to then have it as numeric
         */
        public static bool matchEnable(object o)
        {
            // Accepts 0, 1, any bool, or the strings "true" and "false" in any case.
            return matchBooleanCodedInteger(o);
        }

        /**
         * Power must be a number contained in the allowed list
         */
        public static bool matchTagPower(object o)
        {
            // Only integer types can pass, so a float 4.0 or the string "4" fails even though 4 is
            // in the allowed list.
            if (o is byte ||
                o is short ||
                o is int ||
                o is long ||
                o is ushort ||
                o is uint ||
                o is ulong)
            {
                // The value goes through ToString and int.Parse so that all integer types share
                // one comparison; e.g. (short)-8 becomes "-8", then -8, which matches a listed
                // power.
                int powerPeacked = int.Parse(o.ToString());
                foreach (int power in allowed_power_array)
                {
                    if (power == powerPeacked)
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        /**
         * Will check the tage format. Also validation will be applied to check if the format contains items to use, as long as those are defined
         */
        public static bool matchTagFormat(object o, object items = null)
        {
            // Anything that is not a string, including null, falls through to the final false.
            if (o is string)
            {
                // A List<string> is not a List<object>, so passing one here silently uses the
                // default format list instead.
                if (items is List<object>)
                {
                    string formatProp = o as string;
                    foreach (object p in items as List<object>)
                    {
                        if (p is string)
                        {
                            if (p.Equals(formatProp))
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
                else
                {
                    // With no usable items list, the format must equal one of the built-in names
                    // exactly.
                    string formatProp = o as string;
                    foreach (string format in allowed_format_array)
                    {
                        if (format.Equals(formatProp))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            return false;
        }

        /**
         * Check if the DataLogger is enable or not
         */
        public static bool matchLoggerEnable(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /**
         * Method to check Boolean Coded in Integer
         */
        private static bool matchBooleanCodedInteger(object o)
        {
            // Integer input passes only as 0 or 1; e.g. 2 and -1 fail.
            if (o is byte ||
                o is short ||
                o is int ||
                o is long ||
                o is ushort ||
                o is uint ||
                o is ulong)
            {
                // The value is parsed through its string form so that every integer type can be
                // tested with one int comparison.
                int intVal = int.Parse(o.ToString());
                if (intVal >= 0 && intVal < 2)
                {
                    return true;
                }
                return false;
            }
            else if (o is string)
            {
                // Strings are compared lower-cased with the lower-cased bool names, so "TRUE" and
                // "False" pass, while "1" and "yes" fail.
                string strEnable = o as string;
                if (strEnable.ToLower().Equals(true.ToString().ToLower()))
                {
                    return true;
                }
                else if (strEnable.ToLower().Equals(false.ToString().ToLower()))
                {
                    return true;
                }
                return false;
            }
            else if (o is bool)
            {
                // Any bool value is valid, because both true and false are legal flag states.
                return true;
            }
            return false;
        }

        /**
         * Check Accelerometer threshold
         */
        public static bool matchAccelerationThreshold(object o)
        {
            if (o is string)
            {
                Regex reg = new Regex(REG_MATCH_ACC_THRESH);
                // The regex demands exactly four alphanumeric characters before parsing, so "1F4"
                // fails and "01F4" goes on to be parsed.
                if (!reg.Match(o as string).Success)
                {
                    return false;
                }
                else
                {
                    try
                    {
                        // The string is read as hex; e.g. "01F4" parses to 500, which lies within
                        // 0..65535. Four hex digits can be at most FFFF, which is 65535, so a
                        // string that parses always passes the range.
                        return matchRange(int.Parse(o as string, System.Globalization.NumberStyles.HexNumber),
                            acc_threshold_range[0],
                            acc_threshold_range[1]);
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            else if (o is byte ||
                    o is short ||
                    o is int ||
                    o is long ||
                    o is ushort ||
                    o is uint ||
                    o is ulong)
            {
                // Numeric thresholds must lie within 32..8000 inclusive; e.g. 500 passes and 10
                // fails. Float and double input is not accepted on this path.
                return matchRange(o, acc_threshold_range_v220[0], acc_threshold_range_v220[1]);
            }
            return false;
        }

        /**
         * Check generic range according to given items
         */
        public static bool matchRange(object o, object omin, object omax)
        {
            // Integer and floating-point inputs take separate branches, but both compare as double
            // against inclusive bounds. Any other type, such as decimal or string, returns false.
            if (o is byte ||
                o is short ||
                o is int ||
                o is long ||
                o is ushort ||
                o is uint ||
                o is ulong)
            {
                // The value and both bounds are turned to double through their string forms, so
                // the bounds may be given as any numeric type; e.g. 10 against 0.1 and 10 gives
                // true, and 0.05 gives false.
                double dob = double.Parse(o.ToString());
                double dminb = double.Parse(omin.ToString());
                double dmaxb = double.Parse(omax.ToString());

                if (dob < dminb)
                {
                    return false;
                }
                else if (dob > dmaxb)
                {
                    return false;
                }
                return true;
            }
            else if (o is float || o is double)
            {
                // This branch repeats the integer branch for float and double input, e.g. 0.5
                // against 0.1..1 returns true.
                double dob = double.Parse(o.ToString());
                double dminb = double.Parse(omin.ToString());
                double dmaxb = double.Parse(omax.ToString());

                if (dob < dminb)
                {
                    return false;
                }
                else if (dob > dmaxb)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /**
         * Method to verify the advertising given value
         */
        public static bool matchBluetoothAdvertising(object o, object min = null, object max = null)
        {
            // Custom bounds are used only when both min and max are given; if either is null, the
            // default 0.1..10 range applies.
            if (min != null && max != null)
            {
                // The runtime type of min alone decides how both bounds are converted with
                // ConversionTools.
                if (min is byte || min is short || min is int || min is long || min is ushort || min is uint || min is ulong)
                {
                    return matchRange(o, ConversionTools.getLong(min), ConversionTools.getLong(max));
                }
                else if (min is float || min is double)
                {
                    return matchRange(o, ConversionTools.getDouble(min), ConversionTools.getDouble(max));
                }
                else
                {
                    // Bounds of any other type, such as strings, are ignored and the default range
                    // is used.
                    return matchRange(o, bluetooth_adverting_range[0], bluetooth_adverting_range[1]);
                }
            }
            return matchRange(o, bluetooth_adverting_range[0], bluetooth_adverting_range[1]);
        }

        /**
         * Method to match the drange for data logger
         */
        public static bool matchDataLoggerRec(object o)
        {
            // Data logger record values must lie within 10..86400 inclusive; e.g. 60 passes and 5
            // fails.
            return matchRange(o, bluetooth_data_logger_advertising_range[0], bluetooth_data_logger_advertising_range[1]);
        }

        /**
         * MAGNTIUDE MODULE - Check LATENCY range from mC to Z
         */
        public static bool matchMagLat(object o)
        {
            return matchRange(o, mag_lat_range[0], mag_lat_range[1]);
        }

        /**
         * Check latency Mov range
         */
        public static bool matchMovLat(object o)
        {
            return matchRange(o, mov_lat_range[0], mov_lat_range[1]);
        }

        /**
         * Check Event Period
         */
        public static bool matchEventPeriod(object o)
        {
            return matchRange(o, mov_evtrec_range[0], mov_evtrec_range[1]);
        }

        /**
         * Check number Item per FRame of Motion
         */
        public static bool matchNumberItFrame(object o)
        {
            return matchRange(o, mov_numitframe_range[0], mov_numitframe_range[1]);
        }

        /**
         * Check on PIR level
         */
        public static bool matchPirLevel(object o)
        {
            return matchRange(o, mov_pirlevel_range[0], mov_pirlevel_range[1]);
        }

        /**
         * Check o battery Voltage state (0/1)
         */
        public static bool matchBattVoltageSr(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /**
         * Check iBeacon UUID
         */
        public static bool matchiBeaconUUID(object o)
        {
            // The cap rejects the dashed 36-character UUID form before the regex runs, so only the
            // 32 bare hex digits are accepted.
            if (!(o is string))
            {
                return false;
            }
            // Strings longer than 32 characters fail here, and shorter ones are left for the
            // regex, which also rejects them.
            if ((o as string).Length > MAX_IBEAUCON_UUID_LENGTH)
            {
                return false;
            }
            Regex regex = new Regex(REG_MATCH_UUID);
            return regex.Match(o as string).Success;
        }

        /**
         * Check iBeacon Major number
         */
        public static bool matchiBeaconMajor(object o)
        {
            // Major must be a string of exactly four hex digits, e.g. "00A1"; the number 161 fails
            // because it is not a string.
            if (!(o is string))
            {
                return false;
            }
            if ((o as string).Length > MAX_IBEAUCON_MAJOR)
            {
                return false;
            }
            Regex regex = new Regex(REG_MATCH_MAJOR_MINOR);
            return regex.Match(o as string).Success;
        }

        /**
         * Check iBeacon Minor number
         */
        public static bool matchiBeaconMinor(object o)
        {
            if (!(o is string))
            {
                return false;
            }
            if ((o as string).Length > MAX_IBEAUCON_MINOR)
            {
                return false;
            }
            Regex regex = new Regex(REG_MATCH_MAJOR_MINOR);
            return regex.Match(o as string).Success;
        }

        /**
         * Check Eddystone NID number
         */
        public static bool matchEddyNID(object o)
        {
            // The Eddystone namespace ID must be exactly 20 hex characters, checked the same way
            // as the iBeacon fields.
            if (!(o is string))
            {
                return false;
            }
            if ((o as string).Length > MAX_EDDY_NID_LENGTH)
            {
                return false;
            }
            Regex regex = new Regex(REG_MATCH_EDDYSTONE_NID);
            return regex.Match(o as string).Success;
        }

        /**
         * Check Eddystone BID number
         */
        public static bool matchEddyBID(object o)
        {
            // The Eddystone instance ID must be exactly 12 hex characters.
            if (!(o is string))
            {
                return false;
            }
            if ((o as string).Length > MAX_EDDY_BID_LENGTH)
            {
                return false;
            }
            Regex regex = new Regex(REG_MATCH_EDDYSTONE_BID);
            return regex.Match(o as string).Success;
        }

        /**
         * Check Manufacturer Advertising Data
         */
        public static bool matchManufacturerData(object o)
        {
            // Manufacturer data is treated as an on/off flag, not as a payload.
            return matchBooleanCodedInteger(o);
        }

        /**
         * Check Manufacturer ID
         */
        public static bool matchManufacturerID(object o)
        {
            // The manufacturer ID must be exactly 12 hex characters; non-string input fails.
            if (!(o is string))
            {
                return false;
            }
            if ((o as string).Length > MAX_MFR_ID_LENGTH)
            {
                return false;
            }
            Regex regex = new Regex(REG_MATCH_MFR_ID);
            return regex.Match(o as string).Success;
        }

        /**
         * Check Bluetooth Password
         */
        public static bool matchBluetoothPassword(object o)
        {
            // The password must be exactly 10 hex characters; digits alone such as "0123456789"
            // pass, and an 11-character string fails at the length check.
            if (!(o is string))
            {
                return false;
            }
            if ((o as string).Length > MAX_BLE_PASSWORD)
            {
                return false;
            }
            Regex regex = new Regex(REG_BLE_PASSWORD);
            return regex.Match(o as string).Success;
        }

        /// <summary>
        /// Buzzer, EN12830 and LED settings all use the shared 0/1/bool flag rule.
        /// </summary>
        public static bool matchProductionBuzzer(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        public static bool matchProductionEn12830(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        public static bool matchProductionLed(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Command number, serial number and production password must be integers that fit in an
        /// unsigned 32-bit value.
        /// </summary>
        public static bool matchProductionCommandNumber(object o)
        {
            return matchUint32(o);
        }

        public static bool matchProductionSerialNumber(object o)
        {
            return matchUint32(o);
        }

        public static bool matchProductionPwd(object o)
        {
            return matchUint32(o);
        }

        /**
         * Check u_int_32
         */
        private static bool matchUint32(object o)
        {
            // Only integer types are tested; a numeric string such as "42" fails.
            if (o is byte ||
                o is short ||
                o is int ||
                o is long ||
                o is ushort ||
                o is uint ||
                o is ulong)
            {
                uint outparameter;
                // Parsing the string form as uint rejects negatives and values above 4294967295,
                // e.g. -1 and 4294967296L both fail.
                if (uint.TryParse(o.ToString(), out outparameter))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /**
         * Check u_int_32
         */
        private static bool matchInteger(object o)
        {
            // This applies the same unsigned 32-bit rule as matchUint32, so hardware and
            // production values follow identical limits.
            if (o is byte ||
                o is short ||
                o is int ||
                o is long ||
                o is ushort ||
                o is uint ||
                o is ulong)
            {
                uint outparameter;
                if (uint.TryParse(o.ToString(), out outparameter))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        public static bool matchProductionHardware(object o)
        {
            return matchInteger(o);
        }

        public static bool matchProductionPr(object o)
        {
            return matchInteger(o);
        }

        public static bool matchProductionDate(object o)
        {
            if (o is string)
            {
                // The date must be exactly 8 characters long, in DDMMYYYY order.
                if (MAX_PROD_DATE_LENGTH != (o as string).Length)
                {
                    return false;
                }
                // The three fields are cut at fixed offsets, so separators such as "1/2/2024"
                // cannot pass.
                string dd = (o as string).Substring(0, 2);
                string mm = (o as string).Substring(2, 2);
                string yy = (o as string).Substring(4, 4);
                int x;
                if (int.TryParse(dd, out x))
                {
                    if (x <= 0)
                    {
                        return false;
                    }
                    if (x > 31)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                if (int.TryParse(mm, out x))
                {
                    if (x <= 0)
                    {
                        return false;
                    }
                    if (x > 12)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                // Day and month are only checked against 1..31 and 1..12, not against each other,
                // so "31022024" passes; the year must lie within 1890..3000.
                if (int.TryParse(yy, out x))
                {
                    if (x <= 1889)
                    {
                        return false;
                    }
                    if (x > 3000)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                // Reaching this point means all three fields parsed and lay within their bounds.
                return true;
            }
            return false;
        }

        /**
         * Check datalogger date
         */
        public static bool matchDataloggerDate(object o)
        {
            // Non-string input fails; unlike matchProductionDate, this check does no calendar
            // validation.
            if (!(o is string))
            {
                return false;
            }
            if ((o as string).Length > MAX_BLE_DL_DATE)
            {
                return false;
            }
            // Exactly eight digits are required, e.g. "20240131", but any eight digits pass,
            // including "20241399".
            Regex regex = new Regex(REG_BLE_DL_DATE);
            return regex.Match(o as string).Success;
        }

        public static bool matchDataloggerCalibState(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        public static bool matchDataloggerCalibResult(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        public static bool matchDataloggerHour(object o)
        {
            if (!(o is string))
            {
                return false;
            }
            if ((o as string).Length > MAX_BLE_DL_HOUR)
            {
                return false;
            }

            // The string must split into exactly three parts on ':', e.g. "12:30:05"; "12:30"
            // fails.
            string[] items = (o as string).Split(':');
            if (3 != items.Count())
            {
                return false;
            }
            int x;
            // Parts need not be two digits wide, so "1:2:3" passes, while an empty part as in
            // "12::05" fails the parse.
            if (int.TryParse(items[0], out x))
            {
                if (x < 00 || x > 24)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            if (int.TryParse(items[1], out x))
            {
                // Minutes and seconds are bounded 0..60 and hours 0..24, all inclusive, so
                // "24:60:60" passes.
                if (x < 00 || x > 60)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            if (int.TryParse(items[2], out x))
            {
                if (x < 00 || x > 60)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        public static bool matchDataloggerGMT(object o)
        {
            try
            {
                // Null and non-string input fail here, before Substring is reached.
                if (!(o is string))
                {
                    return false;
                }
                if ((o as string).Length > MAX_BLE_DL_GMT)
                {
                    return false;
                }
                // The first character is dropped as the sign without being checked, e.g. "+01:00"
                // becomes "01:00". An empty string makes Substring throw, and the catch turns that
                // into false.
                string[] items = (o as string).Substring(1).Split(':');
                if (2 != items.Count())
                {
                    return false;
                }
                int x;
                // Only an upper bound of 12 is applied to the hour part.
                if (int.TryParse(items[0], out x))
                {
                    if (x > 12)
                    {
                        return false;
                    }
                }
                // A part that does not parse as an integer is not bounds-checked and does not by
                // itself cause a false result.
                if (int.TryParse(items[1], out x))
                {
                    if (x < 00 || x > 60)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool matchDataloggerCalibrationValues(object o)
        {
            if (!(o is string))
            {
                return false;
            }
            // An empty string passes, standing for no calibration values.
            if ((o as string).Equals(string.Empty))
            {
                return true;
            }

            // Exactly two ';'-separated groups are required, e.g. "[1,2,3];[4,5]" passes and
            // "[1,2]" fails.
            string[] items = (o as string).Split(';');
            if (2 != items.Count())
            {
                return false;
            }
            foreach (string val in items)
            {
                // After the brackets are stripped, each group may hold at most four
                // comma-separated items, and their contents are not checked; e.g.
                // "[1,2,3,4,5];[1]" fails.
                if (val.Replace("[", "").Replace("]", "").Split(',').Length > 4)
                {
                    return false;
                }
            }

            return true;
        }

        public static bool matchDataloggerPolynomialValues(object o)
        {
            if (!(o is string))
            {
                return false;
            }
            if ((o as string).Equals(string.Empty))
            {
                return true;
            }

            // Polynomial values follow the same rule as calibration values: empty, or two
            // ';'-separated groups of at most four items each.
            string[] items = (o as string).Split(';');
            if (2 != items.Count())
            {
                return false;
            }
            foreach (string val in items)
            {
                if (val.Replace("[", "").Replace("]", "").Split(',').Length > 4)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
