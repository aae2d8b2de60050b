/*
 * Reads and writes the version 0.5 form of the "values" section, using the short keys such as
 * "AdvRec", "LogRec" and "EN". fromJson pulls each key out of the text through DrareTo: numbers
 * and the enable flag are parsed, and strings are stored as returned. toJson joins the fields as
 * attributes with DrareTo.JSON_SEP_INTER_ATTRIBUTE and passes them to DrareTo.concatAsSection with
 * an empty section name.
 */
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration
{
    /// <summary>
    /// "values" section for JSON configuration file version 0.5
    /// </summary>
    public class TagBleValuesV05 : TagBleValues
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public TagBleValuesV05()
        {
        }

        /// <summary>
        /// Method for parsing JSON to its value object.
        /// </summary>
        /// <param name="_json"></param>
        /// <returns></returns>
        public override bool fromJson(string _json)
        {
            // Empty input returns false without touching any field. Missing keys do not cause a
            // false result.
            if (_json.Equals(""))
            {
                return false;
            }

            try
            {
                // A failed parse stores 0. For example, "AdvRec" holding "fast" leaves
                // advertising_interval at 0. The catch only matters if the lookup itself throws,
                // and reading continues with the next key either way.
                int.TryParse(DrareTo.getValueFromKey(KEY_ADVERTISING_INTERVAL, _json), out this.advertising_interval);
            }
            catch (System.Exception)
            {

            }

            try
            {
                int.TryParse(DrareTo.getValueFromKey(KEY_LOG_INTERVAL, _json), out this.log_interval);
            }
            catch (System.Exception)
            {

            }

            this.name = DrareTo.getValueFromKey(KEY_NAME, _json);
            this.format = DrareTo.getValueFromKey(KEY_FORMAT, _json);

            try
            {
                int.TryParse(DrareTo.getValueFromKey(KEY_POWER, _json), out this.power);
            }
            catch (System.Exception)
            {

            }

            try
            {
                // bool.TryParse accepts "true" or "false" in any letter case and stores false for
                // anything else, including "1" or a missing value.
                bool.TryParse(DrareTo.getValueFromKey(KEY_ENABLE, _json), out this.enable);
            }
            catch (System.Exception)
            {

            }

            this.uuid = DrareTo.getValueFromKey(KEY_UUID, _json);
            // Both the combined MajorMinor string and the separate Major and Minor strings are
            // read.
            this.majorminor = DrareTo.getValueFromKey(KEY_MAJOR_MINOR, _json);
            this.major = DrareTo.getValueFromKey(KEY_MAJOR, _json);
            this.minor = DrareTo.getValueFromKey(KEY_MINOR, _json);
            this.nid = DrareTo.getValueFromKey(KEY_NID, _json);
            this.bid = DrareTo.getValueFromKey(KEY_BID, _json);

            return true;
        }

        /// <summary>
        /// Method for returning class object as JSON string.
        /// </summary>
        /// <returns></returns>
        public override string toJson()
        {
            string sections = "";

            sections += DrareTo.concatAsAttribute(KEY_ADVERTISING_INTERVAL, this.advertising_interval);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // Unlike version 0.3, the log interval is always written, even when it is 0.
            sections += DrareTo.concatAsAttribute(KEY_LOG_INTERVAL, this.log_interval);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_POWER, this.power);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_FORMAT, this.format);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_ENABLE, this.enable);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_NAME, this.name);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_UUID, this.uuid);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // Only the combined MajorMinor is written. The Major and Minor values that fromJson
            // reads are not emitted, so they are lost when an object goes through fromJson and
            // then toJson.
            sections += DrareTo.concatAsAttribute(KEY_MAJOR_MINOR, this.majorminor);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_NID, this.nid);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // BID is written last, so no separator follows it.
            sections += DrareTo.concatAsAttribute(KEY_BID, this.bid);


            string json = DrareTo.concatAsSection(string.Empty, sections);
            return json;
        }
    }
}
