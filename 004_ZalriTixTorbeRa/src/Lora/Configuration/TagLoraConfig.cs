/*
 * Describes a tag's settings as typed values with limits and moves them to and from hand-built
 * JSON text through the DrareTo helpers. TagLoraConfig holds the shared state: one
 * TagLoraProperties instance, a title, a firmware version, and the key strings that both
 * directions use. TagLoraConfigurationV01.fromJson finds each named section in the input and
 * parses its type, limits, enumeration and initial value into the matching property object. toJson
 * reads those same objects back and emits a document made of a title attribute and a properties
 * section. A caller fills the configuration with fromJson or by setting properties directly, then
 * calls toJson.
 */
using System;
using ZalriTix.TorbeRa.Common.Json;
using System.Runtime.CompilerServices;
using ZalriTix.TorbeRa.Common.Items;

namespace ZalriTix.TorbeRa.Lora.Configuration
{
    /// <summary>
    /// Base for versioned configuration layouts; subclasses decide the JSON format, while the key
    /// constants keep section and attribute names identical between parsing and writing.
    /// </summary>
    public abstract class TagLoraConfig
    {
        /// <summary>
        /// fromJson writes into this object and toJson reads from it. Each member object is created
        /// at construction, so neither method needs a null check before touching it.
        /// </summary>
        public TagLoraProperties properties = new TagLoraProperties();

        /// <summary>
        /// Top-level keys: title is both read and written, and properties wraps all setting
        /// sections in the output.
        /// </summary>
        protected const string KEY_TITLE = "title";
        protected const string KEY_VERSION = "v";
        protected const string KEY_PROPERTIES = "properties";

        /// <summary>
        /// Section names for the nine settings. The same string locates a section on input and
        /// names it on output, so renaming one changes both directions at once.
        /// </summary>
        protected const string PROPERTY_NAME = "Name";
        protected const string PROPERTY_ENABLE = "EN";
        protected const string PROPERTY_POWER = "Power";
        protected const string PROPERTY_LORA_DR_MODE = "LoraDRMode";
        protected const string PROPERTY_LORA_ACK = "LoraAck";
        protected const string PROPERTY_TAG_ADDRESS = "TagAddress";
        protected const string PROPERTY_MOV_SENSOR_PREIODIC = "MovSensorPeriod";
        protected const string PROPERTY_ACC_SENSOR_PERIODIC = "AccSensorPeriod";
        protected const string PROPERTY_TEMP_SENSOR_PERIODIC = "TempSensorPeriod";
        /// <summary>
        /// Attribute keys inside one setting section: the declared type, the limits of a ranged
        /// integer, the initial value, and the allowed list of an enumerated integer.
        /// </summary>
        protected const string KEY_TYPE = "type";
        protected const string KEY_MAX = "max";
        protected const string KEY_MIN = "min";
        protected const string KEY_DEFAULT = "init";
        protected const string KEY_ENUM = "enum";
        protected const string KEY_UNIT = "unit";

        /// <summary>
        /// Placeholder values that stay in place until fromJson reads a title or a caller sets one
        /// through the properties below.
        /// </summary>
        protected string title = "v0.0";
        protected string firmwareVersion = "v0.0";

        public string Title
        {
            get => title;
            set => title = value;
        }
        public string FirmwareVersion
        {
            get => firmwareVersion;
            set => firmwareVersion = value;
        }

        /// <summary>
        /// Loads settings from JSON text into properties and reports whether the input was
        /// accepted.
        /// </summary>
        public abstract bool fromJson(string _json);

        /// <summary>
        /// Builds JSON text from the current contents of properties.
        /// </summary>
        public abstract string toJson();

    }

    /// <summary>
    /// Version 0.1 layout: each setting is a section with a type and an initial value. Integer
    /// settings add either an enumeration list or min and max limits.
    /// </summary>
    public class TagLoraConfigurationV01 : TagLoraConfig
    {
        /// <summary>
        /// toJson copies this into title, so the output carries this version whatever title was
        /// read.
        /// </summary>
        protected const string KEY_TITLE_VERSION = "v0.1";

        public TagLoraConfigurationV01() : base()
        {
        }

