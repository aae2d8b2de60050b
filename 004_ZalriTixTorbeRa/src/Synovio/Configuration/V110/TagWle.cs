/*
 * Models a version 1.1.0 Synovio WLE tag configuration as JSON: a title, an info text, a firmware
 * release string and a Properties object whose members are JsonField entries. setProperty is the
 * write path. It ensures Properties exists, fetches one JsonField through getField, changes one
 * attribute and stores the field back through setField, and those two methods share one
 * field-to-member mapping. fromJson parses into a temporary instance that copy moves over. toJson
 * serializes with nulls omitted, then passes the text and the Properties members to
 * ConverterInJson.WriteAsDouble. Equality goes through ObjectEquality and needs an exact TagWle.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using JalnotorSoftwareCommon.Interfaces;

namespace ZalriTix.TorbeRa.Synovio.Configuration.V110
{
    /// <summary>
    /// TagWleV110 derives from this class, presets title and info, and redefines equality and
    /// hashing, so the members and the JSON methods here also define how that version reads and
    /// writes.
    /// </summary>
    public class TagWle : IJson
    {
        /// <summary>
        /// These two strings spell the C# property names title and info, which System.Text.Json
        /// uses unchanged as JSON keys since no naming policy is set.
        /// </summary>
        public static readonly string TAG_TITLE = "title";
        public static readonly string TAG_INFO = "info";

        /// <summary>
        /// Title version of Tag Synovio Wle init
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// Information about Tag from the Android app. Can be removed
        /// </summary>
        public string info { get; set; }

        /// <summary>
        /// FW Release Number of Synovio Tag
        /// </summary>
        public string FW_RS { get; set; }

        /// <summary>
        /// Properties of Synovio WLE Tag
        /// </summary>
        public Properties properties { get; set; }

        /// <summary>
        /// Sets the JsonProperty according to the given field
        /// </summary>
        /// <param name="field">Field to set</param>
        /// <param name="property">Property to set</param>
        /// <param name="value">Value for set</param>
        public void setProperty(EnuTagFields field, EnuJsonProperty property, object value)
        {
            // The try covers the whole body, so any exception from getField, setField or the list
            // handling ends the call with nothing reported, and the method has no return value to
            // signal it.
            try
            {
                // Only these keys are handled. properties_synovio_en_rtls and
                // properties_synovio_mode pass this check, but getField throws for them, so the
                // catch turns them into a silent no-op.
                if (field.Equals(EnuTagFields.properties_synovio_add) ||
                field.Equals(EnuTagFields.properties_synovio_chan) ||
                field.Equals(EnuTagFields.properties_synovio_class) ||
                field.Equals(EnuTagFields.properties_synovio_eb) ||
                field.Equals(EnuTagFields.properties_synovio_en) ||
                field.Equals(EnuTagFields.properties_synovio_en_rtls) ||
                field.Equals(EnuTagFields.properties_synovio_format) ||
                field.Equals(EnuTagFields.properties_synovio_id) ||
                field.Equals(EnuTagFields.properties_synovio_mode) ||
                field.Equals(EnuTagFields.properties_synovio_name) ||
                field.Equals(EnuTagFields.properties_synovio_pmax) ||
                field.Equals(EnuTagFields.properties_synovio_pmin) ||
                field.Equals(EnuTagFields.properties_synovio_pwr) ||
                field.Equals(EnuTagFields.properties_synovio_rec) ||
                field.Equals(EnuTagFields.properties_synovio_role) ||
                field.Equals(EnuTagFields.properties_synovio_thres) ||
                field.Equals(EnuTagFields.properties_synovio_level) ||
                field.Equals(EnuTagFields.properties_synovio_ble_format) ||
                field.Equals(EnuTagFields.properties_synovio_uuid) ||
                field.Equals(EnuTagFields.properties_synovio_major) ||
                field.Equals(EnuTagFields.properties_synovio_minor)
                )
                {
                    // Creating Properties here lets a fresh TagWle be filled field by field.
                    // getField and setField dereference properties directly and would throw
                    // NullReferenceException if called before this.
                    if (properties == null)
                    {
                        properties = new Properties();
                    }

                    // A JsonField that already exists is edited in place, so any other holder of
                    // the same Properties object, such as the source passed to copy or a Clone,
                    // sees the change too. Only an unset member gets a new JsonField.
                    JsonField p = getField(field);
                    if (p == null)
                    {
                        p = new JsonField();
                    }
                    // One call sets one attribute. A property value that matches none of the five
                    // branches leaves p as it was, but p is still stored back, which turns an
                    // unset member into an empty JsonField.
                    if (property.Equals(EnuJsonProperty.json_init))
                    {
                        p.init = value;
                    }
                    else if (property.Equals(EnuJsonProperty.json_value))
                    {
                        p.value = value;
                    }
                    else if (property.Equals(EnuJsonProperty.json_maximum))
                    {
                        p.maximum = value;
                    }
                    else if (property.Equals(EnuJsonProperty.json_minimum))
                    {
                        p.minimum = value;
                    }
                    else if (property.Equals(EnuJsonProperty.json_items))
                    {
                        // Items take two shapes. A List<object> replaces the current list, any
                        // other non-null value is appended as one element, and null changes
                        // nothing. For example, items [1, 2] with value 3 become [1, 2, 3], while
                        // a List<object> holding 4 gives [4]. A List<string> is not a
                        // List<object>, so it is appended whole as a single element.
                        if(p.items == null)
                        {
                            p.items = new List<object>();
                        }

                        if (value is List<object>)
                        {
                            // Clearing and copying element by element keeps p.items as its own
                            // list, so later edits to the caller's list do not reach the
                            // JsonField.
                            p.items.Clear();
                            foreach (Object o in (value as List<object>))
                            {
                                p.items.Add(o);
                            }
                        }
                        if (value != null && !(value is List<object>))
                        {
                            p.items.Add(value);
                        }
                    }
                   

                    // For a new JsonField this store is what attaches it to Properties; for an
                    // existing one it assigns the same reference again.
                    setField(field, p);
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Returns the JsonField according to the given field
        /// </summary>
        /// <param name="field">Field to get</param>
        /// <returns>JsonField</returns>
        public JsonField getField(EnuTagFields field)
        {
            // Returns the member as stored, which is null for a field never set. Nineteen enum
            // values are mapped, one per Properties member, and setField must use the same mapping
            // so setProperty reads and writes the same member.
            if (field.Equals(EnuTagFields.properties_synovio_add))
            {
                return properties.Add;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_chan))
            {
                return properties.Chan;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_class))
            {
                return properties.Class;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_eb))
            {
                return properties.EB;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_en))
            {
                return properties.EN;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_format))
            {
                return properties.Format;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_id))
            {
                return properties.Id;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_name))
            {
                return properties.Name;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_pmax))
            {
                return properties.Pmax;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_pmin))
            {
                return properties.Pmin;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_pwr))
            {
                return properties.Pwr;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_rec))
            {
                return properties.Rec;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_role))
            {
                return properties.Role;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_thres))
            {
                return properties.Thres;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_level))
            {
                return properties.Level;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_ble_format))
            {
                return properties.BleFormat;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_uuid))
            {
                return properties.UUID;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_major))
            {
                return properties.Major;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_minor))
            {
                return properties.Minor;
            }
            else
            throw new JsonPropertyException();
        }

        /// <summary>
        /// Sets the given JsonField according to the given field
        /// </summary>
        /// <param name="field">Field to set</param>
        /// <param name="p">JsonField</param>
        public void setField(EnuTagFields field, JsonField p)
        {
            // Replaces the whole JsonField, null included, rather than merging attributes;
            // setProperty relies on this to attach a newly made field.
            if (field.Equals(EnuTagFields.properties_synovio_add))
            {
                properties.Add = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_chan))
            {
                properties.Chan = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_class))
            {
                properties.Class = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_eb))
            {
                properties.EB = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_en))
            {
                properties.EN = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_format))
            {
                properties.Format = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_id))
            {
                properties.Id = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_name))
            {
                properties.Name = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_pmax))
            {
                properties.Pmax = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_pmin))
            {
                properties.Pmin = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_pwr))
            {
                properties.Pwr = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_rec))
            {
                properties.Rec = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_role))
            {
                properties.Role = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_thres))
            {
                properties.Thres = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_level))
            {
                properties.Level = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_ble_format))
            {
                properties.BleFormat = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_uuid))
            {
                properties.UUID = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_major))
            {
                properties.Major = p;
            }
            else if (field.Equals(EnuTagFields.properties_synovio_minor))
            {
                properties.Minor = p;
            }
            else
                throw new JsonPropertyException();
        }

        /// <summary>
        /// Create a JSON from file in string
        /// </summary>
        /// <param name="json">File Json</param>
        /// <returns>True if is correct Json Format</returns>
        public bool fromJson(string json)
        {
            try
            {
                // The converter is registered for the object-typed values that setProperty also
                // fills, such as init and value. Name matching is case-sensitive by default, so
                // JSON keys must read title, info, FW_RS, properties, Id, Add and so on exactly as
                // the members are named.
                JsonSerializerOptions option = new JsonSerializerOptions();
                option.Converters.Add(new ObjectToInferredTypesConverter());
                // Parsing into a separate instance means a malformed string fails before this
                // instance is touched. The literal null parses to a null aux and copy then throws
                // on it; the catch reports false in both cases.
                TagWle aux = JsonSerializer.Deserialize<TagWle>(json,option);
                copy(aux);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns a string representing a JSON Object 
        /// </summary>
        /// <returns>JSON</returns>
        public string toJson()
        {
            // Null members, including every JsonField never set, are left out of the output, so a
            // round trip through fromJson leaves them null again.
            var option = new JsonSerializerOptions { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };
            string aux = JsonSerializer.Serialize(this, option);
            aux = aux.Replace("\\u002B", "+");
            
            // With no Properties there is nothing for WriteAsDouble to work on, and
            // properties.GetType() would throw, so the text is returned as is.
            if(properties == null)
            {
                return aux;
            }

            // WriteAsDouble receives the serialized text along with the public properties of
            // Properties and the instance itself, and its return value becomes the JSON handed
            // back.
            aux = ConverterInJson.WriteAsDouble(aux, properties.GetType().GetProperties(), properties);

            return aux;
        }

        /// <summary>
        /// Copy Tag Synovio to the Instance
        /// </summary>
        /// <param name="tag">Tag Wle to Copy</param>
        public void copy(TagWle tag)
        {
            // Members are assigned by reference, so properties is shared with tag afterwards, not
            // duplicated. fromJson passes a freshly parsed instance, so in that path nothing else
            // holds it.
            title = tag.title;
            info = tag.info;
            this.FW_RS = tag.FW_RS;
            properties = tag.properties;
        }

        /// <summary>
        /// Indicates whether this instance Tag Synovio and a specified object are equal.
        /// </summary>
        /// <param name="o"></param>
        /// <returns>True if equals</returns>
        public override bool Equals(object o)
        {
            if (o == null)
            {
                return false;
            }

            // o must be exactly a TagWle, so an instance of a subclass such as TagWleV110 gets
            // false here even with the same members. Members are compared through ObjectEquality
            // only after this check passes.
            if (!o.GetType().Equals(typeof(TagWle)))
            {
                return false;
            }

            return ObjectEquality.ObjectEquals(this, o);
        }
        /// <summary>
        /// Cone Object
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone is shallow: the clone shares the Properties object and its JsonField
            // entries, so setProperty on either instance changes the other as well.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Returns a hash code for this instance
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Each step multiplies the running value by -1521834295 and adds the next member's
            // hash, wrapping on int overflow in the default unchecked context. A null title, info
            // or properties contributes 0 through the default comparers. FW_RS is not mixed in, so
            // two tags that differ only in firmware release hash alike.
            int hashCode = 1979551684;
            hashCode = hashCode * -1521834295 + EqualityComparer<string>.Default.GetHashCode(title);
            hashCode = hashCode * -1521834295 + EqualityComparer<string>.Default.GetHashCode(info);
            hashCode = hashCode * -1521834295 + EqualityComparer<Properties>.Default.GetHashCode(properties);
            return hashCode;
        }

        /// <summary>
        /// Contain all properties of Synovio Tag
        /// </summary>
        public class Properties
        {

            /// <summary>
            /// Id of Synovio transport
            /// </summary>
            public JsonField Id { get; set; }

            /// <summary>
            /// Network Address of Synovio Transport
            /// </summary>
            public JsonField Add { get; set; }

            /// <summary>
            /// Network Channel of Synovio Transport
            /// </summary>
            public JsonField Chan { get; set; }

            /// <summary>
            /// Node Class
            /// </summary>
            public JsonField Class { get; set; }

            /// <summary>
            /// Extra Flags
            /// </summary>
            public JsonField EN { get; set; }

            /// <summary>
            /// Node Role 
            /// </summary>
            public JsonField Role { get; set; }

            /// <summary>
            /// RSSI min of node
            /// </summary>
            public JsonField Pmin { get; set; }

            /// <summary>
            /// RSSI max of node
            /// </summary>
            public JsonField Pmax { get; set; }

            /// <summary>
            /// Adv Format
            /// </summary>
            public JsonField Format { get; set; }

            /// <summary>
            /// Acc Threshold
            /// </summary>
            public JsonField Thres { get; set; }

            /// <summary>
            /// Acc Level
            /// </summary>
            public JsonField Level { get; set; }

            /// <summary>
            /// Extra Flags
            /// </summary>
            public JsonField EB { get; set; }

            /// <summary>
            /// BLE Format
            /// </summary>
            public JsonField BleFormat { get; set; }

            /// <summary>
            /// Name of Ble
            /// </summary>
            public JsonField Name { get; set; }

            /// <summary>
            /// BLE UUID
            /// </summary>
            public JsonField UUID { get; set; }

            /// <summary>
            /// BLE Major
            /// </summary>
            public JsonField Major { get; set; }

            /// <summary>
            /// BLE Minor
            /// </summary>
            public JsonField Minor { get; set; }

            /// <summary>
            /// BLE Interval
            /// </summary>
            public JsonField Rec { get; set; }

            /// <summary>
            /// BLE power
            /// </summary>
            public JsonField Pwr { get; set; }

            /// <summary>
            /// Indicates whether this instance of Properties and a specified object are equal.
            /// </summary>
            /// <param name="o">Data</param>
            /// <returns>True if are equal</returns>
            public override bool Equals(object o)
            {
                // No null or type check is made here; the result for a null or foreign o is
                // whatever ObjectEquals returns.
                return ObjectEquality.ObjectEquals(this, o);
            }

            /// <summary>
            /// Returns a hash code for this instance
            /// </summary>
            /// <returns></returns>
            public override int GetHashCode()
            {
                // System.HashCode mixes all nineteen members in order and accepts nulls. Its seed
                // is random per process, so this value differs between runs and must not be saved
                // or compared across them.
                HashCode hash = new HashCode();
                hash.Add(Id);
                hash.Add(Add);
                hash.Add(Chan);
                hash.Add(Class);
                hash.Add(EN);
                hash.Add(Role);
                hash.Add(Pmin);
                hash.Add(Pmax);
                hash.Add(Format);
                hash.Add(Thres);
                hash.Add(Level);
                hash.Add(EB);
                hash.Add(BleFormat);
                hash.Add(Name);
                hash.Add(UUID);
                hash.Add(Major);
                hash.Add(Minor);
                hash.Add(Rec);
                hash.Add(Pwr);
                return hash.ToHashCode();
            }

        }

    }
}
