/*
 * Holds the V100 and V101 tag configuration classes and V102, which extends V101, all converting
 * to and from a flat JSON section through DrareTo. fromJson reads each key with
 * DrareTo.getValueFromKey, stores string values as returned and parses bool and int values with
 * TryParse. toJson writes the same fields back as attributes joined by
 * DrareTo.JSON_SEP_INTER_ATTRIBUTE and wraps them in an unnamed section. Equals accepts only the
 * exact runtime type of the class that defines it. The three GetHashCode overrides differ: V100
 * mixes every listed field, V101 hashes its own JSON text, and V102 combines both.
 */
using System;
using System.Collections.Generic;
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    /// <summary>
    /// Configuration values for the V100 tag layout, read from and written to a flat JSON section
    /// through DrareTo. Equality is strict on the runtime type, so a V101 or V102 object never
    /// equals a V100 object.
    /// </summary>
    public class TagWleValuesV100 : TagWleValues
    {
        /// <summary>
        /// Returns false only for an empty string and true otherwise, even when no key is found, so
        /// a true result does not mean every field was read. A null argument throws
        /// NullReferenceException at the Equals call.
        /// </summary>
        public override bool fromJson(string _json)
        {
            if (_json.Equals(string.Empty))
                return false;
            // String fields take whatever DrareTo returns for the key, with no parsing or check.
            v100_id = DrareTo.getValueFromKey(KEY_V100_ID, _json);
            // TryParse reports a bad format through its return value rather than by throwing, so
            // this catch only traps exceptions raised by DrareTo.getValueFromKey. Such an
            // exception leaves the field as it was and does not stop the parse.
            try
            {
                bool result;
                // The TryParse result is ignored, so a missing or unreadable value still
                // overwrites the field. For example "True" or " false " parse case-insensitively,
                // while "1" or "yes" set enable to false.
                bool.TryParse(DrareTo.getValueFromKey(KEY_ENABLE, _json), out result);
                enable = result;
            }
            catch (Exception)
            {
                // ignored
            }
            try
            {
                int result;
                // A failed parse stores 0. For example "12" gives 12, while "12.5", "abc", null or
                // a value beyond Int32 range such as "3000000000" all give 0.
                int.TryParse(DrareTo.getValueFromKey(KEY_V100_CLASS, _json), out result);
                v100_class = result;
            }
            catch (Exception)
            {
                // ignored
            }
            v100_role = DrareTo.getValueFromKey(KEY_V100_ROLE, _json);
            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_MODE, _json), out result);
                mode = result;
            }
            catch (Exception)
            {
                // ignored
            }
            v100_chan = DrareTo.getValueFromKey(KEY_V100_CHAN, _json);
            v100_add = DrareTo.getValueFromKey(KEY_V100_ADD, _json);
            try
            {
                int result;
                // v100_pmin and v100_pmax are parsed independently, and nothing here relates one
                // to the other.
                int.TryParse(DrareTo.getValueFromKey(KEY_V100_PMIN, _json), out result);
                v100_pmin = result;
            }
            catch (Exception)
            {
                // ignored
            }
            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_V100_PMAX, _json), out result);
                v100_pmax = result;
            }
            catch (Exception)
            {
                // ignored
            }
            v100_threshold = DrareTo.getValueFromKey(KEY_V100_THRES, _json);
            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_V100_BLE_ENABLE, _json), out result);
                // v100_ble_enabe is parsed as an int, not a bool, so a value of "1" gives 1 but
                // "true" gives 0.
                v100_ble_enabe = result;
            }
            catch (Exception)
            {
                // ignored
            }
            // The key is the literal "Name", not a KEY_ constant, and toJson writes the same
            // literal. Both places must change together, or a round trip drops the name.
            v100_ble_name = DrareTo.getValueFromKey("Name", _json);
            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_V100_BLE_REC, _json), out result);
                v100_ble_adverting_interval = result;
            }
            catch (Exception)
            {
                // ignored
            }
            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_V100_BLE_POWER, _json), out result);
                v100_ble_power = result;
            }
            catch (Exception)
            {
                // ignored
            }
            return true;
        }

        /// <summary>
        /// Writes attributes in the same order that fromJson reads them. The separator goes between
        /// attributes only, so there is none after the last one.
        /// </summary>
        public override string toJson()
        {
            string subJSon = string.Empty;

            subJSon += DrareTo.concatAsAttribute(KEY_V100_ID, v100_id);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_ENABLE, enable);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_CLASS, v100_class);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_ROLE, v100_role);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_MODE, mode);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_CHAN, v100_chan);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_ADD, v100_add);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_PMIN, v100_pmin);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_PMAX, v100_pmax);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_THRES, v100_threshold);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_BLE_ENABLE, v100_ble_enabe);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // Must stay the same literal that fromJson reads.
            subJSon += DrareTo.concatAsAttribute("Name", v100_ble_name);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_BLE_REC, v100_ble_adverting_interval);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_BLE_POWER, v100_ble_power);

            // The section name is empty, so the result is a bare object section rather than a
            // named one.
            return DrareTo.concatAsSection(string.Empty, subJSon);
        }

        public override bool Equals(object o)
        {
            if (o == null)
                return false;
            // Comparing GetType() rejects subclasses as well as siblings, so this method returns
            // false for a TagWleV102 even when every field matches. Field comparison is left to
            // ObjectEquality.ObjectEquals.
            return o.GetType().Equals(typeof(TagWleValuesV100)) &&
                JalnotorSoftwareCommon.Tools.Equality.ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // Multiply-and-add over every field, with overflow wrapping in an unchecked context.
            // EqualityComparer<string>.Default.GetHashCode returns 0 for a null string, so unset
            // string fields do not throw.
            int hashCode = 1770212616;
            // The hash includes inherited fields that this class's toJson never writes, such as
            // name and node_role. Two objects with identical JSON can therefore still have
            // different hash codes.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(name);
            hashCode = hashCode * -1521134295 + enable.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(node_role);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(node_role_flag);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(network_channel);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(network_id);
            hashCode = hashCode * -1521134295 + rtls.GetHashCode();
            hashCode = hashCode * -1521134295 + period.GetHashCode();
            hashCode = hashCode * -1521134295 + longSleepEN.GetHashCode();
            hashCode = hashCode * -1521134295 + longSleepPeriod.GetHashCode();
            hashCode = hashCode * -1521134295 + bleAdv.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(bleName);
            hashCode = hashCode * -1521134295 + power.GetHashCode();
            hashCode = hashCode * -1521134295 + advRec.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(format);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(accThres);
            hashCode = hashCode * -1521134295 + mode.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_id);
            hashCode = hashCode * -1521134295 + v100_class.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_role);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_chan);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_add);
            hashCode = hashCode * -1521134295 + v100_pmin.GetHashCode();
            hashCode = hashCode * -1521134295 + v100_pmax.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_threshold);
            hashCode = hashCode * -1521134295 + v100_ble_enabe.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_ble_name);
            hashCode = hashCode * -1521134295 + v100_ble_adverting_interval.GetHashCode();
            hashCode = hashCode * -1521134295 + v100_ble_power.GetHashCode();
            // enableRtls and v101_class are mixed in even though V100 neither reads nor writes
            // them.
            hashCode = hashCode * -1521134295 + enableRtls.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v101_class);
            return hashCode;
        }
    }

    /// <summary>
    /// Same layout as V100 plus format and enableRtls. The class key holds a string stored in
    /// v101_class, while V100 stores it as an int in v100_class.
    /// </summary>
    public class TagWleValuesV101 : TagWleValues
    {
        public override bool fromJson(string _json)
        {
            if (_json.Equals(string.Empty))
                return false;
            v100_id = DrareTo.getValueFromKey(KEY_V100_ID, _json);
            try
            {
                bool result;
                bool.TryParse(DrareTo.getValueFromKey(KEY_ENABLE, _json), out result);
                enable = result;
            }
            catch (Exception)
            {
                // ignored
            }
            // format is stored as returned, with no parsing.
            format = DrareTo.getValueFromKey(KEY_FORMAT, _json);
            try
            {
                bool result;
                // A missing or unreadable value sets enableRtls to false, as with enable.
                bool.TryParse(DrareTo.getValueFromKey(KEY_V101_ENABLE_RTLS, _json), out result);
                enableRtls = result;
            }
            catch (Exception)
            {
                // ignored
            }
            // Reads the same KEY_V100_CLASS key as V100, but keeps the raw string. For example
            // "3a" is kept as "3a" here, where V100 would store 0.
            v101_class = DrareTo.getValueFromKey(KEY_V100_CLASS, _json);
            v100_role = DrareTo.getValueFromKey(KEY_V100_ROLE, _json);
            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_MODE, _json), out result);
                mode = result;
            }
            catch (Exception)
            {
                // ignored
            }
            v100_chan = DrareTo.getValueFromKey(KEY_V100_CHAN, _json);
            v100_add = DrareTo.getValueFromKey(KEY_V100_ADD, _json);
            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_V100_PMIN, _json), out result);
                v100_pmin = result;
            }
            catch (Exception)
            {
                // ignored
            }
            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_V100_PMAX, _json), out result);
                v100_pmax = result;
            }
            catch (Exception)
            {
                // ignored
            }
            v100_threshold = DrareTo.getValueFromKey(KEY_V100_THRES, _json);
            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_V100_BLE_ENABLE, _json), out result);
                v100_ble_enabe = result;
            }
            catch (Exception)
            {
                // ignored
            }
            v100_ble_name = DrareTo.getValueFromKey("Name", _json);
            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_V100_BLE_REC, _json), out result);
                v100_ble_adverting_interval = result;
            }
            catch (Exception)
            {
                // ignored
            }
            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_V100_BLE_POWER, _json), out result);
                v100_ble_power = result;
            }
            catch (Exception)
            {
                // ignored
            }
            return true;
        }

        /// <summary>
        /// Writes the same attributes as V100, with format and enableRtls inserted after enable.
        /// The class key carries v101_class instead of v100_class.
        /// </summary>
        public override string toJson()
        {
            string subJSon = string.Empty;

            subJSon += DrareTo.concatAsAttribute(KEY_V100_ID, v100_id);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_ENABLE, enable);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_FORMAT, format);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V101_ENABLE_RTLS, enableRtls);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // v101_class may be null if fromJson never ran; how DrareTo writes a null is up to
            // concatAsAttribute.
            subJSon += DrareTo.concatAsAttribute(KEY_V100_CLASS, v101_class);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_ROLE, v100_role);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_MODE, mode);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_CHAN, v100_chan);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_ADD, v100_add);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_PMIN, v100_pmin);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_PMAX, v100_pmax);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_THRES, v100_threshold);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_BLE_ENABLE, v100_ble_enabe);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute("Name", v100_ble_name);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_BLE_REC, v100_ble_adverting_interval);
            subJSon += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            subJSon += DrareTo.concatAsAttribute(KEY_V100_BLE_POWER, v100_ble_power);

            return DrareTo.concatAsSection(string.Empty, subJSon);
        }

        public override bool Equals(object o)
        {
            if (o == null)
                return false;
            // Exact type match, so a TagWleV102 passed in returns false even though it derives
            // from this class.
            return o.GetType().Equals(typeof(TagWleValuesV101)) &&
                JalnotorSoftwareCommon.Tools.Equality.ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // The hash depends only on the serialized text, so fields that toJson does not write
            // have no effect on it. A constant 42 is added to the hash of the JSON string.
            return 7 * 6 + toJson().GetHashCode();
        }
    }

    /// <summary>
    /// Inherits fromJson and toJson unchanged from V101 and overrides only equality and hashing.
    /// </summary>
    public class TagWleValuesV102 : TagWleValuesV101
    {
        public override bool Equals(object o)
        {
            if (o == null)
                return false;
            return o.GetType().Equals(typeof(TagWleValuesV102)) &&
                JalnotorSoftwareCommon.Tools.Equality.ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            int hashCode = -1940621506;
            // base.GetHashCode is the V101 hash of the JSON text, so serialized fields count
            // twice, once through the text and once through the field list below.
            hashCode = hashCode * -1521134295 + base.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(name);
            hashCode = hashCode * -1521134295 + enable.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(node_role);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(node_role_flag);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(network_channel);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(network_id);
            hashCode = hashCode * -1521134295 + rtls.GetHashCode();
            hashCode = hashCode * -1521134295 + period.GetHashCode();
            hashCode = hashCode * -1521134295 + longSleepEN.GetHashCode();
            hashCode = hashCode * -1521134295 + longSleepPeriod.GetHashCode();
            hashCode = hashCode * -1521134295 + bleAdv.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(bleName);
            hashCode = hashCode * -1521134295 + power.GetHashCode();
            hashCode = hashCode * -1521134295 + advRec.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(format);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(accThres);
            hashCode = hashCode * -1521134295 + mode.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_id);
            hashCode = hashCode * -1521134295 + v100_class.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_role);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_chan);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_add);
            hashCode = hashCode * -1521134295 + v100_pmin.GetHashCode();
            hashCode = hashCode * -1521134295 + v100_pmax.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_threshold);
            hashCode = hashCode * -1521134295 + v100_ble_enabe.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v100_ble_name);
            hashCode = hashCode * -1521134295 + v100_ble_adverting_interval.GetHashCode();
            hashCode = hashCode * -1521134295 + v100_ble_power.GetHashCode();
            hashCode = hashCode * -1521134295 + enableRtls.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(v101_class);
            return hashCode;
        }
    }
}
