/*
 * Converts a tag's BLE configuration between a JSON-style text and the inherited properties
 * object, using one of two layouts: identification (beacon identifiers) or sensors (logging and
 * acceleration). fromJson classifies the text by which property key names it contains, stores that
 * kind in the type field, and hands the text to the matching parser. toJson reuses the stored
 * kind, or infers one from which default values are filled in when it is Unknown, and hands off to
 * the matching writer. Parsers read each property section through DrareTo and skip any property
 * whose extracted section is empty. Writers emit every section of their layout and set title to
 * "v0.9" as a side effect.
 */
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using System;
using System.Linq;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration
{
    /// <summary>
    /// Reads and writes the inherited title, firmwareVersion and properties members and uses the
    /// inherited PROPERTY_* and KEY_* key names. Both layouts share these members.
    /// </summary>
    public class TagBleConfigV09 : TagBleConfig
    {
        /// <summary>
        /// Both writers copy this string into the title field and write it as the title attribute.
        /// It replaces any title that a parser read earlier.
        /// </summary>
        protected const string KEY_TITLE_VERSION = "v0.9";
        /// <summary>
        /// Set by every fromJson call, even when the result is Unknown, and read by toJson. This
        /// makes a parsed object serialize back in the same layout. A later toJson keeps that
        /// layout even if the properties have been edited since.
        /// </summary>
        protected EnuTagType type;

        public TagBleConfigV09()
        {
            /* No-op. */
        }

        /// <summary>
        /// Returns false without touching any property when the text matches neither layout.
        /// Otherwise it returns the parser's result. _json must not be null, because checkType
        /// calls Contains on it before any other check.
        /// </summary>
        public override bool fromJson(string _json)
        {
            type = checkType(_json);

            // The order of these checks does not matter, because checkType already resolves text
            // that matches both layouts to Identification.
            if (type.Equals(EnuTagType.Identification))
            {
                return fromJsonIdentification(_json);
            }
            else if (type.Equals(EnuTagType.Sensors))
            {
                return fromJsonSensors(_json);
            }
            return false;
        }

        public override string toJson()
        {
            // Inference runs only when no layout is known, for example on an object filled in by
            // code instead of parsed, or after fromJson saw Unknown text. The inferred kind is
            // stored, so later calls skip matchType.
            if (type.Equals(EnuTagType.Unknown))
            {
                type = matchType();
            }
            if (type.Equals(EnuTagType.Identification))
            {
                return toJsonIdentification();
            }
            else if (type.Equals(EnuTagType.Sensors))
            {
                return toJsonSensors();
            }
            // Reached when neither the stored nor the inferred kind names a layout. Callers get an
            // empty string, not an exception.
            return string.Empty;
        }

        /// <summary>
        /// This parser is public and can be called directly, which skips checkType and leaves the
        /// type field unchanged. An empty string returns false. Any other text returns true even if
        /// none of the sections are found. Properties whose sections are missing keep their
        /// previous values.
        /// </summary>
        public bool fromJsonIdentification(string _json)
        {
            if (_json.Equals(""))
            {
                return false;
            }

            // The same title string goes into both title and firmwareVersion.
            title = DrareTo.getValueFromKey(KEY_TITLE, _json);
            firmwareVersion = title;

            string name = DrareTo.extractSectionFromKey(PROPERTY_NAME, _json);
            if (!name.Equals(string.Empty))
            {
                properties.name.type = DrareTo.getValueFromKey(KEY_TYPE, name);
                // Each section keeps its starting value under the "init" key. Here it is stored as
                // the raw string, with no conversion.
                properties.name.default_value = DrareTo.getValueFromKey("init", name);
            }

            string enable = DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
            if (!enable.Equals(string.Empty))
            {
                properties.enable.type = DrareTo.getValueFromKey(KEY_TYPE, enable);
                string v_enb = DrareTo.getValueFromKey("init", enable);
                bool value_enb = false;
                // bool.TryParse ignores case, so "True" and "true" both give true. On failure it
                // sets the out value to false, so "1" or a missing value stores false.
                bool.TryParse(v_enb, out value_enb);
                properties.enable.default_value = value_enb;
            }

            string power = DrareTo.extractSectionFromKey(PROPERTY_POWER, _json);
            if (!power.Equals(string.Empty))
            {
                string v_pw = DrareTo.getValueFromKey("init", power);
                int value_pw = 0;
                // int.TryParse sets value_pw to 0 on failure. For example "-4" gives -4, while
                // "4.0" or an empty value gives 0.
                int.TryParse(v_pw, out value_pw);
                // The allowed power levels are read as a list of integers from the enum key. They
                // are set before the default value.
                properties.power.setEnumerationValues(DrareTo.getIntValuesFromKey(PROPERTY_POWER, KEY_ENUM, power));
                properties.power.type = DrareTo.getValueFromKey(KEY_TYPE, power);
                properties.power.setDefaultValue(value_pw);
            }

            string format = DrareTo.extractSectionFromKey(PROPERTY_FORMAT, _json);
            if (!format.Equals(string.Empty))
            {
                properties.format.type = DrareTo.getValueFromKey(KEY_TYPE, format);
                // Unlike power, the allowed formats are kept as strings.
                properties.format.setEnumerationValues(DrareTo.GetStringValuesFromKey(PROPERTY_FORMAT, KEY_ENUM, format));
                properties.format.default_value = DrareTo.getValueFromKey("init", format);
            }

            string interval = DrareTo.extractSectionFromKey(PROPERTY_ADVERTISING_INTERVAL, _json);
            if (!interval.Equals(string.Empty))
            {
                // This local type hides the type field, so inside this block it names the
                // interval's type string. The field holding the layout kind is not changed here.
                string type = DrareTo.getValueFromKey(KEY_TYPE, interval);
                string sMin = DrareTo.getValueFromKey(KEY_MIN, interval);
                string sMax = DrareTo.getValueFromKey(KEY_MAX, interval);
                string sInit = DrareTo.getValueFromKey("init", interval);

                double value = 0;

                // Minimum, maximum and initial interval are read as doubles through
                // CultureToolbox, whereas power and log interval use int.TryParse.
                properties.d_advertising_value.minimum = CultureToolbox.getDouble(sMin);
                properties.d_advertising_value.maximum = CultureToolbox.getDouble(sMax);
                value = CultureToolbox.getDouble(sInit);
                properties.d_advertising_value.type = type;
                properties.d_advertising_value.setDefaultValue(value);
            }

            string uuid = DrareTo.extractSectionFromKey(PROPERTY_UUID, _json);
            if (!uuid.Equals(string.Empty))
            {
                properties.uuid.type = DrareTo.getValueFromKey(KEY_TYPE, uuid);
                // UUID, major, minor, bid and nid are all stored as raw strings with no parsing or
                // validation. checkType needs all five keys present to pick this layout.
                properties.uuid.default_value = DrareTo.getValueFromKey("init", uuid);
            }

            string major = DrareTo.extractSectionFromKey(PROPERTY_MAJOR, _json);
            if (!major.Equals(string.Empty))
            {
                properties.major.type = DrareTo.getValueFromKey(KEY_TYPE, major);
                properties.major.default_value = DrareTo.getValueFromKey("init", major);
            }

            string minor = DrareTo.extractSectionFromKey(PROPERTY_MINOR, _json);
            if (!minor.Equals(string.Empty))
            {
                properties.minor.type = DrareTo.getValueFromKey(KEY_TYPE, minor);
                properties.minor.default_value = DrareTo.getValueFromKey("init", minor);
            }

            string bid = DrareTo.extractSectionFromKey(PROPERTY_BID, _json);
            if (!bid.Equals(string.Empty))
            {
                properties.bid.type = DrareTo.getValueFromKey(KEY_TYPE, bid);
                properties.bid.default_value = DrareTo.getValueFromKey("init", bid);
            }

            string nid = DrareTo.extractSectionFromKey(PROPERTY_NID, _json);
            if (!nid.Equals(string.Empty))
            {
                properties.nid.type = DrareTo.getValueFromKey(KEY_TYPE, nid);
                properties.nid.default_value = DrareTo.getValueFromKey("init", nid);
            }

            // The result only reports that the input was not empty. It says nothing about how many
            // properties were found.
            return true;
        }

        /// <summary>
        /// Each section is built as attributes joined by JSON_SEP_INTER_ATTRIBUTE and then wrapped
        /// by concatAsSection under its property key. All ten sections are written even if their
        /// values were never parsed. The emitted order (name, enable, power, format, interval,
        /// uuid, major, minor, nid, bid) differs from the build order.
        /// </summary>
        private string toJsonIdentification()
        {
            string _json = "";

            // Advertising interval
            string advertising_interval = "";
            advertising_interval += DrareTo.concatAsAttribute(KEY_TYPE, properties.d_advertising_value.type);
            advertising_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            advertising_interval += DrareTo.concatAsAttribute(KEY_MIN, properties.d_advertising_value.minimum);
            advertising_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            advertising_interval += DrareTo.concatAsAttribute(KEY_MAX, properties.d_advertising_value.maximum);
            advertising_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            advertising_interval += DrareTo.concatAsAttribute("init", properties.d_advertising_value.default_value);
            // The interval section has four attributes (type, min, max, init) and three separators
            // between them. The numbers come from the double fields through concatAsAttribute.
            advertising_interval = DrareTo.concatAsSection(PROPERTY_ADVERTISING_INTERVAL, advertising_interval);

            // TX power
            string tx_power = "";
            tx_power += DrareTo.concatAsAttribute(KEY_TYPE, properties.power.type);
            tx_power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // The whole enumeration list is passed to concatAsAttribute as one value, so the list
            // formatting is done there.
            tx_power += DrareTo.concatAsAttribute(KEY_ENUM, properties.power.enumeration);
            tx_power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tx_power += DrareTo.concatAsAttribute("init", properties.power.default_value);
            tx_power = DrareTo.concatAsSection(PROPERTY_POWER, tx_power);

            // format
            string format = "";
            format += DrareTo.concatAsAttribute(KEY_TYPE, properties.format.type);
            format += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            format += DrareTo.concatAsAttribute(KEY_ENUM, properties.format.enumeration);
            format += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            format += DrareTo.concatAsAttribute("init", properties.format.default_value);
            format = DrareTo.concatAsSection(PROPERTY_FORMAT, format);

            // enable
            string enable = "";
            enable += DrareTo.concatAsAttribute(KEY_TYPE, properties.enable.type);
            enable += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            enable += DrareTo.concatAsAttribute("init", properties.enable.default_value);
            enable = DrareTo.concatAsSection(PROPERTY_ENABLE, enable);

            // Name
            string name = "";
            name += DrareTo.concatAsAttribute(KEY_TYPE, properties.name.type);
            name += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            name += DrareTo.concatAsAttribute("init", properties.name.default_value);
            name = DrareTo.concatAsSection(PROPERTY_NAME, name);

            // UUID
            string uuid = "";
            uuid += DrareTo.concatAsAttribute(KEY_TYPE, properties.uuid.type);
            uuid += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            uuid += DrareTo.concatAsAttribute("init", properties.uuid.default_value);
            uuid = DrareTo.concatAsSection(PROPERTY_UUID, uuid);

            // Major
            string major = "";
            major += DrareTo.concatAsAttribute(KEY_TYPE, properties.major.type);
            major += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            major += DrareTo.concatAsAttribute("init", properties.major.default_value);
            major = DrareTo.concatAsSection(PROPERTY_MAJOR, major);

            // Minor
            string minor = "";
            minor += DrareTo.concatAsAttribute(KEY_TYPE, properties.minor.type);
            minor += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            minor += DrareTo.concatAsAttribute("init", properties.minor.default_value);
            minor = DrareTo.concatAsSection(PROPERTY_MINOR, minor);

            // nid
            string nid = "";
            nid += DrareTo.concatAsAttribute(KEY_TYPE, properties.nid.type);
            nid += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            nid += DrareTo.concatAsAttribute("init", properties.nid.default_value);
            nid = DrareTo.concatAsSection(PROPERTY_NID, nid);

            // bid
            string bid = "";
            bid += DrareTo.concatAsAttribute(KEY_TYPE, properties.bid.type);
            bid += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            bid += DrareTo.concatAsAttribute("init", properties.bid.default_value);
            bid = DrareTo.concatAsSection(PROPERTY_BID, bid);

            // Properties
            string props = "";
            // Every section except the last is followed by a separator. A new section therefore
            // needs a separator after whatever section comes before it.
            props += name + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += enable + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += tx_power + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += format + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += advertising_interval + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += uuid + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += major + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += minor + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += nid + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += bid;

            string title = "";
            // This assignment changes the object's title as a side effect of serializing.
            // firmwareVersion keeps the value the parser read.
            this.title = KEY_TITLE_VERSION;
            title += DrareTo.concatAsAttribute(KEY_TITLE, this.title);
            // The ten sections are wrapped together under the properties key. That block then sits
            // next to the title attribute.
            props = DrareTo.concatAsSection(KEY_PROPERTIES, props);

            _json += title + DrareTo.JSON_SEP_INTER_ATTRIBUTE + props;
            // An empty key wraps the title and properties as the unnamed outermost object.
            _json = DrareTo.concatAsSection("", _json);

            return _json;
        }

        /// <summary>
        /// Same rules as fromJsonIdentification: empty text returns false, anything else returns
        /// true, and missing sections leave properties unchanged. The first five sections are read
        /// the same way as in that parser. It then reads log interval, log enable and acceleration
        /// threshold. The axis configuration key is used by checkType but is not read here.
        /// </summary>
        public bool fromJsonSensors(string _json)
        {
            if (_json.Equals(""))
            {
                return false;
            }

            title = DrareTo.getValueFromKey(KEY_TITLE, _json);
            firmwareVersion = title;

            string name = DrareTo.extractSectionFromKey(PROPERTY_NAME, _json);
            if (!name.Equals(string.Empty))
            {
                properties.name.type = DrareTo.getValueFromKey(KEY_TYPE, name);
                properties.name.default_value = DrareTo.getValueFromKey("init", name);
            }

            string enable = DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
            if (!enable.Equals(string.Empty))
            {
                properties.enable.type = DrareTo.getValueFromKey(KEY_TYPE, enable);
                string v_enb = DrareTo.getValueFromKey("init", enable);
                bool value_enb = false;
                bool.TryParse(v_enb, out value_enb);
                properties.enable.default_value = value_enb;
            }

            string power = DrareTo.extractSectionFromKey(PROPERTY_POWER, _json);
            if (!power.Equals(string.Empty))
            {
                string v_pw = DrareTo.getValueFromKey("init", power);
                int value_pw = 0;
                int.TryParse(v_pw, out value_pw);
                properties.power.setEnumerationValues(DrareTo.getIntValuesFromKey(PROPERTY_POWER, KEY_ENUM, power));
                properties.power.type = DrareTo.getValueFromKey(KEY_TYPE, power);
                properties.power.setDefaultValue(value_pw);
            }

            string format = DrareTo.extractSectionFromKey(PROPERTY_FORMAT, _json);
            if (!format.Equals(string.Empty))
            {
                properties.format.type = DrareTo.getValueFromKey(KEY_TYPE, format);
                properties.format.setEnumerationValues(DrareTo.GetStringValuesFromKey(PROPERTY_FORMAT, KEY_ENUM, format));
                properties.format.default_value = DrareTo.getValueFromKey("init", format);
            }

            string interval = DrareTo.extractSectionFromKey(PROPERTY_ADVERTISING_INTERVAL, _json);
            if (!interval.Equals(string.Empty))
            {
                // This local type again hides the type field. Only the interval's type string is
                // assigned in this block.
                string type = DrareTo.getValueFromKey(KEY_TYPE, interval);
                string sMin = DrareTo.getValueFromKey(KEY_MIN, interval);
                string sMax = DrareTo.getValueFromKey(KEY_MAX, interval);
                string sInit = DrareTo.getValueFromKey("init", interval);

                double value = 0;

                properties.d_advertising_value.minimum = CultureToolbox.getDouble(sMin);
                properties.d_advertising_value.maximum = CultureToolbox.getDouble(sMax);
                value = CultureToolbox.getDouble(sInit);
                properties.d_advertising_value.type = type;
                properties.d_advertising_value.setDefaultValue(value);
            }

            string log = DrareTo.extractSectionFromKey(PROPERTY_LOG_INTERVAL, _json);
            if (!log.Equals(string.Empty))
            {
                string type = DrareTo.getValueFromKey(KEY_TYPE, log);
                string sMin = DrareTo.getValueFromKey(KEY_MIN, log);
                string sMax = DrareTo.getValueFromKey(KEY_MAX, log);
                string sInit = DrareTo.getValueFromKey("init", log);

                int value = 0;

                // TryParse writes straight into the minimum and maximum fields. An unparsable
                // value such as "10.5" or "abc" resets that bound to 0 instead of keeping its
                // earlier value.
                int.TryParse(sMin, out properties.log_interval.minimum);
                int.TryParse(sMax, out properties.log_interval.maximum);
                // The initial log interval goes through a local first and is applied with
                // setDefaultValue. The bounds, by contrast, are assigned directly.
                int.TryParse(sInit, out value);
                properties.log_interval.type = type;
                properties.log_interval.setDefaultValue(value);
            }

            string log_enable = DrareTo.extractSectionFromKey(PROPERTY_LOG_ENABLE, _json);
            if (!log_enable.Equals(string.Empty))
            {
                properties.log_enable.type = DrareTo.getValueFromKey(KEY_TYPE, log_enable);
                string sVal = DrareTo.getValueFromKey("init", log_enable);
                bool value = false;
                // On failure the out value is false, so an absent or malformed value disables
                // logging by default.
                bool.TryParse(sVal, out value);
                properties.log_enable.default_value = value;
            }

            string acc_threshold = DrareTo.extractSectionFromKey(PROPERTY_ACCELERATION_THRESHOLD,
                _json);
            if (!acc_threshold.Equals(string.Empty))
            {
                properties.acceleration_threshold.type = DrareTo.getValueFromKey(KEY_TYPE, acc_threshold);
                // The acceleration threshold is stored as its raw string. matchType treats a
                // non-empty value here as a sign of the sensors layout.
                properties.acceleration_threshold.default_value
                    = DrareTo.getValueFromKey("init", acc_threshold);
            }

            return true;
        }

        /// <summary>
        /// Builds the sensors layout in the same way as toJsonIdentification. It writes eight
        /// sections in the order name, enable, power, format, interval, log enable, log interval
        /// and acceleration threshold. The beacon identifier sections are never written here.
        /// </summary>
        private string toJsonSensors()
        {
            string _json = "";

            // Advertising interval
            string advertising_interval = "";
            advertising_interval += DrareTo.concatAsAttribute(KEY_TYPE, properties.d_advertising_value.type);
            advertising_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            advertising_interval += DrareTo.concatAsAttribute(KEY_MIN, properties.d_advertising_value.minimum);
            advertising_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            advertising_interval += DrareTo.concatAsAttribute(KEY_MAX, properties.d_advertising_value.maximum);
            advertising_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            advertising_interval += DrareTo.concatAsAttribute("init", properties.d_advertising_value.default_value);
            advertising_interval = DrareTo.concatAsSection(PROPERTY_ADVERTISING_INTERVAL, advertising_interval);

            // TX power
            string tx_power = "";
            tx_power += DrareTo.concatAsAttribute(KEY_TYPE, properties.power.type);
            tx_power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tx_power += DrareTo.concatAsAttribute(KEY_ENUM, properties.power.enumeration);
            tx_power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tx_power += DrareTo.concatAsAttribute("init", properties.power.default_value);
            tx_power = DrareTo.concatAsSection(PROPERTY_POWER, tx_power);

            // format
            string format = "";
            format += DrareTo.concatAsAttribute(KEY_TYPE, properties.format.type);
            format += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            format += DrareTo.concatAsAttribute(KEY_ENUM, properties.format.enumeration);
            format += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            format += DrareTo.concatAsAttribute("init", properties.format.default_value);
            format = DrareTo.concatAsSection(PROPERTY_FORMAT, format);

            // enable
            string enable = "";
            enable += DrareTo.concatAsAttribute(KEY_TYPE, properties.enable.type);
            enable += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            enable += DrareTo.concatAsAttribute("init", properties.enable.default_value);
            enable = DrareTo.concatAsSection(PROPERTY_ENABLE, enable);

            // Name
            string name = "";
            name += DrareTo.concatAsAttribute(KEY_TYPE, properties.name.type);
            name += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            name += DrareTo.concatAsAttribute("init", properties.name.default_value);
            name = DrareTo.concatAsSection(PROPERTY_NAME, name);

            // log enable
            string log_enable = "";
            log_enable += DrareTo.concatAsAttribute(KEY_TYPE, properties.log_enable.type);
            log_enable += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            log_enable += DrareTo.concatAsAttribute("init", properties.log_enable.default_value);
            log_enable = DrareTo.concatAsSection(PROPERTY_LOG_ENABLE, log_enable);

            // log_interval
            string log_interval = "";
            log_interval += DrareTo.concatAsAttribute(KEY_TYPE, properties.log_interval.type);
            log_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // Log interval bounds are written from the int fields, while the advertising interval
            // bounds above come from doubles.
            log_interval += DrareTo.concatAsAttribute(KEY_MIN, properties.log_interval.minimum);
            log_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            log_interval += DrareTo.concatAsAttribute(KEY_MAX, properties.log_interval.maximum);
            log_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            log_interval += DrareTo.concatAsAttribute("init", properties.log_interval.default_value);
            log_interval = DrareTo.concatAsSection(PROPERTY_LOG_INTERVAL, log_interval);

            // acc threshold
            string acc_threshold = "";
            acc_threshold += DrareTo.concatAsAttribute(KEY_TYPE, properties.acceleration_threshold.type);
            acc_threshold += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            acc_threshold += DrareTo.concatAsAttribute("init", properties.acceleration_threshold.default_value);
            acc_threshold = DrareTo.concatAsSection(PROPERTY_ACCELERATION_THRESHOLD, acc_threshold);

            // Properties
            string props = "";
            props += name + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += enable + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += tx_power + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += format + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += advertising_interval + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += log_enable + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            props += log_interval + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // The acceleration threshold section comes last and has no trailing separator.
            props += acc_threshold;

            string title = "";
            // As in the identification writer, title is overwritten with the version string here.
            this.title = KEY_TITLE_VERSION;
            title += DrareTo.concatAsAttribute(KEY_TITLE, this.title);
            props = DrareTo.concatAsSection(KEY_PROPERTIES, props);

            _json += title + DrareTo.JSON_SEP_INTER_ATTRIBUTE + props;
            _json = DrareTo.concatAsSection("", _json);

            return _json;
        }

        /// <summary>
        /// Classifies by plain substring search for key names anywhere in the text, not by parsing
        /// its structure, so a value that happens to contain a key name also counts. Identification
        /// needs all five identifier keys. Sensors needs both log keys, or either the acceleration
        /// threshold or the axis configuration key. For example, text with uuid, major, minor and
        /// nid but no bid, plus an acceleration threshold, is classified as Sensors.
        /// </summary>
        public static EnuTagType checkType(string json)
        {
            if (json.Contains(PROPERTY_UUID)
                && json.Contains(PROPERTY_MAJOR)
                && json.Contains(PROPERTY_MINOR)
                && json.Contains(PROPERTY_NID)
                && json.Contains(PROPERTY_BID))
            {
                // This check runs first, so text with all five identifier keys and also sensor
                // keys is treated as Identification.
                return EnuTagType.Identification;
            }
            else if ((json.Contains(PROPERTY_LOG_INTERVAL) && json.Contains(PROPERTY_LOG_ENABLE))
                    || json.Contains(PROPERTY_ACCELERATION_THRESHOLD)
                    || json.Contains(PROPERTY_AXIS_CONFIGURATION))
            {
                return EnuTagType.Sensors;
            }
            return EnuTagType.Unknown;
        }
        
        /// <summary>
        /// Infers the layout from property values rather than from text. A default value counts as
        /// set only when it is neither null nor empty. Either uuid, major and minor together, or
        /// nid and bid together, give Identification. Otherwise a set acceleration threshold gives
        /// Sensors.
        /// </summary>
        private EnuTagType matchType()
        {
            // For a null value, ?.Equals returns null, and null == false is false. So null counts
            // as unset, the same as an empty string.
            if (properties.uuid.default_value?.Equals(string.Empty) == false
                && properties.major.default_value?.Equals(string.Empty) == false
                && properties.minor.default_value?.Equals(string.Empty) == false)
            {
                return EnuTagType.Identification;
            }

            // Identification is also chosen when only nid and bid are filled, even if uuid, major
            // or minor are empty.
            if (properties.nid.default_value?.Equals(string.Empty) == false
                && properties.bid.default_value?.Equals(string.Empty) == false)
            {
                return EnuTagType.Identification;
            }

            // Only the acceleration threshold is checked for sensors here. Log settings alone
            // leave the kind Unknown.
            if (properties.acceleration_threshold.default_value?.Equals(string.Empty) == false)
            {
                return EnuTagType.Sensors;
            }

            // With Unknown, toJson returns an empty string and keeps type Unknown, so later calls
            // try this inference again.
            return EnuTagType.Unknown;
        }
    }
}
