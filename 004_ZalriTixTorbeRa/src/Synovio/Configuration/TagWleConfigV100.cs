/*
 * Converts one version-1.0.0 tag configuration to and from JSON text, working on the title,
 * firmwareVersion and properties fields inherited from TagWleConfig. fromJson pulls the title and
 * each named property section out of the text with DrareTo helpers and fills the matching
 * property, skipping any section it cannot find. toJson builds those same sections back from the
 * current property values in a fixed order, wraps them under a properties section next to the
 * title, and also overwrites title with the factory's version id. GetHashCode calls toJson, so
 * hashing changes title in the same way, while Equals only matches objects of exactly this type.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
	/// <summary>
	/// Adds no fields of its own: all state lives in the inherited title, firmwareVersion and
	/// properties members, and the key constants used below come from the base type.
	/// </summary>
	public class TagWleConfigV100 : TagWleConfig
	{
		/// <summary>
		/// Only runs the base constructor, so every property starts with whatever TagWleConfig sets
		/// up; fromJson later overwrites just the sections it finds.
		/// </summary>
		public TagWleConfigV100() : base()
		{
			
		}

		/// <summary>
		/// Returns false only for an empty string; any other text, even one with no recognised
		/// sections, returns true. Fields whose sections are missing keep their earlier values, so
		/// calling this twice merges the second text over the first.
		/// </summary>
		public override bool fromJson(string _json)
		{
			// _json must not be null, because calling Equals on a null reference throws before the
			// empty check can reject it.
			if (_json.Equals(string.Empty))
			{
				return false;
			}
			// Read before the property sections; the extracted title becomes both the title and
			// the firmware version.
			title = DrareTo.getValueFromKey(KEY_TITLE, _json);
			// firmwareVersion gets the same string as title here, but toJson later changes only
			// title, so the two can differ after serialising.
			firmwareVersion = title;


			// json with properties
			string properties_v100_id_section = DrareTo.extractSectionFromKey(PROPERTY_V100_ID, _json);
			// An empty section means the key was not found, so the property is left exactly as it
			// was rather than being reset.
			if (!properties_v100_id_section.Equals(string.Empty))
			{
				// Identifier-style properties keep type and default as raw strings with no parsing
				// or range.
				properties.v100_id.type = DrareTo.getValueFromKey(KEY_TYPE, properties_v100_id_section);
				properties.v100_id.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, properties_v100_id_section);
			}

			string properties_enable_section = DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
			if (!properties_enable_section.Equals(string.Empty))
			{
				// Unlike the ranged properties, enable stores its default as a bool.
				properties.enable.type = DrareTo.getValueFromKey(KEY_TYPE, properties_enable_section);
				string defaul_value_raw = DrareTo.getValueFromKey(KEY_DEFAULT, properties_enable_section);
				bool defaul_value = false;
				// bool.TryParse ignores case, so "True" and "true" both give true; an empty or
				// unreadable value such as "yes" leaves defaul_value false.
				bool.TryParse(defaul_value_raw, out defaul_value);
				properties.enable.default_value = defaul_value;
			}

			string properties_v100_class_section = DrareTo.extractSectionFromKey(PROPERTY_V100_CLASS, _json);
			if (!properties_v100_class_section.Equals(string.Empty))
			{
				// Ranged properties read four attributes: type, default, minimum and maximum.
				properties.v100_class.type = DrareTo.getValueFromKey(KEY_TYPE, properties_v100_class_section);
				string defaul_value_raw = DrareTo.getValueFromKey(KEY_DEFAULT, properties_v100_class_section);
				string minimum_raw = DrareTo.getValueFromKey(KEY_MIN, properties_v100_class_section);
				string maximum_raw = DrareTo.getValueFromKey(KEY_MAX, properties_v100_class_section);
				int defaul_value = 0;
				int minimum = 0;
				int maximum = 0;
				// Each int.TryParse writes 0 when parsing fails, so a missing or non-numeric
				// attribute such as "abc" becomes 0, and a default of "12" with no min or max
				// gives 12 with bounds 0 and 0.
				int.TryParse(defaul_value_raw, out defaul_value);
				int.TryParse(minimum_raw, out minimum);
				int.TryParse(maximum_raw, out maximum);
				// Minimum and maximum are stored before setDefaultValue is called, so that call
				// runs with the new bounds already in place; keep this order.
				properties.v100_class.minimum = minimum;
				properties.v100_class.maximum = maximum;
				properties.v100_class.setDefaultValue(defaul_value);
			}

			// Role is another raw-string property with no parsing.
			string properties_v100_role_section = DrareTo.extractSectionFromKey(PROPERTY_V100_ROLE, _json);
			if (!properties_v100_role_section.Equals(string.Empty))
			{
				properties.v100_role.type = DrareTo.getValueFromKey(KEY_TYPE, properties_v100_role_section);
				properties.v100_role.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, properties_v100_role_section);
			}


			// Same four-attribute pattern as v100_class, including the min-and-max-before-default
			// order.
			string properties_mode_section = DrareTo.extractSectionFromKey(PROPERTY_MODE, _json);
			if (!properties_mode_section.Equals(string.Empty))
			{
				properties.mode.type = DrareTo.getValueFromKey(KEY_TYPE, properties_mode_section);
				string defaul_value_raw = DrareTo.getValueFromKey(KEY_DEFAULT, properties_mode_section);
				string minimum_raw = DrareTo.getValueFromKey(KEY_MIN, properties_mode_section);
				string maximum_raw = DrareTo.getValueFromKey(KEY_MAX, properties_mode_section);
				int defaul_value = 0;
				int minimum = 0;
				int maximum = 0;
				int.TryParse(defaul_value_raw, out defaul_value);
				int.TryParse(minimum_raw, out minimum);
				int.TryParse(maximum_raw, out maximum);
				properties.mode.minimum = minimum;
				properties.mode.maximum = maximum;
				properties.mode.setDefaultValue(defaul_value);
			}

			// Channel and address below are both raw strings, read with type and default only.
			string properties_v100_chan_section = DrareTo.extractSectionFromKey(PROPERTY_V100_CHAN, _json);
			if (!properties_v100_chan_section.Equals(string.Empty))
			{
				properties.v100_chan.type = DrareTo.getValueFromKey(KEY_TYPE, properties_v100_chan_section);
				properties.v100_chan.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, properties_v100_chan_section);
			}

			string properties_v100_add_section = DrareTo.extractSectionFromKey(PROPERTY_V100_ADD, _json);
			if (!properties_v100_add_section.Equals(string.Empty))
			{
				properties.v100_add.type = DrareTo.getValueFromKey(KEY_TYPE, properties_v100_add_section);
				properties.v100_add.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, properties_v100_add_section);
			}

			// pmin and pmax use the ranged pattern; no step here checks that one is below the
			// other.
			string properties_v100_pmin_section = DrareTo.extractSectionFromKey(PROPERTY_V100_PMIN, _json);
			if (!properties_v100_pmin_section.Equals(string.Empty))
			{
				properties.v100_pmin.type = DrareTo.getValueFromKey(KEY_TYPE, properties_v100_pmin_section);
				string defaul_value_raw = DrareTo.getValueFromKey(KEY_DEFAULT, properties_v100_pmin_section);
				string minimum_raw = DrareTo.getValueFromKey(KEY_MIN, properties_v100_pmin_section);
				string maximum_raw = DrareTo.getValueFromKey(KEY_MAX, properties_v100_pmin_section);
				int defaul_value = 0;
				int minimum = 0;
				int maximum = 0;
				int.TryParse(defaul_value_raw, out defaul_value);
				int.TryParse(minimum_raw, out minimum);
				int.TryParse(maximum_raw, out maximum);
				properties.v100_pmin.minimum = minimum;
				properties.v100_pmin.maximum = maximum;
				properties.v100_pmin.setDefaultValue(defaul_value);
			}


			string properties_v100_pmax_section = DrareTo.extractSectionFromKey(PROPERTY_V100_PMAX, _json);
			if (!properties_v100_pmax_section.Equals(string.Empty))
			{
				properties.v100_pmax.type = DrareTo.getValueFromKey(KEY_TYPE, properties_v100_pmax_section);
				string defaul_value_raw = DrareTo.getValueFromKey(KEY_DEFAULT, properties_v100_pmax_section);
				string minimum_raw = DrareTo.getValueFromKey(KEY_MIN, properties_v100_pmax_section);
				string maximum_raw = DrareTo.getValueFromKey(KEY_MAX, properties_v100_pmax_section);
				int defaul_value = 0;
				int minimum = 0;
				int maximum = 0;
				int.TryParse(defaul_value_raw, out defaul_value);
				int.TryParse(minimum_raw, out minimum);
				int.TryParse(maximum_raw, out maximum);
				properties.v100_pmax.minimum = minimum;
				properties.v100_pmax.maximum = maximum;
				properties.v100_pmax.setDefaultValue(defaul_value);
			}


			// Threshold is kept as raw text, not parsed into a number.
			string properties_v100_threshold_section = DrareTo.extractSectionFromKey(PROPERTY_V100_THRES, _json);
			if (!properties_v100_threshold_section.Equals(string.Empty))
			{
				properties.v100_threshold.type = DrareTo.getValueFromKey(KEY_TYPE, properties_v100_threshold_section);
				properties.v100_threshold.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, properties_v100_threshold_section);
			}

			// Parsed as an integer with a range, unlike the bool enable property above; the field
			// name v100_ble_enabe must match the one used in toJson.
			string properties_v100_ble_enable_section = DrareTo.extractSectionFromKey(PROPERTY_V100_BLE_ENABLE, _json);
			if (!properties_v100_ble_enable_section.Equals(string.Empty))
			{
				properties.v100_ble_enabe.type = DrareTo.getValueFromKey(KEY_TYPE, properties_v100_ble_enable_section);
				string defaul_value_raw = DrareTo.getValueFromKey(KEY_DEFAULT, properties_v100_ble_enable_section);
				string minimum_raw = DrareTo.getValueFromKey(KEY_MIN, properties_v100_ble_enable_section);
				string maximum_raw = DrareTo.getValueFromKey(KEY_MAX, properties_v100_ble_enable_section);
				int defaul_value = 0;
				int minimum = 0;
				int maximum = 0;
				int.TryParse(defaul_value_raw, out defaul_value);
				int.TryParse(minimum_raw, out minimum);
				int.TryParse(maximum_raw, out maximum);
				properties.v100_ble_enabe.minimum = minimum;
				properties.v100_ble_enabe.maximum = maximum;
				properties.v100_ble_enabe.setDefaultValue(defaul_value);
			}


			// Uses the literal key "Name" rather than a constant; toJson writes the same literal,
			// and both must change together to keep round trips working.
			string properties_v100_ble_local_name_section = DrareTo.extractSectionFromKey("Name", _json);
			if (!properties_v100_ble_local_name_section.Equals(string.Empty))
			{
				properties.v100_ble_name.type = DrareTo.getValueFromKey(KEY_TYPE, properties_v100_ble_local_name_section);
				properties.v100_ble_name.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, properties_v100_ble_local_name_section);
			}

			// Section key PROPERTY_V100_BLE_REC feeds the v100_ble_adverting_interval property;
			// the same pairing is used when writing.
			string properties_v100_ble_adverting_interval_section = DrareTo.extractSectionFromKey(PROPERTY_V100_BLE_REC, _json);
			if (!properties_v100_ble_adverting_interval_section.Equals(string.Empty))
			{
				properties.v100_ble_adverting_interval.type = DrareTo.getValueFromKey(KEY_TYPE, properties_v100_ble_adverting_interval_section);
				string defaul_value_raw = DrareTo.getValueFromKey(KEY_DEFAULT, properties_v100_ble_adverting_interval_section);
				string minimum_raw = DrareTo.getValueFromKey(KEY_MIN, properties_v100_ble_adverting_interval_section);
				string maximum_raw = DrareTo.getValueFromKey(KEY_MAX, properties_v100_ble_adverting_interval_section);
				int defaul_value = 0;
				int minimum = 0;
				int maximum = 0;
				int.TryParse(defaul_value_raw, out defaul_value);
				int.TryParse(minimum_raw, out minimum);
				int.TryParse(maximum_raw, out maximum);
				properties.v100_ble_adverting_interval.minimum = minimum;
				properties.v100_ble_adverting_interval.maximum = maximum;
				properties.v100_ble_adverting_interval.setDefaultValue(defaul_value);
			}

			// Transmit power has no minimum or maximum; instead it carries a list of allowed
			// integer values.
			string properties_v100_ble_tx_power_section = DrareTo.extractSectionFromKey(PROPERTY_V100_BLE_POWER, _json);
			if (!properties_v100_ble_tx_power_section.Equals(string.Empty))
			{
				string defaul_value_raw = DrareTo.getValueFromKey(KEY_DEFAULT, properties_v100_ble_tx_power_section);
				int defaul_value = 0;
				int.TryParse(defaul_value_raw, out defaul_value);

				// The allowed values are read with both the property key and KEY_ENUM and are set
				// before the default, so setDefaultValue sees the new list when it runs.
				properties.v100_ble_power.setEnumerationValues(DrareTo.getIntValuesFromKey(PROPERTY_V100_BLE_POWER, KEY_ENUM, properties_v100_ble_tx_power_section));
				properties.v100_ble_power.type = DrareTo.getValueFromKey(KEY_TYPE, properties_v100_ble_tx_power_section);
				properties.v100_ble_power.setDefaultValue(defaul_value);
			}

			// Reaching here means the text was non-empty; for example "{}" returns true and
			// changes only title and firmwareVersion.
			return true;
		}

		/// <summary>
		/// Emits every property even if fromJson never filled it, so output always has the same
		/// sections in the same order whatever was parsed.
		/// </summary>
		public override string toJson()
		{
			string firmware_1_0_0 = string.Empty;

			string field_id = string.Empty;
			// Each section is built as type, then the remaining attributes, joined by
			// JSON_SEP_INTER_ATTRIBUTE, and only then wrapped under its property key.
			field_id += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_id.type);
			field_id += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_id += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_id.default_value);
			field_id = DrareTo.concatAsSection(PROPERTY_V100_ID, field_id);

			string field_enable = string.Empty;
			field_enable += DrareTo.concatAsAttribute(KEY_TYPE, properties.enable.type);
			field_enable += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			// default_value here is the bool set by fromJson, passed straight to
			// concatAsAttribute.
			field_enable += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.enable.default_value);
			field_enable = DrareTo.concatAsSection(PROPERTY_ENABLE, field_enable);

			string field_v100_class = string.Empty;
			field_v100_class += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_class.type);
			field_v100_class += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			// Ranged sections write minimum, maximum and default in that order after type;
			// fromJson looks attributes up by key, so this order is not needed for reading back.
			field_v100_class += DrareTo.concatAsAttribute(KEY_MIN, properties.v100_class.minimum);
			field_v100_class += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_v100_class += DrareTo.concatAsAttribute(KEY_MAX, properties.v100_class.maximum);
			field_v100_class += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_v100_class += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_class.default_value);
			field_v100_class = DrareTo.concatAsSection(PROPERTY_V100_CLASS, field_v100_class);

			string field_v100_role = string.Empty;
			field_v100_role += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_role.type);
			field_v100_role += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_v100_role += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_role.default_value);
			field_v100_role = DrareTo.concatAsSection(PROPERTY_V100_ROLE, field_v100_role);

			string field_mode = string.Empty;
			field_mode += DrareTo.concatAsAttribute(KEY_TYPE, properties.mode.type);
			field_mode += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_mode += DrareTo.concatAsAttribute(KEY_MIN, properties.mode.minimum);
			field_mode += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_mode += DrareTo.concatAsAttribute(KEY_MAX, properties.mode.maximum);
			field_mode += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_mode += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.mode.default_value);
			field_mode = DrareTo.concatAsSection(PROPERTY_MODE, field_mode);


			string field_v100_chan = string.Empty;
			field_v100_chan += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_chan.type);
			field_v100_chan += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_v100_chan += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_chan.default_value);
			field_v100_chan = DrareTo.concatAsSection(PROPERTY_V100_CHAN, field_v100_chan);

			string field_v100_add = string.Empty;
			field_v100_add += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_add.type);
			field_v100_add += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_v100_add += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_add.default_value);
			field_v100_add = DrareTo.concatAsSection(PROPERTY_V100_ADD, field_v100_add);

			string field_pmin = string.Empty;
			field_pmin += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_pmin.type);
			field_pmin += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_pmin += DrareTo.concatAsAttribute(KEY_MIN, properties.v100_pmin.minimum);
			field_pmin += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_pmin += DrareTo.concatAsAttribute(KEY_MAX, properties.v100_pmin.maximum);
			field_pmin += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_pmin += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_pmin.default_value);
			field_pmin = DrareTo.concatAsSection(PROPERTY_V100_PMIN, field_pmin);

			string field_pmax = string.Empty;
			field_pmax += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_pmax.type);
			field_pmax += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_pmax += DrareTo.concatAsAttribute(KEY_MIN, properties.v100_pmax.minimum);
			field_pmax += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_pmax += DrareTo.concatAsAttribute(KEY_MAX, properties.v100_pmax.maximum);
			field_pmax += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_pmax += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_pmax.default_value);
			field_pmax = DrareTo.concatAsSection(PROPERTY_V100_PMAX, field_pmax);

			string field_threshold = string.Empty;
			field_threshold += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_threshold.type);
			field_threshold += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_threshold += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_threshold.default_value);
			// Threshold is written back as the raw string fromJson stored.
			field_threshold = DrareTo.concatAsSection(PROPERTY_V100_THRES, field_threshold);

			string field_ble_enable = string.Empty;
			field_ble_enable += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_ble_enabe.type);
			field_ble_enable += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_ble_enable += DrareTo.concatAsAttribute(KEY_MIN, properties.v100_ble_enabe.minimum);
			field_ble_enable += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_ble_enable += DrareTo.concatAsAttribute(KEY_MAX, properties.v100_ble_enabe.maximum);
			field_ble_enable += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_ble_enable += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_ble_enabe.default_value);
			// Writes the integer fields of v100_ble_enabe, matching how fromJson parsed this
			// section.
			field_ble_enable = DrareTo.concatAsSection(PROPERTY_V100_BLE_ENABLE, field_ble_enable);

			string field_ble_name = string.Empty;
			field_ble_name += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_ble_name.type);
			field_ble_name += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_ble_name += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_ble_name.default_value);
			// Must stay the same literal "Name" that fromJson looks for.
			field_ble_name = DrareTo.concatAsSection("Name", field_ble_name);

			string field_adverting_interval = string.Empty;
			field_adverting_interval += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_ble_adverting_interval.type);
			field_adverting_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_adverting_interval += DrareTo.concatAsAttribute(KEY_MIN, properties.v100_ble_adverting_interval.minimum);
			field_adverting_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_adverting_interval += DrareTo.concatAsAttribute(KEY_MAX, properties.v100_ble_adverting_interval.maximum);
			field_adverting_interval += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_adverting_interval += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_ble_adverting_interval.default_value);
			field_adverting_interval = DrareTo.concatAsSection(PROPERTY_V100_BLE_REC, field_adverting_interval);

			string field_ble_power = string.Empty;
			field_ble_power += DrareTo.concatAsAttribute(KEY_TYPE, properties.v100_ble_power.type);
			field_ble_power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			// Writes the enumeration list that fromJson filled through setEnumerationValues.
			field_ble_power += DrareTo.concatAsAttribute(KEY_ENUM, properties.v100_ble_power.enumeration);
			field_ble_power += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			field_ble_power += DrareTo.concatAsAttribute(KEY_DEFAULT, properties.v100_ble_power.default_value);
			field_ble_power = DrareTo.concatAsSection(PROPERTY_V100_BLE_POWER, field_ble_power);

			string properties_concat = string.Empty;
			// A separator follows every section except the last (field_ble_power), so the joined
			// text has no trailing separator.
			properties_concat = properties_concat + field_id + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			properties_concat = properties_concat + field_enable + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			properties_concat = properties_concat + field_v100_class + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			properties_concat = properties_concat + field_v100_role + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			properties_concat = properties_concat + field_mode + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			properties_concat = properties_concat + field_v100_chan + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			properties_concat = properties_concat + field_v100_add + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			properties_concat = properties_concat + field_pmin + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			properties_concat = properties_concat + field_pmax + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			properties_concat = properties_concat + field_threshold + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			properties_concat = properties_concat + field_ble_enable + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			properties_concat = properties_concat + field_ble_name + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			properties_concat = properties_concat + field_adverting_interval + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
			properties_concat = properties_concat + field_ble_power;
			
			string title_content = "";
			// title is replaced with the factory's version id on every call, discarding any title
			// read by fromJson; callers that read title after this see the version id.
			title = TagWleFactory.KEY_VERSION_1_0_0_ID;
			title_content += DrareTo.concatAsAttribute(KEY_TITLE, title);
			// The properties are wrapped as one named section, while the title stays a plain
			// attribute beside it.
			properties_concat = DrareTo.concatAsSection(KEY_PROPERTIES, properties_concat);

			firmware_1_0_0 = firmware_1_0_0 + title_content + DrareTo.JSON_SEP_INTER_ATTRIBUTE + properties_concat;

			// Wrapping with an empty key gives the outer object that holds the title and
			// properties.
			firmware_1_0_0 = DrareTo.concatAsSection(string.Empty, firmware_1_0_0);

			return firmware_1_0_0;
		}

		/// <summary>
		/// Returns false for null or any other runtime type, including subclasses, before deferring
		/// the field comparison to ObjectEquality.ObjectEquals.
		/// </summary>
		public override bool Equals(object o)
		{
			if(o == null)
			{
				return false;
			}
			// Compares exact runtime types, so an instance of a derived class never equals a
			// TagWleConfigV100 even if its fields match.
			if (!o.GetType().Equals(typeof(TagWleConfigV100)))
			{
				return false;
			}
			return ObjectEquality.ObjectEquals(this, o);
		}

		public override int GetHashCode()
		{
			// toJson resets title to the version id, so it runs first and title is hashed after
			// it. For example, title hash 5 and JSON hash 7 give (22 + 5) * 2 + 7 = 61. Large
			// hashes wrap around silently in the default unchecked context.
			string json = toJson();
			return ((11 * 2) + title.GetHashCode()) * 2 + json.GetHashCode();
		}
	}
}
