namespace ZalriTix.TorbeRa.Bluetooth.Configuration
{
    /// <summary>
    /// Class for "values" section in JSON object.
    /// </summary>
    public abstract class TagBleValues
    {
        #region Constant values

        /// <summary>
        /// Advertising interval sign fro JSON format
        /// </summary>
        protected const string KEY_ADVERTISING_INTERVAL = "AdvRec";

        /// <summary>
        /// Log interval sign fro JSON format
        /// </summary>
        protected const string KEY_LOG_INTERVAL = "LogRec";

        /// <summary>
        /// Logging state sign fro JSON format
        /// </summary>
        protected const string KEY_LOG_ENABLE = "LogEN";

        /// <summary>
        /// Device name sign fro JSON format
        /// </summary>
        protected const string KEY_NAME = "Name";

        /// <summary>
        /// Advertising packet format sign fro JSON format
        /// </summary>
        protected const string KEY_FORMAT = "Format";

        /// <summary>
        /// Transmitting power sign fro JSON format
        /// </summary>
        protected const string KEY_POWER = "Power";

        /// <summary>
        /// Advertising state sign fro JSON format
        /// </summary>
        protected const string KEY_ENABLE = "EN";

        /// <summary>
        /// UUID sign fro JSON format
        /// </summary>
        protected const string KEY_UUID = "UUID";
        
        /// <summary>
        /// Major+Minor sign fro JSON format
        /// </summary>
        protected const string KEY_MAJOR_MINOR = "MajorMinor";

        /// <summary>
        /// Major sign fro JSON format
        /// </summary>
        protected const string KEY_MAJOR = "Major";

        /// <summary>
        /// Minor sign fro JSON format
        /// </summary>
        protected const string KEY_MINOR = "Minor";

        /// <summary>
        /// NID sign fro JSON format
        /// </summary>
        protected const string KEY_NID = "NID";

        /// <summary>
        /// BID sign fro JSON format
        /// </summary>
        protected const string KEY_BID = "BID";

        /// <summary>
        /// Acceleartion threshold sign fro JSON format
        /// </summary>
        protected const string KEY_ACC_THRES = "AccThres";

        /// <summary>
        /// Acceleration axis config for JSON format
        /// </summary>
        protected const string KEY_AXIS_CONFIG = "Axis";

        /// <summary>
        /// Advertising state sign for version 0.3 JSON format
        /// </summary>
        protected const string KEY_ENABLE_V03 = "Enable";

        /// <summary>
        /// Advertising interval sign for version 0.3 JSON format
        /// </summary>
        protected const string KEY_ADVERTISING_INTERVAL_V03 = "Advertising interval";

        /// <summary>
        /// Log interval sign for version 0.3 JSON format
        /// </summary>
        protected const string KEY_LOG_INTERVAL_V03 = "Log interval";

        #endregion

        /// <summary>
        /// Advertising interval value.
        /// </summary>
        public int advertising_interval;

        /// <summary>
        /// Log interval value.
        /// </summary>
        public int log_interval;

        /// <summary>
        /// Transmitting power value.
        /// </summary>
        public int power;

        /// <summary>
        /// Advertising enable value.
        /// </summary>
        public bool enable;

        /// <summary>
        /// Advertising interval in seconds value.
        /// </summary>
        public double d_advertising_interval;

        /// <summary>
        /// Device's name value.
        /// </summary>
        public string name = string.Empty;

        /// <summary>
        /// Advertising packet format value.
        /// </summary>
        public string format = string.Empty;

        /// <summary>
        /// Beacon's UUID.
        /// </summary>
        public string uuid = string.Empty;

        /// <summary>
        /// Beacon's major+minor value.
        /// </summary>
        public string majorminor = "";

        /// <summary>
        /// Beacon's major value.
        /// </summary>
        public string major = string.Empty;

        /// <summary>
        /// Beacon's minor value.
        /// </summary>
        public string minor = string.Empty;

        /// <summary>
        /// NID value.
        /// </summary>
        public string nid = string.Empty;

        /// <summary>
        /// BID value.
        /// </summary>
        public string bid = string.Empty;

        /// <summary>
        /// Log enable value.
        /// </summary>
        public bool log_enable;

        /// <summary>
        /// Acceleration threshold value.
        /// </summary>
        public string acceleartionThreshold = string.Empty;

        /// <summary>
        /// Method for parsing JSON to its value object.
        /// </summary>
        /// <param name="_json"></param>
        /// <returns></returns>
        public abstract bool fromJson(string _json);

        /// <summary>
        /// Method for returning class object as JSON string.
        /// </summary>
        /// <returns></returns>
        public abstract string toJson();
    }
}
