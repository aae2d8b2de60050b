/*
 * Reads and writes the V05 layout of a tag's BLE configuration as a JSON-like string, filling and
 * reading the title, firmwareVersion and properties fields that TagBleConfig provides. fromJson
 * pulls each named property section out of the input through DrareTo and copies its type, limits,
 * enumeration and init value into the matching properties member. toJson rebuilds the same
 * sections from those members in a fixed order. Both methods use the "init" attribute name for
 * default values, so a string produced by toJson carries the keys that fromJson reads back.
 * Property sections missing from the input leave the corresponding members as they were before the
 * call.
 */
using System;
using ZalriTix.TorbeRa.Common.Json;
namespace ZalriTix.TorbeRa.Bluetooth.Configuration
{
    public class TagBleConfigV05 : TagBleConfig
    {
        public TagBleConfigV05() : base() { }

        /// <summary>
        /// Returns false only for an empty string, and in that case touches no field. Any other
        /// input returns true even when no section is found, so true does not mean anything was
        /// read. A null argument throws NullReferenceException at the first check, because Equals
        /// is called on it.
        /// </summary>
        public override Boolean fromJson(string _json)
        {

            if (_json.Equals(""))
            {
                return false;
            }

            title = DrareTo.getValueFromKey(KEY_TITLE, _json);
            // firmwareVersion receives the same value as title. toJson writes only title back, so
            // firmwareVersion has no separate entry in the output.
            firmwareVersion = title; // por compatibilidad

            // procesamos el advertising_interval
            string chunck_aux = DrareTo.extractSectionFromKey(PROPERTY_ADVERTISING_INTERVAL, _json);
            // An empty section means nothing was extracted for this key, and the whole block is
            // skipped, so advertising_interval keeps its earlier values.
            if (!chunck_aux.Equals(String.Empty))
            {
                string type, min, max, init;
                int init_value = 0;
                type = DrareTo.getValueFromKey(KEY_TYPE, chunck_aux);
                min = DrareTo.getValueFromKey(KEY_MIN, chunck_aux);
                max = DrareTo.getValueFromKey(KEY_MAX, chunck_aux);
                init = DrareTo.getValueFromKey("init", chunck_aux);
                // int.TryParse writes 0 into its out target when parsing fails. A min of "abc", or
                // a missing min, therefore sets minimum to 0 instead of keeping the previous
                // value. The same happens to maximum and init_value.
                int.TryParse(min, out this.properties.advertising_interval.minimum);
                int.TryParse(max, out this.properties.advertising_interval.maximum);
                int.TryParse(init, out init_value);
                this.properties.advertising_interval.type = type;
                // Numeric defaults go through setDefaultValue with an int, while the text
                // properties further down assign the raw init string to default_value directly.
                this.properties.advertising_interval.setDefaultValue(init_value);
            }

            // procesamos el log_interval
            chunck_aux = DrareTo.extractSectionFromKey(PROPERTY_LOG_INTERVAL, _json);
            // Same pattern as advertising_interval. toJson later writes this section only when
            // log_interval.default_value is not null.
            if (!chunck_aux.Equals(String.Empty))
            {
                string type, min, max, init;
                int init_value = 0;
                type = DrareTo.getValueFromKey(KEY_TYPE, chunck_aux);
                min = DrareTo.getValueFromKey(KEY_MIN, chunck_aux);
                max = DrareTo.getValueFromKey(KEY_MAX, chunck_aux);
                init = DrareTo.getValueFromKey("init", chunck_aux);
                int.TryParse(min, out this.properties.log_interval.minimum);
                int.TryParse(max, out this.properties.log_interval.maximum);
                int.TryParse(init, out init_value);
                this.properties.log_interval.type = type;
                this.properties.log_interval.setDefaultValue(init_value);
            }

            // procesamos power
            chunck_aux = DrareTo.extractSectionFromKey(PROPERTY_POWER, _json);
            if (!chunck_aux.Equals(String.Empty))
            {
                string init;
                int init_value = 0;
                init = DrareTo.getValueFromKey("init", chunck_aux);
                int.TryParse(init, out init_value);
                // Power's allowed values are read as an integer list under PROPERTY_POWER and
                // KEY_ENUM, unlike format below, which keeps its enumeration as strings.
                this.properties.power.setEnumerationValues(DrareTo.getIntValuesFromKey(PROPERTY_POWER, KEY_ENUM, chunck_aux));
                this.properties.power.type = DrareTo.getValueFromKey(KEY_TYPE, chunck_aux);
                this.properties.power.setDefaultValue(init_value);
            }

            // procesamos format
            chunck_aux = DrareTo.extractSectionFromKey(PROPERTY_FORMAT, _json);
            if (!chunck_aux.Equals(String.Empty))
            {
                this.properties.format.type = DrareTo.getValueFromKey(KEY_TYPE, chunck_aux);
                // se almacenan como objetos stringn por ser texto
                this.properties.format.setEnumerationValues(DrareTo.GetStringValuesFromKey(PROPERTY_FORMAT, KEY_ENUM, chunck_aux));
                // The init text is stored as it is, without parsing it or checking it against the
                // enumeration just loaded.
                this.properties.format.default_value = DrareTo.getValueFromKey("init", chunck_aux);
            }

            // procesamos enable
            chunck_aux = DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
            if (!chunck_aux.Equals(String.Empty))
            {
                bool init_value = false;
                // bool.TryParse accepts "true" or "false" in any letter case. Anything else, such
                // as "1" or a missing value, leaves init_value false.
                bool.TryParse(DrareTo.getValueFromKey("init", chunck_aux), out init_value);
                this.properties.enable.type = DrareTo.getValueFromKey(KEY_TYPE, chunck_aux);
                this.properties.enable.setDefaultValue(init_value);
            }

            // procesamos name
            chunck_aux = DrareTo.extractSectionFromKey(PROPERTY_NAME, _json);
            if (!chunck_aux.Equals(String.Empty))
            {
                // name, uuid, majorminor, nid and bid are handled alike: only type and the raw
                // init string are copied, with no limits and no enumeration.
                this.properties.name.type = DrareTo.getValueFromKey(KEY_TYPE, chunck_aux);
                this.properties.name.default_value = DrareTo.getValueFromKey("init", chunck_aux);
            }

            // procesamos uuid
            chunck_aux = DrareTo.extractSectionFromKey(PROPERTY_UUID, _json);
            if (!chunck_aux.Equals(String.Empty))
            {
                this.properties.uuid.type = DrareTo.getValueFromKey(KEY_TYPE, chunck_aux);
                this.properties.uuid.default_value = DrareTo.getValueFromKey("init", chunck_aux);
            }

            // procesamos major minor
            chunck_aux = DrareTo.extractSectionFromKey(PROPERTY_MAJOR_MINOR, _json);
            if (!chunck_aux.Equals(String.Empty))
            {
                this.properties.majorminor.type = DrareTo.getValueFromKey(KEY_TYPE, chunck_aux);
                this.properties.majorminor.default_value = DrareTo.getValueFromKey("init", chunck_aux);
            }

            // procesamos nid
            chunck_aux = DrareTo.extractSectionFromKey(PROPERTY_NID, _json);
            if (!chunck_aux.Equals(String.Empty))
            {
                this.properties.nid.type = DrareTo.getValueFromKey(KEY_TYPE, chunck_aux);
                this.properties.nid.default_value = DrareTo.getValueFromKey("init", chunck_aux);
            }

            // procesamos bid
            chunck_aux = DrareTo.extractSectionFromKey(PROPERTY_BID, _json);
            if (!chunck_aux.Equals(String.Empty))
            {
                this.properties.bid.type = DrareTo.getValueFromKey(KEY_TYPE, chunck_aux);
                this.properties.bid.default_value = DrareTo.getValueFromKey("init", chunck_aux);
            }

            // Reached for every non-empty input, whatever sections were present.
            return true;
        }

