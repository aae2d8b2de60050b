/*
 * Reads and writes a tag's Bluetooth configuration as JSON-shaped text, using DrareTo string
 * helpers for key lookup and string assembly rather than an object model. fromJson finds the title
 * and then each property's section in the input, and copies that section's type, default ("init"),
 * enum list or min/max bounds into the inherited properties object. Numeric and boolean defaults
 * are parsed with TryParse, so a malformed value becomes 0 or false instead of failing the load.
 * toJson rebuilds text from the same fields: a title attribute followed by a properties section
 * holding every property in a fixed order. The log interval section is the only one toJson can
 * leave out.
 */
using ZalriTix.TorbeRa.Common.Json;
using System;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration
{
    /// <summary>
    /// Holds no fields of its own; title, firmwareVersion, properties and every key constant used
    /// here come from TagBleConfig.
    /// </summary>
    public class TagBleConfigV07 : TagBleConfig
    {
        public TagBleConfigV07()
            :base()
        {

        }

        #region serialization
        /// <summary>
        /// Returns false only for an empty string; any other text returns true even if no known
        /// section is found. The input must not be null, because Equals is called on it.
        /// </summary>
        public override bool fromJson(String _json)
        {
            if (_json.Equals("")) return false;

            this.title = DrareTo.getValueFromKey(KEY_TITLE, _json);
            // The title doubles as the firmware version; toJson writes only the title, and a later
            // fromJson call derives firmwareVersion from it again.
            this.firmwareVersion = this.title;
            String propertyName = DrareTo.extractSectionFromKey(PROPERTY_NAME, _json);
            // An empty section result skips the whole block, so a property missing from the input
            // keeps the values it held before this call.
            if (!String.Empty.Equals(propertyName))
            {
                this.properties.name.type = DrareTo.getValueFromKey(KEY_TYPE, propertyName);
                // The default is read under the key "init", which toJson also uses when writing it
                // back.
                this.properties.name.default_value = DrareTo.getValueFromKey("init", propertyName);
            }

            String propertyEnable = DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
            if (!String.Empty.Equals(propertyEnable))
            {
                bool tmpEnable = false;
                // Boolean.TryParse accepts "true" or "false" in any letter case; anything else,
                // such as "1" or "on", leaves tmpEnable false.
                Boolean.TryParse(DrareTo.getValueFromKey("init", propertyEnable), out tmpEnable);
                this.properties.enable.type = DrareTo.getValueFromKey(KEY_TYPE, propertyEnable);
                this.properties.enable.setDefaultValue(tmpEnable);
            }

            String propertyPower = DrareTo.extractSectionFromKey(PROPERTY_POWER, _json);
            if (!String.Empty.Equals(propertyPower))
            {
                String tmpStr = DrareTo.getValueFromKey("init", propertyPower);
                int tmp_power = 0;
                // A non-numeric or out-of-range init gives 0, e.g. "-4" becomes -4 but "max"
                // becomes 0.
                Int32.TryParse(tmpStr, out tmp_power);

                // The enum list is read as integers, and the property key is passed in as well as
                // KEY_ENUM.
                this.properties.power.setEnumerationValues(DrareTo.getIntValuesFromKey(PROPERTY_POWER, KEY_ENUM, propertyPower));
                this.properties.power.type = DrareTo.getValueFromKey(KEY_TYPE, propertyPower);
                this.properties.power.setDefaultValue(tmp_power);
            }

            String propertyFormat = DrareTo.extractSectionFromKey(PROPERTY_FORMAT, _json);
            if (!String.Empty.Equals(propertyFormat))
            {
                this.properties.format.type = DrareTo.getValueFromKey(KEY_TYPE, propertyFormat);
                // Format differs from power: its enum list is read as strings, and its default is
                // kept as the raw text.
                this.properties.format.setEnumerationValues(DrareTo.GetStringValuesFromKey(PROPERTY_FORMAT, KEY_ENUM, propertyFormat));
                this.properties.format.default_value = DrareTo.getValueFromKey("init", propertyFormat);
            }

            String propertyAdvInterval = DrareTo.extractSectionFromKey(PROPERTY_ADVERTISING_INTERVAL, _json);
            if (!String.Empty.Equals(propertyAdvInterval))
            {

                // Min, max and init are parsed independently, and each one that fails becomes 0.
                // For example, min "20", max "abc" and init "100" give minimum 20, maximum 0 and
                // default 100. The code does not check that min ≤ init ≤ max.
                String type = DrareTo.getValueFromKey(KEY_TYPE, propertyAdvInterval);
                String tmp_min = DrareTo.getValueFromKey(KEY_MIN, propertyAdvInterval);
                String tmp_max = DrareTo.getValueFromKey(KEY_MAX, propertyAdvInterval);
                String tmp_init = DrareTo.getValueFromKey("init", propertyAdvInterval);
                int tmp_init_int = 0;
                int tmp_min_int = 0;
                int tmp_max_int = 0;
                Int32.TryParse(tmp_min, out tmp_min_int);
                Int32.TryParse(tmp_max, out tmp_max_int);
                Int32.TryParse(tmp_init, out tmp_init_int);

                this.properties.advertising_interval.type = type;
                this.properties.advertising_interval.minimum = tmp_min_int;
                this.properties.advertising_interval.maximum = tmp_max_int;
                this.properties.advertising_interval.setDefaultValue(tmp_init_int);
            }

            // Parsed exactly like the advertising interval. On output, though, toJson writes this
            // section only when its default value is non-null.
            String propertyLogInterval = DrareTo.extractSectionFromKey(PROPERTY_LOG_INTERVAL, _json);
            if (!String.Empty.Equals(propertyLogInterval))
            {
                String type = DrareTo.getValueFromKey(KEY_TYPE, propertyLogInterval);
                String tmp_min = DrareTo.getValueFromKey(KEY_MIN, propertyLogInterval);
                String tmp_max = DrareTo.getValueFromKey(KEY_MAX, propertyLogInterval);
                String tmp_init = DrareTo.getValueFromKey("init", propertyLogInterval);
                int tmp_init_int = 0;
                int tmp_min_int = 0;
                int tmp_max_int = 0;
                Int32.TryParse(tmp_min, out tmp_min_int);
                Int32.TryParse(tmp_max, out tmp_max_int);
                Int32.TryParse(tmp_init, out tmp_init_int);

                this.properties.log_interval.type = type;
                this.properties.log_interval.minimum = tmp_min_int;
                this.properties.log_interval.maximum = tmp_max_int;
                this.properties.log_interval.setDefaultValue(tmp_init_int);
            }


            // The uuid, major, minor, nid and bid defaults are stored as the raw strings found
            // under "init", with no numeric or format parsing.
            String propertyUuid = DrareTo.extractSectionFromKey(PROPERTY_UUID, _json);
            if (!String.Empty.Equals(propertyUuid))
            {
                this.properties.uuid.type = DrareTo.getValueFromKey(KEY_TYPE, propertyUuid);
                this.properties.uuid.default_value = DrareTo.getValueFromKey("init", propertyUuid);
            }

            String propertyMajor = DrareTo.extractSectionFromKey(PROPERTY_MAJOR, _json);
            if (!String.Empty.Equals(propertyMajor))
            {
                this.properties.major.type = DrareTo.getValueFromKey(KEY_TYPE, propertyMajor);
                this.properties.major.default_value = DrareTo.getValueFromKey("init", propertyMajor);
            }

            String propertyMinor = DrareTo.extractSectionFromKey(PROPERTY_MINOR, _json);
            if (!String.Empty.Equals(propertyMinor))
            {
                this.properties.minor.type = DrareTo.getValueFromKey(KEY_TYPE, propertyMinor);
                this.properties.minor.default_value = DrareTo.getValueFromKey("init", propertyMinor);
            }

            String propertyNID = DrareTo.extractSectionFromKey(PROPERTY_NID, _json);
            if (!String.Empty.Equals(propertyNID))
            {
                this.properties.nid.type = DrareTo.getValueFromKey(KEY_TYPE, propertyNID);
                this.properties.nid.default_value = DrareTo.getValueFromKey("init", propertyNID);
            }

            String propertyBID = DrareTo.extractSectionFromKey(PROPERTY_BID, _json);
            if (!String.Empty.Equals(propertyBID))
            {
                this.properties.bid.type = DrareTo.getValueFromKey(KEY_TYPE, propertyBID);
                this.properties.bid.default_value = DrareTo.getValueFromKey("init", propertyBID);
            }

            // Reaching this point means success, whatever subset of sections was present.
            return true;
        }

        /// <summary>
        /// Builds each property's attribute list, wraps it in a section named by the property key,
        /// then joins the sections. The sections always appear in the same order, and the title is
        /// placed before them.
        /// </summary>
        public override String toJson()
        {
            String strData = "";

            // Name
            String nameData = "";
            nameData += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.name.type);
            // Separators are added by hand between attributes, so adding or removing an attribute
            // means keeping one separator between each pair.
            nameData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            nameData += DrareTo.concatAsAttribute("init", this.properties.name.default_value);
            // concatAsSection wraps the attribute list under the property's key.
            nameData = DrareTo.concatAsSection(PROPERTY_NAME, nameData);

            // Enable
            String enableData = "";
            enableData += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.enable.type);
            enableData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            enableData += DrareTo.concatAsAttribute("init", this.properties.enable.default_value);
            enableData = DrareTo.concatAsSection(PROPERTY_ENABLE, enableData);

            // Power
            String powerData = "";
            powerData += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.power.type);
            powerData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // The enumeration is written under KEY_ENUM, mirroring the key fromJson reads it from.
            powerData += DrareTo.concatAsAttribute(KEY_ENUM, this.properties.power.enumeration);
            powerData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            powerData += DrareTo.concatAsAttribute("init", this.properties.power.default_value);
            powerData = DrareTo.concatAsSection(PROPERTY_POWER, powerData);

            // Format
            String formatData = "";
            formatData += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.format.type);
            formatData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            formatData += DrareTo.concatAsAttribute(KEY_ENUM, this.properties.format.enumeration);
            formatData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            formatData += DrareTo.concatAsAttribute("init", this.properties.format.default_value);
            formatData = DrareTo.concatAsSection(PROPERTY_FORMAT, formatData);

            // Advertising interval
            String advertisingIntervalData = "";
            advertisingIntervalData += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.advertising_interval.type);
            advertisingIntervalData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // Minimum and maximum are written between type and init, matching the keys fromJson
            // reads back.
            advertisingIntervalData += DrareTo.concatAsAttribute(KEY_MIN, this.properties.advertising_interval.minimum);
            advertisingIntervalData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            advertisingIntervalData += DrareTo.concatAsAttribute(KEY_MAX, this.properties.advertising_interval.maximum);
            advertisingIntervalData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            advertisingIntervalData += DrareTo.concatAsAttribute("init", this.properties.advertising_interval.default_value);
            advertisingIntervalData = DrareTo.concatAsSection(PROPERTY_ADVERTISING_INTERVAL, advertisingIntervalData);

            //  Interval
            String intervalData = "";
            // When the default is null, intervalData stays empty and the join below leaves out
            // both the section and its separator.
            if (!(this.properties.log_interval.default_value == null))
            {
                intervalData += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.log_interval.type);
                intervalData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                intervalData += DrareTo.concatAsAttribute(KEY_MIN, this.properties.log_interval.minimum);
                intervalData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                intervalData += DrareTo.concatAsAttribute(KEY_MAX, this.properties.log_interval.maximum);
                intervalData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                intervalData += DrareTo.concatAsAttribute("init", this.properties.log_interval.default_value);
                intervalData = DrareTo.concatAsSection(PROPERTY_LOG_INTERVAL, intervalData);
            }

            // Uuid
            String uuidData = "";
            uuidData += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.uuid.type);
            uuidData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            uuidData += DrareTo.concatAsAttribute("init", this.properties.uuid.default_value);
            uuidData = DrareTo.concatAsSection(PROPERTY_UUID, uuidData);

            // Major
            String majorData = "";
            majorData += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.major.type);
            majorData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            majorData += DrareTo.concatAsAttribute("init", this.properties.major.default_value);
            majorData = DrareTo.concatAsSection(PROPERTY_MAJOR, majorData);

            // Minor
            String minorData = "";
            minorData += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.minor.type);
            minorData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            minorData += DrareTo.concatAsAttribute("init", this.properties.minor.default_value);
            minorData = DrareTo.concatAsSection(PROPERTY_MINOR, minorData);

            // NID
            String nidData = "";
            nidData += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.nid.type);
            nidData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            nidData += DrareTo.concatAsAttribute("init", this.properties.nid.default_value);
            nidData = DrareTo.concatAsSection(PROPERTY_NID, nidData);

            // BID
            String bidData = "";
            bidData += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.bid.type);
            bidData += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            bidData += DrareTo.concatAsAttribute("init", this.properties.bid.default_value);
            bidData = DrareTo.concatAsSection(PROPERTY_BID, bidData);

            // A separator follows every section except the last (bid), so the list never ends with
            // a stray separator.
            String propertiesData = "";
            propertiesData += nameData + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            propertiesData += enableData + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            propertiesData += powerData + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            propertiesData += formatData + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            propertiesData += advertisingIntervalData + DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            // Optional data.
            if (!intervalData.Equals(String.Empty))
                propertiesData += intervalData + DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            // Uuid follows either the log interval or, when that was skipped, the advertising
            // interval.
            propertiesData += uuidData + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            propertiesData += majorData + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            propertiesData += minorData + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            propertiesData += nidData + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            propertiesData += bidData;

            String tmpData = "";

            // Only the title is written at the top level. firmwareVersion is not written, since
            // fromJson sets it from the title.
            tmpData += DrareTo.concatAsAttribute(KEY_TITLE, this.title);
            // All property sections are nested inside one section named KEY_PROPERTIES.
            propertiesData = DrareTo.concatAsSection(KEY_PROPERTIES, propertiesData);

            strData += tmpData + DrareTo.JSON_SEP_INTER_ATTRIBUTE + propertiesData;
            // An empty key makes concatAsSection wrap the title and properties in the outermost
            // section.
            strData = DrareTo.concatAsSection("", strData);

            return strData;
        }
        #endregion
    }
}
