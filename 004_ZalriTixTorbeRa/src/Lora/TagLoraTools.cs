/*
 * Reads and combines LoRa tag configurations. getJsonField maps an EnuTagFields value to the
 * matching JsonField on a LoRaProperties, and both merge overloads rebuild a TagLora field by
 * field through it. The two-tag merge returns the current tag unchanged when isFullReadTag reports
 * it complete; otherwise it combines each field of the original and current tags in pairs through
 * TagTools.mergeJsonField. The five-tag merge takes title and info from the values tag and
 * combines each field across the values, min, max, inits and items tags. It then copies the sensor
 * item list from the first of them that has one, while getFirmwareVersion pulls the title out of a
 * raw JSON string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Lora.Configuration;

namespace ZalriTix.TorbeRa.Lora
{
    public class TagLoraTools
    {
        #region Constants

        /// <summary>
        /// Returned by getFirmwareVersion when the input is null or empty, or when "title" does not
        /// occur in the text.
        /// </summary>
        public static readonly string STR_NO_VERSION = "v0.0";

        private static readonly string KEY_TITLE = "title";
        /// <summary>
        /// Threshold for isFullReadTag. That method counts which of title, info and properties are
        /// non-null and treats the tag as full read only when the count exceeds this value.
        /// </summary>
        private const int I_MAX_COUNT_CANDIDATE = 30;

        #endregion
        #region Methods

        /// <summary>
        /// Substring test first, so the lookup runs only when "title" appears somewhere in the
        /// text. It may appear as a value rather than a key; the result then depends on
        /// DrareTo.getValueFromKey.
        /// </summary>
        public static string getFirmwareVersion(string json)
        {
            string title = STR_NO_VERSION;

            // Contains is case-sensitive, so a key spelled "Title" leaves the default version
            // string in place.
            if (json != null && !json.Equals(string.Empty))
            {
                if (json.Contains(KEY_TITLE))
                {
                    title = DrareTo.getValueFromKey(KEY_TITLE, json);
                }
            }

            return title;
        }

        /// <summary>
        /// Returns null when properties is null or the field matches none of the listed members.
        /// The returned JsonField is the object held by properties, not a copy, so changes to it
        /// show in the source.
        /// </summary>
        public static JsonField getJsonField(EnuTagFields field, TagLora.LoRaProperties properties)
        {
            JsonField jf = null;

            if (properties == null)
            {
                return jf;
            }

            // Non-sensor fields are tested in turn with Equals, and only the first match is
            // assigned.
            if (field.Equals(EnuTagFields.property_lora_name))
            {
                jf = properties.Name;
            }
            else if (field.Equals(EnuTagFields.property_lora_en))
            {
                jf = properties.EN;
            }
            else if (field.Equals(EnuTagFields.property_lora_power))
            {
                jf = properties.tagPower;
            }
            else if (field.Equals(EnuTagFields.property_lora_class))
            {
                jf = properties.LoRaClass;
            }
            else if (field.Equals(EnuTagFields.property_lora_dr_mode))
            {
                jf = properties.tagDRMode;
            }
            else if (field.Equals(EnuTagFields.property_lora_ack))
            {
                jf = properties.tagLoRaAck;
            }
            else if (field.Equals(EnuTagFields.property_lora_deveui))
            {
                jf = properties.LoRaDEVEUI;
            }
            else if (field.Equals(EnuTagFields.property_lora_appeui))
            {
                jf = properties.LoRaAppEUI;
            }
            else if (field.Equals(EnuTagFields.property_lora_appkey))
            {
                jf = properties.LoRaAppKEY;
            }
            else if (field.Equals(EnuTagFields.property_lora_numsensors))
            {
                jf = properties.NbSensors;
            }
            else if (field.Equals(EnuTagFields.property_lora_standard_period))
            {
                jf = properties.StandardPeriod;
            }
            else if (field.Equals(EnuTagFields.property_lora_motion_period))
            {
                jf = properties.MotionPeriod;
            }
            else if (field.Equals(EnuTagFields.property_lora_acc_threshold))
            {
                jf = properties.AccThresh;
            }

            // The early return guards the sensor lookups against a null Sensors. A sensor field
            // then yields null, while a non-sensor field keeps the value found above.
            if (properties.Sensors == null)
            {
                return jf;
            }

            // Sensor fields are resolved only here. A non-sensor field matches none of these
            // branches, so jf keeps its earlier value.
            if (field.Equals(EnuTagFields.property_lora_sensor01))
            {
                jf = properties.Sensors.Sensor1;
            }
            else if (field.Equals(EnuTagFields.property_lora_sensor02))
            {
                jf = properties.Sensors.Sensor2;
            }
            else if (field.Equals(EnuTagFields.property_lora_sensor03))
            {
                jf = properties.Sensors.Sensor3;
            }
            else if (field.Equals(EnuTagFields.property_lora_sensor04))
            {
                jf = properties.Sensors.Sensor4;
            }
            else if (field.Equals(EnuTagFields.property_lora_sensor05))
            {
                jf = properties.Sensors.Sensor5;
            }
            else if (field.Equals(EnuTagFields.property_lora_sensor06))
            {
                jf = properties.Sensors.Sensor6;
            }
            else if (field.Equals(EnuTagFields.property_lora_sensor07))
            {
                jf = properties.Sensors.Sensor7;
            }

            return jf;
        }

        #region Private Methods

        /// <summary>
        /// Looks up one field in all five property sets; any set that is null gives a null field.
        /// The fields go to TagTools.mergeJsonField in the order value, min, max, init, items,
        /// which differs from this method's parameter order. Keep that mapping when editing either
        /// signature.
        /// </summary>
        private static JsonField mergeProperties(EnuTagFields field, TagLora.LoRaProperties value, TagLora.LoRaProperties min, TagLora.LoRaProperties max, TagLora.LoRaProperties init, TagLora.LoRaProperties items)
        {
            JsonField _jf01 = new JsonField();

            JsonField jf01 = getJsonField(field, value);
            JsonField jf02 = getJsonField(field, init);
            JsonField jf03 = getJsonField(field, max);
            JsonField jf04 = getJsonField(field, min);
            JsonField jf05 = getJsonField(field, items);

            JsonField jf06 = TagTools.mergeJsonField(jf01, jf04, jf03, jf02, jf05);

            return jf06;
        }

        /// <summary>
        /// Returns null when neither tag has properties. When only one side has properties, that
        /// side's field is returned as-is. When both have them, the pair goes to
        /// TagTools.mergeJsonField with the original first.
        /// </summary>
        private static JsonField mergeJsonField(TagLora originalTag, TagLora currentTag, EnuTagFields eField)
        {
            if (originalTag == null && currentTag == null)
            {
                return null;
            }

            if (originalTag.properties == null && currentTag.properties == null)
            {
                return null;
            }
            else if (originalTag.properties == null)
            {
                return getJsonField(eField, currentTag.properties);
            }
            else if (currentTag.properties == null)
            {
                return getJsonField(eField, originalTag.properties);
            }

            JsonField jf01 = getJsonField(eField, originalTag.properties);
            JsonField jf02 = getJsonField(eField, currentTag.properties);
            JsonField jfationalMerge = TagTools.mergeJsonField(jf01, jf02);

            return jfationalMerge;
        }

        #endregion

        #region Constant resolution

        /// <summary>
        /// A current tag that isFullReadTag accepts replaces the original outright. Otherwise a new
        /// tag is built, and each of its properties, including the seven sensor slots, comes from
        /// mergeJsonField.
        /// </summary>
        public static TagLora merge(TagLora originalTag, TagLora currentTag)
        {
            if (isFullReadTag(currentTag))
            {
                return currentTag;
            }

            TagLora tag = new TagLora();

            // The current value wins when non-null, else the original's value is used. For
            // example, a null current title with original "T1" gives "T1", and current "T2" gives
            // "T2" whatever the original holds.
            tag.title = currentTag.title == null ? originalTag.title != null ? originalTag.title : null : currentTag.title;
            tag.info = currentTag.info == null ? originalTag.info != null ? originalTag.info : null : currentTag.info;

            // Properties stay null on the result only when both tags lack them.
            if (originalTag.properties != null || currentTag.properties != null)
            {
                tag.properties = new TagLora.LoRaProperties();

                tag.properties.Name = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_name);
                tag.properties.EN = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_en);
                tag.properties.tagPower = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_power);
                tag.properties.LoRaClass = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_class);
                tag.properties.tagDRMode = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_dr_mode);
                tag.properties.tagLoRaAck = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_ack);

                tag.properties.LoRaDEVEUI = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_deveui);
                tag.properties.LoRaAppEUI = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_appeui);
                tag.properties.LoRaAppKEY = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_appkey);
                tag.properties.NbSensors = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_numsensors);
                // Sensors is always created here, even when neither tag had one; its slots are
                // then null. The sensor item list is not set by this overload.
                tag.properties.Sensors = new TagLora.SensorsProperties();
                tag.properties.Sensors.Sensor1 = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_sensor01);
                tag.properties.Sensors.Sensor2 = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_sensor02);
                tag.properties.Sensors.Sensor3 = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_sensor03);
                tag.properties.Sensors.Sensor4 = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_sensor04);
                tag.properties.Sensors.Sensor5 = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_sensor05);
                tag.properties.Sensors.Sensor6 = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_sensor06);
                tag.properties.Sensors.Sensor7 = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_sensor07);
                tag.properties.StandardPeriod = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_standard_period);
                tag.properties.MotionPeriod = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_motion_period);
                tag.properties.AccThresh = mergeJsonField(originalTag, currentTag, EnuTagFields.property_lora_acc_threshold);
            }

            return tag;
        }

        /// <summary>
        /// Title and info come only from values, even when they are null there. All five arguments
        /// are dereferenced directly, so each must be a non-null TagLora. The properties block is
        /// built when at least one source has properties, and every field goes through
        /// mergeProperties.
        /// </summary>
        public static TagLora merge(TagLora values, TagLora inits, TagLora min, TagLora max, TagLora items)
        {
            TagLora tagSlateRead = new TagLora();

            tagSlateRead.title = values.title;
            tagSlateRead.info = values.info;

            if (values.properties != null || inits.properties != null || min.properties != null || max.properties != null || items.properties != null)
            {
                tagSlateRead.properties = new TagLora.LoRaProperties();

                tagSlateRead.properties.Name = mergeProperties(EnuTagFields.property_lora_name, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                tagSlateRead.properties.EN = mergeProperties(EnuTagFields.property_lora_en, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                tagSlateRead.properties.tagPower = mergeProperties(EnuTagFields.property_lora_power, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                tagSlateRead.properties.LoRaClass = mergeProperties(EnuTagFields.property_lora_class, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                tagSlateRead.properties.tagDRMode = mergeProperties(EnuTagFields.property_lora_dr_mode, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                tagSlateRead.properties.tagLoRaAck = mergeProperties(EnuTagFields.property_lora_ack, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                tagSlateRead.properties.LoRaDEVEUI = mergeProperties(EnuTagFields.property_lora_deveui, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                tagSlateRead.properties.LoRaAppEUI = mergeProperties(EnuTagFields.property_lora_appeui, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                tagSlateRead.properties.LoRaAppKEY = mergeProperties(EnuTagFields.property_lora_appkey, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                tagSlateRead.properties.NbSensors = mergeProperties(EnuTagFields.property_lora_numsensors, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                tagSlateRead.properties.StandardPeriod = mergeProperties(EnuTagFields.property_lora_standard_period, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                tagSlateRead.properties.MotionPeriod = mergeProperties(EnuTagFields.property_lora_motion_period, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                tagSlateRead.properties.AccThresh = mergeProperties(EnuTagFields.property_lora_acc_threshold, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);

                // A source with no properties counts as one with no sensors.
                if (values.properties?.Sensors != null || inits.properties?.Sensors != null || min.properties?.Sensors != null || max.properties?.Sensors != null || items.properties?.Sensors != null)
                {
                    // Sensors and its item list are created only when some source has a Sensors
                    // object; otherwise Sensors stays null on the result. mergeProperties still
                    // gets the full property sets and finds each slot through getJsonField.
                    tagSlateRead.properties.Sensors = new TagLora.SensorsProperties();
                    tagSlateRead.properties.Sensors.items = new List<object>();

                    tagSlateRead.properties.Sensors.Sensor1 = mergeProperties(EnuTagFields.property_lora_sensor01, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                    tagSlateRead.properties.Sensors.Sensor2 = mergeProperties(EnuTagFields.property_lora_sensor02, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                    tagSlateRead.properties.Sensors.Sensor3 = mergeProperties(EnuTagFields.property_lora_sensor03, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                    tagSlateRead.properties.Sensors.Sensor4 = mergeProperties(EnuTagFields.property_lora_sensor04, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                    tagSlateRead.properties.Sensors.Sensor5 = mergeProperties(EnuTagFields.property_lora_sensor05, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                    tagSlateRead.properties.Sensors.Sensor6 = mergeProperties(EnuTagFields.property_lora_sensor06, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);
                    tagSlateRead.properties.Sensors.Sensor7 = mergeProperties(EnuTagFields.property_lora_sensor07, values.properties,
                                                                min.properties, max.properties, inits.properties, items.properties);

                    // The item list is taken from values, then inits, min, max and items, and only
                    // the first non-null list is used, so lists are never combined. For example,
                    // values without sensor items and inits with [a, b] give [a, b].
                    List<object> listItems = null;

                    if (values.properties?.Sensors != null && values.properties.Sensors.items != null)
                    {
                        listItems = values.properties.Sensors.items;
                    }
                    else if (inits.properties?.Sensors != null && inits.properties.Sensors.items != null)
                    {
                        listItems = inits.properties.Sensors.items;
                    }
                    else if (min.properties?.Sensors != null && min.properties.Sensors.items != null)
                    {
                        listItems = min.properties.Sensors.items;
                    }
                    else if (max.properties?.Sensors != null && max.properties.Sensors.items != null)
                    {
                        listItems = max.properties.Sensors.items;
                    }
                    else if (items.properties?.Sensors != null && items.properties.Sensors.items != null)
                    {
                        listItems = items.properties.Sensors.items;
                    }

                    if (listItems != null)
                    {
                        // Entries are copied into the list created above, so the result does not
                        // share its list object with the source tag. The entries are the same
                        // object references.
                        foreach (object o in listItems)
                        {
                            tagSlateRead.properties.Sensors.items.Add(o);
                        }
                    }
                }
            }

            return tagSlateRead;
        }

        /// <summary>
        /// A null tag is not full read. A title containing either TagLoraFactory version key
        /// returns true before any counting.
        /// </summary>
        public static bool isFullReadTag(TagLora tag)
        {
            int i = 0;

            if (tag != null)
            {
                if (tag.title != null
                    && (tag.title.Contains(TagLoraFactory.KEY_VERSION_1_0_1)
                    || tag.title.Contains(TagLoraFactory.KEY_VERSION_1_0_2)))
                {
                    return true;
                }

                // Each of title, info and properties adds one when non-null, and the total is
                // compared with I_MAX_COUNT_CANDIDATE.
                if (tag.title != null) { i++; }
                if (tag.info != null) { i++; }
                if (tag.properties != null) { i++; }
                if (i > I_MAX_COUNT_CANDIDATE) { return true; }

                return false;
            }

            return false;
        }

        #endregion

        #endregion
    }
}
