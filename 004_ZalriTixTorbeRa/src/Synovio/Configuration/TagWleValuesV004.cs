/*
 * Reads and writes one tag's configuration as key/value text in one of two layouts, identification
 * or sensors. fromJson picks the layout from the keys the text contains, stores it in type, and
 * fills the shared fields through the matching private reader. toJson writes the text back in the
 * stored layout. If no layout was stored, it derives one from the field values and keeps it.
 * Equality needs the exact runtime type, and the hash is taken from the toJson text, so hashing
 * can set type as a side effect.
 */
using System.Text.Json;
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    /// <summary>
    /// Class TagWleValuesV004
    /// </summary>
    public class TagWleValuesV004 : TagWleValues
    {
        /// <summary>
        /// Var type
        /// </summary>
        private EnuTagType type = EnuTagType.Unknown;

        /// <summary>
        /// Getter & Setter for type
        /// </summary>
        protected EnuTagType Type { get => type; set => type = value; }        

        /// <summary>
        /// check type of this class
        /// </summary>
        /// <param name="json">Parametre json</param>
        /// <returns></returns>
        public static EnuTagType checkType(string json)
        {
            // Keys are matched as plain substrings of the whole text, not parsed, so a key name
            // inside a value also counts. Identification needs all three keys: text with
            // KEY_BLE_ADV and KEY_ACC_TH but no KEY_POWER gives Sensors, and text with neither
            // gives Unknown. A null json throws from Contains.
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
            // The identification test runs before the accThres test, so values that pass both are
            // written in the identification layout.
            if (!(bleAdv.Equals(0)) && !(bleName.Equals(string.Empty)))
                return EnuTagType.Identification;
            // A non-empty accThres marks the values as a sensors set.
            if (!(accThres.Equals(string.Empty)))
                return EnuTagType.Sensors;
            // Unknown here leads toJson to return an empty string.
            return EnuTagType.Unknown;
        }

        /// <summary>
        /// Loads information from the json string as a identification configuration
        /// </summary>
        /// <param name="_json">Json string to decode.</param>
        /// <returns></returns>
        private bool fromJsonIdentification(string _json)
        {
            // Empty text returns false before any field changes. Through fromJson it cannot arrive
            // here, because checkType finds no keys in an empty string.
            if (_json.Equals(string.Empty))
                return false;

            // The name key is a literal string here and in both writers, not a KEY_ constant.
            name = DrareTo.getValueFromKey("Name", _json);
            try
            {
                // When the value is absent or not a boolean, TryParse sets aux to false and false
                // is stored, replacing any earlier value. Every parsed field below works the same
                // way, with 0 for integers.
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_ENABLE, _json), out Boolean aux);
                enable = aux;
            }
            catch (Exception)
            {
            }
            // These three values are stored as raw strings with no parsing or checking.
            node_role = DrareTo.getValueFromKey(KEY_NODE_ROLE_V3, _json);
            network_channel = DrareTo.getValueFromKey(KEY_NETWORK_CHANNEL_V3, _json);
            network_id = DrareTo.getValueFromKey(KEY_NETWORK_ID_V3, _json);
            try
            {
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_RTLS, _json), out Boolean aux);
                rtls = aux;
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
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_LONG_SLEEP_ENABLE, _json), out Boolean aux);
                longSleepEN = aux;
            }
            catch (Exception)
            {
            }
            try
            {
                Int32.TryParse(DrareTo.getValueFromKey(KEY_LONG_SLEEP_TIME, _json), out Int32 aux);
                longSleepPeriod = aux;
            }
            catch (Exception)
            {
            }
            try
            {
                // KEY_BLE_ADV is read as a boolean, so a failed parse stores false.
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_BLE_ADV, _json), out Boolean aux);
                bleAdv = aux;
            }
            catch (Exception)
            {
            }
            // bleName keeps the raw string, and matchType later tests that string against the
            // empty string.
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

            // Returns true whatever the individual fields parsed to; failures show only as stored
            // false or 0 values.
            return true;
        }
        /// <summary>
        /// Loads information from the json string as a sensors configuration
        /// </summary>
        /// <param name="_json">Json string to decode.</param>
        /// <returns></returns>
        private bool fromJsonSensors(string _json)
        {
            // Reads the same first eight fields as the identification reader, then format and
            // accThres. The BLE, power and advRec fields are not read and keep whatever they held
            // before.
            if (_json.Equals(string.Empty))
                return false;

            name = DrareTo.getValueFromKey("Name", _json);
            try
            {
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_ENABLE, _json), out Boolean aux);
                enable = aux;
            }
            catch (Exception)
            {
            }
            node_role = DrareTo.getValueFromKey(KEY_NODE_ROLE_V3, _json);
            network_channel = DrareTo.getValueFromKey(KEY_NETWORK_CHANNEL_V3, _json);
            network_id = DrareTo.getValueFromKey(KEY_NETWORK_ID_V3, _json);
            try
            {
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_RTLS, _json), out Boolean aux);
                rtls = aux;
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
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_LONG_SLEEP_ENABLE, _json), out Boolean aux);
                longSleepEN = aux;
            }
            catch (Exception)
            {
            }
            try
            {
                Int32.TryParse(DrareTo.getValueFromKey(KEY_LONG_SLEEP_TIME, _json), out Int32 aux);
                longSleepPeriod = aux;
            }
            catch (Exception)
            {
            }
            // format and accThres stay raw strings. A non-empty accThres is what lets matchType
            // pick the sensors layout later.
            format = DrareTo.getValueFromKey(KEY_FORMAT, _json);
            accThres = DrareTo.getValueFromKey(KEY_ACC_TH, _json);

            return true;
        }

        /// <summary>
        /// Loads information from the json string as an identification or sensors configuration
        /// </summary>
        /// <param name="_json">Json string to decode.</param>
        /// <returns></returns>
        public override bool fromJson(string _json)
        {
            // type is overwritten on every call. An Unknown result returns false without touching
            // any field.
            type = checkType(_json);
            if (type.Equals(EnuTagType.Identification))
                return fromJsonIdentification(_json);
            else if (type.Equals(EnuTagType.Sensors))
                return fromJsonSensors(_json);
            return false;
        }

        public override string toJson()
        {
            // An object never loaded from text derives its layout from its current values. The
            // result is stored, so later calls keep that layout even if the values change.
            if (type.Equals(EnuTagType.Unknown))
                type = matchType();

            if (type.Equals(EnuTagType.Identification))
                return toJsonIdentification();
            else
                if (type.Equals(EnuTagType.Sensors))
                return toJsonSensors();
            // Neither layout matched, so nothing is written.
            return string.Empty;
        }

        /// <summary>
        /// Transform this class to json string as a synovio v004 for sensors type
        /// </summary>
        /// <returns>Json string</returns>
        private string toJsonSensors()
        {
            // Attributes are joined in a fixed order, with JSON_SEP_INTER_ATTRIBUTE between each
            // pair and none after the last.
            string aux = string.Empty;

            #region BEACON
            string tempJson = "";
            tempJson += DrareTo.concatAsAttribute("Name", name);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_ENABLE, enable);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_NODE_ROLE_V3, node_role);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_NETWORK_CHANNEL_V3, network_channel);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_NETWORK_ID_V3, network_id);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_RTLS, rtls);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_PERIOD, period);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_LONG_SLEEP_ENABLE, longSleepEN);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_LONG_SLEEP_TIME, longSleepPeriod);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_FORMAT, format);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_ACC_TH, accThres);
            #endregion

            // The attribute list is wrapped by concatAsSection with an empty section name.
            aux = DrareTo.concatAsSection(string.Empty, tempJson);

            return aux;
        }

        /// <summary>
        /// Transform this class to json string as a synovio v004 for identification type
        /// </summary>
        /// <returns>Json string</returns>
        private string toJsonIdentification()
        {
            // Writes the same common fields in the same order as the sensors writer, then the BLE,
            // name, power and advRec fields instead of format and accThres.
            string aux = string.Empty;

            #region BEACON
            string tempJson = "";
            tempJson += DrareTo.concatAsAttribute("Name", name);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_ENABLE, enable);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_NODE_ROLE_V3, node_role);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_NETWORK_CHANNEL_V3, network_channel);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_NETWORK_ID_V3, network_id);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_RTLS, rtls);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_PERIOD, period);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_LONG_SLEEP_ENABLE, longSleepEN);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_LONG_SLEEP_TIME, longSleepPeriod);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_BLE_ADV, bleAdv);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_BLE_NAME, bleName);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_POWER, power);
            tempJson += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            tempJson += DrareTo.concatAsAttribute(KEY_ADV_REC, advRec);
            #endregion

            aux = DrareTo.concatAsSection(string.Empty, tempJson);

            return aux;
        }

        public override bool Equals(object? o)
        {
            if (o == null)
                return false;

            // The runtime type must be exactly this class, so an instance of a subclass is never
            // equal to this one, even with the same values.
            if (!o.GetType().Equals(typeof(TagWleValuesV004)))
                return false;

            // Field-by-field comparison is left to ObjectEquality.ObjectEquals.
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // Adds 26 (13 * 2) to the hash of the toJson text, so objects that write the same text
            // hash alike. Because it calls toJson, hashing can also store a derived type.
            int aux = (13 * 2) + toJson().GetHashCode();
            return aux;
        }
    }
}