        /// <summary>
        /// Builds each property as a list of attributes joined by JSON_SEP_INTER_ATTRIBUTE and
        /// wraps that list with concatAsSection under its property key. It then joins all the
        /// sections into a KEY_PROPERTIES section placed after the title, and wraps the result once
        /// more with concatAsSection using an empty key.
        /// </summary>
        public override string toJson()
        {
            string json = "";

            //--- advertising_interval
            string advertising_interval = "";
            advertising_interval += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.advertising_interval.type);
            advertising_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // minimum, maximum and default_value are handed to concatAsAttribute as stored, with
            // no conversion in this method.
            advertising_interval += DrareTo.concatAsAttribute(KEY_MIN, this.properties.advertising_interval.minimum);
            advertising_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            advertising_interval += DrareTo.concatAsAttribute(KEY_MAX, this.properties.advertising_interval.maximum);
            advertising_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            advertising_interval += DrareTo.concatAsAttribute("init", this.properties.advertising_interval.default_value);
            advertising_interval = DrareTo.concatAsSection(PROPERTY_ADVERTISING_INTERVAL, advertising_interval);

            //--- log_interval
            string log_interval = "";
            // When default_value is null, log_interval stays empty and is left out of the output
            // entirely. A string from toJson then has no PROPERTY_LOG_INTERVAL section, and
            // reading it back keeps log_interval unchanged.
            if (this.properties.log_interval.default_value != null)
            { // comprobamos s jalnotor propiedad es válida
              // si existe la propiedad
                log_interval += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.log_interval.type);
                log_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                log_interval += DrareTo.concatAsAttribute(KEY_MIN, this.properties.log_interval.minimum);
                log_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                log_interval += DrareTo.concatAsAttribute(KEY_MAX, this.properties.log_interval.maximum);
                log_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                log_interval += DrareTo.concatAsAttribute("init", this.properties.log_interval.default_value);
                log_interval = DrareTo.concatAsSection(PROPERTY_LOG_INTERVAL, log_interval);
            }