        /// <summary>
        /// Returns false only for an empty string; otherwise it returns true, even when no section
        /// is found. _json must not be null, because Equals is called on it and would throw. Each
        /// section is handled on its own: when a section comes back empty, its property keeps the
        /// values it already had, so two successive calls can leave data from both inputs mixed.
        /// </summary>
        public override bool fromJson(string _json)
        {
            if (_json.Equals(""))
                return false;

            // firmwareVersion gets the same text as title, so the two are equal after parsing;
            // toJson later overwrites only title.
            title = DrareTo.getValueFromKey(KEY_TITLE, _json);
            firmwareVersion = title;

            string name = DrareTo.extractSectionFromKey(PROPERTY_NAME, _json);
            if (!name.Equals(string.Empty))
            {
                properties.name.type = DrareTo.getValueFromKey(KEY_TYPE, name);
                properties.name.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, name);
            }

            string enable = DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
            if (!enable.Equals(string.Empty))
            {
                properties.enable.type = DrareTo.getValueFromKey(KEY_TYPE, enable);

                // bool.TryParse accepts True or False in any letter casing. Any other text, or a
                // missing value, leaves b as false, and false is stored as the default.
                string enableValue = DrareTo.getValueFromKey(KEY_DEFAULT, enable);
                bool b = false;
                bool.TryParse(enableValue, out b);
                properties.enable.default_value = b;
            }

            string power = DrareTo.extractSectionFromKey(PROPERTY_POWER, _json);
            if (!power.Equals(string.Empty))
            {
                // Text that is not an integer parses to 0, and that 0 becomes the default. The
                // enumeration list is read with both the section key and the enum key, and it is
                // installed before setDefaultValue runs.
                string powerValue = DrareTo.getValueFromKey(KEY_DEFAULT, power);
                int i = 0;
                int.TryParse(powerValue, out i);

                properties.power.setEnumerationValues(DrareTo.getIntValuesFromKey(PROPERTY_POWER, KEY_ENUM, power));
                properties.power.type = DrareTo.getValueFromKey(KEY_TYPE, power);
                properties.power.setDefaultValue(i);
            }

            string lora_dr_mode = DrareTo.extractSectionFromKey(PROPERTY_LORA_DR_MODE, _json);
            if (!lora_dr_mode.Equals(string.Empty))
            {
                string powerValue = DrareTo.getValueFromKey(KEY_DEFAULT, lora_dr_mode);
                int i = 0;
                int.TryParse(powerValue, out i);

                properties.lora_dr_mode.setEnumerationValues(DrareTo.getIntValuesFromKey(PROPERTY_LORA_DR_MODE, KEY_ENUM, lora_dr_mode));
                properties.lora_dr_mode.type = DrareTo.getValueFromKey(KEY_TYPE, lora_dr_mode);
                properties.lora_dr_mode.setDefaultValue(i);
            }

            string lora_ack = DrareTo.extractSectionFromKey(PROPERTY_LORA_ACK, _json);
            if (!lora_ack.Equals(string.Empty))
            {
                // Ranged-integer pattern, repeated for the three sensor periods below. The min and
                // max text is parsed straight into the property's own fields. TryParse writes 0 to
                // its out argument on failure, so a bad or missing limit replaces any earlier
                // limit with 0. Example: min "1", max "8" and init "x" give minimum 1, maximum 8
                // and default 0.
                string type = DrareTo.getValueFromKey(KEY_TYPE, lora_ack);
                string min = DrareTo.getValueFromKey(KEY_MIN, lora_ack);
                string max = DrareTo.getValueFromKey(KEY_MAX, lora_ack);
                string value = DrareTo.getValueFromKey(KEY_DEFAULT, lora_ack);
                int i = 0;
                int.TryParse(min, out properties.lora_ack.minimum);
                int.TryParse(max, out properties.lora_ack.maximum);
                int.TryParse(value, out i);

                properties.lora_ack.type = type;
                properties.lora_ack.setDefaultValue(i);
            }

            string tag_address = DrareTo.extractSectionFromKey(PROPERTY_TAG_ADDRESS, _json);
            if (!tag_address.Equals(string.Empty))
            {
                // The tag address stays as text, so its initial value is stored without any
                // parsing.
                properties.tag_address.type = DrareTo.getValueFromKey(KEY_TYPE, tag_address);
                properties.tag_address.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, tag_address);
            }

