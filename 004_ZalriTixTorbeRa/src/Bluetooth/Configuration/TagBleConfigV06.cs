/*
 * Reads and writes the version 0.6 tag Bluetooth configuration text, using the DrareTo helpers to
 * pull sections and key values out of a string and to build them back up. fromJson fills the
 * inherited title, firmwareVersion and properties fields one section at a time, and leaves any
 * property whose section is absent untouched. toJson serializes those same fields into one outer
 * section that holds a title attribute and a properties section. Numeric and boolean initial
 * values are parsed leniently, so bad text becomes 0 or false rather than an error. The two
 * methods share state only through the inherited fields, so toJson writes whatever fromJson or
 * other code last stored there.
 */
using System;
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration {
    //  Format version 0.6
	public class TagBleConfigV06 : TagBleConfig {

        public TagBleConfigV06() {
		}

        /// <summary>
        /// Populates the inherited properties from _json and reports success. It returns false only
        /// for an empty string and true for any other text, even text with no recognized sections,
        /// so callers cannot rely on the result alone to tell whether anything was read.
        /// </summary>
        public override bool fromJson(string _json) {
            if( _json.Equals("") ) {
                return false;
            }

            // The title value is stored twice, as title and as firmwareVersion, so both fields
            // match after a parse.
            title = DrareTo.getValueFromKey(KEY_TITLE, _json);
            firmwareVersion = title;

            // Each property follows the same pattern: extract its section, then read the type and
            // the "init" value only when that section is non-empty. An absent section leaves the
            // property's previous type and default as they were rather than resetting them.
            string name = DrareTo.extractSectionFromKey(PROPERTY_NAME, _json);
            if ( !name.Equals(string.Empty))
            {
                properties.name.type = DrareTo.getValueFromKey(KEY_TYPE, name);
                properties.name.default_value = DrareTo.getValueFromKey("init", name);
            }

            string enable = DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
            if (!enable.Equals(string.Empty))
            {
                // bool.TryParse accepts "true" or "false" in any letter case. Anything else,
                // including a missing init value, leaves enableValue false, so a malformed default
                // silently means disabled.
                bool enableValue = false;
                bool.TryParse( DrareTo.getValueFromKey("init", enable), out enableValue );

                properties.enable.type = DrareTo.getValueFromKey(KEY_TYPE, enable);
                properties.enable.setDefaultValue( enableValue );
            }

            string power = DrareTo.extractSectionFromKey(PROPERTY_POWER, _json);
            if (!power.Equals(string.Empty))
            {
                string powerValue = DrareTo.getValueFromKey("init", power);
                // A non-numeric or absent init gives 0 here, because int.TryParse writes 0 to its
                // out value on failure.
                int powerValueInt = 0;
                int.TryParse(powerValue, out powerValueInt);

                // The allowed power levels are read as integers from the enum key inside the power
                // section, while format below reads its enum as strings.
                properties.power.setEnumerationValues( DrareTo.getIntValuesFromKey(PROPERTY_POWER, KEY_ENUM, power) );
                properties.power.type    = DrareTo.getValueFromKey(KEY_TYPE, power);
                properties.power.setDefaultValue(powerValueInt);
            }

            string format = DrareTo.extractSectionFromKey(PROPERTY_FORMAT, _json);
            if (!format.Equals(string.Empty))
            {
                properties.format.type = DrareTo.getValueFromKey(KEY_TYPE, format);
                properties.format.setEnumerationValues(DrareTo.GetStringValuesFromKey(PROPERTY_FORMAT, KEY_ENUM, format));
                properties.format.default_value = DrareTo.getValueFromKey("init", format);
            }

            // Min, max and init are parsed independently, and each falls back to 0. For example,
            // min "100", max "abc" and init "250" store minimum 100, maximum 0 and default 250.
            string adverting_interval = DrareTo.extractSectionFromKey(PROPERTY_ADVERTISING_INTERVAL, _json);
            if (!adverting_interval.Equals(string.Empty))
            {
                string type  = DrareTo.getValueFromKey(KEY_TYPE, adverting_interval);
                string min  = DrareTo.getValueFromKey(KEY_MIN, adverting_interval);
                string max  = DrareTo.getValueFromKey(KEY_MAX, adverting_interval);
                string init = DrareTo.getValueFromKey("init", adverting_interval);

                int minInt = 0, maxInt = 0, initInt = 0;
                int.TryParse( min, out minInt);
                int.TryParse(max, out maxInt);
                int.TryParse(init, out initInt);

                properties.advertising_interval.type = type;
                properties.advertising_interval.minimum = minInt;
                properties.advertising_interval.maximum = maxInt;
                properties.advertising_interval.setDefaultValue(initInt);
            }

            // This is the same parse as the advertising interval, applied to the log interval
            // section. toJson writes this section back only when its default value is non-null.
            string log_interval = DrareTo.extractSectionFromKey(PROPERTY_LOG_INTERVAL, _json);
            if (!log_interval.Equals(string.Empty))
            {
                string type  = DrareTo.getValueFromKey(KEY_TYPE, log_interval);
                string min  = DrareTo.getValueFromKey(KEY_MIN, log_interval);
                string max  = DrareTo.getValueFromKey(KEY_MAX, log_interval);
                string init = DrareTo.getValueFromKey("init", log_interval);

                int minInt = 0, maxInt = 0, initInt = 0;
                int.TryParse(min,  out minInt);
                int.TryParse(max,  out maxInt);
                int.TryParse(init, out initInt);

                properties.log_interval.type    = type;
                properties.log_interval.minimum = minInt;
                properties.log_interval.maximum = maxInt;
                properties.log_interval.setDefaultValue(initInt);
            }

			// The uuid, major, minor, nid and bid defaults are kept as raw text with no numeric
			// parsing, so whatever string the init key holds is stored as is.
			string uuidSection = DrareTo.extractSectionFromKey(PROPERTY_UUID, _json);
			if (!uuidSection.Equals(string.Empty))
			{
				properties.uuid.type = DrareTo.getValueFromKey(KEY_TYPE, uuidSection);
				properties.uuid.default_value = DrareTo.getValueFromKey("init", uuidSection);
			}

			string majorSection = DrareTo.extractSectionFromKey(PROPERTY_MAJOR, _json);
			if (!majorSection.Equals(string.Empty))
			{
				properties.major.type = DrareTo.getValueFromKey(KEY_TYPE, majorSection);
				properties.major.default_value = DrareTo.getValueFromKey("init", majorSection);
			}

			string minorSection = DrareTo.extractSectionFromKey(PROPERTY_MINOR, _json);
			if (!minorSection.Equals(string.Empty))
			{
				properties.minor.type = DrareTo.getValueFromKey(KEY_TYPE, minorSection);
				properties.minor.default_value = DrareTo.getValueFromKey("init", minorSection);
			}

			string nidSection = DrareTo.extractSectionFromKey(PROPERTY_NID, _json);
			if (!nidSection.Equals(string.Empty))
			{
				properties.nid.type = DrareTo.getValueFromKey(KEY_TYPE, nidSection);
				properties.nid.default_value = DrareTo.getValueFromKey("init", nidSection);
			}

			string bidSection = DrareTo.extractSectionFromKey(PROPERTY_BID, _json);
			if (!bidSection.Equals(string.Empty))
			{
				properties.bid.type = DrareTo.getValueFromKey(KEY_TYPE, bidSection);
				properties.bid.default_value = DrareTo.getValueFromKey("init", bidSection);
			}

			// Reached for any non-empty input, so missing or malformed sections never cause a
			// false result.
			return true;
        }

        /// <summary>
        /// Builds the configuration text from the current field values. Each property becomes a
        /// section of attributes joined by JSON_SEP_INTER_ATTRIBUTE, and all of these sections are
        /// then nested inside a properties section next to the title.
        /// </summary>
        public override string toJson() {
            string configJson = "";

            string advInterval = "";
            // Attribute pairs are joined with JSON_SEP_INTER_ATTRIBUTE, and the finished attribute
            // string is then wrapped as a section named by the property key. This two-step build
            // repeats for every property below.
            advInterval += DrareTo.concatAsAttribute(KEY_TYPE, properties.advertising_interval.type);
            advInterval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            advInterval += DrareTo.concatAsAttribute(KEY_MIN, properties.advertising_interval.minimum);
            advInterval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            advInterval += DrareTo.concatAsAttribute(KEY_MAX, properties.advertising_interval.maximum);
            advInterval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // The initial value is written under the literal "init" key, the same key fromJson
            // reads, so the two methods stay compatible only while both use this spelling.
            advInterval += DrareTo.concatAsAttribute("init", properties.advertising_interval.default_value);
            advInterval = DrareTo.concatAsSection(PROPERTY_ADVERTISING_INTERVAL, advInterval);

            string logInterval = "";
            // Log interval is the only optional section. With a null default_value, logInterval
            // stays empty and is left out of the properties list, whereas every other section is
            // written even if its fields were never set.
            if (properties.log_interval.default_value != null) {
                logInterval += DrareTo.concatAsAttribute(KEY_TYPE, properties.log_interval.type);
                logInterval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                logInterval += DrareTo.concatAsAttribute(KEY_MIN, properties.log_interval.minimum);
                logInterval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                logInterval += DrareTo.concatAsAttribute(KEY_MAX, properties.log_interval.maximum);
                logInterval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                logInterval += DrareTo.concatAsAttribute("init", properties.log_interval.default_value);
                logInterval = DrareTo.concatAsSection(PROPERTY_LOG_INTERVAL, logInterval);
            }

            // Power and format also carry an enum attribute between type and init, which fromJson
            // reads back as integers for power and as strings for format.
            string power = "";
            power += DrareTo.concatAsAttribute(KEY_TYPE, properties.power.type);
            power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            power += DrareTo.concatAsAttribute(KEY_ENUM, properties.power.enumeration);
            power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            power += DrareTo.concatAsAttribute("init", properties.power.default_value);
            power = DrareTo.concatAsSection(PROPERTY_POWER, power);

            string format = "";
            format += DrareTo.concatAsAttribute(KEY_TYPE, properties.format.type);
            format += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            format += DrareTo.concatAsAttribute(KEY_ENUM, properties.format.enumeration);
            format += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            format += DrareTo.concatAsAttribute("init", properties.format.default_value);
            format = DrareTo.concatAsSection(PROPERTY_FORMAT, format);

            string enable = "";
            enable += DrareTo.concatAsAttribute(KEY_TYPE, properties.enable.type);
            enable += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            enable += DrareTo.concatAsAttribute("init", properties.enable.default_value);
            enable = DrareTo.concatAsSection(PROPERTY_ENABLE, enable);

            string name = "";
            name += DrareTo.concatAsAttribute(KEY_TYPE, properties.name.type);
            name += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            name += DrareTo.concatAsAttribute("init", properties.name.default_value);
            name = DrareTo.concatAsSection(PROPERTY_NAME, name);

            string uuidSection = "";
            uuidSection += DrareTo.concatAsAttribute(KEY_TYPE, properties.uuid.type);
            uuidSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            uuidSection += DrareTo.concatAsAttribute("init", properties.uuid.default_value);
            uuidSection = DrareTo.concatAsSection(PROPERTY_UUID, uuidSection);

            string majorSection = "";
            majorSection += DrareTo.concatAsAttribute(KEY_TYPE, properties.major.type);
            majorSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            majorSection += DrareTo.concatAsAttribute("init", properties.major.default_value);
            majorSection = DrareTo.concatAsSection(PROPERTY_MAJOR, majorSection);

            string minorSection = "";
            minorSection += DrareTo.concatAsAttribute(KEY_TYPE, properties.minor.type);
            minorSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            minorSection += DrareTo.concatAsAttribute("init", properties.minor.default_value);
            minorSection = DrareTo.concatAsSection(PROPERTY_MINOR, minorSection);

            string nidSection = "";
            nidSection += DrareTo.concatAsAttribute(KEY_TYPE, properties.nid.type);
            nidSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            nidSection += DrareTo.concatAsAttribute("init", properties.nid.default_value);
            nidSection = DrareTo.concatAsSection(PROPERTY_NID, nidSection);

            string bidSection = "";
            bidSection += DrareTo.concatAsAttribute(KEY_TYPE, properties.bid.type);
            bidSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            bidSection += DrareTo.concatAsAttribute("init", properties.bid.default_value);
            bidSection = DrareTo.concatAsSection(PROPERTY_BID, bidSection);

            // Sections are assembled in a fixed order: name, enable, power, format, advertising
            // interval, optional log interval, uuid, major, minor, nid, bid. Each one is followed
            // by a separator except bid, so the list has no trailing separator.
            string propertiesArray = "";
            propertiesArray += name + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            propertiesArray += enable + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            propertiesArray += power + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            propertiesArray += format + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            propertiesArray += advInterval + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			// Checking for an empty string here matches the skip above, so no doubled separator
			// appears where the log interval would otherwise sit.
			if (!logInterval.Equals(string.Empty))
            {
                propertiesArray += logInterval + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            }
			propertiesArray += uuidSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			propertiesArray += majorSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			propertiesArray += minorSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			propertiesArray += nidSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            propertiesArray += bidSection;

            string title = "";
            title += DrareTo.concatAsAttribute(KEY_TITLE, this.title);

            // The properties list is wrapped in its own section under KEY_PROPERTIES, then joined
            // to the title attribute with a single separator.
            propertiesArray = DrareTo.concatAsSection(KEY_PROPERTIES, propertiesArray );

            configJson = configJson + title + DrareTo.JSON_SEP_INTER_ATTRIBUTE + propertiesArray;
            // Wrapping with an empty key produces the outermost unnamed section that encloses the
            // whole configuration.
            configJson = DrareTo.concatAsSection(string.Empty, configJson);

            return configJson;
        }
	}
}
