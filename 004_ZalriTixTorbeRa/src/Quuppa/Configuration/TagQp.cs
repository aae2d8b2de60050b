/*
 * Holds one tag configuration and moves it to and from JSON: a title, an info string, an FW_RS
 * string, a Properties block of seven JsonField entries and a Production block of eight untyped
 * values. Single entries are reached through EnuTagQpFields. setProperty creates any missing block
 * or entry, then reads and writes through getField and setField, which map each property enum
 * member to its JsonField. fromJson deserializes into a fresh TagQp and hands it to copy, which
 * rebuilds this instance's blocks; the copy constructor uses the same path. toJson leaves out null
 * members and then post-processes the text.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Items;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using JalnotorSoftwareCommon.Interfaces;

namespace ZalriTix.TorbeRa.Quuppa.Configuration
{
    public class TagQp : IJson, ICloneable
    {
        #region Fields

        /// <summary>
        /// Each tag string equals the JSON member name of the matching property below, because the
        /// serializer options here leave naming at its default.
        /// </summary>
        public static readonly String TAG_TITLE = "title";
        public static readonly String TAG_INFO = "info";
        public static readonly String TAG_NAME = "Name";
        public static readonly String TAG_EN = "EN";
        public static readonly String TAG_MACADDR = "MacAddr";
        public static readonly String TAG_ACCEN = "AccEN";
        public static readonly String TAG_ACCTHR = "AccThresh";
        public static readonly String TAG_STORLS = "StorageLS";
        public static readonly String TAG_FW_RS = "FW_RS";
        public static readonly String TAG_MOVLAT = "MovLat";

        #endregion Fields

        #region Properties
        public String title { get; set; }
        public String info { get; set; }

        public String FW_RS { get; set; }

        /// <summary>
        /// The parameterless constructor leaves this null. setProperty and copy create it when
        /// needed, and toJson skips the WriteAsDouble step while it is null.
        /// </summary>
        public Properties properties { get; set; }

        /// <summary>
        /// This is also null until set. copy replaces it only when the source has one, so an
        /// existing block survives a copy from a tag without production data.
        /// </summary>
        public Production production { get; set; }

        public class Properties
        {
            /// <summary>
            /// Each entry is a JsonField whose init, value, items, minimum and maximum members are
            /// written one at a time by setProperty.
            /// </summary>
            public JsonField Name { get; set; }
            public JsonField EN { get; set; }
            public JsonField MacAddr { get; set; }
            public JsonField AccEN { get; set; }
            public JsonField AccThresh { get; set; }
            public JsonField StorageLS { get; set; }
            public JsonField MovLat { get; set; }

            /// <summary>
            /// Equality is delegated to ObjectEquality.ObjectEquals, and the hash below combines
            /// the same seven entries.
            /// </summary>
            public override bool Equals(Object o)
            {
                return ObjectEquality.ObjectEquals(this, o);
            }

            public override int GetHashCode()
            {
                return HashCode.Combine(Name, EN, MacAddr, AccEN, AccThresh, StorageLS, MovLat);
            }
        }

        public class Production
        {
            /// <summary>
            /// The values are untyped, so whatever deserialization or setProperty supplies is
            /// stored as is, with no JsonField wrapper.
            /// </summary>
            public Object SN { get; set; }
            public Object CMD_N { get; set; }
            public Object Date { get; set; }
            public Object LED { get; set; }
            public Object Buzz { get; set; }
            public Object HW { get; set; }
            public Object PR { get; set; }
            public Object PWD { get; set; }

            public override bool Equals(Object o)
            {
                return ObjectEquality.ObjectEquals(this, o);
            }

            public override int GetHashCode()
            {
                return HashCode.Combine(SN, CMD_N, Date, LED, Buzz, HW, PR, PWD);
            }
        }
        #endregion Properties

        #region Constructor

        public TagQp()
        {
        }

        /// <summary>
        /// This delegates to copy, so a null argument throws when its title is read.
        /// </summary>
        public TagQp(TagQp tagQp)
        {
            this.copy(tagQp);
        }

        #endregion Constructor

        #region Solving EnuTagParameters fields

        /// <summary>
        /// Writes one part of one entry. For the seven property fields, property selects which
        /// JsonField member receives value. For the eight production fields, property is ignored
        /// and value replaces the matching Production member. Any exception is swallowed, so a
        /// failed call keeps whatever it had already changed.
        /// </summary>
        public void setProperty(EnuTagQpFields field, EnuJsonProperty property, Object value)
        {
            try
            {
                if (field.Equals(EnuTagQpFields.property_accthresh) ||
                    field.Equals(EnuTagQpFields.property_name) ||
                    field.Equals(EnuTagQpFields.property_en) ||
                    field.Equals(EnuTagQpFields.property_macaddr) ||
                    field.Equals(EnuTagQpFields.property_accEN) ||
                    field.Equals(EnuTagQpFields.property_storageLS) ||
                    field.Equals(EnuTagQpFields.property_movLat))
                {
                    if (this.properties == null)
                    {
                        this.properties = new Properties();
                    }
                    // properties exists by this point, so getField returns the current entry or
                    // null. The returned entry is edited in place and then handed to setField,
                    // which stores a new JsonField built from it.
                    JsonField jsonField = getField(field);
                    if (jsonField == null)
                    {
                        jsonField = new JsonField();
                    }
                    {
                        if (property.Equals(EnuJsonProperty.json_init))
                        {
                            jsonField.init = value;
                        }
                        else if (property.Equals(EnuJsonProperty.json_value))
                        {
                            jsonField.value = value;
                        }
                        else if (property.Equals(EnuJsonProperty.json_items))
                        {
                            // For json_items, a list argument replaces the contents, any other
                            // non-null value is appended, and null only makes sure the list
                            // exists. For example, items [0] plus value 1 gives [0, 1], while a
                            // list {2, 3} gives [2, 3].
                            if (jsonField.items == null)
                            {
                                jsonField.items = new List<Object>();
                            }
                            if (value is List<Object>)
                            {
                                jsonField.items.Clear();
                                foreach (Object o in (value as List<Object>))
                                {
                                    jsonField.items.Add(o);
                                }
                            }
                            if (value != null && !(value is List<Object>))
                            {
                                jsonField.items.Add(value);
                            }
                        }
                        else if (property.Equals(EnuJsonProperty.json_minimum))
                        {
                            jsonField.minimum = value;
                        }
                        else if (property.Equals(EnuJsonProperty.json_maximum))
                        {
                            jsonField.maximum = value;
                        }
                    }
                    // This runs even when property matched none of the branches, so a field that
                    // had no entry still gets an empty one stored.
                    setField(field, jsonField);
                }
                else if (field.Equals(EnuTagQpFields.production_buzz) ||
                        field.Equals(EnuTagQpFields.production_cmd) ||
                        field.Equals(EnuTagQpFields.production_date) ||
                        field.Equals(EnuTagQpFields.production_hw) ||
                        field.Equals(EnuTagQpFields.production_led) ||
                        field.Equals(EnuTagQpFields.production_pwd) ||
                        field.Equals(EnuTagQpFields.production_pr) ||
                        field.Equals(EnuTagQpFields.production_sn))
                {
                    if (this.production == null)
                    {
                        this.production = new Production();
                    }
                    if (field.Equals(EnuTagQpFields.production_buzz))
                    {
                        this.production.Buzz = value;
                    }
                    else if (field.Equals(EnuTagQpFields.production_cmd))
                    {
                        this.production.CMD_N = value;
                    }
                    else if (field.Equals(EnuTagQpFields.production_date))
                    {
                        this.production.Date = value;
                    }
                    else if (field.Equals(EnuTagQpFields.production_hw))
                    {
                        this.production.HW = value;
                    }
                    else if (field.Equals(EnuTagQpFields.production_led))
                    {
                        this.production.LED = value;
                    }
                    else if (field.Equals(EnuTagQpFields.production_pwd))
                    {
                        this.production.PWD = value;
                    }
                    else if (field.Equals(EnuTagQpFields.production_pr))
                    {
                        this.production.PR = value;
                    }
                    else if (field.Equals(EnuTagQpFields.production_sn))
                    {
                        this.production.SN = value;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Maps a property field to its JsonField, which may be null. Production fields and any
        /// other member throw JsonPropertyException. Asking for a property field while properties
        /// is null throws NullReferenceException.
        /// </summary>
        public JsonField getField(EnuTagQpFields field)
        {
            if (field.Equals(EnuTagQpFields.property_name))
            {
                return this.properties.Name;
            }
            if (field.Equals(EnuTagQpFields.property_en))
            {
                return this.properties.EN;
            }
            if (field.Equals(EnuTagQpFields.property_macaddr))
            {
                return this.properties.MacAddr;
            }
            if (field.Equals(EnuTagQpFields.property_accEN))
            {
                return this.properties.AccEN;
            }
            if (field.Equals(EnuTagQpFields.property_accthresh))
            {
                return this.properties.AccThresh;
            }
            if (field.Equals(EnuTagQpFields.property_storageLS))
            {
                return this.properties.StorageLS;
            }
            if (field.Equals(EnuTagQpFields.property_movLat))
            {
                return this.properties.MovLat;
            }
            throw new JsonPropertyException();
        }

        /// <summary>
        /// A null entry returns before the field is checked, so passing null never throws, even for
        /// a production field. Otherwise production fields throw JsonPropertyException, and
        /// properties must already exist.
        /// </summary>
        public void setField(EnuTagQpFields field, JsonField p)
        {
            if (p == null)
            {
                return;
            }
            if (field.Equals(EnuTagQpFields.property_name))
            {
                this.properties.Name = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagQpFields.property_en))
            {
                this.properties.EN = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagQpFields.property_macaddr))
            {
                this.properties.MacAddr = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagQpFields.property_accEN))
            {
                this.properties.AccEN = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagQpFields.property_accthresh))
            {
                this.properties.AccThresh = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagQpFields.property_storageLS))
            {
                this.properties.StorageLS = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagQpFields.property_movLat))
            {
                this.properties.MovLat = new JsonField(p);
                return;
            }
            throw new JsonPropertyException();
        }

        #endregion  Solving EnuTagParameters fields

        #region JSON

        /// <summary>
        /// Deserialize request, from given json, overwhiting fields.
        /// </summary>
        /// <param name="json">Representation</param>
        /// <returns>True or false</returns>
        public bool fromJson(String json)
        {
            try
            {
                // The parsed object is always a plain TagQp, even when this instance is a
                // versioned subclass; copy then moves its data into this instance.
                JsonSerializerOptions jso = new JsonSerializerOptions();
                jso.Converters.Add(new ObjectToInferredTypesConverter());
                // Malformed JSON returns false. So does the literal null, because copy then throws
                // on the null source.
                this.copy(JsonSerializer.Deserialize<TagQp>(json, jso));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Serialize request, into json representation.
        /// </summary>
        /// <returns>Json sting</returns>
        public String toJson()
        {
            JsonSerializerOptions serjso = new JsonSerializerOptions();
            // With this option, null members are left out at every level, including null blocks,
            // null entries and null JsonField members.
            serjso.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
            String strSerialized = JsonSerializer.Serialize(this, serjso);
            strSerialized = strSerialized.Replace("\\u002B", "+");
            if (this.properties is null)
            {
                return strSerialized;
            }
            // The serialized text is rewritten by ConverterInJson.WriteAsDouble, which is given
            // the reflected public properties of Properties and the instance itself.
            strSerialized = ConverterInJson.WriteAsDouble(strSerialized,
                                                          this.properties.GetType().GetProperties(),
                                                          this.properties);
            return strSerialized;
        }

        #endregion JSON

        /// <summary>
        /// Overwrites title, info and FW_RS, always replaces properties with a new block, and
        /// rebuilds production only when the source has one.
        /// </summary>
        public void copy(TagQp tag)
        {
            this.title = tag.title;
            this.info = tag.info;
            this.FW_RS = tag.FW_RS;
            this.properties = new Properties();
            foreach (EnuTagQpFields field in Enum.GetValues(typeof(EnuTagQpFields)))
            {
                // Only enum members whose integer value is below 7 are passed to getField and
                // setField; all others are skipped.
                if ((int)field < 7)
                {
                    // Exceptions are swallowed field by field. A source without a properties block
                    // throws inside getField, which leaves every entry of the new block unset. A
                    // member with no property mapping throws JsonPropertyException.
                    try
                    {
                        this.setField(field, tag.getField(field));
                    }
                    catch
                    {

                    }
                }
            }

            if (tag.production != null)
            {
                this.production = new Production();
                // Each public property of Production is copied by reflection, and the values are
                // assigned by reference.
                foreach (PropertyInfo info in tag.production.GetType().GetProperties())
                {
                    info.SetValue(this.production, info.GetValue(tag.production));
                }
            }
        }

        /// <summary>
        /// The argument must be exactly TagQp, so an argument of a subclass such as TagQpV100
        /// returns false even when its data matches.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o == null)
            {
                return false;
            }

            // If cast is invalid, return false.
            if (!o.GetType().Equals(typeof(TagQp)))
            {
                return false;
            }
            return ObjectEquality.ObjectEquals(this, o);
        }

        /// <summary>
        /// The seed is 15 * 9 = 135, and each part is folded in with a multiplier of 9. Because the
        /// JSON text is hashed, any change to properties, production or FW_RS changes the hash.
        /// </summary>
        public override Int32 GetHashCode()
        {
            // A null title or info hashes as 0. Hashing the full JSON makes this expensive.
            return (((unchecked(15 * 9) + (this.title?.GetHashCode() ?? 0)) * 9
                + (this.info?.GetHashCode() ?? 0)) * 9
                + this.toJson().GetHashCode());
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares the same Properties and Production
        /// instances, and an entry changed through one is seen by the other. The copy constructor
        /// builds separate blocks.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
