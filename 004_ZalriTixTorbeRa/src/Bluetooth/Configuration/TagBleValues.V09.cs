/*
 * Reads and writes V09 tag settings in one of two layouts, identification or sensors, chosen by
 * which keys are present. fromJson classifies the text with checkType, stores the result in type,
 * and hands the text to the matching parser, which fills the inherited fields. toJson picks the
 * writer from type and, while type is still Unknown, infers it with matchType from which fields
 * are filled. The parse and write paths share the inherited fields and this.type, so a parse sets
 * the layout that a later toJson() will use.
 */
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using System;


namespace ZalriTix.TorbeRa.Bluetooth.Configuration {
    public class TagBleValuesV09 : TagBleValues {

        /// <summary>
        /// Holds the layout last chosen by fromJson or a toJson overload. toJson() uses it to pick
        /// the writer and infers it again only while it is Unknown.
        /// </summary>
        protected EnuTagType type;

        public TagBleValuesV09() : base() {
        }

        /// <summary>
        /// When checkType finds neither full key set, this returns false and changes no field
        /// except type. Otherwise it returns the chosen parser's result.
        /// </summary>
        public override bool fromJson(string _json) {
            this.type = checkType(_json);
            if (this.type.Equals(EnuTagType.Identification)) {
                return fromJsonIdentification(_json);
            }
            else if (this.type.Equals(EnuTagType.Sensors)) {
                return fromJsonSensors( _json );
            }

            return false;
        }

        public override string toJson() {
            if(this.type.Equals(EnuTagType.Unknown)) {
                // The inferred layout is stored, so later calls skip inference. If it is still
                // Unknown, nothing is written and string.Empty is returned.
                this.type = matchType();
            }

            if (this.type.Equals(EnuTagType.Identification)) {
                return toJsonIdentification();

            }

            if (this.type.Equals(EnuTagType.Sensors)) {
                return toJsonSensors();
            }

            return string.Empty;
        }

        public string toJson(EnuTagType targetType) {
            // The requested layout replaces the stored one even when it is Unknown, so the next
            // toJson() call infers the layout again.
            this.type = targetType;
            if (this.type.Equals(EnuTagType.Identification)) {
                return toJsonIdentification();

            }

            if (this.type.Equals(EnuTagType.Sensors)) {
                return toJsonSensors();
            }

            return string.Empty;
        }

        /// <summary>
        /// log_enable, log_interval and acceleartionThreshold are not touched here, so values from
        /// an earlier sensors parse are kept.
        /// </summary>
        private bool fromJsonIdentification(string _json) {
            if (_json.Equals(string.Empty)) {
                return false;
            }

            //GENERIC//
            //String.
            this.format = DrareTo.getValueFromKey(KEY_FORMAT, _json);
            this.name = DrareTo.getValueFromKey(KEY_NAME, _json);
            this.uuid = DrareTo.getValueFromKey(KEY_UUID, _json);
            this.majorminor = DrareTo.getValueFromKey(KEY_MAJOR_MINOR, _json);
            this.major = DrareTo.getValueFromKey(KEY_MAJOR, _json);
            this.minor = DrareTo.getValueFromKey(KEY_MINOR, _json);
            this.nid = DrareTo.getValueFromKey(KEY_NID, _json);
            this.bid = DrareTo.getValueFromKey(KEY_BID, _json);

            //Bool.
            try {
                // bool.TryParse writes false when the text is missing or is not a boolean, so
                // enable is reset rather than kept. int.TryParse below likewise sets power to 0.
                bool.TryParse(DrareTo.getValueFromKey(KEY_ENABLE, _json), out enable);
            }
            catch ( Exception ) { }

            //Int.
            try {
                int.TryParse(DrareTo.getValueFromKey(KEY_POWER, _json), out power);
            }
            catch ( Exception ) { }

            //Float.
            try {
                // If getDouble throws, the assignment is skipped and the previous interval is
                // kept.
                this.d_advertising_interval = CultureToolbox.getDouble(DrareTo.getValueFromKey(KEY_ADVERTISING_INTERVAL, _json));
            }
            catch ( Exception ) { }

            return true;
        }

