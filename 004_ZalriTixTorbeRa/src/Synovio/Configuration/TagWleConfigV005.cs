/*
 * Reads and writes a tag configuration held as JSON text for one firmware format that has two
 * kinds, Identification and Sensors. checkType picks the kind from which key strings appear
 * anywhere in the text. fromJson stores that kind and hands the text to the matching parser, which
 * copies type, default, minimum, maximum and enumeration values section by section into
 * properties. toJson goes the other way: it infers the kind from stored defaults when none was
 * parsed, then rebuilds the text through DrareTo helpers. Equals and GetHashCode both call toJson,
 * so they depend on, and can change, type and title.
 */
#nullable disable
using ZalriTix.TorbeRa.Common.Json;
using System;
using System.Linq;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    public partial class TagWleConfigV005 : TagWleConfig
    {

        /// <summary>
        /// The kind chosen by fromJson or, when still Unknown, by toJson through matchType. It
        /// decides which parser and which writer run.
        /// </summary>
        protected EnuTagType type;
        public EnuTagType Type { get { return type; } set { type = value; } }

        /// <summary>
        /// Matches by plain substring search over the whole text, not by parsing, so a key that
        /// appears inside a value also counts. Identification needs all four strings and is tested
        /// first, so text that also holds the Sensors strings is still Identification. Sensors
        /// needs only its two strings. Calling this with null throws, since Contains is called on
        /// the argument.
        /// </summary>
        public static EnuTagType checkType(String json)
        {
            if (json.Contains(PROPERTY_ADV_REC) &&
                json.Contains(PROPERTY_POWER) &&
                json.Contains(PROPERTY_BLE_NAME) &&
                json.Contains(TagWleFactory.KEY_VERSION_0_0_5_ID))
            {
                return EnuTagType.Identification;
            }

            if (json.Contains(PROPERTY_ACC_TH) &&
                json.Contains(TagWleFactory.KEY_VERSION_0_0_5_SENSORS))
            {
                return EnuTagType.Sensors;
            }



            // Any text lacking either full set of strings, including empty text, ends here.
            return EnuTagType.Unknown;
        }



        /// <summary>
        /// The kind is stored before parsing. After an unrecognised text, type is Unknown and the
        /// method returns false without touching properties.
        /// </summary>
        public override Boolean fromJson(String _json)
        {
            type = checkType(_json);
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

        public Boolean fromJsonIdentification(String _json)
        {
			// Only the empty string is rejected. Text with none of the sections below still
			// returns true and leaves every property as it was.
			if (_json.Equals(String.Empty)) return false;

            title = DrareTo.getValueFromKey(KEY_TITLE, _json);
            // The firmware version is taken to be the title text itself. toJsonIdentification
            // later overwrites title but not this field.
            firmwareVersion = title;

            String section;
			//NAME
			section = DrareTo.extractSectionFromKey("Name", _json);
			// Every block below follows one pattern: a missing section yields an empty string and
			// the block is skipped, so that property keeps its earlier values.
			if (!section.Equals(String.Empty))
			{
				properties.name.type = DrareTo.getValueFromKey(KEY_TYPE, section);
				properties.name.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, section);
			}

			//ENABLE
			section = DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
			if (!section.Equals(String.Empty))
			{
				properties.enable.type = DrareTo.getValueFromKey(KEY_TYPE, section);
                String value = DrareTo.getValueFromKey(KEY_DEFAULT, section);
                Boolean bVal = false;
                // TryParse ignores case and leaves false on failure, so "True" gives true while
                // "1" or a missing default gives false.
                Boolean.TryParse(value, out bVal);
				properties.enable.default_value = bVal;
			}

			//NODE ROLE
			section = DrareTo.extractSectionFromKey(PROPERTY_NODE_ROLE_V3, _json);
			if (!section.Equals(String.Empty))
			{
				properties.noderole.type = DrareTo.getValueFromKey(KEY_TYPE, section);
				properties.noderole.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, section);
			}

			//NODE ROLE FLAG
			section = DrareTo.extractSectionFromKey(PROPERTY_NODE_ROLE_FLAG, _json);
			if (!section.Equals(String.Empty))
			{
				properties.nodeRoleFlag.type = DrareTo.getValueFromKey(KEY_TYPE, section);
				properties.nodeRoleFlag.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, section);
			}

			//NETWORK CHANNEL
			section = DrareTo.extractSectionFromKey(PROPERTY_NETWORK_CHANNEL_V3, _json);
			if (!section.Equals(String.Empty))
			{
                properties.networkChannel.type = DrareTo.getValueFromKey(KEY_TYPE, section);
                properties.networkChannel.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, section);
            }

			//NETWORK ID
			section = DrareTo.extractSectionFromKey(PROPERTY_NETWORK_ID_V3, _json);
			if (!section.Equals(String.Empty))
			{
                properties.networkID.type = DrareTo.getValueFromKey(KEY_TYPE, section);
                properties.networkID.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, section);
            }

			//MODE
			section = DrareTo.extractSectionFromKey(PROPERTY_MODE, _json);
			if (!section.Equals(String.Empty))
			{
                var defVal = DrareTo.getValueFromKey(KEY_DEFAULT, section);
                var minVal = DrareTo.getValueFromKey(KEY_MIN, section);
				var maxVal = DrareTo.getValueFromKey(KEY_MAX, section);
                Int32 defValBis = 0;
				Int32 minValBis = 0;
                Int32 maxValBis = 0;
                // A missing or non-numeric value parses to 0. For example, a minimum of "abc" is
                // stored as 0 rather than failing the parse.
                Int32.TryParse(defVal, out defValBis);
                Int32.TryParse(minVal, out minValBis);
				Int32.TryParse(maxVal, out maxValBis);
                properties.mode.type = DrareTo.getValueFromKey(KEY_TYPE, section);
                // Minimum and maximum are stored before setDefaultValue is called; period and
                // advRec below keep the same order.
                properties.mode.minimum = minValBis;
                properties.mode.maximum = maxValBis;
				properties.mode.setDefaultValue(defValBis);
            }

			//RTLS
			section = DrareTo.extractSectionFromKey(PROPERTY_RTLS, _json);
			if (!section.Equals(String.Empty))
			{
                properties.rtls.type = DrareTo.getValueFromKey(KEY_TYPE, section);
                String value = DrareTo.getValueFromKey(KEY_DEFAULT, section);
                Boolean bVal = false;
                Boolean.TryParse(value, out bVal);
                properties.rtls.default_value = bVal;
            }

			//INTERVAL
			section = DrareTo.extractSectionFromKey(PROPERTY_PERIOD, _json);
			if (!section.Equals(String.Empty))
			{
                var defVal = DrareTo.getValueFromKey(KEY_DEFAULT, section);
                var minVal = DrareTo.getValueFromKey(KEY_MIN, section);
                var maxVal = DrareTo.getValueFromKey(KEY_MAX, section);
                Int32 defValBis = 0;
                Int32 minValBis = 0;
                Int32 maxValBis = 0;
                Int32.TryParse(defVal, out defValBis);
                Int32.TryParse(minVal, out minValBis);
                Int32.TryParse(maxVal, out maxValBis);
                properties.period.type = DrareTo.getValueFromKey(KEY_TYPE, section);
                properties.period.minimum = minValBis;
                properties.period.maximum = maxValBis;
                properties.period.setDefaultValue(defValBis);
            }


			//BLE ADVERTISEMENT
			section = DrareTo.extractSectionFromKey(PROPERTY_BLE_ADV, _json);
			if (!section.Equals(String.Empty))
			{
                properties.bleAdv.type = DrareTo.getValueFromKey(KEY_TYPE, section);
                String value = DrareTo.getValueFromKey(KEY_DEFAULT, section);
                Boolean bVal = false;
                Boolean.TryParse(value, out bVal);
                properties.bleAdv.default_value = bVal;
            }

			//BLE NAME
			section = DrareTo.extractSectionFromKey(PROPERTY_BLE_NAME, _json);
			if (!section.Equals(String.Empty))
			{
                properties.bleName.type = DrareTo.getValueFromKey(KEY_TYPE, section);
                properties.bleName.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, section);
            }

			//POWER
			section = DrareTo.extractSectionFromKey(PROPERTY_POWER, _json);
			if (!section.Equals(String.Empty))
			{
				var defVal = DrareTo.getValueFromKey(KEY_DEFAULT, section);
                Int32 defValBis = 0;
				Int32.TryParse(defVal, out defValBis);
				// The enumeration values are read with both the property key and KEY_ENUM, and
				// they are set before the default.
				properties.power.setEnumerationValues(DrareTo.getIntValuesFromKey(PROPERTY_POWER, KEY_ENUM, section));
                properties.power.type = DrareTo.getValueFromKey(KEY_TYPE, section);
                properties.power.setDefaultValue(defValBis);
            }

			//ADVERTISEMENT RECURRENCE
			section = DrareTo.extractSectionFromKey(PROPERTY_ADV_REC, _json);
			if (!section.Equals(String.Empty))
			{
				var defVal = DrareTo.getValueFromKey(KEY_DEFAULT, section);
				var minVal = DrareTo.getValueFromKey(KEY_MIN, section);
				var maxVal = DrareTo.getValueFromKey(KEY_MAX, section);
                Int32 defValBis = 0;
				Int32 minValBis = 0;
				Int32 maxValBis = 0;
                Int32.TryParse(defVal, out defValBis);
				Int32.TryParse(minVal, out minValBis);
				Int32.TryParse(maxVal, out maxValBis);
				properties.advRec.type = DrareTo.getValueFromKey(KEY_TYPE, section);
				properties.advRec.minimum = minValBis;
				properties.advRec.maximum = maxValBis;
				properties.advRec.setDefaultValue(defValBis);
            }
            // Reached for any non-empty text, whatever sections were found.
            return true;
        }



        /// <summary>
        /// A value counts as set only when default_value is non-null and not equal to the empty
        /// string, since null?.Equals gives null and null == false is false. Identification needs
        /// both advRec and power set, and it is checked before Sensors. Only accThres decides
        /// Sensors.
        /// </summary>
        private EnuTagType matchType()
        {
            if (properties.advRec.default_value?.Equals(String.Empty) == false &&
                properties.power.default_value?.Equals(String.Empty) == false)
            {
                return EnuTagType.Identification;
            }
            else if (properties.accThres.default_value?.Equals(String.Empty) == false)
            {
                return EnuTagType.Sensors;
            }

            return EnuTagType.Unknown;
        }

        public override String toJson()
        {
            // The inferred kind is stored, so later calls, and Equals, see it instead of Unknown.
            if (type.Equals(EnuTagType.Unknown)) type = matchType();

            if (type.Equals(EnuTagType.Identification))
            {
                return toJsonIdentification();
            }
            else if (type.Equals(EnuTagType.Sensors))
            {
                return toJsonSensors();
            }

            // A kind that is still unknown serialises to the empty string.
            return String.Empty;
        }

        private String toJsonIdentification()
        {
            String json = String.Empty;


            String section1 = String.Empty;


			//NAME
			String subSection1 = String.Empty;
			// Each subsection is built the same way: attributes joined by
			// JSON_SEP_INTER_ATTRIBUTE, then wrapped by concatAsSection under the same key
			// fromJsonIdentification reads, including the literal "Name".
			subSection1 += DrareTo.concatAsAttribute(KEY_TYPE, properties.name.type);
			subSection1 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection1 += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.name.default_value);
			subSection1 = DrareTo.concatAsSection("Name", subSection1);


			//ENABLE
			String subSection2 = String.Empty;
			subSection2 += DrareTo.concatAsAttribute(KEY_TYPE, properties.enable.type);
			subSection2 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection2 += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.enable.default_value);
			subSection2 = DrareTo.concatAsSection(PROPERTY_ENABLE, subSection2);

			//NODE ROLE
			String subSection3 = String.Empty;
			subSection3 += DrareTo.concatAsAttribute(KEY_TYPE, properties.noderole.type);
			subSection3 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection3 += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.noderole.default_value);
			subSection3 = DrareTo.concatAsSection(PROPERTY_NODE_ROLE_V3, subSection3);

			//NODE ROLE FLAG
			String subSection4 = String.Empty;
			subSection4 += DrareTo.concatAsAttribute(KEY_TYPE, properties.nodeRoleFlag.type);
			subSection4 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection4 += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.nodeRoleFlag.default_value);
			subSection4 = DrareTo.concatAsSection(PROPERTY_NODE_ROLE_FLAG, subSection4);


			//NETWORK CHANNEL
			String subSection5 = String.Empty;
			subSection5 += DrareTo.concatAsAttribute(KEY_TYPE, properties.networkChannel.type);
			subSection5 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection5 += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.networkChannel.default_value);
			subSection5 = DrareTo.concatAsSection(PROPERTY_NETWORK_CHANNEL_V3, subSection5);

			//NETWORK ID
			String subSection6 = String.Empty;
			subSection6 += DrareTo.concatAsAttribute(KEY_TYPE, properties.networkID.type);
			subSection6 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection6 += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.networkID.default_value);
			subSection6 = DrareTo.concatAsSection(PROPERTY_NETWORK_ID_V3, subSection6);

			//MODE
			String subSection7 = String.Empty;
			subSection7 += DrareTo.concatAsAttribute(KEY_TYPE, properties.mode.type);
			subSection7 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			// Ranged properties write minimum, maximum and default. Power, further down, writes
			// its enumeration in place of a range.
			subSection7 += DrareTo.concatAsAttribute(KEY_MIN, properties.mode.minimum);
			subSection7 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection7 += DrareTo.concatAsAttribute(KEY_MAX, properties.mode.maximum);
			subSection7 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection7 += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.mode.default_value);
			subSection7 = DrareTo.concatAsSection(PROPERTY_MODE, subSection7);

			//RTLS
			String subSection8 = String.Empty;
			subSection8 += DrareTo.concatAsAttribute(KEY_TYPE, properties.rtls.type);
			subSection8 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection8 += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.rtls.default_value);
			subSection8 = DrareTo.concatAsSection(PROPERTY_RTLS, subSection8);

			//INTERVAL
			String subSection9 = String.Empty;
			subSection9 += DrareTo.concatAsAttribute(KEY_TYPE, properties.period.type);
			subSection9 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection9 += DrareTo.concatAsAttribute(KEY_MIN, properties.period.minimum);
			subSection9 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection9 += DrareTo.concatAsAttribute(KEY_MAX, properties.period.maximum);
			subSection9 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection9 += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.period.default_value);
			subSection9 = DrareTo.concatAsSection(PROPERTY_PERIOD, subSection9);

			//BLE ADVERTISEMENT
			String subSection10 = String.Empty;
			subSection10 += DrareTo.concatAsAttribute(KEY_TYPE, properties.bleAdv.type);
			subSection10 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection10 += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.bleAdv.default_value);
			subSection10 = DrareTo.concatAsSection(PROPERTY_BLE_ADV, subSection10);

			//BLE NAME
			String subSection11 = String.Empty;
			subSection11 += DrareTo.concatAsAttribute(KEY_TYPE, properties.bleName.type);
			subSection11 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection11 += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.bleName.default_value);
			subSection11 = DrareTo.concatAsSection(PROPERTY_BLE_NAME, subSection11);

			//POWER
			String subSection12 = "";
			subSection12 += DrareTo.concatAsAttribute(KEY_TYPE, properties.power.type);
			subSection12 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection12 += DrareTo.concatAsAttribute(KEY_ENUM, properties.power.enumeration);
			subSection12 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection12 += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.power.default_value);
			subSection12 = DrareTo.concatAsSection(PROPERTY_POWER, subSection12);

			//ADVERTISEMENT RECURRENCE
			String subSection13 = String.Empty;
			subSection13 += DrareTo.concatAsAttribute(KEY_TYPE, properties.advRec.type);
			subSection13 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection13 += DrareTo.concatAsAttribute(KEY_MIN, properties.advRec.minimum);
			subSection13 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection13 += DrareTo.concatAsAttribute(KEY_MAX, properties.advRec.maximum);
			subSection13 += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			subSection13 += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.advRec.default_value);
			subSection13 = DrareTo.concatAsSection(PROPERTY_ADV_REC, subSection13);








            // Sections are joined in the order Name, Enable, RTLS, node role, node role flag,
            // network channel, network ID, mode, period, BLE advertisement, BLE name, power,
            // advertisement recurrence. RTLS comes third, not in the order the subsections were
            // built. fromJsonIdentification asks for each section by its key.
            section1 = section1 + subSection1 + DrareTo.JSON_SEP_INTER_ATTRIBUTE + subSection2 + DrareTo.JSON_SEP_INTER_ATTRIBUTE + subSection8 + DrareTo.JSON_SEP_INTER_ATTRIBUTE + subSection3 + DrareTo.JSON_SEP_INTER_ATTRIBUTE + subSection4 + DrareTo.JSON_SEP_INTER_ATTRIBUTE + subSection5 + DrareTo.JSON_SEP_INTER_ATTRIBUTE + subSection6 +	DrareTo.JSON_SEP_INTER_ATTRIBUTE + subSection7 + DrareTo.JSON_SEP_INTER_ATTRIBUTE + subSection9 + DrareTo.JSON_SEP_INTER_ATTRIBUTE +
				subSection10 + DrareTo.JSON_SEP_INTER_ATTRIBUTE + subSection11 + DrareTo.JSON_SEP_INTER_ATTRIBUTE + subSection12 + DrareTo.JSON_SEP_INTER_ATTRIBUTE + subSection13;



            //title
            String section13 = "";
            // title is overwritten with the 0.0.5 identification constant, the same string
            // checkType requires. Serialising therefore changes this object's title even when a
            // different title was parsed.
            title = TagWleFactory.KEY_VERSION_0_0_5_ID;
            section13 += DrareTo.concatAsAttribute(KEY_TITLE, _strValue: title);
            section1 = DrareTo.concatAsSection(KEY_PROPERTIES, section1);







            // The title attribute comes first, then the properties section.
            json = json + section13 + DrareTo.JSON_SEP_INTER_ATTRIBUTE + section1;


            // The whole text is wrapped once more, under an empty key, as the outermost section.
            json = DrareTo.concatAsSection(String.Empty, json);

            return json;
            
        }

        







        


        public override bool Equals(Object o)
        {
            if (o == null) return false;

            // This is an exact type match, so a subclass instance such as TagWleConfigV006 is
            // never equal to a TagWleConfigV005 here.
            if (!o.GetType().Equals(typeof(TagWleConfigV005))) return false;

            TagWleConfigV005 tagWLEConfigBis = o as TagWleConfigV005;

            if (!tagWLEConfigBis.Type.Equals(this.type)) return false;
            // A null firmware version or title on the other object throws here instead of
            // returning false.
            if (!tagWLEConfigBis.FirmwareVersion.Equals(this.firmwareVersion)) return false;
            if (!tagWLEConfigBis.Title.Equals(this.title)) return false;

            // The two serialised texts are compared last. Both toJson calls can set type and reset
            // title, so the title check above sees the values as they were before serialising.
            if (!this.toJson().Equals(tagWLEConfigBis.toJson())) return false;




            return true;
        }

        public override int GetHashCode()
		{
            // Built from the same firmware version, title and serialised text that Equals
            // compares, so equal objects hash alike; a null firmware version throws here. toJson
            // sets title, so it runs first.
            string json = this.toJson();
            // Starts at 77 and multiplies by 7 before adding each term. The arithmetic wraps on
            // overflow in the default unchecked context.
            int hash = 11 * 7 + this.firmwareVersion.GetHashCode();
            hash = hash * 7 + this.title.GetHashCode();
            hash = hash * 7 + json.GetHashCode();



            return hash;
		}






    }






}
