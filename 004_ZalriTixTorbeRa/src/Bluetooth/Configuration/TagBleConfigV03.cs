/*
 * Reads and writes the v0.3 layout of a tag's Bluetooth configuration as JSON text through the
 * DrareTo helpers. fromJson takes title and version from the whole string. It then cuts out one
 * section per property by its key and copies type, range, unit, default and enumeration values
 * from that section into the inherited properties object. toJson walks the same properties in a
 * fixed order, joins each one's attributes with DrareTo.JSON_SEP_INTER_ATTRIBUTE, wraps them as a
 * named section, and nests all sections under "properties" beside title and version. Both
 * directions use the same key constants, so text written by toJson carries the names fromJson
 * looks for.
 */
using System;
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration
{
    public class TagBleConfigV03 : TagBleConfig
    {
        public TagBleConfigV03() { }

        //JSON Decomposition
        public override bool fromJson(string _json)
        {
            // Only the exact empty string is rejected. A null argument makes this Equals call
            // throw NullReferenceException, and any other text still ends in true, even with no
            // known key in it.
            if (_json.Equals(""))
            {
                return false;
            }
            // Title and version are looked up in the full JSON text rather than in an extracted
            // section.
            title = DrareTo.getValueFromKey(KEY_TITLE, _json);
            //v
            FirmwareVersion = DrareTo.getValueFromKey(KEY_VERSION, _json);
            //Advparam
            string _advertisingProperty = DrareTo.extractSectionFromKey(PROPERTY_ADVERTISING_INTERVAL_V03, _json);
            // When the extracted section is empty, every advertising field keeps the value it held
            // before this call.
            if (!_advertisingProperty.Equals(string.Empty))
            {
                string _type = DrareTo.getValueFromKey(KEY_TYPE, _advertisingProperty);
                string _min = DrareTo.getValueFromKey(KEY_MIN, _advertisingProperty);
                string _max = DrareTo.getValueFromKey(KEY_MAX, _advertisingProperty);
                string _unit = DrareTo.getValueFromKey(KEY_UNIT, _advertisingProperty);
                string _default = DrareTo.getValueFromKey(KEY_DEFAULT, _advertisingProperty);
                int _defaultValue = 0;
                // On failure int.TryParse writes 0 to its out target, so a min of "100" stores
                // 100, while "abc" or a missing value stores 0; the boolean result is discarded.
                _ = int.TryParse(_min, out properties.advertising_interval.minimum);
                _ = int.TryParse(_max, out properties.advertising_interval.maximum);
                // The default goes through a local because it is passed to setDefaultValue rather
                // than assigned to a field.
                _ = int.TryParse(_default, out _defaultValue);
                properties.advertising_interval.unit = _unit;
                properties.advertising_interval.type = _type;
                properties.advertising_interval.setDefaultValue(_defaultValue);
            }
            //Logparam
            string logProperty = DrareTo.extractSectionFromKey(PROPERTY_LOG_INTERVAL_V03, _json);
            // Same steps as the advertising block, applied to log_interval; an empty section
            // leaves log_interval unchanged.
            if (!logProperty.Equals(string.Empty))
            {
                string _type = DrareTo.getValueFromKey(KEY_TYPE, logProperty);
                string _min = DrareTo.getValueFromKey(KEY_MIN, logProperty);
                string _max = DrareTo.getValueFromKey(KEY_MAX, logProperty);
                string _unit = DrareTo.getValueFromKey(KEY_UNIT, logProperty);
                string _default = DrareTo.getValueFromKey(KEY_DEFAULT, logProperty);
                int _defaultValue = 0;
                _ = int.TryParse(_min, out properties.log_interval.minimum);
                _ = int.TryParse(_max, out properties.log_interval.maximum);
                _ = int.TryParse(_default, out _defaultValue);
                properties.log_interval.unit = _unit;
                properties.log_interval.type = _type;
                properties.log_interval.setDefaultValue(_defaultValue);

            }

            //Name
            string _nameProperty = DrareTo.extractSectionFromKey(PROPERTY_NAME, _json);
            // Name has no range or unit; its type and default are kept as the raw strings found.
            if (!_nameProperty.Equals(string.Empty))
            {
                properties.name.type = DrareTo.getValueFromKey(KEY_TYPE, _nameProperty);
                properties.name.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, _nameProperty);
            }
            //Power
            string _powerProperty = DrareTo.extractSectionFromKey(PROPERTY_POWER, _json);
            if (!_powerProperty.Equals(string.Empty))
            {
                string _default = DrareTo.getValueFromKey(KEY_DEFAULT, _powerProperty);
                int _defaultValue = 0;
                _ = int.TryParse(_default, out _defaultValue);
                // Power reads its allowed values as integers from the "enum" entry, and its
                // default has already been parsed to int, falling back to 0 when parsing fails.
                properties.power.setEnumerationValues(DrareTo.getIntValuesFromKey(PROPERTY_POWER, KEY_ENUM, _powerProperty));
                properties.power.type = DrareTo.getValueFromKey(KEY_TYPE, _powerProperty);
                properties.power.unit = DrareTo.getValueFromKey(KEY_UNIT, _powerProperty);
                properties.power.setDefaultValue(_defaultValue);
            }
            //Format
            string _formatProperty = DrareTo.extractSectionFromKey(PROPERTY_FORMAT, _json);
            if (!_formatProperty.Equals(string.Empty))
            {
                properties.format.type = DrareTo.getValueFromKey(KEY_TYPE, _formatProperty);
                // Unlike power, format keeps its enumeration as strings and stores its default
                // unparsed.
                properties.format.setEnumerationValues(DrareTo.GetStringValuesFromKey(PROPERTY_FORMAT, KEY_ENUM, _formatProperty));
                properties.format.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, _formatProperty);
            }

            //Enable
            string logEnableProperty = DrareTo.extractSectionFromKey(PROPERTY_ENABLE_V03, _json);
            if (!logEnableProperty.Equals(string.Empty))
            {
                bool _default = false;
                // bool.TryParse accepts "true" or "false" in any letter case; anything else,
                // including a missing value, leaves the default false.
                _ = bool.TryParse(DrareTo.getValueFromKey(KEY_DEFAULT, logEnableProperty), out _default);
                properties.enable.type = DrareTo.getValueFromKey(KEY_TYPE, logEnableProperty);
                properties.enable.setDefaultValue(_default);
            }


            // The result does not report missing or unparseable sections; true only means the
            // input was non-empty.
            return true;
        }

        public override string toJson()
        {
            // Each property is built as attribute strings joined by JSON_SEP_INTER_ATTRIBUTE, then
            // wrapped by concatAsSection under the same v0.3 key that fromJson extracts.
            string _json = "";
            string _advertisingProperty = "";
            _advertisingProperty += DrareTo.concatAsAttribute(KEY_TYPE, properties.advertising_interval.type);
            _advertisingProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            _advertisingProperty += DrareTo.concatAsAttribute(KEY_MIN, properties.advertising_interval.minimum);
            _advertisingProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            _advertisingProperty += DrareTo.concatAsAttribute(KEY_MAX, properties.advertising_interval.maximum);
            _advertisingProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            _advertisingProperty += DrareTo.concatAsAttribute(KEY_UNIT, properties.advertising_interval.unit);
            _advertisingProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            _advertisingProperty += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.advertising_interval.default_value);
            // The advertising section is always written, whatever values its fields hold.
            _advertisingProperty = DrareTo.concatAsSection(PROPERTY_ADVERTISING_INTERVAL_V03, _advertisingProperty);
            string _logProperty = "";

            // The log section is written only when log_interval has a non-null default; otherwise
            // _logProperty stays empty and the check during assembly skips it.
            if (properties.log_interval.default_value != null)
            {
                _logProperty += DrareTo.concatAsAttribute(KEY_TYPE, properties.log_interval.type);
                _logProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                _logProperty += DrareTo.concatAsAttribute(KEY_MIN, properties.log_interval.minimum);
                _logProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                _logProperty += DrareTo.concatAsAttribute(KEY_MAX, properties.log_interval.maximum);
                _logProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                _logProperty += DrareTo.concatAsAttribute(KEY_UNIT, properties.log_interval.unit);
                _logProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                _logProperty += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.log_interval.default_value);
                _logProperty = DrareTo.concatAsSection(PROPERTY_LOG_INTERVAL_V03, _logProperty);
            }
            string _nameProperty = "";
            _nameProperty += DrareTo.concatAsAttribute(KEY_TYPE, properties.name.type);
            _nameProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            _nameProperty += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.name.default_value);
            _nameProperty = DrareTo.concatAsSection(PROPERTY_NAME, _nameProperty);
            string _powerProperty = "";
            _powerProperty += DrareTo.concatAsAttribute(KEY_TYPE, properties.power.type);
            _powerProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // The whole enumeration object is passed to concatAsAttribute, which formats the list.
            _powerProperty += DrareTo.concatAsAttribute(KEY_ENUM, properties.power.enumeration);
            _powerProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            _powerProperty += DrareTo.concatAsAttribute(KEY_UNIT, properties.power.unit);
            _powerProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            _powerProperty += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.power.default_value);
            _powerProperty = DrareTo.concatAsSection(PROPERTY_POWER, _powerProperty);
            string _formatProperty = "";
            _formatProperty += DrareTo.concatAsAttribute(KEY_TYPE, properties.format.type);
            _formatProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            _formatProperty += DrareTo.concatAsAttribute(KEY_ENUM, properties.format.enumeration);
            _formatProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            _formatProperty += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.format.default_value);
            _formatProperty = DrareTo.concatAsSection(PROPERTY_FORMAT, _formatProperty);
            string _logEnableProperty = "";
            _logEnableProperty += DrareTo.concatAsAttribute(KEY_TYPE, properties.enable.type);
            _logEnableProperty += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            _logEnableProperty += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.enable.default_value);
            _logEnableProperty = DrareTo.concatAsSection(PROPERTY_ENABLE_V03, _logEnableProperty);


            // Sections are joined in the order advertising, log, name, power, format, enable. Each
            // one except the last gets a trailing separator, and the log section gets one only
            // when it exists, so leaving it out produces no doubled separator.
            string _properties = "";
            _properties += _advertisingProperty + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            if (!_logProperty.Equals(string.Empty))
            {
                _properties += _logProperty + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            }
            _properties += _nameProperty + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            _properties += _powerProperty + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            _properties += _formatProperty + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // Enable comes last and takes no trailing separator.
            _properties += _logEnableProperty;
            string _title = "";
            _title += DrareTo.concatAsAttribute(KEY_TITLE, title);
            string _version = "";
            _version += DrareTo.concatAsAttribute(KEY_VERSION, firmwareVersion);
            // The joined sections are nested under "properties" before title and version are
            // placed beside them.
            _properties = DrareTo.concatAsSection(KEY_PROPERTIES, _properties);
            _json += _title + DrareTo.JSON_SEP_INTER_ATTRIBUTE + _version + DrareTo.JSON_SEP_INTER_ATTRIBUTE + _properties;
            // Passing an empty key makes the outermost section wrap title, version and properties
            // as the top-level object.
            _json = DrareTo.concatAsSection("", _json);
            return _json;
        }

    }

}
