/*
 * Converts LoRa tag formats and sensors between the EnuTagLoraFormat and EnuTagLoraSensors enums
 * and their string forms. Two kinds of string are used: fixed firmware strings (such as "LORA
 * TEMP" and the sensor codes "T", "MAG" and the rest), and UI text fetched from the
 * LorneLinLocalization singleton. Every method is a static chain of exact-equality tests, and each
 * one has a fallback for input it does not recognise. getSensorsFromFormat and
 * getOfficialLoraSensor together turn a chosen format into the sensor codes used in the firmware
 * JSON "Sensors" items.
 */
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Lora
{
    /// <summary>
    /// A translation tool for TagLoraFormat (From String to enum, and enum to String).
    /// </summary>
    /// <seealso cref="EnuTagLoraFormat"/>
    public class TagLoraFormatTranslate
    {
        /// <summary>
        /// Fixed, case-sensitive format names. getOfficialFormat and getEnuFromKey convert between
        /// these and the enum.
        /// </summary>
        public static readonly string STR_OFFICIAL_LORA_TEMP = "LORA TEMP";
        public static readonly string STR_OFFICIAL_LORA_HOME = "LORA HOME";
        public static readonly string STR_OFFICIAL_LORA_ID = "LORA ID";
        public static readonly string STR_OFFICIAL_LORA_TRACK = "LORA TRACK";

        /// <summary>
        /// Sensor codes produced by getOfficialLoraSensor. They are the same seven codes listed in
        /// the "Sensors" items of the factory's default JSON templates.
        /// </summary>
        public static readonly string STR_OFFICIAL_FIRM_KEY_T = "T";
        public static readonly string STR_OFFICIAL_FIRM_KEY_RHT = "RHT";
        public static readonly string STR_OFFICIAL_FIRM_KEY_MAG = "MAG";
        public static readonly string STR_OFFICIAL_FIRM_KEY_MOV = "MOV";
        public static readonly string STR_OFFICIAL_FIRM_KEY_ANG = "ANG";
        public static readonly string STR_OFFICIAL_FIRM_KEY_LUX = "LUX";
        public static readonly string STR_OFFICIAL_FIRM_KEY_GPS = "GPS";

        /// <summary>
        /// Any value other than the four known formats, Unknown included, falls back to "LORA
        /// TEMP". So getEnuFromKey(getOfficialFormat(EnuTagLoraFormat.Unknown)) returns Temp, not
        /// Unknown.
        /// </summary>
        public static string getOfficialFormat(EnuTagLoraFormat type)
        {
            if (type.Equals(EnuTagLoraFormat.Temp))
            {
                return STR_OFFICIAL_LORA_TEMP;
            }
            else if (type.Equals(EnuTagLoraFormat.Home))
            {
                return STR_OFFICIAL_LORA_HOME;
            }
            else if (type.Equals(EnuTagLoraFormat.Id))
            {
                return STR_OFFICIAL_LORA_ID;
            }
            else if (type.Equals(EnuTagLoraFormat.Track))
            {
                return STR_OFFICIAL_LORA_TRACK;
            }

            return STR_OFFICIAL_LORA_TEMP;

        }

        /// <summary>
        /// Get TagLoraFormat enumeration corresponding to key value.
        /// </summary>
        /// <param name="key">Key in the format String</param>
        /// <returns>Type in the TagLoraFormat format</returns>
        public static EnuTagLoraFormat getEnuFromKey(string key)
        {
            // A null key makes Equals throw, and the catch turns that into Unknown instead of
            // letting it escape.
            try
            {
                // The comparison is ordinal and case-sensitive: "LORA TEMP" gives Temp, while
                // "lora temp" or "LORA TEMP " (trailing space) give Unknown.
                if (key.Equals(STR_OFFICIAL_LORA_TEMP))
                {
                    return EnuTagLoraFormat.Temp;
                }
                else if (key.Equals(STR_OFFICIAL_LORA_HOME))
                {
                    return EnuTagLoraFormat.Home;
                }
                else if (key.Equals(STR_OFFICIAL_LORA_ID))
                {
                    return EnuTagLoraFormat.Id;
                }
                else if (key.Equals(STR_OFFICIAL_LORA_TRACK))
                {
                    return EnuTagLoraFormat.Track;
                }

                return EnuTagLoraFormat.Unknown;
            }
            catch
            {
                return EnuTagLoraFormat.Unknown;
            }
        }

        /// <summary>
        /// Get TagLoraFormat translated corresponding to the enumeration.
        /// </summary>
        /// <param name="type">Type in the TagLoraFormat enumeration</param>
        /// <returns>Type in the TagLoraFormat format</returns>
        public static string getTranslated(EnuTagLoraFormat type)
        {
            // Each format is turned into the text that the localization singleton returns for its
            // resource key, so the result depends on the language currently loaded.
            if (type.Equals(EnuTagLoraFormat.Unknown))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter("Generic_Unknown");
            }
            else if (type.Equals(EnuTagLoraFormat.Temp))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter("TagLoraFormatTranslate_Temp");
            }
            else if (type.Equals(EnuTagLoraFormat.Home))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter("TagLoraFormatTranslate_Home");
            }
            else if (type.Equals(EnuTagLoraFormat.Id))
            {
                return LorneLinLocalization.getInstance().getLocalizedParameter("TagLoraFormatTranslate_Id");
            }
            else if (type.Equals(EnuTagLoraFormat.Track))
            {
                // Track is looked up under the resource key "TagLoraFormatTranslate_nTrack";
                // getEnumeration has to use the same key for a round trip to work.
                return LorneLinLocalization.getInstance().getLocalizedParameter("TagLoraFormatTranslate_nTrack");
            }

            return LorneLinLocalization.getInstance().getLocalizedParameter("Generic_Unknown");
        }

        /// <summary>
        /// Reverses getTranslated by comparing the text with freshly localized strings in a fixed
        /// order, Unknown first. The text therefore has to come from the same active language. If
        /// two resources give the same text, the earlier check in this order wins. Unlike
        /// getEnuFromKey there is no catch, so a null argument throws.
        /// </summary>
        public static EnuTagLoraFormat getEnumeration(string translated)
        {
            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("Generic_Unknown")))
            {
                return EnuTagLoraFormat.Unknown;
            }
            else if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagLoraFormatTranslate_Temp")))
            {
                return EnuTagLoraFormat.Temp;
            }
            else if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagLoraFormatTranslate_Home")))
            {
                return EnuTagLoraFormat.Home;
            }
            else if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagLoraFormatTranslate_Id")))
            {
                return EnuTagLoraFormat.Id;
            }
            else if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagLoraFormatTranslate_nTrack")))
            {
                return EnuTagLoraFormat.Track;
            }

            return EnuTagLoraFormat.Unknown;


        }

        /// <summary>
        /// Get list of Lora Tags available for the application
        /// </summary>
        /// <returns>All the Lora Formats</returns>
        public static List<EnuTagLoraFormat> getAvailableLoraTags()
        {
            // Lists the four real formats, without Unknown. A new list is returned on each call.
            return new List<EnuTagLoraFormat>{ EnuTagLoraFormat.Temp, EnuTagLoraFormat.Home,
                EnuTagLoraFormat.Id, EnuTagLoraFormat.Track};
        }

        /// <summary>
        /// Accepts only a boxed EnuTagLoraFormat. Null, strings and plain integers such as 1 all
        /// give Unknown, and so does a boxed enum value outside the four known formats.
        /// </summary>
        public static EnuTagLoraFormat getFromObject(object o)
        {
            if (o is EnuTagLoraFormat)
            {
                if (o.Equals(EnuTagLoraFormat.Temp))
                {
                    return EnuTagLoraFormat.Temp;
                }
                else if (o.Equals(EnuTagLoraFormat.Home))
                {
                    return EnuTagLoraFormat.Home;
                }
                else if (o.Equals(EnuTagLoraFormat.Id))
                {
                    return EnuTagLoraFormat.Id;
                }
                else if (o.Equals(EnuTagLoraFormat.Track))
                {
                    return EnuTagLoraFormat.Track;
                }
                else
                {
                    return EnuTagLoraFormat.Unknown;
                }
            }

            return EnuTagLoraFormat.Unknown;

        }

        /// <summary>
        /// Return the list of Sensors used for a given Lora format
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public static List<EnuTagLoraSensors> getSensorsFromFormat(EnuTagLoraFormat format)
        {
            // The list starts empty, so Unknown or any unlisted format returns an empty list
            // rather than null.
            List<EnuTagLoraSensors> lst = new List<EnuTagLoraSensors>();

            if (format.Equals(EnuTagLoraFormat.Temp))
            {
                lst.Add(EnuTagLoraSensors.Temperature);
            }
            else if (format.Equals(EnuTagLoraFormat.Home))
            {
                // Home uses three sensors and Track also uses three; Id uses two and Temp one.
                // None of the four formats includes Ang.
                lst.Add(EnuTagLoraSensors.Rht);
                lst.Add(EnuTagLoraSensors.Mag);
                lst.Add(EnuTagLoraSensors.Lux);
            }
            else if (format.Equals(EnuTagLoraFormat.Id))
            {
                lst.Add(EnuTagLoraSensors.Mag);
                lst.Add(EnuTagLoraSensors.Mov);
            }
            else if (format.Equals(EnuTagLoraFormat.Track))
            {
                lst.Add(EnuTagLoraSensors.Mag);
                lst.Add(EnuTagLoraSensors.Mov);
                lst.Add(EnuTagLoraSensors.Gps);
            }

            return lst;
        }

        /// <summary>
        /// Maps a sensor to its firmware code. A value outside the seven known sensors falls back
        /// to "T", the same code Temperature gets.
        /// </summary>
        public static string getOfficialLoraSensor(EnuTagLoraSensors eSensor)
        {
            if (eSensor.Equals(EnuTagLoraSensors.Temperature))
                return STR_OFFICIAL_FIRM_KEY_T;
            else if (eSensor.Equals(EnuTagLoraSensors.Rht))
                return STR_OFFICIAL_FIRM_KEY_RHT;
            else if (eSensor.Equals(EnuTagLoraSensors.Mag))
                return STR_OFFICIAL_FIRM_KEY_MAG;
            else if (eSensor.Equals(EnuTagLoraSensors.Lux))
                return STR_OFFICIAL_FIRM_KEY_LUX;
            else if (eSensor.Equals(EnuTagLoraSensors.Mov))
                return STR_OFFICIAL_FIRM_KEY_MOV;
            else if (eSensor.Equals(EnuTagLoraSensors.Ang))
                return STR_OFFICIAL_FIRM_KEY_ANG;
            else if (eSensor.Equals(EnuTagLoraSensors.Gps))
                return STR_OFFICIAL_FIRM_KEY_GPS;

            return STR_OFFICIAL_FIRM_KEY_T;

        }

    }
}
