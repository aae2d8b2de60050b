/*
 * Converts one device configuration between hand-built JSON text and an in-memory property set, in
 * two layouts: identification and sensors. fromJson picks the layout with substring tests in
 * checkType, then fromJsonIdentification or fromJsonSensors copies each section it finds into the
 * inherited properties, title and firmwareVersion fields. toJson writes the text back in the
 * layout held in the type field. When type is still Unknown, toJson first calls matchType, which
 * infers the layout from which default values are filled in. GetHashCode calls toJson, so it can
 * change type and title as a side effect.
 */
namespace ZalriTix.TorbeRa.Synovio.Configuration {
    /// <summary>
    /// Stores colleciton of properties in configurations of Version 0.0.4 of Synovio Library.
    /// </summary>
    public class TagWleConfigV004 : TagWleConfig {
        /// <summary>
        /// Title values that toJsonIdentification and toJsonSensors write into this.title and into
        /// the output. checkType does not test for them; it looks for the TagWleFactory keys
        /// instead.
        /// </summary>
        protected const string KEY_TITLE_VERSION_ID = "v0.0.4ID sWLE";
        protected const string KEY_TITLE_VERSION_SENSOR = "v0.0.4S sWLE";

        /// <summary>
        /// Layout chosen for this instance. fromJson sets it and toJson reads it. It starts out as
        /// the default enum value; when that value is Unknown, toJson replaces it with the result
        /// of matchType.
        /// </summary>
        private EnuTagType type;
        /// <summary>
        /// Protected access to the same backing field, for subclasses. Writing through it has the
        /// same effect on toJson as fromJson setting the field.
        /// </summary>
        protected EnuTagType Type
        {
            get => type;
            set { type = value; }
        }

        /// <summary>
        /// Classifies raw JSON text by plain substring search, without parsing it. A key matches
        /// anywhere in the text, including inside a value. The argument must be non-null, because
        /// string.Contains is called on it.
        /// </summary>
        public static EnuTagType checkType(string json) {
            // The identification test runs first and needs all four substrings, so text that also
            // meets the sensors test is still classed as Identification.
            if( json.Contains(PROPERTY_ADV_REC)
                && json.Contains(PROPERTY_POWER)
                && json.Contains(PROPERTY_BLE_NAME)
                && json.Contains( TagWleFactory.KEY_VERSION_0_0_4_ID ) )
                return EnuTagType.Identification;
            // The sensors test needs only the acceleration threshold property name and the sensors
            // version key.
            if( json.Contains(PROPERTY_ACC_TH) 
                && json.Contains( TagWleFactory.KEY_VERSION_0_0_4_SENSORS ) )
                return EnuTagType.Sensors;
            // Returned when neither full set of substrings is present, for example when the
            // identification keys are only partly present.
            return EnuTagType.Unknown;
        }

        /// <summary>
        /// Parses text in either layout. Returns false for Unknown text, and otherwise returns
        /// whatever the chosen parser returns.
        /// </summary>
        public override bool fromJson( string _json ) {
            // The detected layout is stored before parsing, even when it is Unknown. A later
            // toJson therefore follows the input's layout, or falls back to matchType after a
            // failed parse.
            type = checkType( _json );
            // Enum equality through Equals boxes the value but gives the same result as ==.
            if( type.Equals( EnuTagType.Identification ) )
                return fromJsonIdentification( _json );
            else if( type.Equals( EnuTagType.Sensors ) )
                return fromJsonSensors( _json );
            // Nothing in properties, title or firmwareVersion changes on this path, but type has
            // already been set to Unknown.
            return false;
        }

