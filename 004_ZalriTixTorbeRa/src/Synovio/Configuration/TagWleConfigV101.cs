/*
 * Reads and writes the version 1.0.1 property schema of a tag configuration as JSON text, using
 * the DrareTo helpers to cut out keyed sections and single values instead of a general JSON
 * parser. fromJson looks up each property section by its key and, where the section is present,
 * copies its type, default, range bounds or enumeration into the matching entry of the inherited
 * properties object. Sections that are absent leave that entry as it was. toJson walks the same
 * sixteen entries in a fixed order and rebuilds the text from attribute and section strings,
 * placed under a title and a properties section. Equals requires the exact type and hands the
 * content comparison to ObjectEquality.ObjectEquals, while GetHashCode hashes the title together
 * with the toJson output.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    /// <summary>
    /// Inherits the properties object, title, firmwareVersion and the KEY_ and PROPERTY_ key names
    /// from its base classes; this subclass only supplies the 1.0.1 layout for reading and writing
    /// them.
    /// </summary>
    public class TagWleConfigV101 : TagWleConfig
    {
        /// <summary>
        /// All starting property values come from the base constructor; fromJson later overwrites
        /// only the entries whose sections it finds.
        /// </summary>
        public TagWleConfigV101() : base()
        {

        }

        /// <summary>
        /// Returns false only for an empty string; any other input returns true even when no
        /// section is found, so true does not prove the text matched this schema. Each property is
        /// handled on its own: a missing section is skipped and a present one overwrites that
        /// entry, so calling this on an already configured object merges values rather than
        /// resetting them.
        /// </summary>
        public override bool fromJson(string _json)
        {
            if (_json.Equals(string.Empty)) { return false; }
            // The title read from the input is also kept as firmwareVersion; toJson later replaces
            // title with the fixed 1.0.1 identifier but never touches firmwareVersion, so only
            // firmwareVersion keeps the text read here.
            title = DrareTo.getValueFromKey(KEY_TITLE, _json);
            firmwareVersion = title;

            // Every block below follows one pattern: extractSectionFromKey returns the sub-text
            // for a property key, and an empty result counts as absent and skips the block.
            string v100_id = DrareTo.extractSectionFromKey(PROPERTY_V100_ID, _json);
            if (!v100_id.Equals(string.Empty))
            {
                // Plain text property: type and default are copied as read, with no parsing.
                properties.v100_id.type = DrareTo.getValueFromKey(KEY_TYPE, v100_id);
                properties.v100_id.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, v100_id);
            }

            string enable = DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
            if (!enable.Equals(string.Empty))
            {
                properties.enable.type = DrareTo.getValueFromKey(KEY_TYPE, enable);
                string enableDefaultValueStr = DrareTo.getValueFromKey(KEY_DEFAULT, enable);
                bool boolValue = false;
                // bool.TryParse accepts only "true" or "false" in any letter case; anything else,
                // such as "1" or an empty value, fails and leaves false, which is then stored
                // without any error.
                bool.TryParse(enableDefaultValueStr, out boolValue);
                properties.enable.default_value = boolValue;
            }

            string format = DrareTo.extractSectionFromKey(PROPERTY_FORMAT, _json);
            if (!format.Equals(string.Empty))
            {
                properties.format.type = DrareTo.getValueFromKey(KEY_TYPE, format);
                properties.format.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, format);
                // The enumeration list is read from inside the section using the property key
                // together with KEY_ENUM; toJson writes it back between the type and the default.
                properties.format.setEnumerationValues(
                    DrareTo.GetStringValuesFromKey(PROPERTY_FORMAT, KEY_ENUM, format)
                );
            }

            string v101_enable_rtls = DrareTo.extractSectionFromKey(PROPERTY_V101_ENABLE_RTLS, _json);
            if (!v101_enable_rtls.Equals(string.Empty))
            {
                properties.v101_en_rtls.type = DrareTo.getValueFromKey(KEY_TYPE, v101_enable_rtls);
                string enableDefaultValueStr = DrareTo.getValueFromKey(KEY_DEFAULT, v101_enable_rtls);
                // Same parsing as the enable flag above: a default that does not parse as a bool
                // is stored as false.
                bool boolValue = false; ;
                bool.TryParse(enableDefaultValueStr, out boolValue);
                properties.v101_en_rtls.default_value = boolValue;
            }

            string v100_class = DrareTo.extractSectionFromKey(PROPERTY_V100_CLASS, _json);
            if (!v100_class.Equals(string.Empty))
            {
                // The section is looked up under PROPERTY_V100_CLASS but stored in the v101_class
                // entry; toJson writes that entry back under the same PROPERTY_V100_CLASS key, so
                // the two methods stay consistent with each other.
                properties.v101_class.type = DrareTo.getValueFromKey(KEY_TYPE, v100_class);
                properties.v101_class.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, v100_class);
                properties.v101_class.setEnumerationValues(
                    DrareTo.GetStringValuesFromKey(PROPERTY_V100_CLASS, KEY_ENUM, v100_class)
                );
            }

            string v100_role = DrareTo.extractSectionFromKey(PROPERTY_V100_ROLE, _json);
            if (!v100_role.Equals(string.Empty))
            {
                properties.v100_role.type = DrareTo.getValueFromKey(KEY_TYPE, v100_role);
                properties.v100_role.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, v100_role);
                // Same enumerated handling as format: type, default as text, and the string list
                // stored under KEY_ENUM.
                properties.v100_role.setEnumerationValues(
                    DrareTo.GetStringValuesFromKey(PROPERTY_V100_ROLE, KEY_ENUM, v100_role)
                );
            }

            string mode = DrareTo.extractSectionFromKey(PROPERTY_MODE, _json);
            if (!mode.Equals(string.Empty))
            {
                // Ranged integer property. Default, minimum and maximum are each parsed with
                // int.TryParse, and missing or non-integer text such as "" or "12.5" becomes 0
                // rather than failing. For example, a section that holds only a maximum of 10 ends
                // up with minimum 0, maximum 10 and default 0.
                properties.mode.type = DrareTo.getValueFromKey(KEY_TYPE, mode);
                string modeDefaultValueStr = DrareTo.getValueFromKey(KEY_DEFAULT, mode);
                string modeMinimumValueStr = DrareTo.getValueFromKey(KEY_MIN, mode);
                string modeMaximumValueStr = DrareTo.getValueFromKey(KEY_MAX, mode);
                int defaultIntValue = 0, minimumIntValue = 0, maximumIntValue = 0;
                int.TryParse(modeDefaultValueStr, out defaultIntValue);
                int.TryParse(modeMinimumValueStr, out minimumIntValue);
                int.TryParse(modeMaximumValueStr, out maximumIntValue);
                // The bounds are stored before the default, so setDefaultValue runs after this
                // section's minimum and maximum are already in place rather than any earlier ones.
                properties.mode.minimum = minimumIntValue;
                properties.mode.maximum = maximumIntValue;
                properties.mode.setDefaultValue(defaultIntValue);
            }

            string v100_chan = DrareTo.extractSectionFromKey(PROPERTY_V100_CHAN, _json);
            if (!v100_chan.Equals(string.Empty))
            {
                properties.v100_chan.type = DrareTo.getValueFromKey(KEY_TYPE, v100_chan);
                // Channel default is kept as the text read, with no numeric parsing.
                properties.v100_chan.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, v100_chan);
            }

            string v100_add = DrareTo.extractSectionFromKey(PROPERTY_V100_ADD, _json);
            if (!v100_add.Equals(string.Empty))
            {
                properties.v100_add.type = DrareTo.getValueFromKey(KEY_TYPE, v100_add);
                // Stored as text like the channel: type and default only, with no range or
                // enumeration.
                properties.v100_add.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, v100_add);
            }

            string v100_pmin = DrareTo.extractSectionFromKey(PROPERTY_V100_PMIN, _json);
            if (!v100_pmin.Equals(string.Empty))
            {
                // Same range parsing as mode. The pmin, pmax, BLE enable and advertising interval
                // blocks each repeat this code, so a change to the parsing has to be made in every
                // copy.
                properties.v100_pmin.type = DrareTo.getValueFromKey(KEY_TYPE, v100_pmin);
                string modeDefaultValueStr = DrareTo.getValueFromKey(KEY_DEFAULT, v100_pmin);
                string modeMinimumValueStr = DrareTo.getValueFromKey(KEY_MIN, v100_pmin);
                string modeMaximumValueStr = DrareTo.getValueFromKey(KEY_MAX, v100_pmin);
                int defaultIntValue = 0, minimumIntValue = 0, maximumIntValue = 0;
                int.TryParse(modeDefaultValueStr, out defaultIntValue);
                int.TryParse(modeMinimumValueStr, out minimumIntValue);
                int.TryParse(modeMaximumValueStr, out maximumIntValue);
                properties.v100_pmin.minimum = minimumIntValue;
                properties.v100_pmin.maximum = maximumIntValue;
                properties.v100_pmin.setDefaultValue(defaultIntValue);
            }

            string v100_pmax = DrareTo.extractSectionFromKey(PROPERTY_V100_PMAX, _json);
            if (!v100_pmax.Equals(string.Empty))
            {
                properties.v100_pmax.type = DrareTo.getValueFromKey(KEY_TYPE, v100_pmax);
                string modeDefaultValueStr = DrareTo.getValueFromKey(KEY_DEFAULT, v100_pmax);
                string modeMinimumValueStr = DrareTo.getValueFromKey(KEY_MIN, v100_pmax);
                string modeMaximumValueStr = DrareTo.getValueFromKey(KEY_MAX, v100_pmax);
                int defaultIntValue = 0, minimumIntValue = 0, maximumIntValue = 0;
                int.TryParse(modeDefaultValueStr, out defaultIntValue);
                int.TryParse(modeMinimumValueStr, out minimumIntValue);
                int.TryParse(modeMaximumValueStr, out maximumIntValue);
                properties.v100_pmax.minimum = minimumIntValue;
                properties.v100_pmax.maximum = maximumIntValue;
                properties.v100_pmax.setDefaultValue(defaultIntValue);
            }

            string v100_thres = DrareTo.extractSectionFromKey(PROPERTY_V100_THRES, _json);
            if (!v100_thres.Equals(string.Empty))
            {
                // Threshold default is stored as the text read, not parsed into a number, and no
                // minimum or maximum is read for it.
                properties.v100_threshold.type = DrareTo.getValueFromKey(KEY_TYPE, v100_thres);
                properties.v100_threshold.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, v100_thres);
            }

            string v100_ble_enabe = DrareTo.extractSectionFromKey(PROPERTY_V100_BLE_ENABLE, _json);
            if (!v100_ble_enabe.Equals(string.Empty))
            {
                // Unlike the enable and RTLS flags, this flag is read as an integer range with a
                // minimum and maximum, so a default of "true" here becomes 0 rather than a bool.
                properties.v100_ble_enabe.type = DrareTo.getValueFromKey(KEY_TYPE, v100_ble_enabe);
                string modeDefaultValueStr = DrareTo.getValueFromKey(KEY_DEFAULT, v100_ble_enabe);
                string modeMinimumValueStr = DrareTo.getValueFromKey(KEY_MIN, v100_ble_enabe);
                string modeMaximumValueStr = DrareTo.getValueFromKey(KEY_MAX, v100_ble_enabe);
                int defaultIntValue = 0, minimumIntValue = 0, maximumIntValue = 0;
                int.TryParse(modeDefaultValueStr, out defaultIntValue);
                int.TryParse(modeMinimumValueStr, out minimumIntValue);
                int.TryParse(modeMaximumValueStr, out maximumIntValue);
                properties.v100_ble_enabe.minimum = minimumIntValue;
                properties.v100_ble_enabe.maximum = maximumIntValue;
                properties.v100_ble_enabe.setDefaultValue(defaultIntValue);
            }

            // Looked up under the literal key "Name" rather than a PROPERTY_ constant; toJson
            // writes the section back under the same literal, so changing one requires changing
            // the other.
            string v100_ble_name = DrareTo.extractSectionFromKey("Name", _json);
            if (!v100_ble_name.Equals(string.Empty))
            {
                properties.v100_ble_name.type = DrareTo.getValueFromKey(KEY_TYPE, v100_ble_name);
                properties.v100_ble_name.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, v100_ble_name);
            }

            string v100_ble_rec_interval = DrareTo.extractSectionFromKey(PROPERTY_V100_BLE_REC, _json);
            if (!v100_ble_rec_interval.Equals(string.Empty))
            {
                // Read under PROPERTY_V100_BLE_REC into the advertising interval entry, using the
                // same integer range parsing as mode.
                properties.v100_ble_adverting_interval.type = DrareTo.getValueFromKey(KEY_TYPE, v100_ble_rec_interval);
                string modeDefaultValueStr = DrareTo.getValueFromKey(KEY_DEFAULT, v100_ble_rec_interval);
                string modeMinimumValueStr = DrareTo.getValueFromKey(KEY_MIN, v100_ble_rec_interval);
                string modeMaximumValueStr = DrareTo.getValueFromKey(KEY_MAX, v100_ble_rec_interval);
                int defaultIntValue = 0, minimumIntValue = 0, maximumIntValue = 0;
                int.TryParse(modeDefaultValueStr, out defaultIntValue);
                int.TryParse(modeMinimumValueStr, out minimumIntValue);
                int.TryParse(modeMaximumValueStr, out maximumIntValue);
                properties.v100_ble_adverting_interval.minimum = minimumIntValue;
                properties.v100_ble_adverting_interval.maximum = maximumIntValue;
                properties.v100_ble_adverting_interval.setDefaultValue(defaultIntValue);
            }

            string v100_ble_power = DrareTo.extractSectionFromKey(PROPERTY_V100_BLE_POWER, _json);
            if (!v100_ble_power.Equals(string.Empty))
            {
                // Integer enumeration: the default is parsed as an int, becoming 0 if parsing
                // fails, and the allowed values come from getIntValuesFromKey instead of the
                // string variant used for format, class and role.
                string enableDefaultValueStr = DrareTo.getValueFromKey(KEY_DEFAULT, v100_ble_power);
                int boolValue = 0; ;
                int.TryParse(enableDefaultValueStr, out boolValue);
                properties.v100_ble_power.setEnumerationValues(DrareTo.getIntValuesFromKey(PROPERTY_V100_BLE_POWER, KEY_ENUM, v100_ble_power));
                properties.v100_ble_power.type = DrareTo.getValueFromKey(KEY_TYPE, v100_ble_power);
                // Here the enumeration and type are set before the default, which is the reverse
                // of the ranged blocks, where the bounds come first.
                properties.v100_ble_power.setDefaultValue(boolValue);
            }
            return true;
        }

        /// <summary>
        /// Builds every section from the current property values whether or not fromJson filled
        /// them, so entries never read are written with whatever the base constructor set. Each
        /// section joins its attributes with JSON_SEP_INTER_ATTRIBUTE and wraps them with
        /// concatAsSection under the property key. The attribute order is type, then the
        /// enumeration for enumerated entries or minimum and maximum for ranged ones, then the
        /// default.
        /// </summary>
        public override string toJson()
        {
            string resultString = string.Empty;

            string v100_id = string.Empty;
            // Two-attribute section: the type and the default only, matching the two values
            // fromJson reads for this key.
            v100_id += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_id.type);
            v100_id += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_id += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_id.default_value);
            v100_id = DrareTo.concatAsSection(PROPERTY_V100_ID, v100_id);

            string enable = string.Empty;
            enable += DrareTo.concatAsAttribute(KEY_TYPE, properties.enable.type);
            enable += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            enable += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.enable.default_value);
            enable = DrareTo.concatAsSection(PROPERTY_ENABLE, enable);

            string format = string.Empty;
            format += DrareTo.concatAsAttribute(KEY_TYPE, properties.format.type);
            format += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // Enumerated sections carry the enumeration list between the type and the default,
            // under the KEY_ENUM key that fromJson reads.
            format += DrareTo.concatAsAttribute(KEY_ENUM, properties.format.enumeration);
            format += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            format += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.format.default_value);
            format = DrareTo.concatAsSection(PROPERTY_FORMAT, format);

            string v101_enable_rtls = string.Empty;
            v101_enable_rtls += DrareTo.concatAsAttribute(KEY_TYPE, properties.v101_en_rtls.type);
            v101_enable_rtls += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v101_enable_rtls += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v101_en_rtls.default_value);
            v101_enable_rtls = DrareTo.concatAsSection(PROPERTY_V101_ENABLE_RTLS, v101_enable_rtls);

            string v100_class = string.Empty;
            // Written from the v101_class entry under the PROPERTY_V100_CLASS key, mirroring how
            // fromJson reads it.
            v100_class += DrareTo.concatAsAttribute(KEY_TYPE, properties.v101_class.type);
            v100_class += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_class += DrareTo.concatAsAttribute(KEY_ENUM, properties.v101_class.enumeration);
            v100_class += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_class += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v101_class.default_value);
            v100_class = DrareTo.concatAsSection(PROPERTY_V100_CLASS, v100_class);

            string v100_role = string.Empty;
            v100_role += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_role.type);
            v100_role += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_role += DrareTo.concatAsAttribute(KEY_ENUM, properties.v100_role.enumeration);
            v100_role += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_role += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_role.default_value);
            v100_role = DrareTo.concatAsSection(PROPERTY_V100_ROLE, v100_role);

            string mode = string.Empty;
            mode += DrareTo.concatAsAttribute(KEY_TYPE, properties.mode.type);
            mode += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // Ranged sections write the minimum and maximum between the type and the default; any
            // value fromJson could not parse shows up here as 0.
            mode += DrareTo.concatAsAttribute(KEY_MIN, properties.mode.minimum);
            mode += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            mode += DrareTo.concatAsAttribute(KEY_MAX, properties.mode.maximum);
            mode += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            mode += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.mode.default_value);
            mode = DrareTo.concatAsSection(PROPERTY_MODE, mode);

            string v100_chan = string.Empty;
            v100_chan += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_chan.type);
            v100_chan += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_chan += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_chan.default_value);
            v100_chan = DrareTo.concatAsSection(PROPERTY_V100_CHAN, v100_chan);

            string v100_add = string.Empty;
            v100_add += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_add.type);
            v100_add += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_add += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_add.default_value);
            v100_add = DrareTo.concatAsSection(PROPERTY_V100_ADD, v100_add);

            string v100_pmin = string.Empty;
            v100_pmin += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_pmin.type);
            v100_pmin += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_pmin += DrareTo.concatAsAttribute(KEY_MIN, properties.v100_pmin.minimum);
            v100_pmin += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_pmin += DrareTo.concatAsAttribute(KEY_MAX, properties.v100_pmin.maximum);
            v100_pmin += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_pmin += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_pmin.default_value);
            v100_pmin = DrareTo.concatAsSection(PROPERTY_V100_PMIN, v100_pmin);

            string v100_pmax = string.Empty;
            v100_pmax += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_pmax.type);
            v100_pmax += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_pmax += DrareTo.concatAsAttribute(KEY_MIN, properties.v100_pmax.minimum);
            v100_pmax += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_pmax += DrareTo.concatAsAttribute(KEY_MAX, properties.v100_pmax.maximum);
            v100_pmax += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_pmax += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_pmax.default_value);
            v100_pmax = DrareTo.concatAsSection(PROPERTY_V100_PMAX, v100_pmax);

            string v100_thres = string.Empty;
            v100_thres += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_threshold.type);
            v100_thres += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_thres += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_threshold.default_value);
            v100_thres = DrareTo.concatAsSection(PROPERTY_V100_THRES, v100_thres);

            string v100_ble_en = string.Empty;
            v100_ble_en += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_ble_enabe.type);
            v100_ble_en += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // The BLE enable flag is written with a minimum and maximum like the other integer
            // ranges, matching the way fromJson reads it.
            v100_ble_en += DrareTo.concatAsAttribute(KEY_MIN, properties.v100_ble_enabe.minimum);
            v100_ble_en += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_ble_en += DrareTo.concatAsAttribute(KEY_MAX, properties.v100_ble_enabe.maximum);
            v100_ble_en += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_ble_en += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_ble_enabe.default_value);
            v100_ble_en = DrareTo.concatAsSection(PROPERTY_V100_BLE_ENABLE, v100_ble_en);

            string v100_ble_name = string.Empty;
            v100_ble_name += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_ble_name.type);
            v100_ble_name += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_ble_name += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_ble_name.default_value);
            // The literal "Name" key must match the one used in fromJson, or the value written
            // here will not be found when read back.
            v100_ble_name = DrareTo.concatAsSection("Name", v100_ble_name);

            string v100_ble_rec_interval = string.Empty;
            v100_ble_rec_interval += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_ble_adverting_interval.type);
            v100_ble_rec_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_ble_rec_interval += DrareTo.concatAsAttribute(KEY_MIN, properties.v100_ble_adverting_interval.minimum);
            v100_ble_rec_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_ble_rec_interval += DrareTo.concatAsAttribute(KEY_MAX, properties.v100_ble_adverting_interval.maximum);
            v100_ble_rec_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_ble_rec_interval += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_ble_adverting_interval.default_value);
            v100_ble_rec_interval = DrareTo.concatAsSection(PROPERTY_V100_BLE_REC, v100_ble_rec_interval);

            string v100_ble_power = string.Empty;
            v100_ble_power += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_ble_power.type);
            v100_ble_power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // The power enumeration holds the integer list set through getIntValuesFromKey in
            // fromJson.
            v100_ble_power += DrareTo.concatAsAttribute(KEY_ENUM, properties.v100_ble_power.enumeration);
            v100_ble_power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            v100_ble_power += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_ble_power.default_value);
            v100_ble_power = DrareTo.concatAsSection(PROPERTY_V100_BLE_POWER, v100_ble_power);

            // Joins the sixteen sections in the same order fromJson reads them, with a separator
            // between each pair; v100_ble_power is appended alone so that no separator follows the
            // last section.
            string properties_str = string.Empty;
            properties_str += v100_id + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += enable + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += format + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += v101_enable_rtls + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += v100_class + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += v100_role + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += mode + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += v100_chan + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += v100_add + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += v100_pmin + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += v100_pmax + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += v100_thres + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += v100_ble_en + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += v100_ble_name + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += v100_ble_rec_interval + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties_str += v100_ble_power;

            string v = "";
            // Assigning title here is a side effect: after any toJson call the object's title is
            // the 1.0.1 identifier, even if fromJson read a different value. GetHashCode saves and
            // restores title around its call for this reason.
            title = TagWleFactory.KEY_VERSION_1_0_1_ID;
            v += DrareTo.concatAsAttribute(KEY_TITLE, title);
            properties_str = DrareTo.concatAsSection(KEY_PROPERTIES, properties_str);
            resultString += v + DrareTo.JSON_SEP_INTER_ATTRIBUTE + properties_str;
            // Wrapping with string.Empty as the key gives the outermost section, which holds the
            // title attribute followed by the properties section that contains the sixteen
            // property sections.
            resultString = DrareTo.concatAsSection(string.Empty, resultString);

            return resultString;
        }
        /// <summary>
        /// Null, or any runtime type other than exactly TagWleConfigV101, including a subclass or a
        /// plain TagWleConfig, is unequal. Only exact-type matches reach
        /// ObjectEquality.ObjectEquals, which performs the content comparison.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o == null) { return false; }
            if (!o.GetType().Equals(typeof(TagWleConfigV101))) { return false; }
            return ObjectEquality.ObjectEquals(this, o);
        }

        /// <summary>
        /// Two objects with the same title and the same serialized schema get the same hash; fields
        /// that toJson does not write, such as firmwareVersion, have no effect on the result.
        /// </summary>
        public override int GetHashCode()
        {
            // Combines the title hash with the hash of the full serialized schema, seeded with 14
            // * 5 = 70 and multiplied by 5. Because toJson() resets title to the version 1.0.1
            // identifier, the title is saved before that call and restored after it.
            string savedTitle = title;
            string json = toJson();
            title = savedTitle;
            // unchecked covers only the constant 14 * 5; the addition and multiplications outside
            // it follow the project's overflow checking setting.
            return (unchecked(14 * 5) + title.GetHashCode()) * 5 + json.GetHashCode();
        }
    }
}
