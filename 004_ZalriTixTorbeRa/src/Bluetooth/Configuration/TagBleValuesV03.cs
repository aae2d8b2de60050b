/*
 * Reads and writes the version 0.3 form of the "values" section. fromJson looks up each key in the
 * given text through DrareTo and stores what it finds in the inherited fields, and toJson writes
 * the same fields back using the older spaced keys "Advertising interval", "Log interval" and
 * "Enable". Only advertising interval, log interval, name, format, power and enable are handled,
 * so the beacon fields keep whatever values they already had.
 */
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration
{
    /// <summary>
    /// "values" section for JSON configuration file version 0.3
    /// </summary>
    public class TagBleValuesV03 : TagBleValues
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public TagBleValuesV03()
        {
        }

        /// <summary>
        /// Method for parsing JSON to its value object.
        /// </summary>
        /// <param name="_json"></param>
        /// <returns></returns>
        public override bool fromJson(string _json)
        {
            // Only the empty string is rejected, and every field is left as it was. Any other text
            // returns true, even when none of the keys are present.
            if (_json.Equals(""))
            {
                return false;
            }

            try
            {
                // When the text is not a number, int.TryParse still writes 0 into the field. For
                // example, an "Advertising interval" of "abc" replaces any earlier value with 0.
                // If the lookup throws, the empty catch lets the remaining keys still be read.
                int.TryParse(DrareTo.getValueFromKey(KEY_ADVERTISING_INTERVAL_V03, _json), out this.advertising_interval);
            }
            catch (System.Exception)
            {

            }

            try
            {
                int.TryParse(DrareTo.getValueFromKey(KEY_LOG_INTERVAL_V03, _json), out this.log_interval);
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
                bool.TryParse(DrareTo.getValueFromKey(KEY_ENABLE_V03, _json), out this.enable);
            }
            catch (System.Exception)
            {

            }

            return true;
        }

        /// <summary>
        /// Method for returning class object as JSON string.
        /// </summary>
        /// <returns></returns>
        public override string toJson()
        {
            string sections = "";

            sections += DrareTo.concatAsAttribute(KEY_ADVERTISING_INTERVAL_V03, this.advertising_interval);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            // A log interval of 0 or less leaves out the key entirely, so log_interval 0 produces
            // no "Log interval" attribute. Its separator is added inside the branch, so skipping
            // it never leaves two separators in a row.
            if (this.log_interval > 0)
            {
                sections += DrareTo.concatAsAttribute(KEY_LOG_INTERVAL_V03, this.log_interval);
                sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            }

            sections += DrareTo.concatAsAttribute(KEY_NAME, this.name);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_POWER, this.power);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            sections += DrareTo.concatAsAttribute(KEY_FORMAT, this.format);
            sections += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            // Enable is written last, so no separator follows it.
            sections += DrareTo.concatAsAttribute(KEY_ENABLE_V03, this.enable);

            string json = DrareTo.concatAsSection(string.Empty, sections);
            return json;
        }
    }
}