        /// <summary>
        /// Fills the identification property set from the text. Each section missing from the input
        /// leaves its property exactly as it was, so values left over from an earlier parse carry
        /// forward. Called directly rather than through fromJson, this method does not update the
        /// type field.
        /// </summary>
        public bool fromJsonIdentification(string _json) {
            // Empty input is the only case that returns false. Any other text, even with no
            // recognised sections, returns true. A null argument would throw here instead.
            if (_json.Equals(string.Empty)) {
                return false;
            }

            // The title is read from anywhere in the whole text, not from a properties section.
            title = Common.Json.DrareTo.getValueFromKey(KEY_TITLE, _json);
            // firmwareVersion is set to the title text itself, so after a round trip through
            // toJson it holds the version title constant.
            firmwareVersion = title;
            // Name
            string name = Common.Json.DrareTo.extractSectionFromKey("Name", _json);
            // extractSectionFromKey returning an empty string is taken to mean the section is
            // absent.
            if (!name.Equals(string.Empty)) {
                properties.name.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, name);
                properties.name.default_value = Common.Json.DrareTo.getValueFromKey( KEY_DEFAULT, name );
                
            }
            // Enable
            string enable = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
            if (!enable.Equals(string.Empty)) {
                properties.enable.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, enable);
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, enable );
                bool default_bool = false;
                // bool.TryParse sets its output to false on failure. A missing or non-boolean
                // default such as "yes" is therefore stored as false, with no error.
                bool.TryParse(defaultValue, out default_bool);
                properties.enable.default_value = default_bool;
            }
            // NodeRole
            string nodeRole = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_NODE_ROLE_V3, _json);
            if (!nodeRole.Equals(string.Empty)) {
                properties.noderole.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, nodeRole);
                properties.noderole.default_value = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, nodeRole );
                
            }
            // NetworkChannel
            string networkChannel = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_NETWORK_CHANNEL_V3, _json);
            if (!networkChannel.Equals(string.Empty)) {
                properties.networkChannel.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, networkChannel);
                properties.networkChannel.default_value = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, networkChannel );
                
            }
            // NetworkID
            string networkID = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_NETWORK_ID_V3, _json);
            if (!networkID.Equals(string.Empty)) {
                properties.networkID.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, networkID);
                properties.networkID.default_value = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, networkID );
                
            }
            // Rtls
            string Rtls = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_RTLS, _json);
            if (!Rtls.Equals(string.Empty)) {
                properties.rtls.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, Rtls);
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, Rtls );
                bool default_bool = false;
                bool.TryParse(defaultValue, out default_bool);
                properties.rtls.default_value = default_bool;
            }
            // Period
            string period = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_PERIOD, _json);
            // Numeric range section. Each of default, min and max goes through int.TryParse, which
            // yields 0 when parsing fails. For example, min "10", max "abc" and default "60" give
            // minimum 10, maximum 0 and default 60.
            if (!period.Equals(string.Empty)) {
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, period );
                string minValue = Common.Json.DrareTo.getValueFromKey(KEY_MIN, period );
                string maxValue = Common.Json.DrareTo.getValueFromKey(KEY_MAX, period );
                int default_int = 0;
                int min_int = 0;
                int max_int = 0;
                int.TryParse(defaultValue, out default_int);
                int.TryParse(minValue, out min_int);
                int.TryParse(maxValue, out max_int);
                properties.period.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, period);
                // Minimum and maximum are stored before setDefaultValue runs, so any use it makes
                // of the bounds sees the values just parsed rather than the old ones.
                properties.period.minimum = min_int;
                properties.period.maximum = max_int;
                properties.period.setDefaultValue(default_int);
            }
            // LongSleepEN
            string LongSleepEN = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_LONG_SLEEP_ENABLE, _json );
            // Same boolean handling as Enable: anything bool.TryParse rejects becomes false.
            if (!LongSleepEN.Equals(string.Empty)) {
                properties.longSleepEN.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, LongSleepEN);
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, LongSleepEN );
                bool default_bool = false;
                bool.TryParse(defaultValue, out default_bool);
                properties.longSleepEN.default_value = default_bool;
            }
            // LongSleepPeriod
            string LongSleepPeriod = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_LONG_SLEEP_TIME, _json );
            // Parsed the same way as Period. Each unparsable number falls back to 0.
            if (!LongSleepPeriod.Equals(string.Empty)) {
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, LongSleepPeriod );
                string minValue = Common.Json.DrareTo.getValueFromKey(KEY_MIN, LongSleepPeriod );
                string maxValue = Common.Json.DrareTo.getValueFromKey(KEY_MAX, LongSleepPeriod );
                int default_int = 0;
                int min_int = 0;
                int max_int = 0;
                int.TryParse(defaultValue, out default_int);
                int.TryParse(minValue, out min_int);
                int.TryParse(maxValue, out max_int);
                properties.longSleepPeriod.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, LongSleepPeriod);
                properties.longSleepPeriod.minimum = min_int;
                properties.longSleepPeriod.maximum = max_int;
                properties.longSleepPeriod.setDefaultValue(default_int);
            }
            // BleAdv
            string BleAdv = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_BLE_ADV, _json );
            // Boolean section handled like Enable and Rtls.
            if (!BleAdv.Equals(string.Empty)) {
                properties.bleAdv.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, BleAdv);
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, BleAdv );
                bool default_bool = false;
                bool.TryParse(defaultValue, out default_bool);
                properties.bleAdv.default_value = default_bool;
            }
            // BleName
            string BleName = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_BLE_NAME, _json );
            if (!BleName.Equals(string.Empty)) {
                properties.bleName.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, BleName);
                properties.bleName.default_value = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, BleName );
                
            }
            // RFPower
            string rfPower = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_POWER, _json );
            // Power default is parsed as an int, with 0 on failure. Its allowed values come from
            // the enum list of the same section.
            if (!rfPower.Equals(string.Empty)) {
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, rfPower );
                int default_int = 0;
                int.TryParse(defaultValue, out default_int);
                // The enumeration is set before the default value, so setDefaultValue runs against
                // the newly read list and not an older one.
                properties.power.setEnumerationValues(Common.Json.DrareTo.getIntValuesFromKey(PROPERTY_POWER, KEY_ENUM, rfPower));
                properties.power.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, rfPower);
                properties.power.setDefaultValue(default_int);
            }
            // AdvRec
            string advRec = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_ADV_REC, _json );
            // Parsed like Period, with the same order: bounds first, then the default.
            if (!advRec.Equals(string.Empty)) {
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, advRec );
                string minValue = Common.Json.DrareTo.getValueFromKey(KEY_MIN, advRec );
                string maxValue = Common.Json.DrareTo.getValueFromKey(KEY_MAX, advRec );
                int default_int = 0;
                int min_int = 0;
                int max_int = 0;
                int.TryParse(defaultValue, out default_int);
                int.TryParse(minValue, out min_int);
                int.TryParse(maxValue, out max_int);
                properties.advRec.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, advRec);
                properties.advRec.minimum = min_int;
                properties.advRec.maximum = max_int;
                properties.advRec.setDefaultValue(default_int);
            }

            // Returns true no matter how many of the sections were present.
            return true;
        }

        /// <summary>
        /// Mirrors fromJsonIdentification for the first nine sections, including the empty-input
        /// check, the title copy and the fallbacks to false and 0. It then reads Format and the
        /// acceleration threshold in place of the BLE and power sections, and it also leaves the
        /// type field untouched.
        /// </summary>
        public bool fromJsonSensors(string _json) {
            if (_json.Equals(string.Empty)) {
                return false;
            }

            title = Common.Json.DrareTo.getValueFromKey(KEY_TITLE, _json);
            firmwareVersion = title;
            // Name
            string name = Common.Json.DrareTo.extractSectionFromKey("Name", _json);
            if (!name.Equals(string.Empty)) {
                properties.name.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, name);
                properties.name.default_value = Common.Json.DrareTo.getValueFromKey( KEY_DEFAULT, name );

            }
            // Enable
            string enable = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
            if (!enable.Equals(string.Empty)) {
                properties.enable.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, enable);
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, enable );
                bool default_bool = false;
                bool.TryParse(defaultValue, out default_bool);
                properties.enable.default_value = default_bool;
            }
            // NodeRole
            string nodeRole = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_NODE_ROLE_V3, _json);
            if (!nodeRole.Equals(string.Empty)) {
                properties.noderole.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, nodeRole);
                properties.noderole.default_value = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, nodeRole );

            }
            // NetworkChannel
            string networkChannel = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_NETWORK_CHANNEL_V3, _json);
            if (!networkChannel.Equals(string.Empty)) {
                properties.networkChannel.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, networkChannel);
                properties.networkChannel.default_value = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, networkChannel );

            }
            // NetworkID
            string networkID = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_NETWORK_ID_V3, _json);
            if (!networkID.Equals(string.Empty)) {
                properties.networkID.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, networkID);
                properties.networkID.default_value = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, networkID );

            }
            // Rtls
            string Rtls = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_RTLS, _json);
            if (!Rtls.Equals(string.Empty)) {
                properties.rtls.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, Rtls);
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, Rtls );
                bool default_bool = false;
                bool.TryParse(defaultValue, out default_bool);
                properties.rtls.default_value = default_bool;
            }
            // Period
            string period = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_PERIOD, _json);
            if (!period.Equals(string.Empty)) {
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, period );
                string minValue = Common.Json.DrareTo.getValueFromKey(KEY_MIN, period );
                string maxValue = Common.Json.DrareTo.getValueFromKey(KEY_MAX, period );
                int default_int = 0;
                int min_int = 0;
                int max_int = 0;
                int.TryParse(defaultValue, out default_int);
                int.TryParse(minValue, out min_int);
                int.TryParse(maxValue, out max_int);
                properties.period.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, period);
                properties.period.minimum = min_int;
                properties.period.maximum = max_int;
                properties.period.setDefaultValue(default_int);
            }
            // LongSleepEN
            string LongSleepEN = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_LONG_SLEEP_ENABLE, _json );
            if (!LongSleepEN.Equals(string.Empty)) {
                properties.longSleepEN.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, LongSleepEN);
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, LongSleepEN );
                bool default_bool = false;
                bool.TryParse(defaultValue, out default_bool);
                properties.longSleepEN.default_value = default_bool;
            }
            // LongSleepPeriod
            string LongSleepPeriod = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_LONG_SLEEP_TIME, _json );
            if (!LongSleepPeriod.Equals(string.Empty)) {
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, LongSleepPeriod );
                string minValue = Common.Json.DrareTo.getValueFromKey(KEY_MIN, LongSleepPeriod );
                string maxValue = Common.Json.DrareTo.getValueFromKey(KEY_MAX, LongSleepPeriod );
                int default_int = 0;
                int min_int = 0;
                int max_int = 0;
                int.TryParse(defaultValue, out default_int);
                int.TryParse(minValue, out min_int);
                int.TryParse(maxValue, out max_int);
                properties.longSleepPeriod.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, LongSleepPeriod);
                properties.longSleepPeriod.minimum = min_int;
                properties.longSleepPeriod.maximum = max_int;
                properties.longSleepPeriod.setDefaultValue(default_int);
            }
            // Format
            string Format = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_FORMAT, _json );
            if (!Format.Equals(string.Empty)) {
                properties.format.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, Format);
                properties.format.setEnumerationValues(Common.Json.DrareTo.GetStringValuesFromKey(PROPERTY_FORMAT, KEY_ENUM, Format));
                properties.format.default_value = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, Format );
            }
            // LisTH
            string AccTh = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_ACC_TH, _json );
            if (!AccTh.Equals(string.Empty)) {
                properties.accThres.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, AccTh);
                properties.accThres.default_value = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, AccTh );
            }

            // As in the identification parser, success only means the input was non-empty.
            return true;
        }

        /// <summary>
        /// Infers the layout from the current default values when type is Unknown. A default counts
        /// as present only if it is non-null and not equal to the empty string: for a null value
        /// the ?. yields null, and null == false is false.
        /// </summary>
        private EnuTagType matchType() {
            // Identification needs both the advRec and power defaults present, and it is checked
            // first. A set that also has an accThres default is therefore still Identification.
            if( properties.advRec.default_value?.Equals(string.Empty) == false
                && properties.power.default_value?.Equals(string.Empty) == false )
                return EnuTagType.Identification;
            // Sensors needs only the acceleration threshold default present.
            if( properties.accThres.default_value?.Equals(string.Empty) == false )
                return EnuTagType.Sensors;
            return EnuTagType.Unknown;
        }

        /// <summary>
        /// Serialises the sensors layout. Each property becomes a section of comma-joined
        /// attributes, built with the same helpers the parsers read from. The method also
        /// overwrites this.title as a side effect.
        /// </summary>
        private string toJsonSensors() {
            string json = string.Empty;

            // The attribute order inside each section is type, then min and max where present,
            // then enum where present, then default. The parsers look values up by key, so this
            // order does not matter for reading back.
            string name = string.Empty;
            name += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.name.type);
            name += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            name += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.name.default_value);
            // The "Name" section key is a literal here and in both parsers. Changing it in one
            // place alone would stop round trips from finding the section.
            name = Common.Json.DrareTo.concatAsSection("Name", name);

            string enable = string.Empty;
            enable += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.enable.type);
            enable += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            enable += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.enable.default_value);
            enable = Common.Json.DrareTo.concatAsSection(PROPERTY_ENABLE, enable);

            string nodeRole = string.Empty;
            nodeRole += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.noderole.type);
            nodeRole += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            nodeRole += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.noderole.default_value);
            nodeRole = Common.Json.DrareTo.concatAsSection(PROPERTY_NODE_ROLE_V3, nodeRole);

            string networkChannel = string.Empty;
            networkChannel += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.networkChannel.type);
            networkChannel += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            networkChannel += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.networkChannel.default_value);
            networkChannel = Common.Json.DrareTo.concatAsSection(PROPERTY_NETWORK_CHANNEL_V3, networkChannel);

            string networkID = string.Empty;
            networkID += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.networkID.type);
            networkID += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            networkID += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.networkID.default_value);
            networkID = Common.Json.DrareTo.concatAsSection(PROPERTY_NETWORK_ID_V3, networkID);

            string rtls = string.Empty;
            rtls += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.rtls.type);
            rtls += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            rtls += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.rtls.default_value);
            rtls = Common.Json.DrareTo.concatAsSection(PROPERTY_RTLS, rtls);

            string period = string.Empty;
            period += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.period.type);
            period += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // The range bounds are written from the int fields. The default is written from
            // default_value, which setDefaultValue filled when the text was parsed.
            period += Common.Json.DrareTo.concatAsAttribute(KEY_MIN, properties.period.minimum);
            period += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            period += Common.Json.DrareTo.concatAsAttribute(KEY_MAX, properties.period.maximum);
            period += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            period += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.period.default_value);
            period = Common.Json.DrareTo.concatAsSection(PROPERTY_PERIOD, period);

            string longSleepEN = string.Empty;
            longSleepEN += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.longSleepEN.type);
            longSleepEN += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            longSleepEN += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.longSleepEN.default_value);
            longSleepEN = Common.Json.DrareTo.concatAsSection(PROPERTY_LONG_SLEEP_ENABLE, longSleepEN);

            string longSleepPeriod = string.Empty;
            longSleepPeriod += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.longSleepPeriod.type);
            longSleepPeriod += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            longSleepPeriod += Common.Json.DrareTo.concatAsAttribute(KEY_MIN, properties.longSleepPeriod.minimum);
            longSleepPeriod += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            longSleepPeriod += Common.Json.DrareTo.concatAsAttribute(KEY_MAX, properties.longSleepPeriod.maximum);
            longSleepPeriod += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            longSleepPeriod += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.longSleepPeriod.default_value);
            longSleepPeriod = Common.Json.DrareTo.concatAsSection(PROPERTY_LONG_SLEEP_TIME, longSleepPeriod);

            string format = string.Empty;
            format += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.format.type);
            format += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // The enumeration values are written as one attribute under the enum key, alongside
            // type and default.
            format += Common.Json.DrareTo.concatAsAttribute(KEY_ENUM, properties.format.enumeration);
            format += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            format += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.format.default_value);
            format = Common.Json.DrareTo.concatAsSection(PROPERTY_FORMAT, format);

            string accTh = string.Empty;
            accTh += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.accThres.type);
            accTh += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            accTh += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.accThres.default_value);
            accTh = Common.Json.DrareTo.concatAsSection(PROPERTY_ACC_TH, accTh);

            // Sections are joined with separators after all but the last, so accTh is appended
            // without a trailing separator.
            string holderJson = string.Empty;
            holderJson += name + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += enable + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += nodeRole + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += networkChannel + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += networkID + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += rtls + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += period + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += longSleepEN + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += longSleepPeriod + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += format + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += accTh;

            // This local title shadows the field. The field gets the version constant, and the
            // local then holds the formatted title attribute built from it.
            string title = "";
            // Serialising always resets the field to the sensors title, whatever was parsed, so
            // firmwareVersion and title can differ afterwards.
            this.title = KEY_TITLE_VERSION_SENSOR;
            title += Common.Json.DrareTo.concatAsAttribute(KEY_TITLE, this.title);
            // All property sections are nested under the properties key, while the title stays a
            // sibling attribute at the outer level.
            holderJson = Common.Json.DrareTo.concatAsSection(KEY_PROPERTIES, holderJson);

            // Final order: title attribute, separator, then the properties section.
            json = json + title + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE + holderJson;
            // The whole body is wrapped once more, with string.Empty passed as the section key.
            json = Common.Json.DrareTo.concatAsSection(string.Empty, json);
            return json;
        }

        /// <summary>
        /// Serialises the identification layout. Its first nine sections match toJsonSensors; it
        /// then adds BLE advertising, BLE name, power and advRec instead of format and threshold,
        /// and it sets this.title to the identification constant.
        /// </summary>
        private string toJsonIdentification() {
            string json = string.Empty;

            string name = string.Empty;
            name += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.name.type);
            name += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            name += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.name.default_value);
            name = Common.Json.DrareTo.concatAsSection("Name", name);

            string enable = string.Empty;
            enable += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.enable.type);
            enable += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            enable += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.enable.default_value);
            enable = Common.Json.DrareTo.concatAsSection(PROPERTY_ENABLE, enable);

            string nodeRole = string.Empty;
            nodeRole += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.noderole.type);
            nodeRole += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            nodeRole += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.noderole.default_value);
            nodeRole = Common.Json.DrareTo.concatAsSection(PROPERTY_NODE_ROLE_V3, nodeRole);

            string networkChannel = string.Empty;
            networkChannel += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.networkChannel.type);
            networkChannel += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            networkChannel += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.networkChannel.default_value);
            networkChannel = Common.Json.DrareTo.concatAsSection(PROPERTY_NETWORK_CHANNEL_V3, networkChannel);

            string networkID = string.Empty;
            networkID += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.networkID.type);
            networkID += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            networkID += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.networkID.default_value);
            networkID = Common.Json.DrareTo.concatAsSection(PROPERTY_NETWORK_ID_V3, networkID);

            string rtls = string.Empty;
            rtls += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.rtls.type);
            rtls += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            rtls += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.rtls.default_value);
            rtls = Common.Json.DrareTo.concatAsSection(PROPERTY_RTLS, rtls);

            string period = string.Empty;
            period += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.period.type);
            period += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            period += Common.Json.DrareTo.concatAsAttribute(KEY_MIN, properties.period.minimum);
            period += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            period += Common.Json.DrareTo.concatAsAttribute(KEY_MAX, properties.period.maximum);
            period += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            period += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.period.default_value);
            period = Common.Json.DrareTo.concatAsSection(PROPERTY_PERIOD, period);

            string longSleepEN = string.Empty;
            longSleepEN += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.longSleepEN.type);
            longSleepEN += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            longSleepEN += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.longSleepEN.default_value);
            longSleepEN = Common.Json.DrareTo.concatAsSection(PROPERTY_LONG_SLEEP_ENABLE, longSleepEN);

            string longSleepPeriod = string.Empty;
            longSleepPeriod += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.longSleepPeriod.type);
            longSleepPeriod += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            longSleepPeriod += Common.Json.DrareTo.concatAsAttribute(KEY_MIN, properties.longSleepPeriod.minimum);
            longSleepPeriod += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            longSleepPeriod += Common.Json.DrareTo.concatAsAttribute(KEY_MAX, properties.longSleepPeriod.maximum);
            longSleepPeriod += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            longSleepPeriod += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.longSleepPeriod.default_value);
            longSleepPeriod = Common.Json.DrareTo.concatAsSection(PROPERTY_LONG_SLEEP_TIME, longSleepPeriod);

            string bleAdv = string.Empty;
            bleAdv += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.bleAdv.type);
            bleAdv += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            bleAdv += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.bleAdv.default_value);
            bleAdv = Common.Json.DrareTo.concatAsSection(PROPERTY_BLE_ADV, bleAdv);

            string bleName = string.Empty;
            bleName += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.bleName.type);
            bleName += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            bleName += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.bleName.default_value);
            bleName = Common.Json.DrareTo.concatAsSection(PROPERTY_BLE_NAME, bleName);

            // The power section follows the same type, enum, default pattern as the format section
            // in the sensors layout.
            string holder01 = "";
            holder01 += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.power.type);
            holder01 += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holder01 += Common.Json.DrareTo.concatAsAttribute(KEY_ENUM, properties.power.enumeration);
            holder01 += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holder01 += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.power.default_value);
            holder01 = Common.Json.DrareTo.concatAsSection(PROPERTY_POWER, holder01);

            // The advRec section uses the same type, min, max, default pattern as Period.
            string holder = string.Empty;
            holder += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.advRec.type);
            holder += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holder += Common.Json.DrareTo.concatAsAttribute(KEY_MIN, properties.advRec.minimum);
            holder += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holder += Common.Json.DrareTo.concatAsAttribute(KEY_MAX, properties.advRec.maximum);
            holder += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holder += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.advRec.default_value);
            holder = Common.Json.DrareTo.concatAsSection(PROPERTY_ADV_REC, holder);

            // Sections are joined with a separator after all but the last one, advRec.
            string holderJson = string.Empty;
            holderJson += name + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += enable + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += nodeRole + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += networkChannel + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += networkID + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += rtls + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += period + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += longSleepEN + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += longSleepPeriod + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += bleAdv + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += bleName + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += holder01 + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            holderJson += holder;

            string title = "";
            // Overwrites the field with the identification title on every call, like the sensors
            // serialiser does with its own constant.
            this.title = KEY_TITLE_VERSION_ID;
            title += Common.Json.DrareTo.concatAsAttribute(KEY_TITLE, this.title);
            holderJson = Common.Json.DrareTo.concatAsSection(KEY_PROPERTIES, holderJson);

            json = json + title + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE + holderJson;
            json = Common.Json.DrareTo.concatAsSection(string.Empty, json);
            return json;
        }

        /// <summary>
        /// Serialises the instance using the stored layout. It returns an empty string when the
        /// layout is still Unknown after inference.
        /// </summary>
        public override string toJson() {
            // Inference runs only when type is Unknown. Its result is kept, so later calls skip
            // matchType even if the defaults have changed since.
            if( type.Equals( EnuTagType.Unknown ) )
                type = matchType();
            if( type.Equals( EnuTagType.Identification ) )
                return toJsonIdentification();
            else if( type.Equals( EnuTagType.Sensors ) )
                return toJsonSensors();
            // Reached when neither set of defaults is present, for example on an instance that has
            // never been parsed or filled in.
            return string.Empty;
        }

        /// <summary>
        /// Compares by exact runtime type, then by whatever ObjectEquality.ObjectEquals compares.
        /// </summary>
        public override bool Equals(object o) {
            if (o == null) {
                return false;
            }

            // Exact type match, not an is-check: an instance of a subclass is never equal to a
            // TagWleConfigV004, even when its fields are identical.
            if (!o.GetType().Equals(typeof(TagWleConfigV004))) {
                return false;
            }

            return JalnotorSoftwareCommon.Tools.Equality.ObjectEquality.ObjectEquals(this, o);
        }

        /// <summary>
        /// Mixes three string hashes by repeated shift-by-two and add. With firmwareVersion hash 1,
        /// title hash 2 and json hash 3: 17 &lt;&lt; 2 = 68, 68 + 1 = 69, 69 &lt;&lt; 2 = 276, 276
        /// + 2 = 278, 278 &lt;&lt; 2 = 1112, and 1112 + 3 = 1115. In the default unchecked context,
        /// overflow wraps around instead of throwing.
        /// </summary>
        public override int GetHashCode() {
            // toJson runs first. It can set type through matchType and it sets title to a version
            // constant, so the title hash below uses that constant, not the parsed title.
            string json = this.toJson();
            // Shifting by two before each addition makes the result depend on which field each
            // hash comes from, not only on the sum of the three hashes.
            return (((((17 << 2) + firmwareVersion.GetHashCode()) << 2) + title.GetHashCode()) << 2) + json.GetHashCode();
        }
    }

}
