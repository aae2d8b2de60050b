/*
 * Reads and writes the "values" section with the same short keys as TagBleValuesV05. fromJson
 * looks up every key through DrareTo and fills the inherited fields. toJson writes the attributes
 * in a different order, starting with Name, and emits Major and Minor as separate attributes where
 * version 0.5 writes the combined MajorMinor. The pieces are joined with
 * DrareTo.JSON_SEP_INTER_ATTRIBUTE and wrapped by DrareTo.concatAsSection with an empty section
 * name.
 */
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration
{
    /// <summary>
    /// "values" section for JSON configuration file version 0.3, 0.4, 0.6
    /// </summary>
    public class TagBleValuesV06 : TagBleValues
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public TagBleValuesV06()
        {
        }

        /// <summary>
        /// Method for parsing JSON to its value object.
        /// </summary>
        /// <param name="_json"></param>
        /// <returns></returns>
        public override bool fromJson(string _json)
        {
            // Empty text returns false and changes nothing. Otherwise the result is true whatever
            // keys are found.
            if (_json.Equals(""))
            {
                return false;
            }

            try
            {
                // int.TryParse stores 0 whenever the text is not a whole number, so "LogRec"
                // holding "2.5" later becomes log_interval 0. The surrounding catch keeps one
                // failing lookup from stopping the rest.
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
                // The enable flag is set only from "true" or "false" in any case; any other value
                // leaves it false.
                bool.TryParse(DrareTo.getValueFromKey(KEY_ENABLE, _json), out this.enable);
            }
            catch (System.Exception)
            {

            }

            this.uuid = DrareTo.getValueFromKey(KEY_UUID, _json);
            // MajorMinor is read here but never written by toJson below, so it does not survive a
            // round trip through this class.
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

            // Name comes first in this layout, and every attribute except the last is followed by
            // a separator.
            sections += DrareTo.concatAsAttribute(KEY_NAME, this.name);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_ENABLE, this.enable);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_POWER, this.power);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_FORMAT, this.format);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_ADVERTISING_INTERVAL, this.advertising_interval);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_LOG_INTERVAL, this.log_interval);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_UUID, this.uuid);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // Major and Minor go out as two attributes, matching the separate keys that fromJson
            // reads.
            sections += DrareTo.concatAsAttribute(KEY_MAJOR, this.major);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_MINOR, this.minor);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_NID, this.nid);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // BID closes the list with no separator after it, so the section ends on a value.
            sections += DrareTo.concatAsAttribute(KEY_BID, this.bid);


            string json = DrareTo.concatAsSection(string.Empty, sections);
            return json;
        }
    }
}