        /// <summary>
        /// Ten attributes are joined with the separator in a fixed order, name first and bid last.
        /// majorminor is parsed but not written.
        /// </summary>
        private string toJsonIdentification() {
            //GENERIC VALUES//
            string value = string.Empty;
            //String.
            value += DrareTo.concatAsAttribute(KEY_NAME, this.name);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_ENABLE, this.enable);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_POWER, this.power);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_FORMAT, this.format);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_ADVERTISING_INTERVAL, this.d_advertising_interval);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_UUID, this.uuid);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_MAJOR, this.major);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_MINOR, this.minor);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_NID, this.nid);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_BID, this.bid);

            //JOIN VALUES AND SECTIONS//
            return DrareTo.concatAsSection(string.Empty, value);
        }

        /// <summary>
        /// Writes the five shared attributes plus the three sensor keys, which are exactly the keys
        /// checkType needs to read the text back as Sensors.
        /// </summary>
        private string toJsonSensors() {
            //GENERIC VALUES//
            string value = string.Empty;
            //String.
            value += DrareTo.concatAsAttribute(KEY_NAME, this.name);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_ENABLE, this.enable);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_POWER, this.power);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_FORMAT, this.format);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_ADVERTISING_INTERVAL, this.d_advertising_interval);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_LOG_ENABLE, this.log_enable);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_LOG_INTERVAL, this.log_interval);
            value += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            value += DrareTo.concatAsAttribute(KEY_ACC_THRES, this.acceleartionThreshold);

            //JOIN VALUES AND SECTIONS//
            return DrareTo.concatAsSection(string.Empty, value);
        }

        /// <summary>
        /// Only format, name and the sensor values are read. uuid, major, minor, nid, bid and
        /// majorminor keep their earlier values, and acceleartionThreshold is stored as the raw
        /// string.
        /// </summary>
        private bool fromJsonSensors(string _json) {
            if (_json.Equals(string.Empty)) {
                return false;
            }

            //GENERIC//
            //String.
            this.format = DrareTo.getValueFromKey(KEY_FORMAT, _json);
            this.name = DrareTo.getValueFromKey(KEY_NAME, _json);

            //Bool.
            try {
                bool.TryParse(DrareTo.getValueFromKey(KEY_ENABLE, _json), out enable);
            }
            catch ( Exception ) { }
            try {
                bool.TryParse(DrareTo.getValueFromKey(KEY_LOG_ENABLE, _json), out log_enable);
            }
            catch ( Exception ) { }

            //Int.
            try {
                int.TryParse(DrareTo.getValueFromKey(KEY_POWER, _json), out power);
            }
            catch ( Exception ) { }
            try {
                int.TryParse(DrareTo.getValueFromKey(KEY_LOG_INTERVAL, _json), out log_interval);
            }
            catch ( Exception ) { }
            this.acceleartionThreshold = DrareTo.getValueFromKey(KEY_ACC_THRES, _json);

            //Float.
            try {
                this.d_advertising_interval = CultureToolbox.getDouble(DrareTo.getValueFromKey(KEY_ADVERTISING_INTERVAL, _json));
            }
            catch ( Exception ) { }

            return true;
        }

        /// <summary>
        /// Identification is chosen when uuid, major and minor are all non-empty, or when nid and
        /// bid both are. Otherwise a non-empty acceleartionThreshold gives Sensors. Example: uuid
        /// "a" with minor empty, nid empty and acceleartionThreshold "2" gives Sensors.
        /// </summary>
        private EnuTagType matchType() {
            //TYPE -> IDENTIFICATION//
            if (!this.uuid.Equals(string.Empty) && !this.major.Equals(string.Empty) && !this.minor.Equals(string.Empty)) {
                return EnuTagType.Identification;
            }

            if (!this.nid.Equals(string.Empty) && !this.bid.Equals(string.Empty)) {
                return EnuTagType.Identification;
            }

            //TYPE -> SENSOR//
            if (!this.acceleartionThreshold.Equals(string.Empty)) {
                return EnuTagType.Sensors;
            }

            return EnuTagType.Unknown;
        }

        /// <summary>
        /// This is stricter than matchType, because identification needs all five keys at once.
        /// Keys are found by substring search over the whole text, so a key that appears inside a
        /// value also counts. Text holding all eight keys is classed as Identification, because
        /// that test runs first.
        /// </summary>
        public static EnuTagType checkType(string json) {
            if (json.Contains(KEY_UUID) && json.Contains(KEY_MAJOR) && json.Contains(KEY_MINOR) && json.Contains(KEY_NID) && json.Contains(KEY_BID)) {
                return EnuTagType.Identification;
            }

            if (json.Contains(KEY_LOG_ENABLE) && json.Contains(KEY_LOG_INTERVAL) && json.Contains(KEY_ACC_THRES)) {
                return EnuTagType.Sensors;
            }

            return EnuTagType.Unknown;
        }
    }
}
