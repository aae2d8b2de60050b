using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZalriTix.TorbeRa.Telvovo.Rules
{
    /// <summary>
    /// Regular Expressions
    /// description: Contains the regluar expressions to validate the different values on the page tag telvovo.\n
    /// 
    /// </summary>
    public class TagTelvovoRules
    {
        /// <summary>
        /// These four limits are static readonly rather than const, so they cannot be used in
        /// attributes or switch cases. Each one equals the fixed length in its matching pattern.
        /// </summary>
        public static readonly int MAX_LORA_DEVEUI = 16;
        public static readonly int MAX_LORA_APPEUI = 16;
        public static readonly int MAX_LORA_APPKEY = 32;
        public static readonly int MAX_PROD_DATE_LENGTH = 6;

        /// <summary>
        /// Each length limit repeats the count fixed in its pattern. If you change one, change the
        /// other, or the shorter of the two wins.
        /// </summary>
        public const int MAX_NAME_LENGTH = 15;
        public const int MAX_VIRTUAL_MAC_LENGTH = 12;
        public const int MAX_MFR_ID_LENGTH = 12;
        public const int MAX_IBEAUCON_UUID_LENGTH = 32;
        public const int MAX_IBEAUCON_MAJOR = 4;
        public const int MAX_IBEAUCON_MINOR = 4;
        public const int MAX_EDDY_NID_LENGTH = 20;
        public const int MAX_EDDY_BID_LENGTH = 12;
        public const int MAX_BLE_DL_CALIB_DATE = 18;
        public const int MAX_BLE_DL_REPORT_DATE = 8;

        // Data ranges.
        static int[] u8minmax = new int[] { 0, 255 };
        /// <summary>
        /// Inclusive bounds: the upper value of each array is the largest value the field width
        /// holds. For example, 16777215 is 2^24 - 1 for a three-byte field.
        /// </summary>
        static int[] u24minmax = new int[] { 0, 16777215 };
        /// <summary>
        /// Signed 16-bit bounds, used as the default range for the ultrasound threshold.
        /// </summary>
        static int[] i16minmax = new int[] { -32768, 32767 };
        static int[] u16minmax = new int[] { 0, 65535 };
        /// <summary>
        /// Kept as long, because 4294967295 exceeds int.MaxValue.
        /// </summary>
        static long[] u32minmax = new long[] { 0, 4294967295 };
        /// <summary>
        /// Inclusive, so 0, 1 and 2 are the accepted values.
        /// </summary>
        static int[] u8SensorGpsReqOnly = new int[] { 0, 2 };
        static int[] u8ScanFilterMinMax = new int[] { 0, 2 };
        /// <summary>
        /// Inclusive, so from 0 to 10 addresses.
        /// </summary>
        static int[] macAddressRange = new int[] { 0, 10 };

        /// <summary>
        /// Letters, digits, space, underscore and hyphen, from 1 to 15 characters. The hyphen is
        /// last in the class so that it counts as a literal character.
        /// </summary>
        static readonly string REG_MATCH_NAME = @"^[a-zA-Z0-9 _-]{1,15}$";
        static readonly string REG_MATCH_UUID = @"^[a-fA-F0-9]{32,32}$";
        static readonly string REG_MATCH_VIRTUAL_MAC = @"^[a-fA-F0-9]{12,12}$";
        static readonly string REG_MATCH_MAJOR_MINOR = @"^[a-fA-F0-9]{4,4}$";
        static readonly string REG_MATCH_EDDYSTONE_NID = @"^[a-fA-F0-9]{20,20}$";
        static readonly string REG_MATCH_EDDYSTONE_BID = @"^[a-fA-F0-9]{12,12}$";
        static readonly string REG_MATCH_MFR_ID = @"^[a-fA-F0-9]{12,12}$";
        static readonly string REG_MATCH_LORA_DEVEUI = @"^[a-fA-F0-9]{16}$";
        static readonly string REG_MATCH_LORA_APPEUI = @"^[a-fA-F0-9]{16}$";
        static readonly string REG_MATCH_LORA_APPKEY = @"^[a-fA-F0-9]{32}$";
        /// <summary>
        /// Validated one pair at a time: each alternation limits what may follow a leading 0, 1, 3
        /// or F. Each pair is matched as hexadecimal, so letters A to F are allowed where the
        /// ranges include them.
        /// </summary>
        static readonly string REG_EN_CALIBRATION_DATE = @"^((0)[1-9a-fA-F]|(1)[0-9a-fA-F])((0)[1-9a-cA-C])[0-9a-fA-F]{2}((1)[4-9a-dA-D])((0)[0-9a-fA-F]|(1)[0-7])([0-2][0-9a-fA-F]|(3)[0-9a-cA-C]){2}((0)[0-9a-cA-C]|[fF][4-9a-fA-F])([0-2][0-9a-fA-F]|(3)[0-9a-cA-C])$";
        static readonly string REG_EN_VALUE_REPORT_DATE = @"^((0)[1-9a-fA-F]|(1)[0-9a-fA-F])((0)[1-9a-cA-C])[0-9a-fA-F]{2}((1)[4-9a-dA-D])$";
        /// <summary>
        /// Any upper or lower case hex letter is accepted in each pair, so "0a0c1F" and "0A0C1f"
        /// both pass.
        /// </summary>
        static readonly string REG_PROD_MANUFACTURING_DATE = @"^((0)[1-9a-fA-F]|(1)[0-9a-fA-F])((0)[1-9a-cA-C])[0-9a-fA-F]{2}$";
        static readonly string REG_MATCH_SCAN_MAC_ADDRESS = @"^[a-fA-F0-9]{12,12}$";
        static readonly string REG_MATCH_SECURITY_PWD_NFC = @"^([a-fA-F0-9]{2}){4,4}$";
        /// <summary>
        /// The pair grouping only makes an odd character count fail; zero pairs means an empty
        /// string would also match the pattern itself.
        /// </summary>
        static readonly string REG_MATCH_SECURITY_PWD_BLE = @"^([a-fA-F0-9]{2}){0,10}$";
        static readonly string REG_MATCH_SECURITY_AES_128 = @"^([a-fA-F0-9]{2}){16,16}$";
        static readonly string REG_MATCH_SECURITY_PWD_SPU = @"^([a-fA-F0-9]{2}){10,10}$";
        static readonly string REG_MATCH_SECURITY_PWD_AUT = @"^([a-fA-F0-9]{2}){0,10}$";
        /// <summary>
        /// No pairing is used here, so the length may be odd.
        /// </summary>
        static readonly string REG_MATCH_CUSTOM_FRAME = @"^[a-fA-F0-9]{6,128}$";



        /// <summary>
        /// Accepts only byte, short, int, long, ushort, uint, ulong, float and double; any other
        /// type, including sbyte, decimal, string or a null value, returns false instead of
        /// throwing. Bounds are inclusive, so for 0..255 both 0 and 255 pass and 256 fails.
        /// </summary>
        public static bool matchRange(object o, object omin, object omax)
        {
            if (o is byte || o is short || o is int || o is long ||
                o is ushort ||
                o is uint ||
                o is ulong)
            {
                // Every integer type goes through its text form into a double, so one comparison
                // works for signed and unsigned values alike. For example, a uint of 4294967295
                // becomes 4294967295.0 and still equals the u32 upper bound exactly.
                double val = double.Parse(o.ToString());
                // The bounds are read from their text form too, so the caller may pass an int, a
                // long or a double as the limit. The shared arrays pass int, except u32minmax,
                // which passes long because its upper bound does not fit in an int.
                double min = double.Parse(omin.ToString());
                double max = double.Parse(omax.ToString());
                if (val < min) return false;
                if (val > max) return false;
                return true;
            }
            else if (o is float
            || o is double)
            {
                // Float and double values get the same inclusive check, so a fractional value such
                // as 2.5 passes the 0..255 range; no check here requires a whole number.
                double val = double.Parse(o.ToString());
                double min = double.Parse(omin.ToString());
                double max = double.Parse(omax.ToString());
                if (val < min) return false;
                if (val > max) return false;
                return true;
            }
            // Reached for every type not listed above, so a string like "12" is rejected even when
            // the number it holds would be in range.
            return false;
        }


        /// <summary>
        /// Accepts a boolean in three forms: an integer 0 or 1, the text "true" or "false" in any
        /// letter case, or a bool. A bool is always accepted whatever its value.
        /// </summary>
        private static bool matchBooleanCodedInteger(object o)
        {
            if (o is byte || o is short || o is int || o is long ||
                o is ushort ||
                o is uint ||
                o is ulong)
            {
                // Only 0 and 1 pass for integer input, so 2 or -1 is rejected even though the
                // setting is a flag.
                int val = int.Parse(o.ToString());
                if (val >= 0 && val < 2) return true;
                return false;
            }
            else if (o is string)
            {
                string val = o as string;
                // The text is compared with bool.ToString() lowercased, so "True", "TRUE" and
                // "true" all pass. Text with surrounding spaces or "1" as a string does not pass.
                if (val.ToLower().Equals(true.ToString().ToLower())) return true;
                if (val.ToLower().Equals(false.ToString().ToLower())) return true;
                return false;
            }
            else if (o is bool)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts an integer only if its value appears in the allowed list. The list must be a
        /// List&lt;object&gt;; any other collection type, or a non-integer value, returns false.
        /// </summary>
        private static bool matchItems(object o, object items)
        {
            if (o is sbyte || o is byte || o is short || o is int || o is long ||
                    o is ushort ||
                    o is uint ||
                    o is ulong)
            {
                // An array or a typed list such as List<int> fails this test, so callers must box
                // the allowed values into a List<object>.
                if (items is List<object>)
                {
                    int val = int.Parse(o.ToString());
                    foreach (object validValue in items as List<object>)
                    {
                        int val_int;
                        // List entries are compared through their text form, so an allowed item
                        // may be stored as a number or as a numeric string. For example, both 3
                        // and "3" match a value of 3. Entries that do not parse as Int32 are
                        // skipped instead of rejecting the whole list.
                        if (Int32.TryParse(validValue.ToString(), out val_int))
                        {
                            // The first equal entry ends the search, so duplicates in the list do
                            // no harm.
                            if (val_int == val) return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: Valid characters are alphanumeric characters, spaces, hyphens, and underscores.
        /// </summary>
        public static bool matchName(object o)
        {
            // Only a string is accepted, so a null value or a number returns false. The length
            // check rejects text over 15 characters before the regex runs; an empty name fails the
            // regex because at least one character is required.
            if (!(o is string)) return false;
            if ((o as string).Length > MAX_NAME_LENGTH) return false;
            // A new Regex is built on every call. Because the pattern is anchored with ^ and $,
            // the whole string must match, not just part of it.
            Regex rgx = new Regex(REG_MATCH_NAME);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - Bool
        /// DESCRIPTION: true/false.
        /// </summary>
        public static bool matchEnable(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: String of 12 hexadecimal characters.
        /// </summary>
        public static bool matchVirtualMacAddress(object o)
        {
            // The pattern requires exactly 12 hexadecimal characters; the length check only
            // rejects longer text early. Separators such as ':' are not allowed.
            if (!(o is string)) return false;
            if ((o as string).Length > MAX_VIRTUAL_MAC_LENGTH) return false;
            Regex rgx = new Regex(REG_MATCH_VIRTUAL_MAC);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - MacAddressType
        /// DESCRIPTION: Type of MAC address to use when sending out beacons.
        /// </summary>
        public static bool matchMacAddressType(object o, object items)
        {
            return matchItems(o, items);
        }


        /// <summary>
        /// Data Definition - TagPower
        /// DESCRIPTION: Radio module transmission power.
        /// </summary>
        public static bool matchTagPower(object o, object items)
        {
            return matchItems(o, items);
        }

        /// <summary>
        /// Data Definition - SensorFormat
        /// DESCRIPTION: BLE sensor data format.
        /// </summary>
        public static bool matchSensorFormat(object o, object items)
        {
            return matchItems(o, items);
        }

        /// <summary>
        /// Data Definition - SensorMeasurementPeriod
        /// DESCRIPTION: Sensors measurement interval. Acquisition period (Sensor sampling) must/should be less than or equal to the transmission period.
        /// </summary>
        public static bool matchSensorMeasurementPeriod(object o, object minimum = null, object maximum = null)
        {
            // Custom bounds apply only when both are given and both are integer types. If either
            // is null, a float or a string, the check silently falls back to the full default
            // range below.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        // Both bounds are widened to long before the range check, so a ulong bound
                        // above long.MaxValue cannot be represented here.
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            // The default range is the full unsigned 32-bit span, 0..4294967295, so a negative
            // period is rejected without any caller bounds.
            return matchRange(o, u32minmax[0], u32minmax[1]);
        }

        /// <summary>
        /// Data Definition - BinarySensorEnable
        /// DESCRIPTION: Enable the binary sensor.
        /// </summary>
        public static bool matchBinarySensorEnable(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - BinarySensorDuration
        /// DESCRIPTION: Binary sensor measurement. When Tag CSI/CSII is not in Continuous Beaconing mode (button mode), it cannot retrieve binary sensors data on regular period. This parameter enables continuous binary sensors check when button is maintained pressed. (Minimal value: 5s)
        /// </summary>
        public static bool matchBinarySensorDuration(object o, object minimum = null, object maximum = null)
        {
            return matchSensorMeasurementPeriod(o, minimum, maximum);
        }

        /// <summary>
        /// Data Definition - AverageDepth
        /// DESCRIPTION: Ultrasound sensor averaging factor. A depth filter is activated to average the results of several measurements, useful if the pitch is interrupted by living creatures, or a slow and regular decrease in the level of the liquid.
        /// </summary>
        public static bool matchAverageDepth(object o, object minimum = null, object maximum = null)
        {
            // Custom bounds apply only when both are integer types; otherwise the default range is
            // 0..255.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u8minmax[0], u8minmax[1]);
        }


        /// <summary>
        /// Data Definition - SensorThreshold
        /// DESCRIPTION: The alarming threshold of the ultrasound sensor in mm.
        /// </summary>
        public static bool matchSensorThreshold(object o, object minimum = null, object maximum = null)
        {
            // Falls back to the signed 16-bit range -32768..32767 unless both bounds are integer
            // types, so a negative threshold passes by default.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, i16minmax[0], i16minmax[1]);
        }

        /// <summary>
        /// Data Definition - AccLatency
        /// DESCRIPTION: Minimum delay between Acceleration axis flip detections. The measurement is started as soon as Acc Latency expires (Not counting the time needed for the chip to be put back to sleep).
        /// </summary>
        public static bool matchAccLatency(object o, object items)
        {
            return matchItems(o, items);
        }

        /// <summary>
        /// Data Definition - MagLatency
        /// DESCRIPTION: Minimum delay between Magnet detections. The measurement is started as soon as Mag Latency expire (Not counting the time needed for the chip to be put back to sleep).
        /// </summary>
        public static bool matchMagLatency(object o, object items)
        {
            return matchItems(o, items);
        }

        /// <summary>
        /// Data Definition - PirSensitivity
        /// DESCRIPTION: Set the levels of sensitivity to motion detections.
        /// </summary>
        public static bool matchPirSensitivity(object o, object items)
        {
            return matchItems(o, items);
        }

        /// <summary>
        /// Data Definition - TdrangeMode
        /// DESCRIPTION: Orginator range mode or Estimator range mode. With Estimator the ranging exchanges are performed to indicate that infomation can be sent.
        /// </summary>
        public static bool matchTdRangeMode(object o, object items)
        {
            return matchItems(o, items);
        }

        /// <summary>
        /// Data Definition - DotRssiLevel
        /// DESCRIPTION: In dot mode when this value is non zero, the only Rssi larger or equal to this value will be sent to the gateway. (The value should be negative)
        /// </summary>
        public static bool matchDotRssiLevel(object o, object minimum = null, object maximum = null)
        {
            // The default range is 0..255, so with no bounds a negative RSSI such as -70 is
            // rejected. A caller needing negative values must pass integer bounds, such as -128
            // and 0.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u8minmax[0], u8minmax[1]);
        }

        /// <summary>
        /// Data definition - DotDelay
        /// DESCRIPTION: Dot mode beaconing after this timer is expired (between two mouvements) in seconds.
        /// </summary>
        public static bool matchDotDelay(object o, object minimum = null, object maximum = null)
        {
            // The default range is 0..65535, so a delay of 70000 is rejected unless wider integer
            // bounds are passed.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u16minmax[0], u16minmax[1]);
        }

        /// <summary>
        /// Data Definition - DoResetTime
        /// DESCRIPTION: Dot mode delay to detect that the device doesn't move, and to consider its state as new. (seconds)
        /// </summary>
        public static bool matchDoResetTime(object o, object minimum = null, object maximum = null)
        {
            // Same fallback as the dot delay: 0..65535 unless both bounds are integer types.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u16minmax[0], u16minmax[1]);
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: String of 32 hexadecimal characters, uRBN code.
        /// </summary>
        public static bool matchiBeaconUUID(object o)
        {
            if (!(o is string)) return false;
            // The length check only rejects text over 32 characters early; the pattern requires
            // exactly 32 hex characters, with no hyphens.
            if ((o as string).Length > MAX_IBEAUCON_UUID_LENGTH) return false;
            Regex rgx = new Regex(REG_MATCH_UUID);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: String of 04 hexadecimal characters, Part of iBeacon.
        /// </summary>
        public static bool matchiBeaconMajor(object o)
        {
            if (!(o is string)) return false;
            // Major and minor share one pattern: exactly 4 hex characters, so "00FF" passes and
            // "FF" fails.
            if ((o as string).Length > MAX_IBEAUCON_MAJOR) return false;
            Regex rgx = new Regex(REG_MATCH_MAJOR_MINOR);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: String of 04 hexadecimal characters, Part of iBeacon.
        /// </summary>
        public static bool matchiBeaconMinor(object o)
        {
            if (!(o is string)) return false;
            if ((o as string).Length > MAX_IBEAUCON_MINOR) return false;
            Regex rgx = new Regex(REG_MATCH_MAJOR_MINOR);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: String of 20 hexadecimal characters.
        /// </summary>
        public static bool matchEddyNID(object o)
        {
            if (!(o is string)) return false;
            // Exactly 20 hex characters.
            if ((o as string).Length > MAX_EDDY_NID_LENGTH) return false;
            Regex rgx = new Regex(REG_MATCH_EDDYSTONE_NID);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: String of 12 hexadecimal characters.
        /// </summary>
        public static bool matchEddyBID(object o)
        {
            if (!(o is string)) return false;
            // Exactly 12 hex characters.
            if ((o as string).Length > MAX_EDDY_BID_LENGTH) return false;
            Regex rgx = new Regex(REG_MATCH_EDDYSTONE_BID);
            return rgx.Match(o as string).Success;
        }


        /// <summary>
        /// Data Definition - Bool
        /// DESCRIPTION: true/false.
        /// </summary>
        public static bool matchManufacturerData(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: Manufacturer's ID. A string of 12 hexadecimal characters.
        /// </summary>
        public static bool matchManufacturerID(object o)
        {
            if (!(o is string)) return false;
            if ((o as string).Length > MAX_MFR_ID_LENGTH) return false;
            // Exactly 12 hex characters.
            Regex rgx = new Regex(REG_MATCH_MFR_ID);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - Bool
        /// DESCRIPTION: true/false.
        /// </summary>
        public static bool matchDataloggerEnable(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - DataloggerPeriod
        /// DESCRIPTION: .Datalogger data sampling period time (secondes).
        /// </summary>
        public static bool matchDataloggerPeriod(object o, object minimum = null, object maximum = null)
        {
            // Default range is 0..4294967295, as for the other 32-bit periods.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u32minmax[0], u32minmax[1]);
        }

        /// <summary>
        /// Data Definition - Uint32
        /// DESCRIPTION: .Tx period (1..99)%.
        /// </summary>
        public static bool matchEmitTxPeriod(object o, object minimum = null, object maximum = null)
        {
            // The summary describes 1..99, but without caller bounds the full 32-bit range
            // applies, so callers must pass 1 and 99 themselves.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u32minmax[0], u32minmax[1]);
        }

        /// <summary>
        /// Data Definition - BleDataTransmitMode
        /// DESCRIPTION: Beacon transmission mode (legacy advertisement or extended advertisement )
        /// NOTES: extended advertisement only works with BLE5.0 compliant readers/gateways.
        /// IMPORTANT NOTE: Changing this mode from/to AE mode, requires power-cycling the CSII
        /// </summary>
        public static bool matchBleDataTransmitMode(object o, object items)
        {
            return matchItems(o, items);
        }

        /// <summary>
        /// Data Definition - Uint32
        /// DESCRIPTION: In remote mode with input, when Tx Input is set, the state of the input will be sent in the beacon. In temperatuer event, when the event is detected the beacon will be sent after this tx period (1..60 sec) with the new values
        /// </summary>
        public static bool matchEventTx(object o, object minimum = null, object maximum = null)
        {
            // The summary gives 1..60 seconds, but the default range here is 0..4294967295; the
            // narrower range holds only when the caller passes both bounds.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u32minmax[0], u32minmax[1]);
        }

        /// <summary>
        /// Data Definition - Bool
        /// DESCRIPTION: Datalogger time stamp type 1=counter/0=timer
        /// </summary>
        public static bool matchDtmTimerCounterEnable(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - Uint16
        /// DESCRIPTION: When DtmTimerCounterEnable=0, the DlMinPeriod provide the minimum period to be stored in datalogger
        /// </summary>
        public static bool matchDtmTimerDatalogMinPeriod(object o, object minimum = null, object maximum = null)
        {
            // The default range is 0..65535.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u16minmax[0], u16minmax[1]);
        }

        /// <summary>
        /// Data Definition - Uint32
        /// DESCRIPTION: Maximum period in s that the alarm is enabled (when it last more than this timeout the led alarm will blink continously until alarm disapper)
        /// </summary>
        public static bool matchLedAlarmTimeout(object o, object minimum = null, object maximum = null)
        {
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u32minmax[0], u32minmax[1]);
        }

        /// <summary>
        /// Data Definition - Uint32
        /// DESCRIPTION: Blink period in ms (100..200)
        /// </summary>
        public static bool matchLedAlarmBlinkPeriod(object o, object minimum = null, object maximum = null)
        {
            // The summary gives 100..200 ms, but only the caller's integer bounds enforce that;
            // the default is the full 32-bit range.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u32minmax[0], u32minmax[1]);
        }

        /// <summary>
        /// Data Definition - Uint32
        /// DESCRIPTION: Total alarm time= blinking led time (ms); ( 0 =no blinking led ; 4294967295 = blink led forever
        /// </summary>
        public static bool matchLedAlarmTotalTime(object o)
        {
            // The full 32-bit range is allowed, including 0 and 4294967295, which the summary
            // gives special meanings.
            return matchRange(o, u32minmax[0], u32minmax[1]);
        }

        /// <summary>
        /// Data Definition - BleFrameType
        /// DESCRIPTION: BLE Dot frame type
        /// </summary>
        public static bool matchBleFrameType(object o, object items)
        {
            return matchItems(o, items);
        }


        /// <summary>
        /// Data Definition - BleTxChannels
        /// DESCRIPTION: BLE advertisement channel number(40 alone or 37,38,39 combination)
        /// </summary>
        public static bool matchBleTxChannels(object o, object items)
        {
            return matchItems(o, items);
        }

        /// <summary>
        /// Data Definition - BleFrameType
        /// DESCRIPTION: BLE Dot frame type
        /// </summary>
        public static bool matchEmulBleFrameType(object o, object items)
        {
            return matchItems(o, items);
        }


        /// <summary>
        /// Data Definition - Bool
        /// DESCRIPTION: true/false.
        /// </summary>
        public static bool matchBatteryVoltageSR(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - BleSensorDetect01
        /// DESCRIPTION: BLE Sensor Detection options in the optional MFD field (please refer to the RM tag driver for more information)
        /// </summary>
        public static bool matchBleSensorDetect01(object o, object items)
        {
            return matchItems(o, items);
        }


        /// <summary>
        /// Data Definition - BleSensorDetect02
        /// DESCRIPTION: BLE Sensor Detection options in the optional MFD field (please refer to the RM tag driver for more information)
        /// </summary>
        public static bool matchBleSensorDetect02(object o, object items)
        {
            return matchItems(o, items);
        }


        /// <summary>
        /// Data Definition - BleSensorInfoDetect
        /// DESCRIPTION: BLE sensor Detection options in the SCAN RESPONSE field (please refer to the RM tag driver for more information)
        /// </summary>
        public static bool matchBleSensorInfoDetect(object o, object items)
        {
            return matchItems(o, items);
        }


        /// <summary>
        /// Data Definition - Uint8
        /// DESCRIPTION: Null payload frame emitted if no sensor selected in RM (it can be used to adjust the emitted frame length to the BLE dongles)
        /// </summary>
        public static bool matchNullPayloadFrame(object o, object minimum = null, object maximum = null)
        {
            // Default range 0..255.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u8minmax[0], u8minmax[1]);
        }

        /// <summary>
        /// Data Definition - Uint32
        /// DESCRIPTION: synovio integritycheck Identifier
        /// </summary>
        public static bool matchSynovioIdentifier(object o)
        {
            return matchRange(o,u32minmax[0], u32minmax[1]);
        }


        /// <summary>
        /// Data Definition - Uint24
        /// DESCRIPTION: Synovio integritycheck address
        /// </summary>
        public static bool matchSynovioAddress(object o)
        {
            // The upper bound is 16777215, the largest 24-bit value.
            return matchRange(o,u24minmax[0], u24minmax[1]);
        }

        /// <summary>
        /// Data Definition - TagChannel
        /// DESCRIPTION: Reader/repeater radio transmission channel.
        /// </summary>
        public static bool matchTagChannel(object o)
        {
            return matchRange(o,u8minmax[0], u8minmax[1]);
        }

        /// <summary>
        /// Data Definition - TagClassInteger
        /// DESCRIPTION: Class Id of Tag CS, CSII, Actis.
        /// </summary>
        public static bool matchTagClassInteger(object o, object minimum = null, object maximum = null)
        {
            // Default range 0..255.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u8minmax[0], u8minmax[1]);
        }

        /// <summary>
        /// Data Definition - SynovioRole
        /// DESCRIPTION: Set whether the Tag behaves as Sink or Node. <b>A change of this paramater requires a Power-Cycle and a ReInit.</b>
        /// </summary>
        public static bool matchSynovioRole(object o, object items)
        {
            return matchItems(o, items);
        }

        /// <summary>
        /// Data Definition - WpEmulatedBleEnable
        /// DESCRIPTION: Enable Remote Mode Emulated mode so the device can detect NFC tags in event mode.
        /// </summary>
        public static bool matchWpEmulatedBleEnable(object o, object items)
        {
            return matchItems(o, items);
        }

        /// <summary>
        /// Data Definition - WpEmulatedBlePeriod
        /// DESCRIPTION: Sets the emulated BLE Period time
        /// </summary>
        public static bool matchWpEmulatedBlePeriod(object o, object minimum = null, object maximum = null)
        {
            // Default range 0..4294967295.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u32minmax[0], u32minmax[1]);
        }

        /// <summary>
        /// Data Definition - WpSendBattVoltagePeriod
        /// DESCRIPTION: Sets the send battery voltage time. 0=off
        /// </summary>
        public static bool matchWpSendBattVoltagePeriod(object o, object minimum = null, object maximum = null)
        {
            // Default range 0..4294967295; 0 passes and, per the summary, turns the feature off.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u32minmax[0], u32minmax[1]);
        }

        /// <summary>
        /// Data Definition - WPCommandId
        /// DESCRIPTION: Id of the remote command executed by the Node (must be correctly set in "command" Id zone of the scenario file.
        /// It is helpful to recognize different remote command for the nodes.
        /// </summary>
        public static bool matchWPCommandId(object o)
        {
            return matchRange(o,u32minmax[0], u32minmax[1]);
        }

        /// <summary>
        /// Data Definition - QuuppaLongSleepEnable
        /// DESCRIPTION: sets long sleep mode for TagNG devices
        /// </summary>
        public static bool matchQuuppaLongSleepEnable(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - QuuppaEnableAcc
        /// DESCRIPTION: enables accelerometer use. Also sets ACCStateDebounce to Quuppa mode
        /// </summary>
        public static bool matchQuuppaEnableAcc(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: Device address, LSB first. Empty value not allowed.
        /// </summary>
        public static bool matchLoraDEVEUI(object o)
        {
            if (!(o is string)) return false;
            // The pattern requires exactly 16 hex characters, so an empty value fails, as the
            // summary requires.
            if ((o as string).Length > MAX_LORA_DEVEUI) return false;
            Regex rgx = new Regex(REG_MATCH_LORA_DEVEUI);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: Application address, LSB first. Empty value not allowed.
        /// </summary>
        public static bool matchLoraAPPEUI(object o)
        {
            if (!(o is string)) return false;
            // Exactly 16 hex characters; empty fails.
            if ((o as string).Length > MAX_LORA_APPEUI) return false;
            Regex rgx = new Regex(REG_MATCH_LORA_APPEUI);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: Network session decryption key. Empty value not allowed.
        /// </summary>
        public static bool matchLoraAPPKEY(object o)
        {
            if (!(o is string)) return false;
            // Exactly 32 hex characters; empty fails.
            if ((o as string).Length > MAX_LORA_APPKEY) return false;
            Regex rgx = new Regex(REG_MATCH_LORA_APPKEY);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - LoRaDrMode
        /// DESCRIPTION: In ADR set the adaptive datarate by the network server. In DDR set the datarate rakender by the tag.
        /// </summary>
        public static bool matchLoRaDrMode(object o, object items)
        {
            return matchItems(o, items);
        }

        /// <summary>
        /// Data Definition - LoRaClass
        /// DESCRIPTION: Set the LoRa class A/C In Class C the reception window is always active.
        /// </summary>
        public static bool matchLoRaClass(object o, object items)
        {
            return matchItems(o, items);
        }

        /// <summary>
        /// Data Definition - LoRaTxAck
        /// DESCRIPTION: Set Tx as confirmed or unconfirmed.  In confirm mode, the tag wait for reply from the gateway.
        /// </summary>
        public static bool matchLoRaTxAck(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - LoRaMatchNumSensor
        /// DESCRIPTION: The LoraWAN frame payload has different configurations
        /// </summary>
        public static bool matchLoRaMatchNumSensor(object o)
        {
            return matchRange(o,u8minmax[0], u8minmax[1]);
        }

        /// <summary>
        /// Data Definition - LoRaSensorConfig
        /// DESCRIPTION: The LoraWAN frame payload expects a particular sensor order to be present for its payload builder
        /// </summary>
        public static bool matchLoRaSensorConfig(Object o)
        {
            // The input must be a List<object>. Each element must lie in 0..255, and one bad
            // element fails the whole list.
            if (o is List<object>)
            {
                // The result starts true, so an empty list is accepted. Every element is still
                // checked after the first failure, because &= does not stop the loop.
                Boolean result = true;
                foreach (object s in (o as List<object>))
                {
                    result &= matchRange(s, u8minmax[0], u8minmax[1]);
                }
                return result;
            }
            return false;
        }

        /// <summary>
        /// Data Definition - GpsRequestOnly
        /// DESCRIPTION: Set GPS enabled mode (In case of CSI when 0x0F is set RMFD emit ON/OFF duration and GPS frame).
        /// NOTE: gps request only means switch on of gps function by tag self
        /// </summary>
        public static bool matchGpsRequestOnly(object o)
        {
            // Inclusive range 0..2.
            return matchRange(o,u8SensorGpsReqOnly[0], u8SensorGpsReqOnly[1]);
        }

        /// <summary>
        /// Data Definition - Bool
        /// DESCRIPTION: Enable FastNfc.
        /// </summary>
        public static bool matchFastNfcEnable(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - Uint8
        /// DESCRIPTION: FastNfc power duration 0..255( 0s to 255s). Set a delay before returning to remote/button mode
        /// </summary>
        public static bool matchFastNfcTime(object o)
        {
            return matchRange(o,u8minmax[0], u8minmax[1]);
        }

        /// <summary>
        /// Data Definition - Uint32
        /// DESCRIPTION: Production sequence identificator.
        /// </summary>
        public static bool matchProductionIds(object o)
        {
            return matchRange(o,u32minmax[0], u32minmax[1]);
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: The manufacturing date of the product. A string of 6 hexadecimal characters of the format DD-MM-YY
        /// </summary>
        public static bool matchManufacturingDate(object o)
        {
            // Only a string is accepted. The value must be exactly six hexadecimal characters in
            // three pairs: the first pair from 01 to 1F, the second from 01 to 0C, and the third
            // any two hex characters.
            if (!(o is string)) return false;
            // The pattern also fixes the length at 6, so this check only rejects longer text
            // before the regex runs.
            if ((o as string).Length > MAX_PROD_DATE_LENGTH) return false;
            Regex rgx = new Regex(REG_PROD_MANUFACTURING_DATE);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - Bool
        /// DESCRIPTION: Production option valid flag.
        /// </summary>
        public static bool matchProductionOptionValid(Object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - Uint32
        /// DESCRIPTION: The sensors detected. ( 0 = No sensor detected ).
        /// </summary>
        public static bool matchBoardSensordetection(Object o)
        {
            return matchRange(o,u32minmax[0], u32minmax[1]);
        }

        /// <summary>
        /// Data Definition - Uint16
        /// DESCRIPTION: The board errors. ( 0 = No error ).
        /// </summary>
        public static bool matchDiagnosticFlags(Object o)
        {
            return matchRange(o,u16minmax[0], u16minmax[1]);
        }

        /// <summary>
        /// Data Definition - Uint16
        /// DESCRIPTION: The product range for the specifies model of the Tag &amp; Industrial level.
        /// </summary>
        public static bool matchProductRange(Object o)
        {
            return matchRange(o, u16minmax[0], u16minmax[1]);
        }

        /// <summary>
        /// Data Definition - DataloggerBlocSize
        /// DESCRIPTION: The datalogger bloc size.
        /// </summary>
        public static bool matchDataloggerBlocSize(Object o, object minimum = null, object maximum = null)
        {
            // Default range 0..65535.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u16minmax[0], u16minmax[1]);
        }

        /// <summary>
        /// Data Definition - Bool
        /// DESCRIPTION: Cold Chain mode Enable
        /// </summary>
        public static bool matchColdChainMode(Object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - MiniDataloggerSize
        /// DESCRIPTION: The amount of mini blocs stored in the mini datalogger.
        /// </summary>
        public static bool matchMiniDataloggerSize(Object o, object minimum = null, object maximum = null)
        {
            // Default range 0..65535.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u16minmax[0], u16minmax[1]);
        }

        /// <summary>
        /// Data Definition - Bool
        /// DESCRIPTION: When activated, the tag goes to OnRequest mode, scans for advertisments and uploads the data by NFC
        /// </summary>
        public static bool matchScannerOnRequest(Object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - ScannerDurationMs
        /// DESCRIPTION: Specifies the scan duration in milliseconds per channel used to search Quuppa Locator Nodes. To ensure the scanner works, you should activate BlueTooth Low Energy scan initiation by setting RadioModuleEnable to 1.
        /// </summary>
        public static bool matchScannerDurationMs(Object o, object minimum = null, object maximum = null)
        {
            // Default range 0..4294967295.
            if (minimum != null && maximum != null)
            {
                if (minimum is byte ||
                    minimum is short ||
                    minimum is int ||
                    minimum is long ||
                    minimum is ushort ||
                    minimum is uint ||
                    minimum is ulong)
                {
                    if (maximum is byte ||
                    maximum is short ||
                    maximum is int ||
                    maximum is long ||
                    maximum is ushort ||
                    maximum is uint ||
                    maximum is ulong)
                    {
                        return matchRange(o, JalnotorSoftwareCommon.Tools.ConversionTools.getLong(minimum), JalnotorSoftwareCommon.Tools.ConversionTools.getLong(maximum));
                    }
                }
            }
            return matchRange(o, u32minmax[0], u32minmax[1]);
        }

        /// <summary>
        /// Data Definition - ScanTypeFilter
        /// DESCRIPTION: Specifies the scan type filter to Locator Nodes
        /// </summary>
        public static bool matchScanTypeFilter(Object o)
        {
            // Inclusive range 0..2.
            return matchRange(o, u8ScanFilterMinMax[0], u8ScanFilterMinMax[1]);
        }

        /// <summary>
        /// Data Definition - ScanCinValue
        /// DESCRIPTION: Specifies the Custom Identification Number (from 0 to 65535) to Locator Nodes
        /// </summary>
        public static bool matchScanCinValue(Object o)
        {
            return matchRange(o, u16minmax[0], u16minmax[1]);
        }

        /// <summary>
        /// Data Definition - NumberUsedMacAddress
        /// DESCRIPTION: Number of the MAC used to receive BT advertisements
        /// </summary>
        public static bool matchNumberUsedMacAddress(Object o)
        {
            // Inclusive range 0..10.
            return matchRange(o, macAddressRange[0], macAddressRange[1]);
        }

        public static bool matchMacAddress(Object o)
        {
            if (!(o is string)) return false;
            // An empty string is accepted, which lets an unused address slot be left blank. Any
            // other value must be exactly 12 hexadecimal characters.
            if ((o as string).Equals(String.Empty)) return true;
            Regex rgx = new Regex(REG_MATCH_SCAN_MAC_ADDRESS);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - Bool
        /// DESCRIPTION: Sensor measurement calibration is enabled ( 0=false,1=true)
        /// </summary>
        public static bool matchCalibrationState(Object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - CalibrationPolynomialNumber
        /// DESCRIPTION: Number of polynomes to be used for the measurement calibration
        /// </summary>
        public static bool matchCalibrationPolynomialNumber(Object o, object items)
        {
            return matchItems(o, items);
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: Values of the polynomes coefficients (see syntax in comments).
        /// </summary>
        public static bool matchCalibrationPolynomialValues(Object o)
        {
            // Calibration text is checked only for shape, not for numbers. An empty string is
            // accepted. Otherwise it must split on ';' into exactly two groups, and each group may
            // hold at most 4 comma-separated items once brackets are removed.
            if (!(o is string)) return false;
            if ((o as string).Equals(String.Empty)) return true;
            string[] coeffs = (o as string).Split(';');
            // Exactly one ';' is required, so "[1,2];[3,4]" passes, while "[1,2]" has one group
            // and fails, and "[1];[2];[3]" has three groups and fails.
            if (2 != coeffs.Length) return false;
            foreach (string coeff in coeffs)
            {
                // Brackets are removed anywhere in the group, not just at its ends, and items are
                // only counted. "[1,2,3,4,5]" has five items and fails, while "[a,b]" passes
                // because the items are never parsed as numbers.
                if ((coeff.Replace("[", "").Replace("]", "").Split(',')).Length > 4) return false;
            }
            return true;
        }


        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: Values of the polynomes coefficients (see syntax in comments).
        /// </summary>
        public static bool matchCalibrationRhPolynomialValues(Object o)
        {
            // Same shape rule as the plain polynomial values, except that each of the two groups
            // may hold up to 5 comma-separated items instead of 4.
            if (!(o is string)) return false;
            if ((o as string).Equals(String.Empty)) return true;
            string[] coeffs = (o as string).Split(';');
            if (2 != coeffs.Length) return false;
            foreach (string coeff in coeffs)
            {
                if ((coeff.Replace("[","").Replace("]","").Split(',')).Length > 5) return false;
            }
            return true;
        }


        /// <summary>
        /// Data Definition - DataloggerEnablereportResult
        /// DESCRIPTION: Remote mode enable the downloaded datalogger result (temperature calibrated in mode center mode or 2 pts mode in dataloggerBleconfigure )
        /// </summary>
        public static bool matchDataloggerEnablereportResult(Object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - DataloggerCalibrationValues
        /// DESCRIPTION: Values of the last 2 points calibration coefficient (used to calibrate Datalogger result) (see syntax in comments)
        /// </summary>
        public static bool matchDataloggerCalibrationValues(Object o)
        {
            // Same shape rule as the polynomial values: an empty string, or exactly two
            // ';'-separated groups of at most 4 comma-separated items each.
            if (!(o is string)) return false;
            if ((o as string).Equals(String.Empty)) return true;
            string[] coeffs = (o as string).Split(';');
            if (2 != coeffs.Length) return false;
            foreach (string coeff in coeffs)
            {
                if ((coeff.Replace("[", "").Replace("]", "").Split(',')).Length > 4) return false;
            }
            return true;
        }

        /// <summary>
        /// Data Definition - Uint48
        /// DESCRIPTION: Time stamp (BCD format) in Remote Mode≥01.05 firmware. Last two 2 point calibration date (6 bytes BCD). This is the time stamp when scenario is switching temperature to the new method of 2 point calibration. For each 2 point and center method transition this date is updated.
        /// </summary>
        public static bool matchDataloggerCalibDate(Object o)
        {
            // The pattern fixes the exact form; the length check only rejects text longer than 18
            // characters before the regex runs. The first three pairs follow the same rules as the
            // manufacturing date.
            if (!(o is string)) return false;
            if ((o as string).Length > MAX_BLE_DL_CALIB_DATE) return false;
            Regex rgx = new Regex(REG_EN_CALIBRATION_DATE);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - Uint24
        /// DESCRIPTION: Time stamp (BCD format) in Remote Mode≥01.05 firmware. Datalogger reporting time stamp (3 bytes BCD).
        /// </summary>
        public static bool matchDataloggerReportDate(Object o)
        {
            // The value must match the manufacturing-date form followed by one more pair from 14
            // to 1D, so exactly 8 hexadecimal characters pass.
            if (!(o is string)) return false;
            if ((o as string).Length > MAX_BLE_DL_REPORT_DATE) return false;
            Regex rgx = new Regex(REG_EN_VALUE_REPORT_DATE);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: Password to be used with NFC (4 bytes Hexa).
        /// </summary>
        public static bool matchNfcPassword(Object o)
        {
            // An empty string is accepted. Otherwise the value must be exactly 8 hexadecimal
            // characters, read as four pairs, so "0A1B2C3D" passes and "0A1B2C" fails.
            if (!(o is string)) return false;
            if ((o as string).Equals(String.Empty)) return true;
            Regex rgx = new Regex(REG_MATCH_SECURITY_PWD_NFC);
            return rgx.Match(o as string).Success;
        }



        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: Password to be used with BLE (10 bytes Hexa).
        /// </summary>
        public static bool matchPasswordBle(Object o)
        {
            // The pattern allows zero to ten hex pairs, so any even length from 0 to 20 passes. An
            // odd length such as 5 characters fails, because characters are matched two at a time.
            if (!(o is string)) return false;
            if ((o as string).Equals(String.Empty)) return true;
            Regex rgx = new Regex(REG_MATCH_SECURITY_PWD_BLE);
            return rgx.Match(o as string).Success;
        }


        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: Password used in AES-128 encryption (16 bytes Hexa).
        /// </summary>
        public static bool matchPasswordAes128(Object o)
        {
            // An empty string is accepted. Otherwise the value must be exactly 32 hexadecimal
            // characters, which is sixteen pairs.
            if (!(o is string)) return false;
            if ((o as string).Equals(String.Empty)) return true;
            Regex rgx = new Regex(REG_MATCH_SECURITY_AES_128);
            return rgx.Match(o as string).Success;
        }


        /// <summary>
        /// Data Definition - Bool
        /// DESCRIPTION: Setting this flag will activate the encryption feature.
        /// </summary>
        public static bool matchSecurityMode(Object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: Password to be used when Super user mode is activated (10 bytes Hexa). This value should not be empty for SUper user mode to work.
        /// </summary>
        public static bool matchPasswordSuperUser(Object o)
        {
            // An empty string is accepted here, even though the summary says the value should not
            // be empty. A non-empty value must be exactly 20 hexadecimal characters.
            if (!(o is string)) return false;
            if ((o as string).Equals(String.Empty)) return true;
            Regex rgx = new Regex(REG_MATCH_SECURITY_PWD_SPU);
            return rgx.Match(o as string).Success;
        }


        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: Password to be used when authenticating the tag. Datalogger configuration requires the tag to be authenticated. Empty value disable authentication.
        /// </summary>
        public static bool matchPasswordAuthenticate(Object o)
        {
            // An empty string is accepted and, per the summary, turns authentication off.
            // Otherwise any even number of hex characters up to 20 passes.
            if (!(o is string)) return false;
            if ((o as string).Equals(String.Empty)) return true;
            Regex rgx = new Regex(REG_MATCH_SECURITY_PWD_AUT);
            return rgx.Match(o as string).Success;
        }

        /// <summary>
        /// Data Definition - String
        /// DESCRIPTION: Frame configuration for advertisement (3 bytes Hexa).
        /// </summary>
        public static bool matchCustomFrame(Object o)
        {
            // An empty string is accepted. Otherwise the value may be 6 to 128 hexadecimal
            // characters, and no pairing is enforced, so an odd length such as 7 passes.
            if (!(o is string)) return false;
            if ((o as string).Equals(String.Empty)) return true;
            Regex rgx = new Regex(REG_MATCH_CUSTOM_FRAME);
            return rgx.Match(o as string).Success;
        }
    }
}
