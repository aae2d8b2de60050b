/*
 * Holds a tag configuration in the unified Telvovo JSON format, reads and writes it with
 * System.Text.Json, and gives enum-keyed access to its fields through reflection. fromJson
 * deserializes into a temporary instance and copies every public property onto this one; toJson
 * writes only members that are not null. getProperty, setProperty and getNonNullProperties all
 * resolve an EnuTelvovoProperties name through find. find tries a root field first, then a section
 * and field split at the first underscore, and byName matches either the C# name or the JSON name.
 */
using JalnotorSoftwareCommon.Interfaces;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Interoperability.Model;
using ZalriTix.TorbeRa.Telvovo.Configuration.Common;

namespace ZalriTix.TorbeRa.Telvovo.Configuration
{
    /// <summary>
    /// Tag configuration in the unified Telvovo format: header fields at the root, then one section
    /// per Telvovo group. Each EnuTelvovoProperties name is the path of its field: the section name,
    /// an underscore, then the field name (root fields have no section). Absent keys stay null.
    /// </summary>
    public class TagTelvovoBase : IJson
    {
        [JsonPropertyName("version_firm")]
        public JsonField? version_firm { get; set; }
        [JsonPropertyName("info_app")]
        public JsonField? info_app { get; set; }
        [JsonPropertyName("release_state")]
        public JsonField? release_state { get; set; }
        [JsonPropertyName("version_telvovo")]
        public JsonField? version_telvovo { get; set; }
        [JsonPropertyName("target_microprocessor")]
        public JsonField? target_microprocessor { get; set; }
        [JsonPropertyName("git_firmware_code_version")]
        public JsonField? git_firm_version { get; set; }
        [JsonPropertyName("properties")]
        public TelvovoGenericProperties? properties { get; set; }
        [JsonPropertyName("calibration")]
        public TelvovoCalibrationProperties? calibration { get; set; }
        [JsonPropertyName("datalogger")]
        public TelvovoDataloggerProperties? datalogger { get; set; }
        [JsonPropertyName("production")]
        public TelvovoProductionProperties? production { get; set; }
        [JsonPropertyName("scanner")]
        public TelvovoScannerProperties? scanner { get; set; }
        [JsonPropertyName("security")]
        public TelvovoSecurityProperties? security { get; set; }
        [JsonPropertyName("command")]
        public TelvovoCommandProperties? command { get; set; }
        [JsonPropertyName("custom_frame")]
        public JsonField? custom_frame { get; set; }

        /// <summary>
        /// Each call builds fresh options with the converter and WhenWritingNull, so absent
        /// sections and fields are left out of toJson output.
        /// </summary>
        private static JsonSerializerOptions options()
        {
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.Converters.Add(new ObjectToInferredTypesConverter());
            options.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
            return options;
        }

