/*
 * Builds one TagWle from five parallel TagWle descriptions: the current values, the initial
 * values, the minimums, the maximums and the allowed items. merge copies title, info and FW_RS
 * from values. For each property, mergeProperties uses getJsonField to pull the same field out of
 * all five property sets and hands them to TagTools.mergeJsonField, which produces the merged
 * JsonField. getJsonField is the only mapping from an EnuTagFields value to a TagWle.Properties
 * member used here.
 */
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Synovio.Configuration.V110;
using System;

namespace ZalriTix.TorbeRa.Synovio
{
    public class TagWleTools
    {
        /// <summary>
        /// Returns null when properties is null or when the enum value is not one of the mapped
        /// synovio fields, so callers must accept null for any source.
        /// </summary>
        public static JsonField getJsonField(EnuTagFields field, TagWle.Properties properties)
        {
            if (properties == null) { return null; }
            if (field.Equals(EnuTagFields.properties_synovio_id)) { return properties.Id; }
            else if (field.Equals(EnuTagFields.properties_synovio_add)) { return properties.Add; }
            else if (field.Equals(EnuTagFields.properties_synovio_chan)) { return properties.Chan; }
            else if (field.Equals(EnuTagFields.properties_synovio_class)) { return properties.Class; }
            else if (field.Equals(EnuTagFields.properties_synovio_en)) { return properties.EN; }
            else if (field.Equals(EnuTagFields.properties_synovio_role)) { return properties.Role; }
            else if (field.Equals(EnuTagFields.properties_synovio_pmin)) { return properties.Pmin; }
            else if (field.Equals(EnuTagFields.properties_synovio_pmax)) { return properties.Pmax; }
            else if (field.Equals(EnuTagFields.properties_synovio_format)) { return properties.Format; }
            else if (field.Equals(EnuTagFields.properties_synovio_thres)) { return properties.Thres; }
            else if (field.Equals(EnuTagFields.properties_synovio_eb)) { return properties.EB; }
            else if (field.Equals(EnuTagFields.properties_synovio_name)) { return properties.Name; }
            else if (field.Equals(EnuTagFields.properties_synovio_rec)) { return properties.Rec; }
            else if (field.Equals(EnuTagFields.properties_synovio_pwr)) { return properties.Pwr; }
            else if (field.Equals(EnuTagFields.properties_synovio_level)) { return properties.Level; }
            else if (field.Equals(EnuTagFields.properties_synovio_ble_format)) { return properties.BleFormat; }
            else if (field.Equals(EnuTagFields.properties_synovio_uuid)) { return properties.UUID; }
            else if (field.Equals(EnuTagFields.properties_synovio_major)) { return properties.Major; }
            else if (field.Equals(EnuTagFields.properties_synovio_minor)) { return properties.Minor; }
            return null;
        }

        private static JsonField mergeProperties(EnuTagFields field, TagWle.Properties value, TagWle.Properties min, TagWle.Properties max, TagWle.Properties init, TagWle.Properties items)
        {
            JsonField result = new JsonField();
            // Each of the five lookups may be null. A source without properties contributes null
            // to mergeJsonField.
            JsonField v = getJsonField(field, value);
            JsonField i = getJsonField(field, init);
            JsonField ma = getJsonField(field, max);
            JsonField mi = getJsonField(field, min);
            JsonField it = getJsonField(field, items);
            // The argument order is value, min, max, init, items, which differs from the order of
            // the lookups above. merge passes its TagWle objects in this same order.
            return TagTools.mergeJsonField(v, mi, ma, i, it);
        }

        public static TagWle merge(TagWle values, TagWle inits, TagWle min, TagWle max, TagWle items)
        {
            // Header fields come only from values. inits, min, max and items affect only the
            // properties.
            TagWle result = new TagWle();
            result.title = values.title;
            result.info = values.info;
            result.FW_RS = values.FW_RS;
            // All five TagWle arguments must themselves be non-null, since their properties are
            // read here. One non-null properties set is enough to build a merged Properties. When
            // all five are null, result.properties stays as the TagWle constructor left it.
            if (values.properties != null || inits.properties != null || min.properties != null || max.properties != null || items.properties != null)
            {
                result.properties = new TagWle.Properties();

                // Each assignment below covers one of the 19 fields that getJsonField maps. A
                // property added to TagWle.Properties must be added both here and in getJsonField,
                // or it is left out of the result.
                result.properties.Id = mergeProperties(EnuTagFields.properties_synovio_id,  values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Add = mergeProperties(EnuTagFields.properties_synovio_add, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Chan = mergeProperties(EnuTagFields.properties_synovio_chan, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Class = mergeProperties(EnuTagFields.properties_synovio_class, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.EN = mergeProperties(EnuTagFields.properties_synovio_en, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Role = mergeProperties(EnuTagFields.properties_synovio_role, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Pmin = mergeProperties(EnuTagFields.properties_synovio_pmin, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Pmax = mergeProperties(EnuTagFields.properties_synovio_pmax, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Format = mergeProperties(EnuTagFields.properties_synovio_format, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Thres = mergeProperties(EnuTagFields.properties_synovio_thres, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.EB = mergeProperties(EnuTagFields.properties_synovio_eb, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Name = mergeProperties(EnuTagFields.properties_synovio_name, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Rec = mergeProperties(EnuTagFields.properties_synovio_rec, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Pwr = mergeProperties(EnuTagFields.properties_synovio_pwr, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Level = mergeProperties(EnuTagFields.properties_synovio_level, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.BleFormat = mergeProperties(EnuTagFields.properties_synovio_ble_format, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.UUID = mergeProperties(EnuTagFields.properties_synovio_uuid, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Major = mergeProperties(EnuTagFields.properties_synovio_major, values.properties, min.properties, max.properties, inits.properties, items.properties);
                result.properties.Minor = mergeProperties(EnuTagFields.properties_synovio_minor, values.properties, min.properties, max.properties, inits.properties, items.properties);
            }
            return result;
        }
    }
}
