/*
 * Holds one tag's BLE configuration (title, info, FW_RS, a GenericProperties block of JSON fields
 * and a Security block) and converts it to and from JSON. Callers use setProperty to change one
 * facet (init, value, maximum, minimum or items) of a named field, and it works through getField
 * and setField, which map each EnuTagFields value to a GenericProperties member. fromJson
 * deserializes into a temporary TagBle and pulls its state in through copy, which rebuilds the
 * properties field by field. toJson serializes the runtime type, leaves out null members and then
 * post-processes the text.
 */
using ZalriTix.TorbeRa.Common.Configuration;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using JalnotorSoftwareCommon.Tools.Equality;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using JalnotorSoftwareCommon.Interfaces;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.V200
{
    /// <summary>
    /// Clone is shallow, while copy and setField build new JsonField instances, so the two ways of
    /// duplicating a TagBle do not share state in the same way.
    /// </summary>
    public class TagBle : IJson, ICloneable
    {
        /// <summary>
        /// Key strings that spell title and info here and the GenericProperties member names read
        /// in getField; the last three keys have no member that getField returns.
        /// </summary>
        public static readonly string TAG_TITLE = "title";
        public static readonly string TAG_INFO = "info";
        public static readonly string TAG_NAME = "Name";
        public static readonly string TAG_EN = "EN";
        public static readonly string TAG_POWER = "Power";
        public static readonly string TAG_FORMAT = "Format";
        public static readonly string TAG_ADVREC = "AdvRec";
        public static readonly string TAG_UUID = "UUID";
        public static readonly string TAG_MAJOR = "Major";
        public static readonly string TAG_MINOR = "Minor";
        public static readonly string TAG_NID = "NID";
        public static readonly string TAG_BID = "BID";
        public static readonly string TAG_LOGEN = "LogEN";
        public static readonly string TAG_LOGREC = "LogRec";
        public static readonly string TAG_ACCTHR = "AccThresh";
        public static readonly string TAG_MFRDATA = "MfrData";
        public static readonly string TAG_MFRID = "MfrID";
        public static readonly string TAG_MAGLAT = "MagLat";
        public static readonly string TAG_MOVLAT = "MovLat";
        public static readonly string TAG_EVTREC = "EvtRec";
        public static readonly string TAG_NBITFRAMES = "NbITFrames";
        public static readonly string TAG_PIRSENSELVL = "PirSenseLvl";
        public static readonly string TAG_BATT_VOLT_SR = "BattVoltSR";
        public static readonly string TAG_NFCFASTCONNECTTIME = "NfcFastConnectTime";
        public static readonly string TAG_NFCFASTCONNECTENABLE = "NfcFastConnectEnable";

        public string title { get; set; }
        public string info { get; set; }
        /// <summary>
        /// Copied by copy and written by toJson when non-null, but not part of GetHashCode.
        /// </summary>
        public string FW_RS { get; set; }
        /// <summary>
        /// Null until setProperty, setField, copy or deserialization sets it; setField creates it
        /// on demand.
        /// </summary>
        public virtual GenericProperties properties { get; set; }
        public Security security { get; set; }

        public TagBle()
        {
        }

        /// <summary>
        /// getField and setField test for null through this virtual accessor, so an override
        /// changes what they see, yet setField always writes into the properties field itself.
        /// </summary>
        public virtual GenericProperties getProperties()
        {
            return properties;
        }

        /// <summary>
        /// Reads the current JsonField for the field, changes the one facet named by property, and
        /// stores the result back through setField. Fields not listed here and not
        /// security_ble_password are ignored silently, and any exception inside is rethrown as
        /// JsonPropertyException.
        /// </summary>
        public virtual void setProperty(EnuTagFields field, EnuJsonProperty property, object value)
        {
            try
            {
                if (field.Equals(EnuTagFields.property_accthresh) ||
                    field.Equals(EnuTagFields.property_name) ||
                    field.Equals(EnuTagFields.property_en) ||
                    field.Equals(EnuTagFields.property_power) ||
                    field.Equals(EnuTagFields.property_format) ||
                    field.Equals(EnuTagFields.property_advrec) ||
                    field.Equals(EnuTagFields.property_uuid) ||
                    field.Equals(EnuTagFields.property_major) ||
                    field.Equals(EnuTagFields.property_minor) ||
                    field.Equals(EnuTagFields.property_nid) ||
                    field.Equals(EnuTagFields.property_bid) ||
                    field.Equals(EnuTagFields.property_logen) ||
                    field.Equals(EnuTagFields.property_logrec) ||
                    field.Equals(EnuTagFields.property_accthresh) ||
                    field.Equals(EnuTagFields.property_manufacturer_data) ||
                    field.Equals(EnuTagFields.property_manufacturer_id) ||
                    field.Equals(EnuTagFields.property_magLat) ||
                    field.Equals(EnuTagFields.property_movLat) ||
                    field.Equals(EnuTagFields.property_evt_rec) ||
                    field.Equals(EnuTagFields.property_pir_sense_level) ||
                    field.Equals(EnuTagFields.property_nb_it_frames))
                {
                    // Created before getField so that getField returns the stored field, or null
                    // if that member has never been set, rather than null because the whole block
                    // is missing.
                    if (properties == null)
                    {
                        properties = new GenericProperties();
                    }
                    // A field that was never set starts as an empty JsonField, so only the
                    // requested facet gets a value.
                    JsonField p = getField(field);
                    if (p == null)
                    {
                        p = new JsonField();
                    }

                    // A property value that matches none of these branches leaves p unchanged, yet
                    // it is still written back through setField.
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
                        // Items is created even when value is null, so a null value leaves an
                        // empty list behind if none existed.
                        if (p.items == null)
                        {
                            p.items = new List<object>();
                        }
                        // A List<object> replaces the contents, while any other non-null value is
                        // appended. Example: items [1, 2], then value List{3} gives [3], then
                        // value 4 gives [3, 4].
                        if (value is List<object>)
                        {
                            p.items.Clear();
                            foreach (object item in value as List<object>)
                            {
                                p.items.Add(item);
                            }
                        }
                        if (value != null && !(value is List<object>))
                        {
                            p.items.Add(value);
                        }
                    }

                    // setField stores a new JsonField built from p rather than p itself, so later
                    // changes to p do not reach the stored field.
                    setField(field, p);
                }
                else if (field.Equals(EnuTagFields.security_ble_password))
                {
                    // Only the BLE password is handled on the security side; the Security object
                    // is created on first use.
                    if (security == null)
                    {
                        security = new Security();
                    }
                    if (field.Equals(EnuTagFields.security_ble_password))
                    {
                        security.PasswordBLE = value;
                    }
                }
            }
            catch
            {
                // Hides the original exception type and message from the caller, including the
                // JsonPropertyException that getField or setField throws for an unmapped field.
                throw new JsonPropertyException();
            }
        }

        /// <summary>
        /// Returns null whenever the properties block is missing, even for a field that has no
        /// mapping; otherwise an unmapped field throws JsonPropertyException.
        /// </summary>
        public virtual JsonField getField(EnuTagFields field)
        {
            if (getProperties() == null)
            {
                return null;
            }
            if (field.Equals(EnuTagFields.property_name))
            {
                return getProperties().Name;
            }
            if (field.Equals(EnuTagFields.property_en))
            {
                return getProperties().EN;
            }
            if (field.Equals(EnuTagFields.property_format))
            {
                return getProperties().Format;
            }
            if (field.Equals(EnuTagFields.property_power))
            {
                return getProperties().Power;
            }
            if (field.Equals(EnuTagFields.property_advrec))
            {
                return getProperties().AdvRec;
            }
            if (field.Equals(EnuTagFields.property_uuid))
            {
                return getProperties().UUID;
            }
            if (field.Equals(EnuTagFields.property_major))
            {
                return getProperties().Major;
            }
            if (field.Equals(EnuTagFields.property_minor))
            {
                return getProperties().Minor;
            }
            if (field.Equals(EnuTagFields.property_bid))
            {
                return getProperties().BID;
            }
            if (field.Equals(EnuTagFields.property_nid))
            {
                return getProperties().NID;
            }
            if (field.Equals(EnuTagFields.property_logen))
            {
                return getProperties().LogEN;
            }
            if (field.Equals(EnuTagFields.property_logrec))
            {
                return getProperties().LogRec;
            }
            if (field.Equals(EnuTagFields.property_accthresh))
            {
                return getProperties().AccThresh;
            }
            if (field.Equals(EnuTagFields.property_manufacturer_data))
            {
                return getProperties().MfrData;
            }
            if (field.Equals(EnuTagFields.property_manufacturer_id))
            {
                return getProperties().MfrID;
            }
            if (field.Equals(EnuTagFields.property_movLat))
            {
                return getProperties().MovLat;
            }
            if (field.Equals(EnuTagFields.property_magLat))
            {
                return getProperties().MagLat;
            }
            if (field.Equals(EnuTagFields.property_evt_rec))
            {
                return getProperties().EvtRec;
            }
            if (field.Equals(EnuTagFields.property_nb_it_frames))
            {
                return getProperties().NbITFrames;
            }
            if (field.Equals(EnuTagFields.property_pir_sense_level))
            {
                return getProperties().PirSenseLvl;
            }
            // These three fields are known here but have no backing member, so they always read as
            // null, and copy therefore skips them because setField returns early on null.
            if (field.Equals(EnuTagFields.property_batt_volt_sr))
            {
                return null;
            }
            if (field.Equals(EnuTagFields.property_nfc_fast_connect_time))
            {
                return null;
            }
            if (field.Equals(EnuTagFields.property_nfc_fast_connect_enable))
            {
                return null;
            }
            throw new JsonPropertyException();
        }

        /// <summary>
        /// A null p is ignored before the block is created, so passing null never creates an empty
        /// properties block.
        /// </summary>
        public virtual void setField(EnuTagFields field, JsonField p)
        {
            if (p == null)
            {
                return;
            }
            if (getProperties() == null)
            {
                properties = new GenericProperties();
            }

            if (field.Equals(EnuTagFields.property_name))
            {
                // Each branch returns at once, so a field value matches at most one member.
                properties.Name = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_en))
            {
                properties.EN = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_format))
            {
                properties.Format = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_power))
            {
                properties.Power = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_advrec))
            {
                properties.AdvRec = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_uuid))
            {
                properties.UUID = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_major))
            {
                properties.Major = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_minor))
            {
                properties.Minor = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_bid))
            {
                properties.BID = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_nid))
            {
                properties.NID = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_logen))
            {
                properties.LogEN = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_logrec))
            {
                properties.LogRec = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_accthresh))
            {
                properties.AccThresh = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_manufacturer_data))
            {
                properties.MfrData = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_manufacturer_id))
            {
                properties.MfrID = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_movLat))
            {
                properties.MovLat = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_magLat))
            {
                properties.MagLat = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_evt_rec))
            {
                properties.EvtRec = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_nb_it_frames))
            {
                properties.NbITFrames = new JsonField(p);
                return;
            }
            if (field.Equals(EnuTagFields.property_pir_sense_level))
            {
                properties.PirSenseLvl = new JsonField(p);
                return;
            }
            // Reached for batt_volt_sr, the NFC fields, security fields and any other value with
            // no member mapping.
            throw new JsonPropertyException();
        }

        /// <summary>
        /// Returns false rather than throwing; JSON that deserializes to null also ends here,
        /// because copy dereferences its argument.
        /// </summary>
        public virtual bool fromJson(string json)
        {
            try
            {
                // ObjectToInferredTypesConverter is added to the converters for this read only;
                // toJson does not register it.
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.Converters.Add(new ObjectToInferredTypesConverter());

                // The document is read into a separate instance first and then copied in, so this
                // object keeps its identity for callers holding a reference.
                copy(JsonSerializer.Deserialize<TagBle>(json, options));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Serializes this object, then post-processes the text: first restoring plus signs, then
        /// passing it through ConverterInJson.WriteAsDouble when the properties block exists.
        /// </summary>
        public string toJson()
        {
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
            };
            // Passing GetType() serializes the runtime type, so members added by a subclass are
            // written too.
            string json = JsonSerializer.Serialize(this, GetType(), options);
            json = json.Replace("\\u002B", "+");
            if (properties == null)
            {
                return json;
            }

            // WriteAsDouble gets the reflected public properties of the GenericProperties instance
            // together with that instance, so it works from the actual member list.
            json = ConverterInJson.WriteAsDouble(json, properties.GetType().GetProperties(), properties);

            return json;
        }

        /// <summary>
        /// Takes every value from tag; tag must not be null. When tag has no properties or security
        /// block, this object's own block is left as it was rather than cleared.
        /// </summary>
        public void copy(TagBle tag)
        {
            title = tag.title;
            info = tag.info;
            FW_RS = tag.FW_RS;

            // Properties
            if (tag.properties != null)
            {
                // A new block is rebuilt field by field through getField and setField, so the two
                // tags never share a GenericProperties or JsonField instance.
                properties = new GenericProperties();
                foreach (EnuTagFields tagField in Enum.GetValues(typeof(EnuTagFields)))
                {
                    // Only enum members whose integer value is below 23 are tried.
                    if ((int)tagField < 23)
                    {
                        try
                        {
                            setField(tagField, tag.getField(tagField));
                        }
                        catch
                        {
                            // A member that getField or setField rejects with an exception is
                            // skipped, so one unmapped value does not stop the rest from being
                            // copied.
                            continue;
                        }
                    }
                }
            }
            // Security
            if (tag.security != null)
            {
                // A new Security is filled by copying each public property value through
                // reflection; the values themselves are assigned, not duplicated.
                security = new Security();
                foreach (System.Reflection.PropertyInfo packet in tag.security.GetType().GetProperties())
                {
                    packet.SetValue(security, packet.GetValue(tag.security));
                }
            }
        }

        /// <summary>
        /// Needs the exact type TagBle, so an instance of any subclass never compares equal, even
        /// to itself; the member comparison is left to ObjectEquality.ObjectEquals.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o == null)
            {
                return false;
            }
            if (!o.GetType().Equals(typeof(TagBle)))
            {
                return false;
            }

            return ObjectEquality.ObjectEquals(this, o);
        }

        /// <summary>
        /// A shallow copy: the clone shares the same GenericProperties and Security instances, so
        /// setProperty or setField on one changes the other.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Combines title, info, properties and security in a fixed order with a multiply-and-add
        /// step; null members contribute 0 through EqualityComparer.Default.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 1979551684;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(title);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(info);
            hashCode = hashCode * -1521134295 + EqualityComparer<GenericProperties>.Default.GetHashCode(properties);
            hashCode = hashCode * -1521134295 + EqualityComparer<Security>.Default.GetHashCode(security);
            return hashCode;
        }
    }
}
