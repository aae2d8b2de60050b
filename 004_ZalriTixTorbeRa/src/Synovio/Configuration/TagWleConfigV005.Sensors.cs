/*
 * Reads and writes the sensors layout of the 0.0.5 Synovio configuration as JSON text, using the
 * DrareTo string helpers rather than a serializer. fromJsonSensors pulls eleven named sections out
 * of the input and copies each one's type and default into the shared properties object. The two
 * period sections also carry a minimum and maximum, and the format section carries its
 * enumeration. toJsonSensors rebuilds those same eleven sections in a fixed order, nests them
 * under a properties section, puts a title attribute in front and wraps the result as the root
 * object. It also overwrites the title field as it does so.
 */
using System;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    /// <summary>
    /// Sensors layout of the 0.0.5 configuration, in the pattern of TagWleConfigV004 (same keys,
    /// title "v0.0.5S sWLE").
    /// </summary>
    public partial class TagWleConfigV005
    {
        /// <summary>
        /// Returns false only when the input is exactly the empty string. Any other text returns
        /// true, even when none of the sections below are found, so true does not mean anything was
        /// read.
        /// </summary>
        public bool fromJsonSensors(string _json) {
            if (_json.Equals(string.Empty)) {
                return false;
            }

            // The title is read before any section. firmwareVersion is then set to the same title
            // text instead of coming from a key of its own.
            title = Common.Json.DrareTo.getValueFromKey(KEY_TITLE, _json);
            firmwareVersion = title;
            // Name
            string name = Common.Json.DrareTo.extractSectionFromKey("Name", _json);
            // Every section follows the same guard: it is applied only when extractSectionFromKey
            // returns non-empty text. An absent section leaves its earlier values in properties
            // untouched, so parsing onto a filled object merges rather than resets.
            if (!name.Equals(string.Empty)) {
                properties.name.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, name);
                // The name default is kept as the raw string with no conversion.
                properties.name.default_value = Common.Json.DrareTo.getValueFromKey( KEY_DEFAULT, name );

            }
            // Enable
            string enable = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
            if (!enable.Equals(string.Empty)) {
                properties.enable.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, enable);
                // The default text goes through bool.TryParse, which matches true or false without
                // regard to case and sets the out value to false on failure. So "True" gives true,
                // while "1", "yes" or a missing key all give false.
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, enable );
                bool default_bool = false;
                bool.TryParse(defaultValue, out default_bool);
                properties.enable.default_value = default_bool;
            }
            // NodeRole
            string nodeRole = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_NODE_ROLE_V3, _json);
            if (!nodeRole.Equals(string.Empty)) {
                properties.noderole.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, nodeRole);
                // The node role default stays a string and is not mapped to any role enum here.
                properties.noderole.default_value = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, nodeRole );

            }
            // NetworkChannel
            string networkChannel = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_NETWORK_CHANNEL_V3, _json);
            if (!networkChannel.Equals(string.Empty)) {
                properties.networkChannel.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, networkChannel);
                // The network channel and network ID defaults below are both stored as plain
                // strings.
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
                // This section is parsed the same way as Enable: any text other than a
                // case-insensitive true or false leaves the default at false.
                string defaultValue = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, Rtls );
                bool default_bool = false;
                bool.TryParse(defaultValue, out default_bool);
                properties.rtls.default_value = default_bool;
            }
            // Period
            string period = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_PERIOD, _json);
            if (!period.Equals(string.Empty)) {
                // Default, minimum and maximum are each parsed with int.TryParse, and any failure,
                // empty text or overflow gives 0. For example, default "60", min "" and max "3600"
                // give default 60, minimum 0 and maximum 3600.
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
                // The default is passed to setDefaultValue rather than assigned directly, and only
                // after minimum and maximum hold their new values.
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
                // Same parsing as Period: each of the three numbers falls back to 0 on its own
                // when its text is missing or not an int.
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
                // The allowed values come from the KEY_ENUM entry under PROPERTY_FORMAT inside the
                // format section. They are set before the default, which stays the raw string.
                properties.format.setEnumerationValues(Common.Json.DrareTo.GetStringValuesFromKey(PROPERTY_FORMAT, KEY_ENUM, Format));
                properties.format.default_value = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, Format );
            }
            // LisTH
            string AccTh = Common.Json.DrareTo.extractSectionFromKey(PROPERTY_ACC_TH, _json );
            // The section is looked up with PROPERTY_ACC_TH and stored in accThres. Its default is
            // kept as a string.
            if (!AccTh.Equals(string.Empty)) {
                properties.accThres.type = Common.Json.DrareTo.getValueFromKey(KEY_TYPE, AccTh);
                properties.accThres.default_value = Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, AccTh );
            }

            return true;
        }

        /// <summary>
        /// Builds each section as attributes joined by JSON_SEP_INTER_ATTRIBUTE, then wraps them
        /// with concatAsSection. It uses the same section keys that fromJsonSensors reads. All
        /// eleven sections are always written, whether or not they were present in the parsed
        /// input.
        /// </summary>
        private string toJsonSensors() {
            string json = string.Empty;

            string name = string.Empty;
            // Simple sections hold two attributes, type then default. The period sections hold
            // four, in the order type, min, max, default.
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

            string format = string.Empty;
            format += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.format.type);
            format += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // The format section writes its enumeration between type and default, under the same
            // KEY_ENUM key the parser reads.
            format += Common.Json.DrareTo.concatAsAttribute(KEY_ENUM, properties.format.enumeration);
            format += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            format += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.format.default_value);
            format = Common.Json.DrareTo.concatAsSection(PROPERTY_FORMAT, format);

            string accTh = string.Empty;
            accTh += Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, properties.accThres.type);
            accTh += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            accTh += Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, properties.accThres.default_value);
            accTh = Common.Json.DrareTo.concatAsSection(PROPERTY_ACC_TH, accTh);

            // The sections are joined in the same order as the parser reads them. The separator
            // follows every section except the last (accTh), so the properties body has no
            // trailing separator.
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

            // This local title shadows the field. The next line overwrites the field itself with
            // TagWleFactory.KEY_VERSION_0_0_5_SENSORS, so after this call the object's title is
            // that key, whatever fromJsonSensors had read. firmwareVersion is left as it was.
            string title = "";
            this.title = TagWleFactory.KEY_VERSION_0_0_5_SENSORS;
            title += Common.Json.DrareTo.concatAsAttribute(KEY_TITLE, this.title);
            holderJson = Common.Json.DrareTo.concatAsSection(KEY_PROPERTIES, holderJson);

            // The output is the title attribute, a separator, then the properties section. The
            // whole is wrapped in a section with an empty name, which makes it the root object.
            json = json + title + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE + holderJson;
            json = Common.Json.DrareTo.concatAsSection(string.Empty, json);
            return json;
        }
    }
}
