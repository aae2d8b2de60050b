/*
 * Reads and writes one tag's configuration as key/value text, choosing an identification or a
 * sensors layout from the keys found. fromJson stores the detected layout in type and hands the
 * text to the reader for that layout. toJson writes the shared fields, including node_role_flag
 * and mode, and then appends either the sensors pair or the four BLE and power fields. Equality
 * needs the exact runtime type, and the hash comes from the toJson text. The type field is
 * protected, so derived classes share it.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    /// <summary>
    /// Class TagWleValuesV005
    /// </summary>
    public partial class TagWleValuesV005 : TagWleValues
    {
        /// <summary>
        /// Type of this class
        /// </summary>
        protected EnuTagType type = EnuTagType.Unknown;

        /// <summary>
        /// Setter & Getter
        /// </summary>
        protected EnuTagType Type { get => type; set => type = value; }        

        /// <summary>
        /// check type of this class
        /// </summary>
        /// <param name="json">Parametre json</param>
        /// <returns></returns>
        public static EnuTagType checkType(string json)
        {
            // Substring matching over the raw text: all three identification keys win over
            // KEY_ACC_TH, KEY_ACC_TH alone gives Sensors, and anything else gives Unknown.
            if (json.Contains(KEY_BLE_ADV) && json.Contains(KEY_POWER) && json.Contains(KEY_BLE_NAME))
                return EnuTagType.Identification;
            else
                if (json.Contains(KEY_ACC_TH))
                return EnuTagType.Sensors;
            return EnuTagType.Unknown;
        }

        /// <summary>
        /// Match type of object
        /// </summary>
        /// <returns></returns>
        private EnuTagType matchType()
        {
            // Identification is tested first, so when both tests pass the BLE layout is chosen.
            if (!(bleAdv.Equals(0)) && !(bleName.Equals(string.Empty)))
                return EnuTagType.Identification;
            if (!(accThres.Equals(string.Empty)))
                return EnuTagType.Sensors;
            // An Unknown result still gets the BLE fields in toJson, because its else branch
            // covers every type except Sensors.
            return EnuTagType.Unknown;
        }

        /// <summary>
        /// Loads information from the json string as a identification configuration
        /// </summary>
        /// <param name="_json">Json string to decode.</param>
        /// <returns></returns>
        private bool fromJsonIdentification(string _json)
        {
            // Empty text returns false before any field changes.
            if (_json.Equals(string.Empty))
                return false;

            name = DrareTo.getValueFromKey("Name", _json);
            try
            {
                // A missing or non-boolean value leaves aux false, and false is stored. The
                // integer fields below store 0 the same way.
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_ENABLE, _json), out Boolean aux);
                enable = aux;
            }
            catch (Exception)
            {
            }
            try
            {
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_RTLS, _json), out Boolean aux);
                rtls = aux;
            }
            catch (Exception)
            {
            }
            node_role = DrareTo.getValueFromKey(KEY_NODE_ROLE_V3, _json);
            // node_role_flag and the network values are kept as raw strings.
            node_role_flag = DrareTo.getValueFromKey(KEY_NODE_ROLE_FLAG, _json);
            network_channel = DrareTo.getValueFromKey(KEY_NETWORK_CHANNEL_V3, _json);
            network_id = DrareTo.getValueFromKey(KEY_NETWORK_ID_V3, _json);
            try
            {
                // mode is parsed as an integer, so a failed parse stores 0.
                Int32.TryParse(DrareTo.getValueFromKey(KEY_MODE, _json), out Int32 aux);
                mode = aux;
            }
            catch (Exception)
            {
            }
            try
            {
                Int32.TryParse(DrareTo.getValueFromKey(KEY_PERIOD, _json), out Int32 aux);
                period = aux;
            }
            catch (Exception)
            {
            }
            try
            {
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_BLE_ADV, _json), out Boolean aux);
                bleAdv = aux;
            }
            catch (Exception)
            {
            }
            bleName = DrareTo.getValueFromKey(KEY_BLE_NAME, _json);
            try
            {
                Int32.TryParse(DrareTo.getValueFromKey(KEY_POWER, _json), out Int32 aux);
                power = aux;
            }
            catch (Exception)
            {
            }
            try
            {
                Int32.TryParse(DrareTo.getValueFromKey(KEY_ADV_REC, _json), out Int32 aux);
                advRec = aux;
            }
            catch (Exception)
            {
            }

            // Returns true for any non-empty text, whatever the individual parses gave.
            return true;
        }

        /// <summary>
        /// Loads information from the json string as an identification or sensors configuration
        /// </summary>
        /// <param name="_json">Json string to decode.</param>
        /// <returns></returns>
        public override bool fromJson(string _json)
        {
            // The type is stored even when it is Unknown. toJson then derives it again from the
            // values.
            type = checkType(_json);
            // An Unknown type returns false and leaves every field unchanged.
            if (type.Equals(EnuTagType.Identification))
                return fromJsonIdentification(_json);
            else if (type.Equals(EnuTagType.Sensors))
                return fromJsonSensors(_json);
            return false;
        }

        public override string toJson()
        {
            // An object never read from text takes the layout of the values it holds.
            if (type.Equals(EnuTagType.Unknown))
                type = matchType();

            // The common attributes are written first, each followed by the separator, so the
            // branch below only appends its own fields.
            string aux = string.Empty;

            #region BEACON
            string tempJson = "";
            tempJson += DrareTo.concatAsAttribute("Name", name);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_ENABLE, enable);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_RTLS, rtls);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_NODE_ROLE_V3, node_role);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_NODE_ROLE_FLAG, node_role_flag);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_NETWORK_CHANNEL_V3, network_channel);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_NETWORK_ID_V3, network_id);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_MODE, mode);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_PERIOD, period);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // Only Sensors gets format and accThres. Identification and a still-Unknown type both
            // take the else branch, so this writer never returns empty text.
            if (type.Equals(EnuTagType.Sensors))
            {
                tempJson += DrareTo.concatAsAttribute(KEY_FORMAT, format);
                tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                tempJson += DrareTo.concatAsAttribute(KEY_ACC_TH, accThres);
            }
            else
            {
                tempJson += DrareTo.concatAsAttribute(KEY_BLE_ADV, bleAdv);
                tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                tempJson += DrareTo.concatAsAttribute(KEY_BLE_NAME, bleName);
                tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                tempJson += DrareTo.concatAsAttribute(KEY_POWER, power);
                tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
                tempJson += DrareTo.concatAsAttribute(KEY_ADV_REC, advRec);
            }
            #endregion

            // The attribute list is wrapped by concatAsSection with an empty section name.
            aux = DrareTo.concatAsSection(string.Empty, tempJson);

            return aux;
        }

        public override bool Equals(object? o)
        {
            if (o == null)
                return false;

            // The runtime type must match exactly, so a TagWleValuesV006 passed here is never
            // equal, because its GetType differs.
            if (!o.GetType().Equals(typeof(TagWleValuesV005)))
                return false;

            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // Adds 38 (19 * 2) to the hash of the toJson text. Calling toJson here may store a
            // derived type.
            int aux = (19 * 2) + toJson().GetHashCode();
            return aux;
        }
    }
}
