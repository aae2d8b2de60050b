/*
 * Holds one LoRa tag configuration (a title, an info text and a LoRaProperties tree of JsonField
 * entries) and moves it to and from JSON. fromJson deserializes into a temporary TagLora and
 * passes it to copy. copy rebuilds properties field by field through getField and setField, so the
 * result never holds the source's JsonField references. setProperty and updateJsonField change one
 * attribute of one field, creating the properties and Sensors containers as needed. toJson
 * serializes the object, then edits the JSON text so that floating-point attributes of top-level
 * property fields keep a decimal point.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using JalnotorSoftwareCommon.Interfaces;

namespace ZalriTix.TorbeRa.Lora.Configuration
{
    /// <summary>
    /// Serializable tag model; System.Text.Json maps its public property names straight to the JSON
    /// keys, so renaming a property changes the wire format.
    /// </summary>
    public class TagLora : IJson, ICloneable
    {
        /// <summary>
        /// Plain text header values, copied as-is by copy and included in GetHashCode.
        /// </summary>
        public string title { get; set; }
        public string info { get; set; }
        /// <summary>
        /// Null until deserialization, copy or setProperty fills it. getField, setField,
        /// clearSensors and addSensor dereference it without a null check.
        /// </summary>
        public LoRaProperties properties { get; set; }
        /// <summary>
        /// Container for the sensor-related configuration: a free list of items plus seven fixed
        /// sensor slots.
        /// </summary>
        public class SensorsProperties
        {
            /// <summary>
            /// Set wholesale from an array by setProperty when given the sensor-items key. copy
            /// assigns the same list reference rather than duplicating it.
            /// </summary>
            public List<object> items { get; set; }
            #region SENSORS
            /// <summary>
            /// The seven slots are filled in order by addSensor, which treats a slot as free while
            /// its value is null.
            /// </summary>
            public JsonField Sensor1 { get; set; }
            public JsonField Sensor2 { get; set; }
            public JsonField Sensor3 { get; set; }
            public JsonField Sensor4 { get; set; }
            public JsonField Sensor5 { get; set; }
            public JsonField Sensor6 { get; set; }
            public JsonField Sensor7 { get; set; }
            #endregion
            /// <summary>
            /// Equality is delegated to ObjectEquality so that two sensor groups compare by
            /// content.
            /// </summary>
            public override bool Equals(object o)
            {
                return ObjectEquality.ObjectEquals(this, o);
            }
            /// <summary>
            /// Combines the list reference and all seven slots, eight values in all, matching the
            /// members Equals is expected to inspect.
            /// </summary>
            public override int GetHashCode()
            {
                return HashCode.Combine(items, Sensor1, Sensor2, Sensor3, Sensor4, Sensor5, Sensor6, Sensor7);
            }
        }
        /// <summary>
        /// All tag settings, each held as a JsonField, plus the nested sensor group.
        /// </summary>
        public class LoRaProperties
        {
            #region BASIC PROPERTIES
            public JsonField Name {  get; set; }
            public JsonField EN {  get; set; }
            public JsonField tagPower { get; set; }
            public JsonField LoRaClass { get; set; }
            public JsonField tagDRMode { get; set; }
            public JsonField tagLoRaAck { get; set; }
            public JsonField LoRaDEVEUI { get; set; }
            public JsonField LoRaAppEUI { get; set; }
            public JsonField LoRaAppKEY { get; set; }
            public JsonField NbSensors { get; set; }
            public SensorsProperties Sensors { get; set; }
            public JsonField StandardPeriod { get; set; }
            #endregion

            #region MOVEMENT PROPERTIES
            public JsonField MotionPeriod {  get; set; }
            public JsonField AccThresh {  get; set; }
            #endregion
            /// <summary>
            /// Content equality via ObjectEquality, so TagLora.Equals can compare nested property
            /// trees.
            /// </summary>
            public override bool Equals(object o)
            {
                return ObjectEquality.ObjectEquals(this, o);
            }
            /// <summary>
            /// Uses the incremental HashCode because the fourteen members exceed HashCode.Combine's
            /// eight-argument limit.
            /// </summary>
            public override int GetHashCode()
            {
                HashCode hash = new HashCode();
                hash.Add(Name);
                hash.Add(EN);
                hash.Add(tagPower);
                hash.Add(LoRaClass);
                hash.Add(tagDRMode);
                hash.Add(tagLoRaAck);
                hash.Add(LoRaDEVEUI);
                hash.Add(LoRaAppEUI);
                hash.Add(LoRaAppKEY);
                hash.Add(NbSensors);
                hash.Add(Sensors);
                hash.Add(StandardPeriod);
                hash.Add(MotionPeriod);
                hash.Add(AccThresh);
                return hash.ToHashCode();
            }
        }
        /// <summary>
        /// Leaves title, info and properties null; properties must be set before getField, setField
        /// or addSensor are called.
        /// </summary>
        public TagLora() { }
        /// <summary>
        /// Builds an independent instance through copy, unlike Clone, which shares the nested
        /// objects.
        /// </summary>
        public TagLora(TagLora tagLora) { copy(tagLora); }
        /// <summary>
        /// Returns false on any exception instead of throwing. The instance is changed only through
        /// copy, so a failure inside Deserialize leaves it untouched.
        /// </summary>
        public bool fromJson(string json)
        {
            try
            {
                JsonSerializerOptions options = new JsonSerializerOptions();
                // By default System.Text.Json reads object-typed members such as JsonField.init as
                // JsonElement. The added converter takes over those members, and toJson later
                // checks the runtime type of init, minimum, maximum and value.
                options.Converters.Add(new ObjectToInferredTypesConverter());

                // Deserialize into a fresh TagLora, then copy from it so this instance receives
                // new JsonField objects rather than the deserialized ones.
                copy(JsonSerializer.Deserialize<TagLora>(json, options));
                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Produces the JSON text. It omits null members and then patches the text so that
        /// floating-point numbers of direct LoRaProperties fields always show a fractional part.
        /// </summary>
        public string toJson()
        {
            JsonSerializerOptions options = new JsonSerializerOptions()
            { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };
            string json = JsonSerializer.Serialize(this, options);
            // The default System.Text.Json encoder writes '+' as an escape sequence; this turns it
            // back into a literal plus sign everywhere in the text.
            json = json.Replace("\\u002B", "+");

            //Se aseguran los decimales
            if (properties != null) foreach (PropertyInfo p in properties.GetType().GetProperties())
                {
                    // Reflection covers only the direct properties of LoRaProperties. Sensors is a
                    // SensorsProperties, not a JsonField, so the type check skips it and the
                    // sensor slots are never patched.
                    object o = p.GetValue(properties, null);
                    if (o != null && o.GetType().Equals(typeof(JsonField)))
                    {
                        if ((o as JsonField).init != null)
                        {
                            // Only a double or float stored in the attribute triggers patching.
                            // Integers, strings and other types are left as serialized.
                            if ((o as JsonField).init.GetType().Equals(typeof(double)) || (o as JsonField).init.GetType().Equals(typeof(float)))
                            {
                                // Matches "PropertyName":{...} containing "init":number with no
                                // nested braces in between. The val group captures the raw number
                                // text up to the next comma or closing brace.
                                Regex regex = new Regex("(?<global>\\\"" + p.Name + "\\\":{[^}]*\\\"init\\\":(?<val>[^,}]+)[^}]*})");
                                Match match = regex.Match(json);
                                // A number already containing '.' is left alone. Example: init =
                                // 5.0 (double) is serialized as 5, so "init":5 becomes "init":5.0.
                                if (match.Success && !match.Groups["val"].Value.Contains('.'))
                                {
                                    string replacement = match.Groups["global"].Value.Replace(string.Format("\"init\":{0}", match.Groups["val"].Value), string.Format("\"init\":{0}.0", match.Groups["val"].Value));
                                    // string.Replace rewrites every occurrence of the matched
                                    // object text in the document, not just the first match.
                                    json = json.Replace(match.Groups["global"].Value, replacement);
                                }
                            }
                        }
                        // Same patch for the minimum attribute of the same property.
                        if ((o as JsonField).minimum != null)
                        {
                            if ((o as JsonField).minimum.GetType().Equals(typeof(double)) || (o as JsonField).minimum.GetType().Equals(typeof(float)))
                            {
                                // The pattern is built from the property name, so it targets the
                                // object under that exact key.
                                Regex regex = new Regex("(?<global>\\\"" + p.Name + "\\\":{[^}]*\\\"minimum\\\":(?<val>[^,}]+)[^}]*})");
                                Match match = regex.Match(json);
                                if (match.Success && !match.Groups["val"].Value.Contains('.'))
                                {
                                    string replacement = match.Groups["global"].Value.Replace(string.Format("\"minimum\":{0}", match.Groups["val"].Value), string.Format("\"minimum\":{0}.0", match.Groups["val"].Value));
                                    json = json.Replace(match.Groups["global"].Value, replacement);
                                }
                            }
                        }
                        // Same patch for the maximum attribute.
                        if ((o as JsonField).maximum != null)
                        {
                            if ((o as JsonField).maximum.GetType().Equals(typeof(double)) || (o as JsonField).maximum.GetType().Equals(typeof(float)))
                            {
                                Regex regex = new Regex("(?<global>\\\"" + p.Name + "\\\":{[^}]*\\\"maximum\\\":(?<val>[^,}]+)[^}]*})");
                                Match match = regex.Match(json);
                                if (match.Success && !match.Groups["val"].Value.Contains('.'))
                                {
                                    string replacement = match.Groups["global"].Value.Replace(string.Format("\"maximum\":{0}", match.Groups["val"].Value), string.Format("\"maximum\":{0}.0", match.Groups["val"].Value));
                                    json = json.Replace(match.Groups["global"].Value, replacement);
                                }
                            }
                        }
                        // Same patch for the value attribute. Each attribute gets its own regex
                        // pass, so one object can be rewritten up to four times.
                        if ((o as JsonField).value != null)
                        {
                            if ((o as JsonField).value.GetType().Equals(typeof(double)) || (o as JsonField).value.GetType().Equals(typeof(float)))
                            {
                                Regex regex = new Regex("(?<global>\\\"" + p.Name + "\\\":{[^}]*\\\"value\\\":(?<val>[^,}]+)[^}]*})");
                                Match match = regex.Match(json);
                                if (match.Success && !match.Groups["val"].Value.Contains('.'))
                                {
                                    // Only the key:number pair inside the captured object is
                                    // changed, and the rest of the object text is kept verbatim.
                                    string replacement = match.Groups["global"].Value.Replace(string.Format("\"value\":{0}", match.Groups["val"].Value), string.Format("\"value\":{0}.0", match.Groups["val"].Value));
                                    json = json.Replace(match.Groups["global"].Value, replacement);
                                }
                            }
                        }
                    }
                }
            return json;
        }

        /// <summary>
        /// Replaces this instance's content with that of tag. It always creates a new
        /// LoRaProperties and re-adds each non-null field through setField, which wraps each one in
        /// a new JsonField.
        /// </summary>
        public void copy(TagLora tag)
        {
            title = tag.title;
            info = tag.info;
            // A fresh container means fields absent from the source end up null here, even if they
            // were set before.
            properties = new LoRaProperties();
            // Sensors is only created when the source has it. clearSensors then gives every slot
            // an empty JsonField before any source slot is copied over.
            if (tag.properties.Sensors != null)
            {
                properties.Sensors = new SensorsProperties();
                // The items list is shared by reference with the source, not duplicated.
                properties.Sensors.items = tag.properties.Sensors.items;
                clearSensors();
            }
            // Walks every EnuTagFields value and uses getField and setField as a generic accessor
            // pair, so there is no per-property copy code.
            foreach (EnuTagFields enu in Enum.GetValues(typeof(EnuTagFields)))
            {
                // Each field is isolated: an exception for one enum value, such as a key that
                // getField does not recognise, is swallowed and the loop moves on.
                try
                {
                    // Enum values below 72 are skipped without a lookup. The sensor-items key is
                    // also skipped because its list was already assigned above.
                    if ((int)enu < 72)
                        continue;
                    else if(enu.Equals(EnuTagFields.property_lora_sensor_items))
                        continue;
                    else if (tag.getField(enu) != null)
                        setField(enu, tag.getField(enu));
                }
                catch { }
            }
        }
        /// <summary>
        /// Maps an enum key to the matching JsonField. It returns the live instance, so callers
        /// that change it change this tag directly.
        /// </summary>
        public JsonField getField(EnuTagFields field)
        {
            if (field.Equals(EnuTagFields.property_lora_name)) return properties.Name;
            else if (field.Equals(EnuTagFields.property_lora_en)) return properties.EN;
            else if (field.Equals(EnuTagFields.property_lora_power)) return properties.tagPower;
            else if (field.Equals(EnuTagFields.property_lora_class)) return properties.LoRaClass;
            else if (field.Equals(EnuTagFields.property_lora_dr_mode)) return properties.tagDRMode;
            else if (field.Equals(EnuTagFields.property_lora_ack)) return properties.tagLoRaAck;
            else if (field.Equals(EnuTagFields.property_lora_deveui)) return properties.LoRaDEVEUI;
            else if (field.Equals(EnuTagFields.property_lora_appeui)) return properties.LoRaAppEUI;
            else if (field.Equals(EnuTagFields.property_lora_appkey)) return properties.LoRaAppKEY;
            else if (field.Equals(EnuTagFields.property_lora_numsensors)) return properties.NbSensors;
            else if (field.Equals(EnuTagFields.property_lora_standard_period)) return properties.StandardPeriod;
            else if (field.Equals(EnuTagFields.property_lora_motion_period)) return properties.MotionPeriod;
            else if (field.Equals(EnuTagFields.property_lora_acc_threshold)) return properties.AccThresh;
            else if (field.Equals(EnuTagFields.property_lora_sensor01) || 
                    field.Equals(EnuTagFields.property_lora_sensor02) ||
                    field.Equals(EnuTagFields.property_lora_sensor03) ||
                    field.Equals(EnuTagFields.property_lora_sensor04) ||
                    field.Equals(EnuTagFields.property_lora_sensor05) ||
                    field.Equals(EnuTagFields.property_lora_sensor06) ||
                    field.Equals(EnuTagFields.property_lora_sensor07))
            {
                if (properties.Sensors != null)
                {
                    if (field.Equals(EnuTagFields.property_lora_sensor01)) return properties.Sensors.Sensor1;
                    else if (field.Equals(EnuTagFields.property_lora_sensor02)) return properties.Sensors.Sensor2;
                    else if (field.Equals(EnuTagFields.property_lora_sensor03)) return properties.Sensors.Sensor3;
                    else if (field.Equals(EnuTagFields.property_lora_sensor04)) return properties.Sensors.Sensor4;
                    else if (field.Equals(EnuTagFields.property_lora_sensor05)) return properties.Sensors.Sensor5;
                    else if (field.Equals(EnuTagFields.property_lora_sensor06)) return properties.Sensors.Sensor6;
                    else if (field.Equals(EnuTagFields.property_lora_sensor07)) return properties.Sensors.Sensor7;
                    else throw new JsonPropertyException();
                }
                else
                    return null;
            }
            else throw new JsonPropertyException();
        }
        /// <summary>
        /// Stores a new JsonField built from p under the given key. A null p is ignored, which
        /// leaves any existing value in place.
        /// </summary>
        public void setField(EnuTagFields field, JsonField p)
        {
            // Null is skipped so that copy and updateJsonField never clear a field through this
            // path.
            if (p == null)
                return;
            if (field.Equals(EnuTagFields.property_lora_name)) properties.Name = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_en)) properties.EN = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_power)) properties.tagPower = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_class)) properties.LoRaClass = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_dr_mode)) properties.tagDRMode = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_ack)) properties.tagLoRaAck = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_deveui)) properties.LoRaDEVEUI = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_appeui)) properties.LoRaAppEUI = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_appkey)) properties.LoRaAppKEY = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_numsensors)) properties.NbSensors = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_standard_period)) properties.StandardPeriod = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_sensor01)) properties.Sensors.Sensor1 = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_sensor02)) properties.Sensors.Sensor2 = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_sensor03)) properties.Sensors.Sensor3 = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_sensor04)) properties.Sensors.Sensor4 = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_sensor05)) properties.Sensors.Sensor5 = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_sensor06)) properties.Sensors.Sensor6 = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_sensor07)) properties.Sensors.Sensor7 = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_motion_period)) properties.MotionPeriod = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_lora_acc_threshold)) properties.AccThresh = new JsonField(p);
            else throw new JsonPropertyException();
        }
        /// <summary>
        /// Reads the field, or starts a blank one if it is unset, updates a single attribute and
        /// writes it back. Because setField wraps it in a new JsonField, the stored field is a
        /// different object from the one read.
        /// </summary>
        private void updateJsonField(EnuTagFields field, EnuJsonProperty property, object value)
        {
            JsonField tag = getField(field);
            if (tag == null)
                tag = new JsonField();

            if (property.Equals(EnuJsonProperty.json_init))
                tag.init = value;
            else if (property.Equals(EnuJsonProperty.json_value))
                tag.value = value;
            else if (property.Equals(EnuJsonProperty.json_maximum))
                tag.maximum = value;
            else if (property.Equals(EnuJsonProperty.json_minimum))
                tag.minimum = value;
            else if (property.Equals(EnuJsonProperty.json_items))
            {
                // For items, the list is created on first use.
                if (tag.items == null)
                    tag.items = new List<object>();

                // An array or List<object> replaces the whole list. Example: passing
                // new[]{"a","b"} to a list holding "x" leaves ["a","b"].
                if (value.GetType().IsArray)
                {
                    tag.items.Clear();
                    foreach (object o in value as Array)
                        tag.items.Add(o);
                }
                else if (value is List<object>)
                {
                    tag.items.Clear();
                    foreach (object o in value as List<object>)
                        tag.items.Add(o);
                }
                else
                {
                    if (value != null)
                    {
                        tag.items.Add(value);
                    }
                }
            }
            // Writing back is needed even when an existing field was changed in place, because a
            // field that was null has only been created locally.
            setField(field, tag);
        }
        /// <summary>
        /// Public entry point for changing one attribute of one field. It creates missing
        /// containers first, and any exception from the key or value is swallowed, so the call
        /// never throws.
        /// </summary>
        public void setProperty(EnuTagFields field, EnuJsonProperty property, object value)
        {
            try
            {
                // Top-level keys need only the LoRaProperties container.
                if (field.Equals(EnuTagFields.property_lora_acc_threshold) ||
                    field.Equals(EnuTagFields.property_lora_ack) ||
                    field.Equals(EnuTagFields.property_lora_appeui) ||
                    field.Equals(EnuTagFields.property_lora_appkey) ||
                    field.Equals(EnuTagFields.property_lora_class) ||
                    field.Equals(EnuTagFields.property_lora_deveui) ||
                    field.Equals(EnuTagFields.property_lora_dr_mode) ||
                    field.Equals(EnuTagFields.property_lora_en) ||
                    field.Equals(EnuTagFields.property_lora_motion_period) ||
                    field.Equals(EnuTagFields.property_lora_name) ||
                    field.Equals(EnuTagFields.property_lora_numsensors) ||
                    field.Equals(EnuTagFields.property_lora_power) ||
                    field.Equals(EnuTagFields.property_lora_standard_period))
                {
                    if (properties == null)
                        properties = new LoRaProperties();

                    updateJsonField(field, property, value);
                }
                else if (field.Equals(EnuTagFields.property_lora_sensor01) ||
                    field.Equals(EnuTagFields.property_lora_sensor02) ||
                    field.Equals(EnuTagFields.property_lora_sensor03) ||
                    field.Equals(EnuTagFields.property_lora_sensor04) ||
                    field.Equals(EnuTagFields.property_lora_sensor05) ||
                    field.Equals(EnuTagFields.property_lora_sensor06) ||
                    field.Equals(EnuTagFields.property_lora_sensor07))
                {
                    if (properties == null)
                        properties = new LoRaProperties();
                    if (properties.Sensors == null)
                        properties.Sensors = new SensorsProperties();

                    updateJsonField(field, property, value);
                }
                else if (field.Equals(EnuTagFields.property_lora_sensor_items))
                {
                    if (properties == null)
                        properties = new LoRaProperties();
                    if (properties.Sensors == null)
                        properties.Sensors = new SensorsProperties();
                    // Only arrays are taken. A value of any other type leaves the list untouched,
                    // though the containers are still created.
                    if (value.GetType().IsArray)
                    {
                        if (properties.Sensors.items == null)
                            properties.Sensors.items = new List<object>();

                        properties.Sensors.items.Clear();
                        foreach (object o in value as Array)
                            properties.Sensors.items.Add(o);
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Puts an empty JsonField in every slot, which marks all seven as free for addSensor.
        /// properties.Sensors must already exist.
        /// </summary>
        public void clearSensors()
        {
            properties.Sensors.Sensor1 = new JsonField();
            properties.Sensors.Sensor2 = new JsonField();
            properties.Sensors.Sensor3 = new JsonField();
            properties.Sensors.Sensor4 = new JsonField();
            properties.Sensors.Sensor5 = new JsonField();
            properties.Sensors.Sensor6 = new JsonField();
            properties.Sensors.Sensor7 = new JsonField();
        }
        /// <summary>
        /// Puts the sensor's translated name, from TagLoraFormatTranslate, into the first slot
        /// whose value is null, setting both init and value.
        /// </summary>
        public bool addSensor(EnuTagLoraSensors sensor)
        {
            string official = TagLoraFormatTranslate.getOfficialLoraSensor(sensor);
            // Slots must be non-null, for example after clearSensors. Example: with Sensor1 and
            // Sensor2 holding values, the sensor goes into Sensor3 and true is returned.
            if (properties.Sensors.Sensor1.value == null)
            {
                properties.Sensors.Sensor1.init = official;
                properties.Sensors.Sensor1.value = official;
                return true;
            }
            else if (properties.Sensors.Sensor2.value == null)
            {
                properties.Sensors.Sensor2.init = official;
                properties.Sensors.Sensor2.value = official;
                return true;
            }
            else if (properties.Sensors.Sensor3.value == null)
            {
                properties.Sensors.Sensor3.init = official;
                properties.Sensors.Sensor3.value = official;
                return true;
            }
            else if (properties.Sensors.Sensor4.value == null)
            {
                properties.Sensors.Sensor4.init = official;
                properties.Sensors.Sensor4.value = official;
                return true;
            }
            else if (properties.Sensors.Sensor5.value == null)
            {
                properties.Sensors.Sensor5.init = official;
                properties.Sensors.Sensor5.value = official;
                return true;
            }
            else if (properties.Sensors.Sensor6.value == null)
            {
                properties.Sensors.Sensor6.init = official;
                properties.Sensors.Sensor6.value = official;
                return true;
            }
            else if (properties.Sensors.Sensor7.value == null)
            {
                properties.Sensors.Sensor7.init = official;
                properties.Sensors.Sensor7.value = official;
                return true;
            }
            else return false;
        }
        #region COMPARE
        /// <summary>
        /// Only an object of exactly type TagLora can be equal; a subclass instance returns false
        /// even with identical content.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o == null)
                return false;
            else if (o.GetType().Equals(typeof(TagLora)))
                return ObjectEquality.ObjectEquals(this, o);
            else
                return false;
        }
        #endregion
        #region INTERFACES
        /// <summary>
        /// MemberwiseClone is a shallow copy, so the clone shares the same LoRaProperties instance.
        /// Use the copy constructor for an independent copy.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
        #region HASHCODE
        /// <summary>
        /// Multiply-and-add combination over title, info and properties. Null strings and a null
        /// properties value go through EqualityComparer.Default, which accepts null.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -1366491198;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(title);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(info);
            hashCode = hashCode * -1521134295 + EqualityComparer<LoRaProperties>.Default.GetHashCode(properties);
            return hashCode;
        }
        #endregion
    }
}
