/*
 * Turns LoRa tag JSON text into versioned objects and supplies the built-in default JSON for each
 * firmware version. Callers get the one shared instance through getInstance, and that instance is
 * the only state the class keeps. Versions are chosen with plain substring or exact-string tests:
 * getTag scans the JSON text for a version string, while getDefaultJsonConfig and createInstance
 * match a version key exactly. Input that is not recognised falls back to 1.0.5. isLora detects
 * LoRa JSON by marker names, and matchValue routes a TagLoraConstants key to the matching
 * TagLoraRules check.
 */
using ZalriTix.TorbeRa.Lora.Configuration;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Lora
{
    /// <summary>
    /// 
    /// Factory to handle different format of data and easily translate versions or update algorithms, etc...
    /// 
    /// </summary>
    public class TagLoraFactory
    {
        /// <summary>
        /// Marker names that isLora searches for as raw substrings of the JSON text; they are never
        /// parsed as JSON keys.
        /// </summary>
        protected const string TARGET_KEY_LORA_DR_MODE = "LoraDRMode";
        protected const string TARGET_KEY_LORA_ACK = "LoraAck";

        /// <summary>
        /// Declared alongside the other markers, but isLora does not test it.
        /// </summary>
        protected const string TARGET_KEY_TAG_ADDRESS = "TagAddress";
        /// <summary>
        /// isLora requires this, the temperature marker and the acceleration marker to appear
        /// together before it accepts JSON by this route.
        /// </summary>
        protected const string TARGET_KEY_MOV_SENSOR = "mov_sensor_periodic";
        protected const string TARGET_KEY_ACC_SENSOR = "acc_sensor_periodic";
        protected const string TARGET_KEY_TEMP_SENSOR = "temp_sensor_periodic";

        /// <summary>
        /// Backing field for getInstance; null until the first call.
        /// </summary>
        private static TagLoraFactory? instance = null;

        /// <summary>
        /// The only version key written with a leading "v". getNumberConfigurationsForVersion and
        /// createInstance treat it apart from the 1.0.x keys, and getDefaultJsonConfig(key) has no
        /// template for it.
        /// </summary>
        public static readonly string KEY_VERSION_0_1 = "v0.1";
        /// <summary>
        /// Version strings are compared exactly by getDefaultJsonConfig(key), createInstance and
        /// getvalues, but getTag only looks for them as substrings of the JSON.
        /// </summary>
        public static readonly string KEY_VERSION_1_0_1 = "1.0.1";
        public static readonly string KEY_VERSION_1_0_2 = "1.0.2";
        public static readonly string KEY_VERSION_1_0_3 = "1.0.3";
        public static readonly string KEY_VERSION_1_0_4 = "1.0.4";
        public static readonly string KEY_VERSION_1_0_5 = "1.0.5";

        /// <summary>
        /// Same text as the "info" field written into every default template below.
        /// </summary>
        public static readonly string KEY_SYNOVIO_INFO = "LoRa_FW";
        /// <summary>
        /// Private, so getInstance is the only way to obtain an instance.
        /// </summary>
        private TagLoraFactory() { }

        /// <summary>
        /// Default JSON for firmware 1.0.1. It has a "title" (the version), an "info" field and a
        /// "properties" object. Each property holds an "init" and a "value". Choice-type properties
        /// add an "items" list, and the two periods add "minimum" 60 and "maximum" 86400 around
        /// their 600 default. "Sensors" holds the allowed sensor codes plus seven slots, Sensor1 to
        /// Sensor7. Only the first two slots are filled (MAG and MOV), which agrees with the
        /// NbSensors value of 2.
        /// </summary>
        private const string TARGET_FIRM_101_DEFAULT = "{" +

               "\"title\":\"1.0.1\"," +
               "\"info\":\"LoRa_FW\"," +
               "\"properties\":" +
               "{" +
                 "\"Name\":" +
                 "{" +
                   "\"init\":\"TAGLORA\"," +
                   "\"value\":\"TAGLORA\"" +
                 "}," +
                 "\"EN\":" +
                 "{" +
                   "\"init\":0," +
                   "\"value\":1" +
                 "}," +
                 "\"tagPower\":" +
                 "{" +
                   "\"items\":[4,6,8,10,12,14]," +
                   "\"init\":14," +
                   "\"value\":14" +
                 "}," +
                 "\"LoRaClass\":" +
                 "{" +
                   "\"items\":[\"A\",\"C\"]," +
                   "\"init\":\"A\"," +
                   "\"value\":\"A\"" +
                 "}," +
                 "\"tagDRMode\":" +
                 "{" +
                   "\"items\":[0,1,2,3,4,5,6,255]," +
                   "\"init\":6," +
                   "\"value\":6" +
                 "}," +
                 "\"tagLoRaAck\":" +
                 "{" +
                   "\"init\":0," +
                   "\"value\":1" +
                 "}," +
                 "\"LoRaDEVEUI\":" +
                 "{" +
                   "\"init\":\"0102030405060708\"," +
                   "\"value\":\"0A0B0C0D0E0F1020\"" +
                 "}," +
                 "\"LoRaAppEUI\":" +
                 "{" +
                   "\"init\":\"0102030405060708\"," +
                   "\"value\":\"AABBCCDDEEFF0011\"" +
                 "}," +
                 "\"LoRaAppKEY\":" +
                 "{" +
                   "\"init\":\"0102030405060708090A0B0C0D0E0F10\"," +
                   "\"value\":\"00AA00BB00CC00DD00EE00FF00000011\"" +
                 "}," +
                 "\"NbSensors\":" +
                 "{" +
                   "\"items\":[0,1,2,3,4,5,6,7]," +
                   "\"init\":0," +
                   "\"value\":2" +
                 "}," +
                 "\"Sensors\":" +
                 "{" +
                   "\"items\":[\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"LUX\",\"GPS\"]," +

                   "\"Sensor1\":" +
                   "{" +
                     "\"init\":\"MAG\"," +
                     "\"value\":\"MAG\"" +
                   "}," +
                   "\"Sensor2\":" +
                   "{" +
                     "\"init\":\"MOV\"," +
                     "\"value\":\"MOV\"" +
                   "}," +
                   "\"Sensor3\":" +
                   "{" +
                   "}," +
                   "\"Sensor4\":" +
                   "{" +
                   "}," +
                   "\"Sensor5\":" +
                   "{" +
                   "}," +
                   "\"Sensor6\":" +
                   "{" +
                   "}," +
                   "\"Sensor7\":" +
                   "{" +
                   "}" +
                 "}," +
                 "\"StandardPeriod\":" +
                 "{" +
                   "\"minimum\":60," +
                   "\"maximum\":86400," +
                   "\"init\":600," +
                   "\"value\":600" +
                 "}," +
                 "\"MotionPeriod\":" +
                 "{" +
                   "\"minimum\":60," +
                   "\"maximum\":86400," +
                   "\"init\":600," +
                   "\"value\":600" +
                 "}," +
                 "\"AccThresh\":" +
                 "{" +
                   "\"init\":\"0100\"," +
                   "\"value\":\"0100\"" +
                 "}" +
               "}" +
               "}";

            /// <summary>
            /// Default JSON for 1.0.2. Its properties, items, bounds and values are the same as the
            /// 1.0.1 template; only "title" differs.
            /// </summary>
            private const string TARGET_FIRM_102_DEFAULT = "{" +

               "\"title\":\"1.0.2\"," +
               "\"info\":\"LoRa_FW\"," +
               "\"properties\":" +
               "{" +
                 "\"Name\":" +
                 "{" +
                   "\"init\":\"TAGLORA\"," +
                   "\"value\":\"TAGLORA\"" +
                 "}," +
                 "\"EN\":" +
                 "{" +
                   "\"init\":0," +
                   "\"value\":1" +
                 "}," +
                 "\"tagPower\":" +
                 "{" +
                   "\"items\":[4,6,8,10,12,14]," +
                   "\"init\":14," +
                   "\"value\":14" +
                 "}," +
                 "\"LoRaClass\":" +
                 "{" +
                   "\"items\":[\"A\",\"C\"]," +
                   "\"init\":\"A\"," +
                   "\"value\":\"A\"" +
                 "}," +
                 "\"tagDRMode\":" +
                 "{" +
                   "\"items\":[0,1,2,3,4,5,6,255]," +
                   "\"init\":6," +
                   "\"value\":6" +
                 "}," +
                 "\"tagLoRaAck\":" +
                 "{" +
                   "\"init\":0," +
                   "\"value\":1" +
                 "}," +
                 "\"LoRaDEVEUI\":" +
                 "{" +
                   "\"init\":\"0102030405060708\"," +
                   "\"value\":\"0A0B0C0D0E0F1020\"" +
                 "}," +
                 "\"LoRaAppEUI\":" +
                 "{" +
                   "\"init\":\"0102030405060708\"," +
                   "\"value\":\"AABBCCDDEEFF0011\"" +
                 "}," +
                 "\"LoRaAppKEY\":" +
                 "{" +
                   "\"init\":\"0102030405060708090A0B0C0D0E0F10\"," +
                   "\"value\":\"00AA00BB00CC00DD00EE00FF00000011\"" +
                 "}," +
                 "\"NbSensors\":" +
                 "{" +
                   "\"items\":[0,1,2,3,4,5,6,7]," +
                   "\"init\":0," +
                   "\"value\":2" +
                 "}," +
                 "\"Sensors\":" +
                 "{" +
                   "\"items\":[\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"LUX\",\"GPS\"]," +
                   "\"Sensor1\":" +
                   "{" +
                     "\"init\":\"MAG\"," +
                     "\"value\":\"MAG\"" +
                   "}," +
                   "\"Sensor2\":" +
                   "{" +
                     "\"init\":\"MOV\"," +
                     "\"value\":\"MOV\"" +
                   "}," +
                   "\"Sensor3\":" +
                   "{" +
                   "}," +
                   "\"Sensor4\":" +
                   "{" +
                   "}," +
                   "\"Sensor5\":" +
                   "{" +
                   "}," +
                   "\"Sensor6\":" +
                   "{" +
                   "}," +
                   "\"Sensor7\":" +
                   "{" +
                   "}" +
                 "}," +
                 "\"StandardPeriod\":" +
                 "{" +
                   "\"minimum\":60," +
                   "\"maximum\":86400," +
                   "\"init\":600," +
                   "\"value\":600" +
                 "}," +
                 "\"MotionPeriod\":" +
                 "{" +
                   "\"minimum\":60," +
                   "\"maximum\":86400," +
                   "\"init\":600," +
                   "\"value\":600" +
                 "}," +
                 "\"AccThresh\":" +
                 "{" +
                   "\"init\":\"0100\"," +
                   "\"value\":\"0100\"" +
                 "}" +
               "}" +
               "}";

            /// <summary>
            /// Default JSON for 1.0.3. It has the same properties and values as the earlier
            /// templates, and its title is "1.0.3".
            /// </summary>
            private const string TARGET_FIRM_103_DEFAULT = "{" +

                 "\"title\":\"1.0.3\"," +
                 "\"info\":\"LoRa_FW\"," +
                 "\"properties\":" +
                 "{" +
                   "\"Name\":" +
                   "{" +
                     "\"init\":\"TAGLORA\"," +
                     "\"value\":\"TAGLORA\"" +
                   "}," +
                   "\"EN\":" +
                   "{" +
                     "\"init\":0," +
                     "\"value\":1" +
                   "}," +
                   "\"tagPower\":" +
                   "{" +
                     "\"items\":[4,6,8,10,12,14]," +
                     "\"init\":14," +
                     "\"value\":14" +
                   "}," +
                   "\"LoRaClass\":" +
                   "{" +
                     "\"items\":[\"A\",\"C\"]," +
                     "\"init\":\"A\"," +
                     "\"value\":\"A\"" +
                   "}," +
                   "\"tagDRMode\":" +
                   "{" +
                     "\"items\":[0,1,2,3,4,5,6,255]," +
                     "\"init\":6," +
                     "\"value\":6" +
                   "}," +
                   "\"tagLoRaAck\":" +
                   "{" +
                     "\"init\":0," +
                     "\"value\":1" +
                   "}," +
                   "\"LoRaDEVEUI\":" +
                   "{" +
                     "\"init\":\"0102030405060708\"," +
                     "\"value\":\"0A0B0C0D0E0F1020\"" +
                   "}," +
                   "\"LoRaAppEUI\":" +
                   "{" +
                     "\"init\":\"0102030405060708\"," +
                     "\"value\":\"AABBCCDDEEFF0011\"" +
                   "}," +
                   "\"LoRaAppKEY\":" +
                   "{" +
                     "\"init\":\"0102030405060708090A0B0C0D0E0F10\"," +
                     "\"value\":\"00AA00BB00CC00DD00EE00FF00000011\"" +
                   "}," +
                   "\"NbSensors\":" +
                   "{" +
                     "\"items\":[0,1,2,3,4,5,6,7]," +
                     "\"init\":0," +
                     "\"value\":2" +
                   "}," +
                   "\"Sensors\":" +
                   "{" +
                     "\"items\":[\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"LUX\",\"GPS\"]," +
                     "\"Sensor1\":" +
                     "{" +
                       "\"init\":\"MAG\"," +
                       "\"value\":\"MAG\"" +
                     "}," +
                     "\"Sensor2\":" +
                     "{" +
                       "\"init\":\"MOV\"," +
                       "\"value\":\"MOV\"" +
                     "}," +
                     "\"Sensor3\":" +
                     "{" +
                     "}," +
                     "\"Sensor4\":" +
                     "{" +
                     "}," +
                     "\"Sensor5\":" +
                     "{" +
                     "}," +
                     "\"Sensor6\":" +
                     "{" +
                     "}," +
                     "\"Sensor7\":" +
                     "{" +
                     "}" +
                   "}," +
                   "\"StandardPeriod\":" +
                   "{" +
                     "\"minimum\":60," +
                     "\"maximum\":86400," +
                     "\"init\":600," +
                     "\"value\":600" +
                   "}," +
                   "\"MotionPeriod\":" +
                   "{" +
                     "\"minimum\":60," +
                     "\"maximum\":86400," +
                     "\"init\":600," +
                     "\"value\":600" +
                   "}," +
                   "\"AccThresh\":" +
                   "{" +
                     "\"init\":\"0100\"," +
                     "\"value\":\"0100\"" +
                   "}" +
                 "}" +
                 "}";

            /// <summary>
            /// Default JSON for 1.0.4. Apart from its title it matches the other templates, so a
            /// change to one default has to be copied into each of them to keep the versions
            /// aligned.
            /// </summary>
            private const string TARGET_FIRM_104_DEFAULT = "{" +

                    "\"title\":\"1.0.4\"," +
                    "\"info\":\"LoRa_FW\"," +
                    "\"properties\":" +
                    "{" +
                      "\"Name\":" +
                      "{" +
                        "\"init\":\"TAGLORA\"," +
                        "\"value\":\"TAGLORA\"" +
                      "}," +
                      "\"EN\":" +
                      "{" +
                        "\"init\":0," +
                        "\"value\":1" +
                      "}," +
                      "\"tagPower\":" +
                      "{" +
                        "\"items\":[4,6,8,10,12,14]," +
                        "\"init\":14," +
                        "\"value\":14" +
                      "}," +
                      "\"LoRaClass\":" +
                      "{" +
                        "\"items\":[\"A\",\"C\"]," +
                        "\"init\":\"A\"," +
                        "\"value\":\"A\"" +
                      "}," +
                      "\"tagDRMode\":" +
                      "{" +
                        "\"items\":[0,1,2,3,4,5,6,255]," +
                        "\"init\":6," +
                        "\"value\":6" +
                      "}," +
                      "\"tagLoRaAck\":" +
                      "{" +
                        "\"init\":0," +
                        "\"value\":1" +
                      "}," +
                      "\"LoRaDEVEUI\":" +
                      "{" +
                        "\"init\":\"0102030405060708\"," +
                        "\"value\":\"0A0B0C0D0E0F1020\"" +
                      "}," +
                      "\"LoRaAppEUI\":" +
                      "{" +
                        "\"init\":\"0102030405060708\"," +
                        "\"value\":\"AABBCCDDEEFF0011\"" +
                      "}," +
                      "\"LoRaAppKEY\":" +
                      "{" +
                        "\"init\":\"0102030405060708090A0B0C0D0E0F10\"," +
                        "\"value\":\"00AA00BB00CC00DD00EE00FF00000011\"" +
                      "}," +
                      "\"NbSensors\":" +
                      "{" +
                        "\"items\":[0,1,2,3,4,5,6,7]," +
                        "\"init\":0," +
                        "\"value\":2" +
                      "}," +
                      "\"Sensors\":" +
                      "{" +
                        "\"items\":[\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"LUX\",\"GPS\"]," +
                        "\"Sensor1\":" +
                        "{" +
                          "\"init\":\"MAG\"," +
                          "\"value\":\"MAG\"" +
                        "}," +
                        "\"Sensor2\":" +
                        "{" +
                          "\"init\":\"MOV\"," +
                          "\"value\":\"MOV\"" +
                        "}," +
                        "\"Sensor3\":" +
                        "{" +
                        "}," +
                        "\"Sensor4\":" +
                        "{" +
                        "}," +
                        "\"Sensor5\":" +
                        "{" +
                        "}," +
                        "\"Sensor6\":" +
                        "{" +
                        "}," +
                        "\"Sensor7\":" +
                        "{" +
                        "}" +
                      "}," +
                      "\"StandardPeriod\":" +
                      "{" +
                        "\"minimum\":60," +
                        "\"maximum\":86400," +
                        "\"init\":600," +
                        "\"value\":600" +
                      "}," +
                      "\"MotionPeriod\":" +
                      "{" +
                        "\"minimum\":60," +
                        "\"maximum\":86400," +
                        "\"init\":600," +
                        "\"value\":600" +
                      "}," +
                      "\"AccThresh\":" +
                      "{" +
                        "\"init\":\"0100\"," +
                        "\"value\":\"0100\"" +
                      "}" +
                    "}" +
                    "}";

            /// <summary>
            /// Default JSON for 1.0.5, the newest version. getDefaultJsonConfig() returns it, and
            /// getDefaultJsonConfig(key) falls back to it for any key it does not recognise.
            /// </summary>
            private const string TARGET_FIRM_105_DEFAULT = "{" +

                   "\"title\":\"1.0.5\"," +
                   "\"info\":\"LoRa_FW\"," +
                   "\"properties\":" +
                   "{" +
                     "\"Name\":" +
                     "{" +
                       "\"init\":\"TAGLORA\"," +
                       "\"value\":\"TAGLORA\"" +
                     "}," +
                     "\"EN\":" +
                     "{" +
                       "\"init\":0," +
                       "\"value\":1" +
                     "}," +
                     "\"tagPower\":" +
                     "{" +
                       "\"items\":[4,6,8,10,12,14]," +
                       "\"init\":14," +
                       "\"value\":14" +
                     "}," +
                     "\"LoRaClass\":" +
                     "{" +
                       "\"items\":[\"A\",\"C\"]," +
                       "\"init\":\"A\"," +
                       "\"value\":\"A\"" +
                     "}," +
                     "\"tagDRMode\":" +
                     "{" +
                       "\"items\":[0,1,2,3,4,5,6,255]," +
                       "\"init\":6," +
                       "\"value\":6" +
                     "}," +
                     "\"tagLoRaAck\":" +
                     "{" +
                       "\"init\":0," +
                       "\"value\":1" +
                     "}," +
                     "\"LoRaDEVEUI\":" +
                     "{" +
                       "\"init\":\"0102030405060708\"," +
                       "\"value\":\"0A0B0C0D0E0F1020\"" +
                     "}," +
                     "\"LoRaAppEUI\":" +
                     "{" +
                       "\"init\":\"0102030405060708\"," +
                       "\"value\":\"AABBCCDDEEFF0011\"" +
                     "}," +
                     "\"LoRaAppKEY\":" +
                     "{" +
                       "\"init\":\"0102030405060708090A0B0C0D0E0F10\"," +
                       "\"value\":\"00AA00BB00CC00DD00EE00FF00000011\"" +
                     "}," +
                     "\"NbSensors\":" +
                     "{" +
                       "\"items\":[0,1,2,3,4,5,6,7]," +
                       "\"init\":0," +
                       "\"value\":2" +
                     "}," +
                     "\"Sensors\":" +
                     "{" +
                       "\"items\":[\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\",\"LUX\",\"GPS\"]," +
                       "\"Sensor1\":" +
                       "{" +
                         "\"init\":\"MAG\"," +
                         "\"value\":\"MAG\"" +
                       "}," +
                       "\"Sensor2\":" +
                       "{" +
                         "\"init\":\"MOV\"," +
                         "\"value\":\"MOV\"" +
                       "}," +
                       "\"Sensor3\":" +
                       "{" +
                       "}," +
                       "\"Sensor4\":" +
                       "{" +
                       "}," +
                       "\"Sensor5\":" +
                       "{" +
                       "}," +
                       "\"Sensor6\":" +
                       "{" +
                       "}," +
                       "\"Sensor7\":" +
                       "{" +
                       "}" +
                     "}," +
                     "\"StandardPeriod\":" +
                     "{" +
                       "\"minimum\":60," +
                       "\"maximum\":86400," +
                       "\"init\":600," +
                       "\"value\":600" +
                     "}," +
                     "\"MotionPeriod\":" +
                     "{" +
                       "\"minimum\":60," +
                       "\"maximum\":86400," +
                       "\"init\":600," +
                       "\"value\":600" +
                     "}," +
                     "\"AccThresh\":" +
                     "{" +
                       "\"init\":\"0100\"," +
                       "\"value\":\"0100\"" +
                     "}" +
                   "}" +
                   "}";

            /// <summary>
            /// Creates the instance lazily on the first call and returns that same object on every
            /// later call.
            /// </summary>
            public static TagLoraFactory getInstance()
            {
                if (instance == null)
                    instance = new TagLoraFactory();
                return instance;
            }

        /// <summary>
        /// Exact, case-sensitive test: "v0.1" gives 2, and every other string gives 1, including
        /// unknown versions such as "1.0.9". A null version throws NullReferenceException.
        /// </summary>
        public int getNumberConfigurationsForVersion(string version)
        {
            if (version.Equals(KEY_VERSION_0_1))
                return 2;
            return 1;
        }

        /// <summary>
        /// Substring test on the raw JSON. Text that contains TagFactory.KEY_FIRM_LORA counts as 1
        /// configuration, and text without it counts as 2.
        /// </summary>
        public int getNumberConfigurationsFromJson(string json)
        {
            if (!json.Contains(TagFactory.KEY_FIRM_LORA))
                return 2;
            return 1;
        }

        /// <summary>
        /// The version argument is ignored, so every version shares one firmware key.
        /// </summary>
        public string getFirmwareKey(string version)
        {
            return TagFactory.KEY_FIRM_LORA;
        }

        /// <summary>
        /// Must stay in step with getDefaultJsonConfig(), createInstance and the fallback branch in
        /// getTag, which all treat 1.0.5 as the newest version.
        /// </summary>
        public string getLastFirmwareVersion()
        {
            return KEY_VERSION_1_0_5;
        }

        /// <summary>
        /// Returns the 1.0.5 template, the one that matches getLastFirmwareVersion.
        /// </summary>
        public string getDefaultJsonConfig()
        {
            return TARGET_FIRM_105_DEFAULT;
        }

        /// <summary>
        /// Exact, case-sensitive lookup of one of the five 1.0.x keys. Any other key returns the
        /// 1.0.5 template: for example "v0.1" or "1.0.6" both end in the final else and get the
        /// 1.0.5 default. A null key throws NullReferenceException.
        /// </summary>
        public string getDefaultJsonConfig(string key)
        {
            if (key.Equals(KEY_VERSION_1_0_1))
                return TARGET_FIRM_101_DEFAULT;
            else if (key.Equals(KEY_VERSION_1_0_2))
                return TARGET_FIRM_102_DEFAULT;
            else if (key.Equals(KEY_VERSION_1_0_3))
                return TARGET_FIRM_103_DEFAULT;
            else if (key.Equals(KEY_VERSION_1_0_4))
                return TARGET_FIRM_104_DEFAULT;
            else if (key.Equals(KEY_VERSION_1_0_5))
                return TARGET_FIRM_105_DEFAULT;
            else
                return getDefaultJsonConfig();
        }

        /// <summary>
        /// Always returns an empty string, whatever key is passed.
        /// </summary>
        public string getDefaultJsonValues(string key)
        {
            return string.Empty;
        }

        /// <summary>
        /// Also returns an empty string; no default values text is supplied.
        /// </summary>
        public string getDefaultJsonValues()
        {
            return string.Empty;
        }



        /// <summary>
        /// Picks the tag class by searching the whole JSON text for each version string in a fixed
        /// order, 1.0.1 first and 1.0.5 last. The first string found anywhere wins, even if it is
        /// not in "title". For example, text whose title is "1.0.4" but which also contains "1.0.1"
        /// in another field gives a TagLoraV101. Each branch creates the object first and then has
        /// it read the JSON into itself. A null json throws NullReferenceException.
        /// </summary>
        public TagLora getTag(string json)
        {
            TagLora? tLora = null;

            if (json.Contains(KEY_VERSION_1_0_1))
            {
                tLora = new TagLoraV101();
                tLora.fromJson(json);
            }
            else if (json.Contains(KEY_VERSION_1_0_2))
            {
                tLora = new TagLoraV102();
                tLora.fromJson(json);
            }
            else if (json.Contains(KEY_VERSION_1_0_3))
            {
                tLora = new TagLoraV103();
                tLora.fromJson(json);
            }
            else if (json.Contains(KEY_VERSION_1_0_4))
            {
                tLora = new TagLoraV104();
                tLora.fromJson(json);
            }
            else if (json.Contains(KEY_VERSION_1_0_5))
            {
                tLora = new TagLoraV105();
                tLora.fromJson(json);
            }
            else
            {
                // No version text was found. The newest type is used, and its title and info are
                // preset to 1.0.5 and the LoRa firmware key before fromJson reads the same text
                // into it.
                tLora = new TagLoraV105();
                tLora.title = KEY_VERSION_1_0_5;
                tLora.info = TagFactory.KEY_FIRM_LORA;
                tLora.fromJson(json);
            }
            return tLora;
        }

        public TagLoraConfig getConfig(string json)
        {

            // The version is taken out of the JSON by TagLoraTools before any object is created. A
            // null result would throw on the Equals call that follows.
            string version = TagLoraTools.getFirmwareVersion(json);
            TagLoraConfig? config = null;

            // Both branches build a TagLoraConfigurationV01 and fill it from the JSON, so the
            // version changes nothing in the type that is returned.
            if (version.Equals(KEY_VERSION_0_1))
            {
                config = new TagLoraConfigurationV01();
                config.fromJson(json);
            }
            else
            {
                config = new TagLoraConfigurationV01();
                config.fromJson(json);
            }


            return config;
        }

        /// <summary>
        /// Newest first, ending with "v0.1". A new list is built on each call, so callers can
        /// change it without affecting later calls.
        /// </summary>
        public List<string> getVersions()
        {
            return new List<string> { KEY_VERSION_1_0_5, KEY_VERSION_1_0_4, KEY_VERSION_1_0_3, KEY_VERSION_1_0_2, KEY_VERSION_1_0_1, KEY_VERSION_0_1 };
        }

        /// <summary>
        /// Returns a single-item list holding the version it was given, with no lookup or check.
        /// </summary>
        public List<string> getVersionsNames(string version)
        {
            return new List<string> { version };
        }


        /// <summary>
        /// Delegates entirely to the configuration object's own toJson.
        /// </summary>
        public string toJson(TagLoraConfig lora)
        {
            return lora.toJson();
        }

        /// <summary>
        /// As in getConfig, both branches create a TagLoraValuesV01 and fill it from the JSON, so
        /// any version string gives that type.
        /// </summary>
        public TagLoraValues getvalues(string version, string json)
        {
            TagLoraValues? tValues = null;
            if (version.Equals(KEY_VERSION_0_1))
            {
                tValues = new TagLoraValuesV01();
                tValues.fromJson(json);
            }
            else
            {
                tValues = new TagLoraValuesV01();
                tValues.fromJson(json);
            }

            return tValues;
        }

        /// <summary>
        /// Exact match on the version key. "v0.1" gives a values object and the 1.0.x keys give tag
        /// objects, so the result is typed object and callers must check its runtime type. An
        /// unknown key such as "1.0.6" falls through to a TagLoraV105.
        /// </summary>
        public object createInstance(string version)
        {
            if (version.Equals(KEY_VERSION_0_1))
                return new TagLoraValuesV01();
            else if (version.Equals(KEY_VERSION_1_0_1))
                return new TagLoraV101();
            else if (version.Equals(KEY_VERSION_1_0_2))
                return new TagLoraV102();
            else if (version.Equals(KEY_VERSION_1_0_3))
                return new TagLoraV103();
            else if (version.Equals(KEY_VERSION_1_0_4))
                return new TagLoraV104();
            else if (version.Equals(KEY_VERSION_1_0_5))
                return new TagLoraV105();

            
            return new TagLoraV105();
        }

        /// <summary>
        /// Three independent substring tests, and any one of them is enough. The first needs both
        /// DR-mode and ack markers, the second needs all three sensor markers, and the third needs
        /// the LoRa firmware key. For example, JSON containing "LoraDRMode" without "LoraAck" fails
        /// the first test but still passes if it holds the firmware key. Because these are raw
        /// substrings, a marker that appears inside a value also counts.
        /// </summary>
        public bool isLora(string json)
        {
            if (json.Contains(TARGET_KEY_LORA_DR_MODE) && json.Contains(TARGET_KEY_LORA_ACK))
                return true;
            if (json.Contains(TARGET_KEY_MOV_SENSOR) && json.Contains(TARGET_KEY_TEMP_SENSOR) && json.Contains(TARGET_KEY_ACC_SENSOR))
                return true;
            if (json.Contains(TagFactory.KEY_FIRM_LORA))
                return true;
            return false;
        }

        /// <summary>
        /// Dispatches on an exact key match to the TagLoraRules check for that setting. A key that
        /// matches none of the TagLoraConstants entries leaves matching false, so unknown keys are
        /// reported as not matching rather than raising an error.
        /// </summary>
        public bool matchValue(string key, object value)
        {
            bool matching = false;
            if (key.Equals(TagLoraConstants.KEY_TAG_LORA_ACC_THRESH))
                matching = TagLoraRules.matchLoraAccThresh(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_ACK))
                matching = TagLoraRules.matchAck(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_APPEUI))
                matching = TagLoraRules.matchLoraAPPEUI(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_APPKEY))
                matching = TagLoraRules.matchLoraAPPKEY(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_CLASS))
                matching = TagLoraRules.matchClass(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_DEVEUI))
                matching = TagLoraRules.matchLoraDEVEUI(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_DRMODE))
                matching = TagLoraRules.matchDRMode(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_EN))
                matching = TagLoraRules.matchEnable(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_MOTION_PERIOD))
                matching = TagLoraRules.matchLoraMotionPeriod(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_NAME))
                matching = TagLoraRules.matchLoraName(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_NAME_105))
                matching = TagLoraRules.matchLoraName105(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_NB_SENSORS))
                matching = TagLoraRules.matchLoraNbSensors(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_POWER))
                matching = TagLoraRules.matchPower(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_SENSORS))
                matching = TagLoraRules.matchLoraSensors(value);
            else if (key.Equals(TagLoraConstants.KEY_TAG_LORA_STD_PERIOD))
                matching = TagLoraRules.matchLoraStdPeriod(value);
            return matching;
        }

        /// <summary>
        /// Both arguments are ignored, and the four formats come back as boxed enum values in the
        /// order Id, Home, Temp, Track. Unknown is never included.
        /// </summary>
        public List<object> getAvailableSensors(EnuTagHardwareType hwType, string fwVersion)
        {
            return new List<object> { EnuTagLoraFormat.Id, EnuTagLoraFormat.Home, EnuTagLoraFormat.Temp, EnuTagLoraFormat.Track };
        }

    }
}