            //--- power
            string power = "";
            power += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.power.type);
            power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // The whole enumeration collection goes into a single attribute under KEY_ENUM, the
            // same key fromJson reads it from.
            power += DrareTo.concatAsAttribute(KEY_ENUM, this.properties.power.enumeration);
            power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            power += DrareTo.concatAsAttribute("init", this.properties.power.default_value);
            power = DrareTo.concatAsSection(PROPERTY_POWER, power);

            //--- format
            string format = "";
            format += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.format.type);
            format += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            format += DrareTo.concatAsAttribute(KEY_ENUM, this.properties.format.enumeration);
            format += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            format += DrareTo.concatAsAttribute("init", this.properties.format.default_value);
            format = DrareTo.concatAsSection(PROPERTY_FORMAT, format);

            //--- enable
            string enable = "";
            enable += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.enable.type);
            enable += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            enable += DrareTo.concatAsAttribute("init", this.properties.enable.default_value);
            enable = DrareTo.concatAsSection(PROPERTY_ENABLE, enable);

            //--- name
            string name = "";
            name += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.name.type);
            name += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            name += DrareTo.concatAsAttribute("init", this.properties.name.default_value);
            name = DrareTo.concatAsSection(PROPERTY_NAME, name);

            //--- uuid
            string uuid = "";
            uuid += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.uuid.type);
            uuid += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            uuid += DrareTo.concatAsAttribute("init", this.properties.uuid.default_value);
            uuid = DrareTo.concatAsSection(PROPERTY_UUID, uuid);

            //--- major minor
            string majorminor = "";
            majorminor += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.majorminor.type);
            majorminor += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            majorminor += DrareTo.concatAsAttribute("init", this.properties.majorminor.default_value);
            majorminor = DrareTo.concatAsSection(PROPERTY_MAJOR_MINOR, majorminor);

            //--- nid
            string nid = "";
            nid += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.nid.type);
            nid += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            nid += DrareTo.concatAsAttribute("init", this.properties.nid.default_value);
            nid = DrareTo.concatAsSection(PROPERTY_NID, nid);

            //--- bid
            string bid = "";
            bid += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.bid.type);
            bid += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            bid += DrareTo.concatAsAttribute("init", this.properties.bid.default_value);
            bid = DrareTo.concatAsSection(PROPERTY_BID, bid);

            string properties = "";

            properties = properties + advertising_interval + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // The separator is skipped together with an empty log_interval, so no empty slot
            // appears between advertising_interval and power.
            if (!log_interval.Equals(String.Empty))
            {
                properties += log_interval + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            }
            properties += power + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties += format + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties += enable + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties += name + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties += uuid + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties += majorminor + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            properties += nid + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // bid is last and gets no trailing separator. A property appended after it must add a
            // separator before itself.
            properties += bid;

            // The title is written under KEY_TITLE, the key fromJson reads it from.
            string perhaps_title = "";
            perhaps_title += DrareTo.concatAsAttribute(KEY_TITLE, this.title);
            properties = DrareTo.concatAsSection(KEY_PROPERTIES, properties);

            // In the output the title comes first, followed by the properties section.
            json = json + perhaps_title + DrareTo.JSON_SEP_INTER_ATTRIBUTE + properties;
            json = DrareTo.concatAsSection(string.Empty, json);

            return json;
        }
    }
}
