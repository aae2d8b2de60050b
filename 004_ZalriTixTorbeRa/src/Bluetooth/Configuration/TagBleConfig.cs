/*
 * Abstract base for a tag's Bluetooth configuration. It holds a title, a firmware version and one
 * properties object that subclasses fill in fromJson and read back in toJson, and it lists the
 * JSON key names they share for both directions.
 */
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration
{
    public abstract class TagBleConfig
    {
        protected const string KEY_TITLE = "title";
        protected const string KEY_VERSION = "v";
        protected const string KEY_PROPERTIES = "properties";
        /// <summary>
        /// Some properties have two spellings; the _V03 constants hold the spaced names that
        /// TagBleConfigV03 reads and writes.
        /// </summary>
        protected const string PROPERTY_ADVERTISING_INTERVAL = "AdvRec";
        protected const string PROPERTY_ADVERTISING_INTERVAL_V03 = "Advertising interval";

        protected const string PROPERTY_LOG_INTERVAL = "LogRec";
        protected const string PROPERTY_LOG_ENABLE = "LogEN";
        protected const string PROPERTY_LOG_INTERVAL_V03 = "Log interval";

        protected const string PROPERTY_NAME = "Name";
        protected const string PROPERTY_FORMAT = "Format";
        protected const string PROPERTY_POWER = "Power";
        protected const string PROPERTY_ENABLE = "EN";
        protected const string PROPERTY_ENABLE_V03 = "Enable";
        protected const string PROPERTY_UUID = "UUID";
        protected const string PROPERTY_MAJOR_MINOR = "MajorMinor";
        protected const string PROPERTY_MAJOR = "Major";
        protected const string PROPERTY_MINOR = "Minor";
        protected const string PROPERTY_NID = "NID";
        protected const string PROPERTY_BID = "BID";
        protected const string PROPERTY_ACCELERATION_THRESHOLD = "AccThres";
        protected const string PROPERTY_AXIS_CONFIGURATION = "Axis";
        protected const string KEY_TYPE = "type";
        protected const string KEY_MAX = "max";
        protected const string KEY_MIN = "min";
        protected const string KEY_DEFAULT = "init";
        protected const string KEY_ENUM = "enum";
        protected const string KEY_UNIT = "unit";
        protected const string KEY_DEFAULT_V03 = "init";

        /// <summary>
        /// Title and firmware version both start as "v0.0" and keep that value until a subclass's
        /// fromJson overwrites them.
        /// </summary>
        protected string title = "v0.0";
        public string Title { get { return title; } set { title = value; } }
        protected string firmwareVersion = "v0.0";
        public string FirmwareVersion { get { return firmwareVersion; } set { firmwareVersion = value; } }
        /// <summary>
        /// Created with the object, so subclasses write parsed values straight into its
        /// sub-objects.
        /// </summary>
        public TagBleProperties properties = new TagBleProperties();
        public TagBleConfig() { }

        /// <summary>
        /// The bool result lets subclasses reject input; TagBleConfigV03 rejects only the empty
        /// string.
        /// </summary>
        public abstract bool fromJson(string _json);

        public abstract string toJson();

    }
}