        public bool fromJson(string json)
        {
            try
            {
                // Malformed JSON throws and ends in the catch, returning false. The literal null
                // yields a null result, which also returns false. In both cases nothing is copied.
                TagTelvovoBase aux = JsonSerializer.Deserialize<TagTelvovoBase>(json, options());
                if (aux == null)
                {
                    return false;
                }
                // Copies every public property, null ones included. A key missing from the new
                // JSON therefore clears the value this object held before.
                foreach (PropertyInfo p in typeof(TagTelvovoBase).GetProperties())
                {
                    p.SetValue(this, p.GetValue(aux));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public string toJson()
        {
            return JsonSerializer.Serialize(this, typeof(TagTelvovoBase), options());
        }

        /// <summary>
        /// Properties whose field is present.
        /// </summary>
        public List<EnuTelvovoProperties> getNonNullProperties()
        {
            List<EnuTelvovoProperties> list = new List<EnuTelvovoProperties>();
            foreach (EnuTelvovoProperties p in Enum.GetValues(typeof(EnuTelvovoProperties)))
            {
                // Enum.GetValues returns members in ascending value order, so the list follows
                // that order. A property counts only if its field resolves and holds a JsonField.
                if (getProperty(p) != null)
                {
                    list.Add(p);
                }
            }
            return list;
        }

        public JsonField getProperty(EnuTelvovoProperties p)
        {
            Tuple<object, PropertyInfo> field = find(p, false);
            // Yields null when the name does not resolve, when its section is absent (no section
            // is created here) or when the stored value is not a JsonField.
            return field == null ? null : field.Item2.GetValue(field.Item1) as JsonField;
        }

        /// <summary>
        /// Sets the field of the property, creating its section when missing.
        /// </summary>
        public void setProperty(JsonField field, EnuTelvovoProperties p)
        {
            // With create set, a missing section is built and stored before the field is set. An
            // unresolvable name is ignored with no error. Passing null clears the field.
            Tuple<object, PropertyInfo> target = find(p, true);
            if (target != null)
            {
                target.Item2.SetValue(target.Item1, field);
            }
        }

        /// <summary>
        /// Technology of the tag, from the application code at the head of info_app.
        /// </summary>
        public JalnotorTagTechno getTechno()
        {
            if (info_app == null || info_app.value == null)
            {
                return JalnotorTagTechno.Unknown;
            }
            // The application code is read from the info_app text and turned back into an
            // ApplicationInfo name, and the radio family is chosen by that name's prefix. For
            // example, code 22 is synovioAppStack4, which starts with "synovio" and so maps to
            // Synovio, while unknown matches no prefix and gives Unknown.
            string app = ApplicationInfoTranslate.getEnumFromHex(info_app.value.ToString()).ToString();
            if (app.StartsWith("bluetooth"))
            {
                return JalnotorTagTechno.Bluetooth;
            }
            if (app.StartsWith("synovio"))
            {
                return JalnotorTagTechno.Synovio;
            }
            if (app.StartsWith("lora"))
            {
                return JalnotorTagTechno.LoRa;
            }
            if (app.StartsWith("quuppa"))
            {
                return JalnotorTagTechno.Quuppa;
            }
            return JalnotorTagTechno.Unknown;
        }

        /// <summary>
        /// Object holding the field of a property and the field itself: a root field when the name
        /// is one, else the section named before the first underscore.
        /// </summary>
        private Tuple<object, PropertyInfo> find(EnuTelvovoProperties p, bool create)
        {
            string name = p.ToString();
            PropertyInfo root = byName(typeof(TagTelvovoBase), name);
            // Root names are tried first because they can contain underscores themselves.
            // version_firm matches here, whereas splitting it would look for a section named
            // version. A root property of another type, such as a section, falls through to the
            // split.
            if (root != null && root.PropertyType == typeof(JsonField))
            {
                return new Tuple<object, PropertyInfo>(this, root);
            }
            // Only the first underscore splits the name, so a name a_b_c means section a and field
            // b_c. A name with no underscore that is not a root field resolves to nothing.
            int sep = name.IndexOf('_');
            if (sep < 0)
            {
                return null;
            }
            PropertyInfo section = byName(typeof(TagTelvovoBase), name.Substring(0, sep));
            if (section == null)
            {
                return null;
            }
            // The field is looked up on the section's declared type. Its type is not checked here,
            // so getProperty's cast decides whether it counts.
            PropertyInfo field = byName(section.PropertyType, name.Substring(sep + 1));
            if (field == null)
            {
                return null;
            }
            object sectionValue = section.GetValue(this);
            if (sectionValue == null)
            {
                if (!create)
                {
                    return null;
                }
                // Activator.CreateInstance requires the section type to have a public
                // parameterless constructor. The new section is stored on this object before the
                // field is returned.
                sectionValue = Activator.CreateInstance(section.PropertyType);
                section.SetValue(this, sectionValue);
            }
            return new Tuple<object, PropertyInfo>(sectionValue, field);
        }

        /// <summary>
        /// Returns the first property, in GetProperties order, whose C# name or JsonPropertyName
        /// equals the given name with a case-sensitive comparison. This is how
        /// git_firmware_code_version resolves to git_firm_version.
        /// </summary>
        private static PropertyInfo byName(Type t, string name)
        {
            foreach (PropertyInfo p in t.GetProperties())
            {
                JsonPropertyNameAttribute attribute = p.GetCustomAttribute<JsonPropertyNameAttribute>();
                if (p.Name.Equals(name) || (attribute != null && attribute.Name.Equals(name)))
                {
                    return p;
                }
            }
            return null;
        }
    }
}