            string mov_sensor_periodic = DrareTo.extractSectionFromKey(PROPERTY_MOV_SENSOR_PREIODIC, _json);
            if (!mov_sensor_periodic.Equals(string.Empty))
            {
                string type = DrareTo.getValueFromKey(KEY_TYPE, mov_sensor_periodic);
                string min = DrareTo.getValueFromKey(KEY_MIN, mov_sensor_periodic);
                string max = DrareTo.getValueFromKey(KEY_MAX, mov_sensor_periodic);
                string value = DrareTo.getValueFromKey(KEY_DEFAULT, mov_sensor_periodic);
                int i = 0;
                int.TryParse(min, out properties.mov_sensor_periodic.minimum);
                int.TryParse(max, out properties.mov_sensor_periodic.maximum);
                int.TryParse(value, out i);

                properties.mov_sensor_periodic.type = type;
                properties.mov_sensor_periodic.setDefaultValue(i);
            }

            string acc_sensor_periodic = DrareTo.extractSectionFromKey(PROPERTY_ACC_SENSOR_PERIODIC, _json);
            if (!acc_sensor_periodic.Equals(string.Empty))
            {
                string type = DrareTo.getValueFromKey(KEY_TYPE, acc_sensor_periodic);
                string min = DrareTo.getValueFromKey(KEY_MIN, acc_sensor_periodic);
                string max = DrareTo.getValueFromKey(KEY_MAX, acc_sensor_periodic);
                string value = DrareTo.getValueFromKey(KEY_DEFAULT, acc_sensor_periodic);
                int i = 0;
                int.TryParse(min, out properties.acc_sensor_periodic.minimum);
                int.TryParse(max, out properties.acc_sensor_periodic.maximum);
                int.TryParse(value, out i);

                properties.acc_sensor_periodic.type = type;
                properties.acc_sensor_periodic.setDefaultValue(i);
            }

