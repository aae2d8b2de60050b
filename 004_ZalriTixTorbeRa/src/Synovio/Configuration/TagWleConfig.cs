/*
 * Abstract base for tag configuration objects. It holds the JSON key and property-name strings for
 * several configuration layouts, along with a title, a firmware version, a firmware type and a
 * properties object. Subclasses must implement fromJson and toJson to read and write those
 * members. Equality is handed to ObjectEquality.ObjectEquals, and hashing combines the stored
 * fields.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    public abstract class TagWleConfig
    {
        // commons
        protected const string KEY_TITLE = "title";
        /// <summary>
        /// Top-level JSON keys. The version key is the single letter "v", not "version".
        /// </summary>
        protected const string KEY_VERSION = "v";
        protected const string KEY_PROPERTIES = "properties";

        // properties names - v1.0.0 (LAN - P2P)
        protected const string PROPERTY_NAME = "Name";
        protected const string PROPERTY_ENABLE = "EN";
        protected const string PROPERTY_NODE_ROLE = "Node Role";
        protected const string PROPERTY_NETWORK_CHANNEL = "Network Channel";
        protected const string PROPERTY_NETWORK_ID = "Network ID";

        // properties names - V3.0
        protected const string PROPERTY_NODE_ROLE_V3 = "NodeRole";
        protected const string PROPERTY_NETWORK_CHANNEL_V3 = "NetChan";
        protected const string PROPERTY_NETWORK_ID_V3 = "NetId";

        // properties names - v1.0.0 (cPacket - MESH)
        protected const string PROPERTY_RTLS = "RTLS";
        protected const string PROPERTY_PERIOD = "Period";
        protected const string PROPERTY_LONG_SLEEP_ENABLE = "LSEN";
        protected const string PROPERTY_LONG_SLEEP_TIME = "LongSleepTime";
        protected const string PROPERTY_BLE_ADV = "BLEadv";
        protected const string PROPERTY_BLE_NAME = "BLEname";
        protected const string PROPERTY_POWER = "Power";
        protected const string PROPERTY_ADV_REC = "AdvRec";
        protected const string PROPERTY_FORMAT = "Format";
        protected const string PROPERTY_ACC_TH = "AccThres";
        protected const string PROPERTY_NODE_ROLE_FLAG = "NodeRoleFlag";
        protected const string PROPERTY_MODE = "Mode";

        // properties names - v1.0.0 (Standard)
        protected const string PROPERTY_V100_ID = "Id";
        protected const string PROPERTY_V100_CLASS = "Class";
        protected const string PROPERTY_V100_ROLE = "Role";
        protected const string PROPERTY_V100_CHAN = "Chan";
        protected const string PROPERTY_V100_ADD = "Add";
        protected const string PROPERTY_V100_PMIN = "Pmin";
        protected const string PROPERTY_V100_PMAX = "Pmax";
        protected const string PROPERTY_V100_THRES = "Thres";
        protected const string PROPERTY_V100_BLE_ENABLE = "EB";
        /// <summary>
        /// This holds the same "Name" string as PROPERTY_NAME, so a lookup by either constant
        /// reaches the same JSON key.
        /// </summary>
        protected const string PROPERTY_V100_BLE_NAME = "Name";
        protected const string PROPERTY_V100_BLE_REC = "Rec";
        protected const string PROPERTY_V100_BLE_POWER = "Pwr";
        protected const string PROPERTY_V101_ENABLE_RTLS = "ENRTLS";

        // properties keys
        protected const string KEY_TYPE = "type";
        protected const string KEY_MAX = "max";
        protected const string KEY_MIN = "min";
        protected const string KEY_ENUM = "enum";
        /// <summary>
        /// KEY_DEFAULT maps to the JSON key "init", not "default", so code looking up a property's
        /// default value must use this string.
        /// </summary>
        protected const string KEY_DEFAULT = "init";

        // properties
        protected string title = "v0.0";
        /// <summary>
        /// Like title, this starts as "v0.0" until a subclass's fromJson or a setter replaces it.
        /// </summary>
        protected string firmwareVersion = "v0.0";
        /// <summary>
        /// Private, so subclasses reach it only through the protected FirmwareType property.
        /// Defaults to "sWLE".
        /// </summary>
        private string firmwareType = "sWLE";
        /// <summary>
        /// Public field created at construction, so it is non-null unless a caller assigns null to
        /// it.
        /// </summary>
        public TagWleProperties properties = new TagWleProperties();

        // properties methods
        public string Title { get => title; set => title = value; }
        public string FirmwareVersion { get => firmwareVersion; set => firmwareVersion = value; }
        protected string FirmwareType { get => firmwareType; set => firmwareType = value; }

        // methods
        public abstract bool fromJson(string _json);
        public abstract string toJson();

        // heritage
        public override bool Equals(object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }
        public override int GetHashCode()
        {
            // Title, FirmwareVersion and FirmwareType return the same backing fields already
            // listed, so each of those three values enters the hash twice. The properties field
            // contributes through its own GetHashCode.
            return HashCode.Combine(title, firmwareVersion, firmwareType, properties, Title, FirmwareVersion, FirmwareType);
        }
    }
}
