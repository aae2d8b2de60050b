/*
 * Checks candidate values for LoRa tag configuration fields, with one public predicate per field.
 * Each predicate takes an untyped object and returns false for a value of the wrong runtime type,
 * null included. String fields go through a length cap and then an anchored regular expression.
 * Enumerated fields are checked by membership in a fixed table, the two periods by an inclusive
 * numeric range, and the enable and ack flags by a shared boolean or 0/1 test. The sensor check
 * walks the seven sensor slots of a SensorsProperties, and no method writes any of the static
 * tables.
 */
using System;
using System.Text.RegularExpressions;


using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Lora.Configuration;

namespace ZalriTix.TorbeRa.Lora
{
    public class TagLoraRules
    {
        #region Constants

        /// <summary>
        /// Length caps checked before each regex. Each equals the repetition count in its pattern,
        /// so a longer string is rejected before a Regex is built.
        /// </summary>
        public static readonly int MAX_LORA_NAME = 20;
        /// <summary>
        /// Tighter name limit for the 105 variant, paired with REG_MATCH_LORA_NAME_105.
        /// </summary>
        public static readonly int MAX_LORA_NAME_105 = 8;
        public static readonly int MAX_LORA_DEVEUI = 16;
        public static readonly int MAX_LORA_APPEUI = 16;
        public static readonly int MAX_LORA_APPKEY = 32;
        public static readonly int MAX_LORA_ACCTHRESH = 4;

        #endregion
        #region Regex

        /// <summary>
        /// Patterns are anchored at both ends. Names allow letters, digits, space, underscore and
        /// hyphen. DEVEUI and APPEUI need exactly 16 hex digits, APPKEY 32 and AccThresh 4. Hex
        /// accepts either case, so "00ff" and "00FF" both match.
        /// </summary>
        private static readonly string REG_MATCH_LORA_NAME = @"^[a-zA-Z0-9 _-]{1,20}$";
        private static readonly string REG_MATCH_LORA_NAME_105 = @"^[a-zA-Z0-9 _-]{1,8}$";
        private static readonly string REG_MATCH_LORA_DEVEUI = @"^[a-fA-F0-9]{16}$";
        private static readonly string REG_MATCH_LORA_APPEUI = @"^[a-fA-F0-9]{16}$";
        private static readonly string REG_MATCH_LORA_APPKEY = @"^[a-fA-F0-9]{32}$";
        private static readonly string REG_MATCH_LORA_ACCTHRESH = @"^[a-fA-F0-9]{4}$";

        #endregion
        #region Lora configuration attributes

        /// <summary>
        /// Allowed transmit power values. matchPower accepts only these exact integers, so 14
        /// passes and 13 fails.
        /// </summary>
        private static int[] lora_power =
        {
            14,
            12,
            10,
            8,
            6,
            4
        };

        /// <summary>
        /// Class codes are compared case-sensitively, so "a" is rejected while "A" passes.
        /// </summary>
        private static string[] lora_class =
        {
            "A",
            "C"
        };

        /// <summary>
        /// Data-rate mode codes 0 to 6, plus 255 as a separate allowed value.
        /// </summary>
        private static int[] lora_drmode =
        {
            0,
            1,
            2,
            3,
            4,
            5,
            6,
            255
        };

        /// <summary>
        /// Sensor counts 0 through 7, the same span as the seven sensor slots that matchLoraSensors
        /// checks.
        /// </summary>
        private static int[] lora_nbsensors =
        {
            0,
            1,
            2,
            3,
            4,
            5,
            6,
            7
        };

        /// <summary>
        /// Sensor codes accepted in any slot. The comparison is ordinal and case-sensitive, so "T"
        /// passes and "t" fails.
        /// </summary>
        private static string[] lora_sensors =
        {
            "T",
            "RHT",
            "MAG",
            "MOV",
            "ANG",
            "LUX",
            "GPS"
        };

        /// <summary>
        /// Inclusive bounds in seconds for matchRange, running from 60 to 24 * 3600 = 86400. So 59
        /// fails, 60 passes and 86400 passes.
        /// </summary>
        private static int[] lora_stdperiod = { 60, 24 * 3600 };
        private static int[] lora_motionperiod = { 60, 24 * 3600 };

        #endregion

        /// <summary>
        /// Returns false for non-strings and for strings over 20 characters; otherwise the regex
        /// decides. "Tag_01" passes, "" fails the {1,20} count and "Tag!" fails on the character
        /// class.
        /// </summary>
        public static bool matchLoraName(object o)
        {
            bool b = false;

            if (o is string)
            {
                if ((o as string).Length > MAX_LORA_NAME)
                {
                    return false;
                }

                Regex r = new Regex(REG_MATCH_LORA_NAME);
                Match m = r.Match(o as string);
                b = m.Success;
            }

            return b;
        }

