/*
 * Fills the 0.0.5 sensors values from flat JSON text, reading each key with
 * DrareTo.getValueFromKey. Strings are stored exactly as read, while booleans and integers go
 * through TryParse, so missing or malformed values become false or 0.
 */
using System;
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    /// <summary>
    /// Sensors layout of the 0.0.5 values, in the pattern of TagWleValuesV004 (same keys).
    /// </summary>
    public partial class TagWleValuesV005
    {
        /// <summary>
        /// Returns false only for an empty string. Otherwise every field below is overwritten,
        /// including with empty or default values when a key is absent.
        /// </summary>
        private bool fromJsonSensors(string _json)
        {
            if (_json.Equals(string.Empty))
                return false;

            name = DrareTo.getValueFromKey("Name", _json);
            try
            {
                // TryParse does not throw on bad text, so a failed parse still assigns false. For
                // example, "on" sets enable to false.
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
                // Text such as "abc", an empty string or an overflowing number like "99999999999"
                // makes TryParse yield 0, which becomes the period.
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
            format = DrareTo.getValueFromKey(KEY_FORMAT, _json);
            accThres = DrareTo.getValueFromKey(KEY_ACC_TH, _json);

            return true;
        }
    }
}
