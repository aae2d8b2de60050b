/*
 * Central access point for versioned tag configurations, reached through the single instance from
 * getInstance. Version strings choose the TagQp subclass in createInstance and getTag, and the
 * built-in default JSON in getDefaultJsonConfig. Unknown versions fall back to a fixed class or to
 * the newest defaults. getTag and isQuuppa look at the raw JSON text by substring search rather
 * than by parsing it. matchValue forwards single-setting checks to TagQpRules, and several members
 * return fixed empty results.
 */
using ZalriTix.TorbeRa.Quuppa.Configuration;
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Quuppa
{
    public class TagQpFactory
    {
        #region Fields

        /// <summary>
        /// Set on the first getInstance call and reused afterwards. The constructor is private, so
        /// getInstance is the only way to obtain a factory.
        /// </summary>
        private static TagQpFactory instance = null;

        /// <summary>
        /// The version keys are also the title values in the default JSON and the substrings that
        /// getTag looks for.
        /// </summary>
        public static readonly String KEY_VERSION_1_0_0 = "1.0.0";
        public static readonly String KEY_VERSION_1_0_1 = "1.0.1";
        public static readonly String KEY_VERSION_1_1_0 = "1.1.0";
        public static readonly String KEY_VERSION_1_1_1 = "1.1.1";
        public static readonly String KEY_VERSION_1_1_2 = "1.1.2";
        public static readonly String KEY_VERSION_1_1_3 = "1.1.3";
        public static readonly String KEY_VERSION_1_1_4 = "1.1.4";

        public static readonly String KEY_TARGET_FIRMWARE = "QUUPPA_FW";

        /// <summary>
        /// isQuuppa searches for four of these keys; name, enable and MovLat are not required
        /// there.
        /// </summary>
        protected const String TARGET_KEY_NAME = "Name";
        protected const String TARGET_KEY_ENABLE = "EN";
        protected const String TARGET_KEY_MACADDR = "MacAddr";
        protected const String TARGET_KEY_ACCEN = "AccEN";
        protected const String TARGET_KEY_ACCTHRESH = "AccThresh";
        protected const String TARGET_KEY_STORAGELS = "StorageLS";
        protected const String TARGET_KEY_MOVLAT = "MovLat";

        /// <summary>
        /// The 1.0.x defaults give AccThresh as a four-character hex string and have no FW_RS or
        /// MovLat. The 1.1.x defaults give AccThresh a numeric value with minimum 32 and maximum
        /// 8000, and add MovLat with items 0 and 1.
        /// </summary>
        private const String TARGET_FIRM_100_DEFAULT = "{\"title\":\"1.0.0\",\"info\":\"QUUPPA_FW\",\"properties\":{\"Name\":{\"init\":\"JALNOTOR_TAG\",\"value\":\"JALNOTOR ID\"},\"EN\":{\"init\":1,\"value\":1},\"MacAddr\":{\"value\":\"123456789ABC\"},\"AccEN\":{\"init\":1,\"value\":1},\"AccThresh\":{\"init\":\"0050\",\"value\":\"0050\"},\"StorageLS\":{\"init\":1,\"value\":1}}}";
        private const String TARGET_FIRM_101_DEFAULT = "{\"title\":\"1.0.1\",\"info\":\"QUUPPA_FW\",\"properties\":{\"Name\":{\"init\":\"JALNOTOR_TAG\",\"value\":\"JALNOTOR ID\"},\"EN\":{\"init\":1,\"value\":1},\"MacAddr\":{\"value\":\"123456789ABC\"},\"AccEN\":{\"init\":1,\"value\":1},\"AccThresh\":{\"init\":\"0050\",\"value\":\"0050\"},\"StorageLS\":{\"init\":1,\"value\":1}}}";
        private const String TARGET_FIRM_110_DEFAULT = "{\"title\":\"1.1.0\",\"info\":\"QUUPPA_FW\",\"FW_RS\":\"bet\",\"properties\":{\"Name\":{\"init\":\"NAME_12charS\",\"value\":\"NAME_12charS\"},\"MacAddr\":{\"value\":\"123456789ABC\"},\"EN\":{\"init\":1,\"value\":1},\"StorageLS\":{\"init\":1,\"value\":1},\"AccEN\":{\"init\":1,\"value\":1},\"AccThresh\":{\"minimum\":32,\"maximum\":8000,\"init\":100,\"value\":315},\"MovLat\":{\"items\":[0,1],\"init\":0,\"value\":0}}}";
        private const String TARGET_FIRM_111_DEFAULT = "{\"title\":\"1.1.1\",\"info\":\"QUUPPA_FW\",\"FW_RS\":\"bet\",\"properties\":{\"Name\":{\"init\":\"NAME_12charS\",\"value\":\"NAME_12charS\"},\"MacAddr\":{\"value\":\"123456789ABC\"},\"EN\":{\"init\":1,\"value\":1},\"StorageLS\":{\"init\":1,\"value\":1},\"AccEN\":{\"init\":1,\"value\":1},\"AccThresh\":{\"minimum\":32,\"maximum\":8000,\"init\":100,\"value\":315},\"MovLat\":{\"items\":[0,1],\"init\":0,\"value\":0}}}";
        private const String TARGET_FIRM_112_DEFAULT = "{\"title\":\"1.1.2\",\"info\":\"QUUPPA_FW\",\"FW_RS\":\"bet\",\"properties\":{\"Name\":{\"init\":\"NAME_12charS\",\"value\":\"NAME_12charS\"},\"MacAddr\":{\"value\":\"123456789ABC\"},\"EN\":{\"init\":1,\"value\":1},\"StorageLS\":{\"init\":1,\"value\":1},\"AccEN\":{\"init\":1,\"value\":1},\"AccThresh\":{\"minimum\":32,\"maximum\":8000,\"init\":100,\"value\":315},\"MovLat\":{\"items\":[0,1],\"init\":0,\"value\":0}}}";
        private const String TARGET_FIRM_113_DEFAULT = "{\"title\":\"1.1.3\",\"info\":\"QUUPPA_FW\",\"FW_RS\":\"bet\",\"properties\":{\"Name\":{\"init\":\"NAME_12charS\",\"value\":\"NAME_12charS\"},\"MacAddr\":{\"value\":\"123456789ABC\"},\"EN\":{\"init\":1,\"value\":1},\"StorageLS\":{\"init\":1,\"value\":1},\"AccEN\":{\"init\":1,\"value\":1},\"AccThresh\":{\"minimum\":32,\"maximum\":8000,\"init\":100,\"value\":315},\"MovLat\":{\"items\":[0,1],\"init\":0,\"value\":0}}}";
        private const String TARGET_FIRM_114_DEFAULT = "{\"title\":\"1.1.4\",\"info\":\"QUUPPA_FW\",\"FW_RS\":\"bet\",\"properties\":{\"Name\":{\"init\":\"NAME_12charS\",\"value\":\"NAME_12charS\"},\"MacAddr\":{\"value\":\"123456789ABC\"},\"EN\":{\"init\":1,\"value\":1},\"StorageLS\":{\"init\":1,\"value\":1},\"AccEN\":{\"init\":1,\"value\":1},\"AccThresh\":{\"minimum\":32,\"maximum\":8000,\"init\":100,\"value\":315},\"MovLat\":{\"items\":[0,1],\"init\":0,\"value\":0}}}";
        #endregion Fields

        private TagQpFactory()
        {
        }

        /// <summary>
        /// Returns object, so callers must cast. An unrecognised version gives a TagQpV100, and a
        /// null version throws on the first Equals call.
        /// </summary>
        public object createInstance(String version)
        {
            if (version.Equals(KEY_VERSION_1_0_0))
            {
                return new TagQpV100();
            }
            if (version.Equals(KEY_VERSION_1_0_1))
            {
                return new TagQpV101();
            }
            if (version.Equals(KEY_VERSION_1_1_0))
            {
                return new TagQpV110();
            }
            if (version.Equals(KEY_VERSION_1_1_1))
            {
                return new TagQpV111();
            }
            if (version.Equals(KEY_VERSION_1_1_2))
            {
                return new TagQpV112();
            }
            if (version.Equals(KEY_VERSION_1_1_3))
            {
                return new TagQpV113();
            }
            if (version.Equals(KEY_VERSION_1_1_4))
            {
                return new TagQpV114();
            }
            return new TagQpV100();
        }

        /// <summary>
        /// Creates the factory on first use and returns that same instance on every later call.
        /// </summary>
        public static TagQpFactory getInstance()
        {
            if (instance == null)
            {
                instance = new TagQpFactory();
            }
            return instance;
        }

        /// <summary>
        /// Lists the supported versions newest first, so index 0 matches getLastFirmwareVersion.
        /// </summary>
        public List<String> getVersions()
        {
            return new List<String> { KEY_VERSION_1_1_4,
                                      KEY_VERSION_1_1_3,
                                      KEY_VERSION_1_1_2,
                                      KEY_VERSION_1_1_1,
                                      KEY_VERSION_1_1_0,
                                      KEY_VERSION_1_0_1,
                                      KEY_VERSION_1_0_0
            };
        }

        /// <summary>
        /// Returns the given version unchanged in a one-item list, null included.
        /// </summary>
        public List<String> getVersionsNames(String version)
        {
            return new List<String> { version };
        }

        public String getLastFirmwareVersion()
        {
            return KEY_VERSION_1_1_4;
        }

        public String toJson(TagQp qp)
        {
            return qp.toJson();
        }

        /// <summary>
        /// Picks the subclass by the first version string found anywhere in the text, checked from
        /// 1.0.0 upward, then loads the JSON into it. For example, title "1.1.2" fails the four
        /// earlier tests and gives TagQpV112. The search is not limited to the title, so "1.0.0"
        /// appearing in any value selects TagQpV100.
        /// </summary>
        public TagQp getTag(String json)
        {
            // Every branch replaces this plain TagQp, so the result is always a subclass instance.
            TagQp tag = new TagQp();
            if (json.Contains(KEY_VERSION_1_0_0))
            {
                tag = new TagQpV100();
                // The bool from fromJson is not checked in any branch. On malformed JSON the
                // caller receives the subclass with whatever state its constructor gave it.
                tag.fromJson(json);
            }
            else if (json.Contains(KEY_VERSION_1_0_1))
            {
                tag = new TagQpV101();
                tag.fromJson(json);
            }
            else if (json.Contains(KEY_VERSION_1_1_0))
            {
                tag = new TagQpV110();
                tag.fromJson(json);
            }
            else if (json.Contains(KEY_VERSION_1_1_1))
            {
                tag = new TagQpV111();
                tag.fromJson(json);
            }
            else if (json.Contains(KEY_VERSION_1_1_2))
            {
                tag = new TagQpV112();
                tag.fromJson(json);
            }
            else if (json.Contains(KEY_VERSION_1_1_3))
            {
                tag = new TagQpV113();
                tag.fromJson(json);
            }
            else if (json.Contains(KEY_VERSION_1_1_4))
            {
                tag = new TagQpV114();
                tag.fromJson(json);
            }
            else
            {
                // With no known version in the text, the newest class is used. The preset title
                // and info stay only if fromJson fails, because a successful copy overwrites them
                // with the parsed values, null included.
                tag = new TagQpV114();
                tag.title = TagQpFactory.KEY_VERSION_1_1_4;
                tag.info = TagQpFactory.KEY_TARGET_FIRMWARE;
                tag.fromJson(json);
            }

            return tag;
        }

        public String getDefaultJsonConfig()
        {
            return TARGET_FIRM_114_DEFAULT;
        }

        /// <summary>
        /// The key must match exactly. Any other key returns the 1.1.4 defaults through the
        /// parameterless overload, and a null key throws.
        /// </summary>
        public String getDefaultJsonConfig(String key)
        {
            if (key.Equals(KEY_VERSION_1_0_0))
            {
                return TARGET_FIRM_100_DEFAULT;
            }
            else if (key.Equals(KEY_VERSION_1_0_1))
            {
                return TARGET_FIRM_101_DEFAULT;
            }
            else if (key.Equals(KEY_VERSION_1_1_0))
            {
                return TARGET_FIRM_110_DEFAULT;
            }
            else if (key.Equals(KEY_VERSION_1_1_1))
            {
                return TARGET_FIRM_111_DEFAULT;
            }
            else if (key.Equals(KEY_VERSION_1_1_2))
            {
                return TARGET_FIRM_112_DEFAULT;
            }
            else if (key.Equals(KEY_VERSION_1_1_3))
            {
                return TARGET_FIRM_113_DEFAULT;
            }
            else if (key.Equals(KEY_VERSION_1_1_4))
            {
                return TARGET_FIRM_114_DEFAULT;
            }
            return getDefaultJsonConfig();
        }

        /// <summary>
        /// Both overloads return an empty string whatever the key.
        /// </summary>
        public String getDefaultJsonValues(String key)
        {
            return String.Empty;
        }

        public String getDefaultJsonValues()
        {
            return String.Empty;
        }

        /// <summary>
        /// A plain substring test on the raw text. It returns true when MacAddr, AccEN, AccThresh
        /// and StorageLS all appear anywhere, so every built-in default passes. It does not parse
        /// the JSON or check any value.
        /// </summary>
        public bool isQuuppa(String json)
        {
            if (json.Contains(TARGET_KEY_MACADDR) &&
                json.Contains(TARGET_KEY_ACCEN) &&
                json.Contains(TARGET_KEY_ACCTHRESH) &&
                json.Contains(TARGET_KEY_STORAGELS))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the value to the TagQpRules check for the given TagQpConstants key; an
        /// unrecognised key gives false. The two AccThresh keys differ: the older check also
        /// accepts a four-character hex string, while the 1.1.0 check takes only numbers from 32 to
        /// 8000.
        /// </summary>
        public bool matchValue(String key, Object value)
        {
            bool match = false;

            if (key.Equals(TagQpConstants.KEY_TAG_QP_NAME))
            {
                match = TagQpRules.matchTagName(value);
            }
            else if (key.Equals(TagQpConstants.KEY_TAG_QP_ACC_EN))
            {
                match = TagQpRules.matchAcceleroEnable(value);
            }
            else if (key.Equals(TagQpConstants.KEY_TAG_QP_ENABLE))
            {
                match = TagQpRules.matchEnableState(value);
            }
            else if (key.Equals(TagQpConstants.KEY_TAG_QP_STORAGE_LS))
            {
                match = TagQpRules.matchLongSleepEnable(value);
            }
            else if (key.Equals(TagQpConstants.KEY_TAG_QP_MAC_ADD))
            {
                match = TagQpRules.matchTagMacAddress(value);
            }
            else if (key.Equals(TagQpConstants.KEY_TAG_QP_ACC_TH))
            {
                match = TagQpRules.matchAccThreshold(value);
            }
            else if (key.Equals(TagQpConstants.KEY_TAG_QP_ACC_TH_110))
            {
                match = TagQpRules.matchAccThreshold110(value);
            }
            else if (key.Equals(TagQpConstants.KEY_TAG_QP_MOV_LAT))
            {
                match = TagQpRules.matchMovLat(value);
            }
            return match;
        }

        /// <summary>
        /// Returns a new empty list whatever the hardware type or firmware version.
        /// </summary>
        public List<Object> getAvailableSensors(EnuTagHardwareType hwType, String fwVersion)
        {
            return new List<Object>();
        }
    }
}