            string temp_sensor_periondic = DrareTo.extractSectionFromKey(PROPERTY_TEMP_SENSOR_PERIODIC, _json);
            if (!temp_sensor_periondic.Equals(string.Empty))
            {
                string type = DrareTo.getValueFromKey(KEY_TYPE, temp_sensor_periondic);
                string min = DrareTo.getValueFromKey(KEY_MIN, temp_sensor_periondic);
                string max = DrareTo.getValueFromKey(KEY_MAX, temp_sensor_periondic);
                string value = DrareTo.getValueFromKey(KEY_DEFAULT, temp_sensor_periondic);
                int i = 0;
                int.TryParse(min, out properties.temp_sensor_periodic.minimum);
                int.TryParse(max, out properties.temp_sensor_periodic.maximum);
                int.TryParse(value, out i);

                properties.temp_sensor_periodic.type = type;
                properties.temp_sensor_periodic.setDefaultValue(i);
            }
            return true;
        }

        /// <summary>
        /// Every setting is built the same way. Its attributes are joined with the inter-attribute
        /// separator in a fixed order: type, then enum or min and max, then init. The result is
        /// wrapped as a section named by its PROPERTY_ key.
        /// </summary>
        public override string toJson()
        {
            string sectionJson = "";

            /** NAME */
            string name = "",
                name_type = properties.name.type,
                property_name = properties.name.default_value as string;
            // The as cast yields null when the default value is not a string, and that null is
            // passed on to concatAsAttribute.
            name += DrareTo.concatAsAttribute(KEY_TYPE, name_type);
            name += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            name += DrareTo.concatAsAttribute(KEY_DEFAULT, property_name);
            name = DrareTo.concatAsSection(PROPERTY_NAME, name);

            /** ENABLE */
            string enable = "",
                enable_type = properties.enable.type;
            // Convert.ToBoolean turns a null default into false but throws FormatException for a
            // string that is not a boolean.
            bool property_enable = Convert.ToBoolean(properties.enable.default_value);
            enable += DrareTo.concatAsAttribute(KEY_TYPE, enable_type);
            enable += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            enable += DrareTo.concatAsAttribute(KEY_DEFAULT, property_enable);
            enable = DrareTo.concatAsSection(PROPERTY_ENABLE, enable);

            /** POWER */
            string power = "",
                power_type = properties.power.type;
            IList<object> power_enums = properties.power.enumeration;
            // Convert.ToInt32 maps a null default to 0; the same holds for every integer default
            // below.
            int property_power = Convert.ToInt32(properties.power.default_value);
            power += DrareTo.concatAsAttribute(KEY_TYPE, power_type);
            power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // The enumeration list is written exactly as the property stores it; fromJson fills it
            // through setEnumerationValues.
            power += DrareTo.concatAsAttribute(KEY_ENUM, power_enums);
            power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            power += DrareTo.concatAsAttribute(KEY_DEFAULT, property_power);
            power = DrareTo.concatAsSection(PROPERTY_POWER, power);

            /** DR MODE */
            string lora_dr_mode = "",
                lora_dr_mode_type = properties.lora_dr_mode.type;
            IList<object> lora_dr_mode_enums = properties.lora_dr_mode.enumeration;
            int lora_dr_mode_power = Convert.ToInt32(properties.lora_dr_mode.default_value);
            lora_dr_mode += DrareTo.concatAsAttribute(KEY_TYPE, lora_dr_mode_type);
            lora_dr_mode += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            lora_dr_mode += DrareTo.concatAsAttribute(KEY_ENUM, lora_dr_mode_enums);
            lora_dr_mode += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            lora_dr_mode += DrareTo.concatAsAttribute(KEY_DEFAULT, lora_dr_mode_power);
            lora_dr_mode = DrareTo.concatAsSection(PROPERTY_LORA_DR_MODE, lora_dr_mode);

            /** LORA ACK */
            string lora_ack = "",
                lora_ack_type = properties.lora_ack.type;
            // The limits are plain int fields, so a property that was never loaded writes 0 for
            // both min and max.
            int lora_ack_min = properties.lora_ack.minimum,
                lora_ack_max = properties.lora_ack.maximum,
                lora_ack_def = Convert.ToInt32(properties.lora_ack.default_value);
            lora_ack += DrareTo.concatAsAttribute(KEY_TYPE, lora_ack_type);
            lora_ack += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            lora_ack += DrareTo.concatAsAttribute(KEY_MIN, lora_ack_min);
            lora_ack += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            lora_ack += DrareTo.concatAsAttribute(KEY_MAX, lora_ack_max);
            lora_ack += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            lora_ack += DrareTo.concatAsAttribute(KEY_DEFAULT, lora_ack_def);
            lora_ack = DrareTo.concatAsSection(PROPERTY_LORA_ACK, lora_ack);

            /** TAG ADDRESS */
            string tag_address = "",
                tag_address_type = properties.tag_address.type,
                tag_address_default = properties.tag_address.default_value as string;
            tag_address += DrareTo.concatAsAttribute(KEY_TYPE, tag_address_type);
            tag_address += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tag_address += DrareTo.concatAsAttribute(KEY_DEFAULT, tag_address_default);
            tag_address = DrareTo.concatAsSection(PROPERTY_TAG_ADDRESS, tag_address);

            /** MOV SENSOR PERIODIC */
            string mov_sensor_periodic = "",
                mov_sensor_periodic_type = properties.mov_sensor_periodic.type;
            int mov_sensor_periodic_min = properties.mov_sensor_periodic.minimum,
                mov_sensor_periodic_max = properties.mov_sensor_periodic.maximum,
                mov_sensor_periodic_def = Convert.ToInt32(properties.mov_sensor_periodic.default_value);
            mov_sensor_periodic += DrareTo.concatAsAttribute(KEY_TYPE, mov_sensor_periodic_type);
            mov_sensor_periodic += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            mov_sensor_periodic += DrareTo.concatAsAttribute(KEY_MIN, mov_sensor_periodic_min);
            mov_sensor_periodic += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            mov_sensor_periodic += DrareTo.concatAsAttribute(KEY_MAX, mov_sensor_periodic_max);
            mov_sensor_periodic += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            mov_sensor_periodic += DrareTo.concatAsAttribute(KEY_DEFAULT, mov_sensor_periodic_def);
            mov_sensor_periodic = DrareTo.concatAsSection(PROPERTY_MOV_SENSOR_PREIODIC, mov_sensor_periodic);

            /** ACC SENSOR PERIODIC */
            string acc_sensor_periodic = "",
                acc_sensor_periodic_type = properties.acc_sensor_periodic.type;
            int acc_sensor_periodic_min = properties.acc_sensor_periodic.minimum,
                acc_sensor_periodic_max = properties.acc_sensor_periodic.maximum,
                acc_sensor_periodic_def = Convert.ToInt32(properties.acc_sensor_periodic.default_value);
            acc_sensor_periodic += DrareTo.concatAsAttribute(KEY_TYPE, acc_sensor_periodic_type);
            acc_sensor_periodic += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            acc_sensor_periodic += DrareTo.concatAsAttribute(KEY_MIN, acc_sensor_periodic_min);
            acc_sensor_periodic += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            acc_sensor_periodic += DrareTo.concatAsAttribute(KEY_MAX, acc_sensor_periodic_max);
            acc_sensor_periodic += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            acc_sensor_periodic += DrareTo.concatAsAttribute(KEY_DEFAULT, acc_sensor_periodic_def);
            acc_sensor_periodic = DrareTo.concatAsSection(PROPERTY_ACC_SENSOR_PERIODIC, acc_sensor_periodic);

            /** TEMP SENSOR PERIODIC */
            string temp_sensor_periodic = "",
                temp_sensor_periodic_type = properties.temp_sensor_periodic.type;
            int temp_sensor_periodic_min = properties.temp_sensor_periodic.minimum,
                temp_sensor_periodic_max = properties.temp_sensor_periodic.maximum,
                temp_sensor_periodic_def = Convert.ToInt32(properties.temp_sensor_periodic.default_value);
            temp_sensor_periodic += DrareTo.concatAsAttribute(KEY_TYPE, temp_sensor_periodic_type);
            temp_sensor_periodic += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            temp_sensor_periodic += DrareTo.concatAsAttribute(KEY_MIN, temp_sensor_periodic_min);
            temp_sensor_periodic += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            temp_sensor_periodic += DrareTo.concatAsAttribute(KEY_MAX, temp_sensor_periodic_max);
            temp_sensor_periodic += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            temp_sensor_periodic += DrareTo.concatAsAttribute(KEY_DEFAULT, temp_sensor_periodic_def);
            temp_sensor_periodic = DrareTo.concatAsSection(PROPERTY_TEMP_SENSOR_PERIODIC, temp_sensor_periodic);

            /** Concatenar propiedades */
            string finalProperties = "";
            // This order fixes the section order in the output. A separator follows every section
            // except the last, which is the temperature period.
            finalProperties += name + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            finalProperties += enable + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            finalProperties += power + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            finalProperties += lora_dr_mode + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            finalProperties += lora_ack + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            finalProperties += tag_address + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            finalProperties += mov_sensor_periodic + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            finalProperties += acc_sensor_periodic + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            finalProperties += temp_sensor_periodic;

            /** json line Title */
            string finalTitleString = "";
            // Overwrites the title field as a side effect: after toJson runs, the object reports
            // v0.1 even if fromJson read a different title. firmwareVersion is never written out.
            title = KEY_TITLE_VERSION;
            finalTitleString += DrareTo.concatAsAttribute(KEY_TITLE, title);
            finalProperties = DrareTo.concatAsSection(KEY_PROPERTIES, finalProperties);

            sectionJson += finalTitleString + DrareTo.JSON_SEP_INTER_ATTRIBUTE + finalProperties;
            // The title attribute and the properties section are wrapped once more, here under an
            // empty key, as the outermost level of the text.
            sectionJson = DrareTo.concatAsSection("", sectionJson);

            return sectionJson;
        }
    }

    /// <summary>
    /// Groups the nine settings: the name and address as StringValue, enable as BooleanValue, and
    /// the rest as IntegerValue, whose limits or enumeration come from the input.
    /// </summary>
    public class TagLoraProperties
    {
        public StringValue name = new StringValue();
        public BooleanValue enable = new BooleanValue();
        public IntegerValue power = new IntegerValue();
        public IntegerValue lora_dr_mode = new IntegerValue();
        public IntegerValue lora_ack = new IntegerValue();
        public StringValue tag_address = new StringValue();
        public IntegerValue mov_sensor_periodic = new IntegerValue();
        public IntegerValue acc_sensor_periodic = new IntegerValue();
        public IntegerValue temp_sensor_periodic = new IntegerValue();
    }

}
