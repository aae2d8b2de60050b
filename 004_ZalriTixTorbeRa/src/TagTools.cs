/*
 * Combines JsonField entries that carry init, value, minimum, maximum and items, and checks
 * whether a tag configuration is consistent, alone or against a set of reported values. The two
 * mergeJsonField overloads each build a new JsonField by taking every property from a preferred
 * source and falling back to another; the five-argument overload uses matchObject for each
 * property choice. checkConfigValidity either checks a TagWleConfig against TagWleValues property
 * by property (ranges, allowed lists, role-to-mode agreement) or, without values, walks the field
 * enum of the config's type and checks each field's bounds and item list. Numbers are parsed after
 * getFormatedDoubleString normalises their decimal separator, and any exception inside the check
 * becomes a false result. getTagName reads a display name from several tag and value types.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ZalriTix.TorbeRa.Bluetooth.Configuration;
using ZalriTix.TorbeRa.Bluetooth.Configuration.V200;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Quuppa.Configuration;
using ZalriTix.TorbeRa.Lora.Configuration;
using ZalriTix.TorbeRa.Synovio.Configuration;
using ZalriTix.TorbeRa.Synovio.Configuration.V110;
using ZalriTix.TorbeRa.Telvovo.Configuration;

namespace ZalriTix.TorbeRa
{
	/// <summary>
	/// Holds no fields; every member except getTagName is static.
	/// </summary>
	public class TagTools
	{
		/// <summary>
		/// Reads the property chosen by prop from both fields and returns the top-level one when it
		/// is not null, otherwise the lower-level one, otherwise null. A missing field counts as a
		/// null property, and a prop other than the four handled values leaves both null, so the
		/// result is null. Example: json_value with top.value null and less.value 7 returns 7.
		/// </summary>
		public static object? matchObject(EnuJsonProperty prop, JsonField? jfTopLevel, JsonField? jfLessLevel)
		{
			object? top = null;
			object? less = null;

			if (prop.Equals(EnuJsonProperty.json_init))
			{
				if (jfTopLevel != null)
				{
					top = jfTopLevel.init;
				}

				if (jfLessLevel != null)
				{
					less = jfLessLevel.init;
				}
			}
			else if (prop.Equals(EnuJsonProperty.json_value))
			{
				if (jfTopLevel != null)
				{
					top = jfTopLevel.value;
				}

				if (jfLessLevel != null)
				{
					less = jfLessLevel.value;
				}
			}
			else if (prop.Equals(EnuJsonProperty.json_minimum))
			{
				if (jfTopLevel != null)
				{
					top = jfTopLevel.minimum;
				}

				if (jfLessLevel != null)
				{
					less = jfLessLevel.minimum;
				}
			}
			else if (prop.Equals(EnuJsonProperty.json_maximum))
			{
				if (jfTopLevel != null)
				{
					top = jfTopLevel.maximum;
				}

				if (jfLessLevel != null)
				{
					less = jfLessLevel.maximum;
				}
			}

			object? result = null;

			// Both branches reduce to top ?? less; the result is null only when both sides are
			// null.
			if ((top != null || less != null))
			{
				result = top != null ? top : less != null ? less : null;
			}
			else
			{
				result = null;
			}

			return result;
		}

		/// <summary>
		/// Merges two versions of one field, letting each non-null property of currentField
		/// override the same property of originalField. When either argument is null the other is
		/// returned as is, not copied, so the caller may get back the instance it passed in.
		/// Example: original {minimum 0, maximum 10, value 5} and current {value 8} give {minimum
		/// 0, maximum 10, value 8}.
		/// </summary>
		public static JsonField? mergeJsonField(JsonField? originalField, JsonField? currentField)
		{
			if (originalField == null && currentField == null)
			{
				return null;
			}

			if (currentField == null)
			{
				return originalField;
			}

			if (originalField == null)
			{
				return currentField;
			}

			// A new JsonField is built only when both inputs exist, so the merge never changes
			// either input's properties.
			JsonField merged = new JsonField();
			merged.init = currentField.init != null ? currentField.init : (originalField.init != null) ? originalField.init : null;
			merged.value = currentField.value != null ? currentField.value : (originalField.value != null) ? originalField.value : null;
			merged.minimum = currentField.minimum != null ? currentField.minimum : (originalField.minimum != null) ? originalField.minimum : null;
			merged.maximum = currentField.maximum != null ? currentField.maximum : (originalField.maximum != null) ? originalField.maximum : null;
			// Items are not merged element by element: the whole list comes from currentField if
			// it has one, else from originalField. It is copied into a fresh list, so later edits
			// to merged.items leave the source list alone, though the elements themselves are
			// shared.
			if (currentField.items != null)
			{
				merged.items = new List<object>();
				foreach (object item in currentField.items)
				{
					merged.items.Add(item);
				}
			}
			else if (originalField.items != null)
			{
				merged.items = new List<object>();
				foreach (object item in originalField.items)
				{
					merged.items.Add(item);
				}
			}
			else
			{
				merged.items = null;
			}
			return merged;
		}

		/// <summary>
		/// Builds one field from up to five partial fields, each meant to supply one aspect: value,
		/// bounds, init or item list. Each aspect is taken from its own argument first and from a
		/// fallback argument second, through matchObject. Returns null only when all five arguments
		/// are null.
		/// </summary>
		public static JsonField? mergeJsonField(JsonField? value, JsonField? min, JsonField? max, JsonField? init, JsonField? items)
		{
			if (value == null && min == null && max == null && init == null && items == null)
			{
				return null;
			}
            JsonField merged = new JsonField();
            // Value falls back to init.value and then to init.init, so a field that only has an
            // init still gets a current value. Example: value null and init {init 3} give value 3
            // and init 3.
            merged.value = matchObject(EnuJsonProperty.json_value, value, init);
            if(merged.value == null && init != null)
            {
                merged.value = init.init;
            }
            // Init and both bounds fall back to the value argument's own properties, so a value
            // argument carrying a full field fills any gaps left by init, min and max.
            merged.init = matchObject(EnuJsonProperty.json_init, init, value);
            merged.minimum = matchObject(EnuJsonProperty.json_minimum, min, value);
            merged.maximum = matchObject(EnuJsonProperty.json_maximum, max, value);
			// A list is produced only when the items argument is given: its own list wins, and
			// value.items is used only as a fallback within that case. With items null the result
			// has no list even when value has one.
			if (items != null)
			{
				if (items.items != null)
				{
					merged.items = new List<object>();
					foreach (object item in items.items)
					{
						merged.items.Add(item);
					}
				}
				else
				{
					if (value != null)
					{
						if (value.items != null)
						{
							merged.items = new List<object>();
							foreach (object item in value.items)
							{
								merged.items.Add(item);
							}
						}
						else
						{
							merged.items = null;
						}
					}
					else
					{
						merged.items = null;
					}
				}
			}
			else
			{
				merged.items = null;
			}
			return merged;
		}

		/// <summary>
		/// Returns the name for the known tag types, reading Name.value for configuration tags and
		/// a plain field for value objects; a Name.value that is not a string gives null. Any other
		/// type, or any exception such as a null properties or Name, gives an empty string.
		/// </summary>
		private string getTagName(object o)
		{
			try
			{
				if (o is TagBle)
				{
					return (o as TagBle).properties.Name.value as string;
				}
				else if (o is TagQp)
				{
					return (o as TagQp).properties.Name.value as string ;
				}
                else if (o is TagLora)
                {
                    return (o as TagLora).properties.Name.value as string;
                }
                else if (o is TagBleValues)
				{
					return (o as TagBleValues).name;
				}
				else if (o is TagWleValuesV100)
				{
					// Tested before the TagWleValues branch, so objects of this type report
					// v100_id instead of name. The cast goes through TagWleValues; if it yields
					// null, the resulting exception is caught and the method returns an empty
					// string.
					return (o as TagWleValues).v100_id;
				}
				else if (o is TagWleValues)
				{
					return (o as TagWleValues).name;
				}

				return "";
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Lets double.Parse under the current culture accept a number written with either a comma
		/// or a dot: every comma becomes a dot, then every dot becomes the culture's decimal
		/// separator. Example: "2,5" becomes "2.5" and then "2,5" under a culture that uses a
		/// comma, but stays "2.5" under one that uses a dot.
		/// </summary>
		static string getFormatedDoubleString(string strDouble)
		{
			return strDouble.Replace(",", ".").Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
		}

		/// <summary>
		/// Returns true when config is self-consistent and, if values is given, when values fit
		/// config. A null config, an unsupported type or pairing, and any exception raised on the
		/// way (a null property, a failed parse, a failed cast) all give false. The first failed
		/// check returns at once, so later checks do not run.
		/// </summary>
		public static bool checkConfigValidity(object config, object values)
		{
			try
			{
				if (config != null)
				{
					if (values != null)
					{
						// When values are present, only a TagWleConfig paired with TagWleValues is
						// checked; every other pairing is rejected by the else below.
						if (config is TagWleConfig && values is TagWleValues)
						{
							//MODE
							if ((config as TagWleConfig).properties.mode != null)
							{
								// The range rule used for each numeric property: fail if the
								// configured minimum exceeds the maximum, or if the reported value
								// lies outside [minimum, maximum]. Example: minimum 1, maximum 3
								// and mode 4 fail. A property the config does not define is
								// skipped.
								if ((config as TagWleConfig).properties.mode.minimum > (config as TagWleConfig).properties.mode.maximum
									|| (config as TagWleConfig).properties.mode.minimum > (values as TagWleValues).mode
									|| (config as TagWleConfig).properties.mode.maximum < (values as TagWleValues).mode)
								{
									return false;
								}
							}
							//PERIOD
							if ((config as TagWleConfig).properties.period != null)
							{
								if ((config as TagWleConfig).properties.period.minimum > (config as TagWleConfig).properties.period.maximum
									|| (config as TagWleConfig).properties.period.minimum > (values as TagWleValues).period
									|| (config as TagWleConfig).properties.period.maximum < (values as TagWleValues).period)
								{
									return false;
								}
							}
							//POWER
							if ((config as TagWleConfig).properties.power != null)
							{
								if ((config as TagWleConfig).properties.power.enumeration != null)
								{
									if ((config as TagWleConfig).properties.power.enumeration.Count > 0)
									{
										// The allowed list is applied only when it has entries;
										// then both the configured default and the reported power
										// must appear in it. A null or empty list accepts any
										// power.
										if (!(config as TagWleConfig).properties.power.enumeration.Contains((config as TagWleConfig).properties.power.default_value)
											|| !(config as TagWleConfig).properties.power.enumeration.Contains((values as TagWleValues).power))
										{
											return false;
										}
									}
								}
							}
							//ADVREC
							if ((config as TagWleConfig).properties.advRec != null)
							{
								if ((config as TagWleConfig).properties.advRec.minimum > (config as TagWleConfig).properties.advRec.maximum
									|| (config as TagWleConfig).properties.advRec.minimum > (values as TagWleValues).advRec
									|| (config as TagWleConfig).properties.advRec.maximum < (values as TagWleValues).advRec)
								{
									return false;
								}
							}
							//V100 CLASS
							if ((config as TagWleConfig).properties.v100_class != null)
							{
								if ((config as TagWleConfig).properties.v100_class.minimum > (config as TagWleConfig).properties.v100_class.maximum
									|| (config as TagWleConfig).properties.v100_class.minimum > (values as TagWleValues).v100_class
									|| (config as TagWleConfig).properties.v100_class.maximum < (values as TagWleValues).v100_class)
								{
									return false;
								}
							}
							//V100 PMIN
							if ((config as TagWleConfig).properties.v100_pmin != null)
							{
								if ((config as TagWleConfig).properties.v100_pmin.minimum > (config as TagWleConfig).properties.v100_pmin.maximum
									|| (config as TagWleConfig).properties.v100_pmin.minimum > (values as TagWleValues).v100_pmin
									|| (config as TagWleConfig).properties.v100_pmin.maximum < (values as TagWleValues).v100_pmin)
								{
									return false;
								}
							}
							//V100 PMAX
							if ((config as TagWleConfig).properties.v100_pmax != null)
							{
								if ((config as TagWleConfig).properties.v100_pmax.minimum > (config as TagWleConfig).properties.v100_pmax.maximum
									|| (config as TagWleConfig).properties.v100_pmax.minimum > (values as TagWleValues).v100_pmax
									|| (config as TagWleConfig).properties.v100_pmax.maximum < (values as TagWleValues).v100_pmax)
								{
									return false;
								}
							}
							//VALIDITY PMIN X PMAX
							if ((config as TagWleConfig).properties.v100_pmin != null && (config as TagWleConfig).properties.v100_pmax != null && ((values as TagWleValues).v100_pmin > (values as TagWleValues).v100_pmax))
							{
								// A reported pmin above pmax is rejected even when each lies
								// within its own range; this applies only when the config defines
								// both.
								return false;
							}
							//V100 BLE_ENABLE
							if ((config as TagWleConfig).properties.v100_ble_enabe != null)
							{
								if ((config as TagWleConfig).properties.v100_ble_enabe.minimum > (config as TagWleConfig).properties.v100_ble_enabe.maximum
									|| (config as TagWleConfig).properties.v100_ble_enabe.minimum > (values as TagWleValues).v100_ble_enabe
									|| (config as TagWleConfig).properties.v100_ble_enabe.maximum < (values as TagWleValues).v100_ble_enabe)
								{
									return false;
								}
							}
							//V100 BLE_ADVERTISING_INTERVAL
							if ((config as TagWleConfig).properties.v100_ble_adverting_interval != null)
							{
								if ((config as TagWleConfig).properties.v100_ble_adverting_interval.minimum > (config as TagWleConfig).properties.v100_ble_adverting_interval.maximum
									|| (config as TagWleConfig).properties.v100_ble_adverting_interval.minimum > (values as TagWleValues).v100_ble_adverting_interval
									|| (config as TagWleConfig).properties.v100_ble_adverting_interval.maximum < (values as TagWleValues).v100_ble_adverting_interval)
								{
									return false;
								}
							}
							//V100 BLE_POWER
							if ((config as TagWleConfig).properties.v100_ble_power != null)
							{
								if ((config as TagWleConfig).properties.v100_ble_power.enumeration != null)
								{
									if ((config as TagWleConfig).properties.v100_ble_power.enumeration.Count > 0)
									{
										if (!(config as TagWleConfig).properties.v100_ble_power.enumeration.Contains((config as TagWleConfig).properties.v100_ble_power.default_value)
											|| !(config as TagWleConfig).properties.v100_ble_power.enumeration.Contains((values as TagWleValues).v100_ble_power))
										{
											return false;
										}
									}
								}
							}
							// ENABLE RTLS
							// V100_ROLE
							if ((config as TagWleConfig).properties.v101_en_rtls.default_value == null || (bool)(config as TagWleConfig).properties.v101_en_rtls.default_value)
							{
								// While RTLS is enabled, or its default is unset, a set default
								// role must be Router or NonRouter, and the default mode must
								// equal the matching EnuTagRole number; any other role fails.
								// v101_en_rtls, v100_role and mode are read without null checks,
								// so a config lacking one of them ends in the catch and returns
								// false.
								if ((config as TagWleConfig).properties.v100_role.default_value != null)
								{
									if ((config as TagWleConfig).properties.v100_role.default_value.ToString().Equals(TagRoleTranslate.getFirmwareKey(EnuTagRole.Router)))
									{
										if ((int)(config as TagWleConfig).properties.mode.default_value != (int)EnuTagRole.Router)
										{
											return false;
										}
									}
									else if ((config as TagWleConfig).properties.v100_role.default_value.ToString().Equals(TagRoleTranslate.getFirmwareKey(EnuTagRole.NonRouter)))
									{
										if ((int)(config as TagWleConfig).properties.mode.default_value != (int)EnuTagRole.NonRouter)
										{
											return false;
										}
									}
									else
									{
										return false;
									}
								}
							}
							else if ((config as TagWleConfig).properties.v100_role.default_value != null)
							{
								// With RTLS disabled, only the two auto-mode roles are accepted,
								// and the default mode must again equal the number of the chosen
								// role.
								if ((config as TagWleConfig).properties.v100_role.default_value.ToString().Equals(TagRoleTranslate.getFirmwareKey(EnuTagRole.RouterAutoMode)))
								{
									if ((int)(config as TagWleConfig).properties.mode.default_value != (int)EnuTagRole.RouterAutoMode)
									{
										return false;
									}
								}
								else if ((config as TagWleConfig).properties.v100_role.default_value.ToString().Equals(TagRoleTranslate.getFirmwareKey(EnuTagRole.NonRouterAutoMode)))
								{
									if ((int)(config as TagWleConfig).properties.mode.default_value != (int)EnuTagRole.NonRouterAutoMode)
									{
										return false;
									}
								}
								else
								{
									return false;
								}
							}

							// check config values
							if ((values as TagWleValues).enableRtls || values is TagWleValuesV100)
							{
								// Reported values follow the same role-to-mode rule. A
								// TagWleValuesV100 is held to the RTLS roles whatever its
								// enableRtls says, and a null role skips the check.
								if ((values as TagWleValues).v100_role != null)
								{
									if ((values as TagWleValues).v100_role.Equals(TagRoleTranslate.getFirmwareKey(EnuTagRole.Router)))
									{
										if ((values as TagWleValues).mode != (int)EnuTagRole.Router)
										{
											return false;
										}
									}
									else if ((values as TagWleValues).v100_role.Equals(TagRoleTranslate.getFirmwareKey(EnuTagRole.NonRouter)))
									{
										if ((values as TagWleValues).mode != (int)EnuTagRole.NonRouter)
										{
											return false;
										}
									}
									else
									{
										return false;
									}
								}
							}
							else if ((values as TagWleValues).v100_role != null && !(values as TagWleValues).v100_role.Equals(String.Empty))
							{
									// Without RTLS a null or empty role passes; any other role
									// must be one of the auto modes with a matching mode.
									if ((values as TagWleValues).v100_role.Equals(TagRoleTranslate.getFirmwareKey(EnuTagRole.RouterAutoMode)))
									{
										if ((values as TagWleValues).mode != (int)EnuTagRole.RouterAutoMode)
										{
											return false;
										}
									}
									else if ((values as TagWleValues).v100_role.Equals(TagRoleTranslate.getFirmwareKey(EnuTagRole.NonRouterAutoMode)))
									{
										if ((values as TagWleValues).mode != (int)EnuTagRole.NonRouterAutoMode)
										{
											return false;
										}
									}
									else
									{
										return false;
									}
							}
						}
						else
						{
							return false;
						}
					}
					else
					{
								//BLE
						if (config is TagBle)
						{
							// Without values, the config alone is checked. Enum.GetValues lists
							// the fields in ascending numeric order, so returning at the first
							// field at or past property_ble_sensor_items ends the check there and
							// leaves the later fields unchecked.
							foreach (EnuTagFields field in Enum.GetValues(typeof(EnuTagFields)))
							{
								//ONLY FIRST 23 FIELDS ARE ALWAYS AVAILABLE
								if ((int)field >= (int)EnuTagFields.property_ble_sensor_items)
								{
									return true;
								}

								// Wrapping the result in a new JsonField means jsonField is never
								// null, so only the tests on its properties below can fail.
								JsonField jsonField = new JsonField((config as TagBle).getField(field));

								//VALUE X MIN X MAX
								if (jsonField != null && jsonField.value != null && jsonField.minimum != null && jsonField.maximum != null)
								{
									// Values are compared as doubles after normalising the decimal
									// separator. The field fails if its bounds are inverted or if
									// init or value falls outside them. init is parsed without a
									// null check, so a field with bounds and a value but no init
									// throws, and the catch returns false.
									if (double.Parse(getFormatedDoubleString(jsonField.maximum.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
										|| double.Parse(getFormatedDoubleString(jsonField.init.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
										|| double.Parse(getFormatedDoubleString(jsonField.init.ToString())) > double.Parse(getFormatedDoubleString(jsonField.maximum.ToString()))
										|| double.Parse(getFormatedDoubleString(jsonField.value.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
										|| double.Parse(getFormatedDoubleString(jsonField.value.ToString())) > double.Parse(getFormatedDoubleString(jsonField.maximum.ToString())))
									{
										return false;
									}
								}
								//VALUE IN ITEMS
								if (jsonField != null && jsonField.value != null && jsonField.items != null && jsonField.items.Count > 0)
								{
									// Items are compared by their string forms, so init and value
									// must each match some item's ToString exactly; a value "1"
									// does not match an item "1.0".
									List<string> itens = new List<string>();
									foreach (object itm in jsonField.items)
									{
										itens.Add(itm.ToString());
									}

									if (!itens.Contains(jsonField.init.ToString()) || !itens.Contains(jsonField.value.ToString()))
									{
										return false;
									}
								}
							}
						}
						//QP
						else if (config is TagQp)
						{
							//ONLY FIRST 7 FIELDS ARE ALWAYS AVAILABLE
							foreach (EnuTagQpFields field in Enum.GetValues(typeof(EnuTagQpFields)))
							{
								//ONLY FIRST 7 FIELDS ARE ALWAYS AVAILABLE
								if ((int)field >= (int)EnuTagQpFields.qp_ranging)
								{
									// Same scheme as for BLE, stopping at the first field numbered
									// at or above qp_ranging.
									return true;
								}

								JsonField jsonField = new JsonField((config as TagQp).getField(field));

								//VALUE X MIN X MAX
								if (jsonField != null && jsonField.value != null && jsonField.minimum != null && jsonField.maximum != null)
								{
									if (double.Parse(getFormatedDoubleString(jsonField.maximum.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
										|| double.Parse(getFormatedDoubleString(jsonField.init.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
										|| double.Parse(getFormatedDoubleString(jsonField.init.ToString())) > double.Parse(getFormatedDoubleString(jsonField.maximum.ToString()))
										|| double.Parse(getFormatedDoubleString(jsonField.value.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
										|| double.Parse(getFormatedDoubleString(jsonField.value.ToString())) > double.Parse(getFormatedDoubleString(jsonField.maximum.ToString())))
									{
										return false;
									}
								}
								//VALUE IN ITEMS
								if (jsonField != null && jsonField.value != null && jsonField.items != null && jsonField.items.Count > 0)
								{
									List<string> itens = new List<string>();
									foreach (object itm in jsonField.items)
									{
										itens.Add(itm.ToString());
									}

									if (!itens.Contains(jsonField.init.ToString()) || !itens.Contains(jsonField.value.ToString()))
									{
										return false;
									}
								}
							}
						}
                        else if (config is TagLora)
                        {
                            // LoRa checks every field numbered from property_lora_param upward
                            // except property_lora_sensor_items. The loop has no early return, so
                            // a passing config falls through to the final true.
                            foreach (EnuTagFields field in Enum.GetValues(typeof(EnuTagFields)))
                            {
                                if ((int)field >= (int)EnuTagFields.property_lora_param && !(field.Equals(EnuTagFields.property_lora_sensor_items)))
                                {
                                    JsonField jsonField = new JsonField((config as TagLora).getField(field));

                                    //VALUE X MIN X MAX
                                    if (jsonField != null && jsonField.value != null && jsonField.minimum != null && jsonField.maximum != null)
                                    {
                                        if (double.Parse(getFormatedDoubleString(jsonField.maximum.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
                                            || double.Parse(getFormatedDoubleString(jsonField.init.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
                                            || double.Parse(getFormatedDoubleString(jsonField.init.ToString())) > double.Parse(getFormatedDoubleString(jsonField.maximum.ToString()))
                                            || double.Parse(getFormatedDoubleString(jsonField.value.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
                                            || double.Parse(getFormatedDoubleString(jsonField.value.ToString())) > double.Parse(getFormatedDoubleString(jsonField.maximum.ToString())))
                                        {
                                            return false;
                                        }
                                    }
                                    //VALUE IN ITEMS
                                    if (jsonField != null && jsonField.value != null && jsonField.items != null && jsonField.items.Count > 0)
                                    {
                                        List<string> itens = new List<string>();
                                        foreach (object itm in jsonField.items)
                                        {
                                            itens.Add(itm.ToString());
                                        }

                                        if (!itens.Contains(jsonField.init.ToString()) || !itens.Contains(jsonField.value.ToString()))
                                        {
                                            return false;
                                        }
                                    }
                                }
                                
                            }

                        }
						//SYNOVIO
						else if (config is TagWle)
						{
							//SYNOVIO CONFIG CHANGED BUT VALUE IS NULL - TAG ONLY SENDING CONFIG DATA, DON't CHECK DEAD DELTA/STANDBY DELTA/MIN PTX/MAX PTX
							foreach (EnuTagFields field in Enum.GetValues(typeof(EnuTagFields)))
							{
								// Only the Synovio block is checked, up to where the LoRa fields
								// start. The listed fields are left out, and mode is excluded even
								// though it opens the range.
								if ((int)field >= (int)EnuTagFields.properties_synovio_mode
								    && (int)field < (int)EnuTagFields.property_lora_param
								    && field != EnuTagFields.properties_synovio_en_rtls
								    && field != EnuTagFields.properties_synovio_mode
								    && field != EnuTagFields.properties_synovio_mov_lat
								    && field != EnuTagFields.properties_synovio_mag_lat)
								{
									JsonField jsonField = new JsonField((config as TagWle).getField(field));

									//VALUE X MIN X MAX
									if (jsonField != null && jsonField.value != null && jsonField.minimum != null && jsonField.maximum != null)
									{
										// Unlike the items test below, this range test still
										// covers init as well as value.
										if (double.Parse(getFormatedDoubleString(jsonField.maximum.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
										    || double.Parse(getFormatedDoubleString(jsonField.init.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
										    || double.Parse(getFormatedDoubleString(jsonField.init.ToString())) > double.Parse(getFormatedDoubleString(jsonField.maximum.ToString()))
										    || double.Parse(getFormatedDoubleString(jsonField.value.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
										    || double.Parse(getFormatedDoubleString(jsonField.value.ToString())) > double.Parse(getFormatedDoubleString(jsonField.maximum.ToString())))
										{
											return false;
										}
									}
									//VALUE IN ITEMS
									if (jsonField != null && jsonField.value != null && jsonField.items != null && jsonField.items.Count > 0)
									{
										List<string> itens = new List<string>();
										foreach (object itm in jsonField.items)
										{
											itens.Add(itm.ToString());
										}

										// Only value must appear among the items here; init is not
										// compared with the list.
										if (!itens.Contains(jsonField.value.ToString()))
										{
											return false;
										}
									}
								}
							}
						} //TELVOVO
                        else if(config is TagTelvovoBase)
                        {
                            foreach(EnuTelvovoProperties value in Enum.GetValues(typeof(EnuTelvovoProperties)))
                            {
                                // Every Telvovo property is checked, with no early exit. Init is
                                // not compared against the bounds or the items.
                                JsonField jsonField = new JsonField((config as TagTelvovoBase).getProperty(value));

                                if(jsonField != null && jsonField.value != null && jsonField.minimum != null && jsonField.maximum != null)
                                {
                                    if(double.Parse(getFormatedDoubleString(jsonField.maximum.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
                                        || double.Parse(getFormatedDoubleString(jsonField.value.ToString())) < double.Parse(getFormatedDoubleString(jsonField.minimum.ToString()))
                                        || double.Parse(getFormatedDoubleString(jsonField.value.ToString())) > double.Parse(getFormatedDoubleString(jsonField.maximum.ToString())))
                                    {
                                        return false;
                                    }
                                }

                                if (jsonField != null && jsonField.value != null && jsonField.items != null && jsonField.items.Count > 0)
                                {
                                    List<string> itens = new List<string>();
                                    foreach (object itm in jsonField.items)
                                    {
                                        itens.Add(itm.ToString());
                                    }

                                    if (!itens.Contains(jsonField.value.ToString()))
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
						else //NONE OF THIS
						{
							// A config that is none of the handled types is rejected, just as a
							// null config is.
							return false;
						}
					}
				}
				else
				{
					return false;
				}
			}
			catch
			{
				// Catching every exception turns parse failures, failed casts and null
				// dereferences into a plain false result.
				return false;
			}
			// Reached when no check failed, which covers the TagWleConfig value checks and the
			// LoRa, Synovio and Telvovo walks.
			return true;
		}
	}
}