        /// <summary>
        /// Same rule as matchLoraName with the 8-character limit, so "Sensor_01" (9 characters) is
        /// rejected by the length check.
        /// </summary>
        public static bool matchLoraName105(object o)
        {
            bool b = false;

            if (o is string)
            {
                if ((o as string).Length > MAX_LORA_NAME_105)
                {
                    return false;
                }

                Regex r = new Regex(REG_MATCH_LORA_NAME_105);
                Match m = r.Match(o as string);
                b = m.Success;
            }

            return b;
        }

        /// <summary>
        /// Accepts 0, 1, any bool, or the strings "true" or "false" in any letter case, through
        /// matchBooleanCodedInteger.
        /// </summary>
        public static bool matchEnable(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        public static bool matchPower(object o)
        {
            bool b = false;

            // Only a boxed int or long qualifies, so a byte or short power value returns false.
            // The value is turned into an int through its string form before the table lookup.
            if (o is int || o is long)
            {
                int i = int.Parse(o.ToString());

                foreach (int j in lora_power)
                {
                    if (j.Equals(i))
                    {
                        b = true;
                        break;
                    }
                }

            }

            return b;
        }

        public static bool matchClass(object o)
        {
            bool b = false;

            // A non-string, null included, fails the is-test and leaves b false.
            if (o is string)
            {
                foreach (string s in lora_class)
                {
                    if (s.Equals(o))
                    {
                        b = true;
                        break;
                    }
                }
            }

            return b;
        }

        public static bool matchDRMode(object o)
        {
            bool b = false;

            // Same int-or-long restriction as matchPower, then a lookup in lora_drmode: 7 fails,
            // 255 passes.
            if (o is int || o is long)
            {
                int i = int.Parse(o.ToString());

                foreach (int j in lora_drmode)
                {
                    if (j.Equals(i))
                    {
                        b = true;
                        break;
                    }
                }

            }

            return b;
        }

        /// <summary>
        /// Ack follows the same 0/1/bool/"true"/"false" rule as enable.
        /// </summary>
        public static bool matchAck(object o)
        {
            return matchBooleanCodedInteger(o);
        }

        /// <summary>
        /// Needs exactly 16 hex digits. The length check rejects 17 or more before the regex runs,
        /// and the regex rejects fewer, for example 15.
        /// </summary>
        public static bool matchLoraDEVEUI(object o)
        {
            bool b = false;

            if (o is string)
            {
                if ((o as string).Length > MAX_LORA_DEVEUI)
                {
                    return false;
                }

                Regex r = new Regex(REG_MATCH_LORA_DEVEUI);
                Match m = r.Match(o as string);
                b = m.Success;
            }

            return b;
        }

        /// <summary>
        /// Same 16-hex-digit rule as DEVEUI, checked in the same two steps.
        /// </summary>
        public static bool matchLoraAPPEUI(object o)
        {
            bool b = false;

            if (o is string)
            {
                if ((o as string).Length > MAX_LORA_APPEUI)
                {
                    return false;
                }

                Regex r = new Regex(REG_MATCH_LORA_APPEUI);
                Match m = r.Match(o as string);
                b = m.Success;
            }

            return b;
        }

        /// <summary>
        /// Needs exactly 32 hex digits, checked the same way as DEVEUI.
        /// </summary>
        public static bool matchLoraAPPKEY(object o)
        {
            bool b = false;

            if (o is string)
            {
                if ((o as string).Length > MAX_LORA_APPKEY)
                {
                    return false;
                }

                Regex r = new Regex(REG_MATCH_LORA_APPKEY);
                Match m = r.Match(o as string);
                b = m.Success;
            }

            return b;
        }

        /// <summary>
        /// An int or long from 0 to 7, looked up in lora_nbsensors.
        /// </summary>
        public static bool matchLoraNbSensors(object o)
        {
            bool b = false;

            if (o is int || o is long)
            {
                int i = int.Parse(o.ToString());

                foreach (int j in lora_nbsensors)
                {
                    if (j.Equals(i))
                    {
                        b = true;
                        break;
                    }
                }

            }

            return b;
        }

        /// <summary>
        /// Starts true and ANDs in each slot that has a non-null value, so an object whose slots or
        /// values are all null passes. A single unknown code such as "CO2" in any slot makes the
        /// result false. Anything that is not a SensorsProperties returns false.
        /// </summary>
        public static bool matchLoraSensors(object o)
        {
            bool b = false;

            if (o is TagLora.SensorsProperties)
            {
                b = true;

                if ((o as TagLora.SensorsProperties).Sensor1 != null && (o as TagLora.SensorsProperties).Sensor1.value != null)
                {
                    b = b && matchSensors((o as TagLora.SensorsProperties).Sensor1.value);
                }

                if ((o as TagLora.SensorsProperties).Sensor2 != null && (o as TagLora.SensorsProperties).Sensor2.value != null)
                {
                    b = b && matchSensors((o as TagLora.SensorsProperties).Sensor2.value);
                }

                if ((o as TagLora.SensorsProperties).Sensor3 != null && (o as TagLora.SensorsProperties).Sensor3.value != null)
                {
                    b = b && matchSensors((o as TagLora.SensorsProperties).Sensor3.value);
                }

                if ((o as TagLora.SensorsProperties).Sensor4 != null && (o as TagLora.SensorsProperties).Sensor4.value != null)
                {
                    b = b && matchSensors((o as TagLora.SensorsProperties).Sensor4.value);
                }

                if ((o as TagLora.SensorsProperties).Sensor5 != null && (o as TagLora.SensorsProperties).Sensor5.value != null)
                {
                    b = b && matchSensors((o as TagLora.SensorsProperties).Sensor5.value);
                }

                if ((o as TagLora.SensorsProperties).Sensor6 != null && (o as TagLora.SensorsProperties).Sensor6.value != null)
                {
                    b = b && matchSensors((o as TagLora.SensorsProperties).Sensor6.value);
                }

                if ((o as TagLora.SensorsProperties).Sensor7 != null && (o as TagLora.SensorsProperties).Sensor7.value != null)
                {
                    b = b && matchSensors((o as TagLora.SensorsProperties).Sensor7.value);
                }
            }

            return b;
        }

        /// <summary>
        /// Passes the table bounds to matchRange. A string such as "60" fails, because matchRange
        /// accepts only numeric types.
        /// </summary>
        public static bool matchLoraStdPeriod(object o)
        {
            return matchRange(o, lora_stdperiod[0], lora_stdperiod[1]);
        }

        /// <summary>
        /// Same 60 to 86400 inclusive range as the standard period, taken from its own table.
        /// </summary>
        public static bool matchLoraMotionPeriod(object o)
        {
            return matchRange(o, lora_motionperiod[0], lora_motionperiod[1]);
        }

        /// <summary>
        /// Needs exactly four hex digits, so "00FF" passes and "FF" fails the regex.
        /// </summary>
        public static bool matchLoraAccThresh(object o)
        {
            bool b = false;

            if (o is string)
            {
                if ((o as string).Length > MAX_LORA_ACCTHRESH)
                {
                    return false;
                }

                Regex r = new Regex(REG_MATCH_LORA_ACCTHRESH);
                Match m = r.Match(o as string);
                b = m.Success;
            }

            return b;
        }

        private static bool matchBoolean(object o)
        {
            bool b = false;

            if (o is bool)
            {
                b = true;
            }

            return b;
        }

        /// <summary>
        /// Integer types pass only when the value is 0 or 1, so 2 and -1 fail. A string passes when
        /// it equals "true" or "false" ignoring case, since bool.ToString() gives "True" or "False"
        /// and both sides are lower-cased. Any bool passes, and floats and every other type return
        /// false.
        /// </summary>
        private static bool matchBooleanCodedInteger(object o)
        {
            bool b = false;

            if (o is byte || o is short || o is int || o is long ||
                o is ushort || o is uint || o is ulong)
            {
                int i = int.Parse(o.ToString());

                if (i >= 0 && i < 2)
                {
                    b = true;
                }
            }
            else if (o is string)
            {
                string s = o as string;

                if (s.ToLower().Equals(true.ToString().ToLower()))
                {
                    b = true;
                }
                else if (s.ToLower().Equals(false.ToString().ToLower()))
                {
                    b = true;
                }
            }
            else if (o is bool)
            {
                b = true;
            }

            return b;
        }

        /// <summary>
        /// Inclusive range test. Integral and floating-point values are converted to double through
        /// their string form and compared against both bounds. Any other type, strings and null
        /// included, returns false.
        /// </summary>
        private static bool matchRange(object o, object omin, object omax)
        {
            bool b = false;

            if (o is byte || o is short || o is int || o is long ||
                o is ushort || o is uint || o is ulong)
            {
                double i = double.Parse(o.ToString());
                double min = double.Parse(omin.ToString());
                double max = double.Parse(omax.ToString());

                if (i < min)
                {
                    return false;
                }

                if (i > max)
                {
                    return false;
                }

                b = true;
            }
            else if (o is float || o is double)
            {
                double d = double.Parse(o.ToString());
                double min = double.Parse(omin.ToString());
                double max = double.Parse(omax.ToString());

                if (d < min)
                {
                    return false;
                }

                if (d > max)
                {
                    return false;
                }

                b = true;
            }

            return b;
        }

        /// <summary>
        /// Ordinal membership test against lora_sensors. Null and non-strings fail.
        /// </summary>
        private static bool matchSensors(object o)
        {
            bool b = false;

            if (o is string)
            {
                foreach (string s in lora_sensors)
                {
                    if (s.Equals(o))
                    {
                        b = true;
                        break;
                    }
                }
            }

            return b;
        }
    }
}
