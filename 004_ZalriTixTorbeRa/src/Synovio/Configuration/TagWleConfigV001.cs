/*
 * Reads and writes the v0.0.1 sWLE tag configuration as JSON text through the DrareTo string
 * helpers rather than through a JSON object model. fromJson reads the title, then extracts each of
 * six property sections (name, enable, node role, network channel, network ID, RTLS) and copies
 * its type and default value into the matching entry of the inherited properties object. toJson
 * rebuilds the same six sections from those entries, puts a title attribute in front and wraps the
 * result in an outer section. The properties object is the state the two methods share, so parsing
 * and then writing carries the values across. The title that toJson writes is always this class's
 * version constant.
 */
namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    /// <summary>
    /// sWLE Polestar or Accuracy switch version v0.0.1
    /// </summary>
    public class TagWleConfigV001 : TagWleConfig
    {
        /// <summary>
        /// The version below is pictured on the TAG manifest as "title"
        /// </summary>
        protected new const string KEY_TITLE_VERSION = "v0.0.1 sWLE";

        /// <summary>
        /// Returns false only for an exactly empty input. Otherwise it returns true even when no
        /// section is found. Title and firmwareVersion are assigned from whatever getValueFromKey
        /// returns, and any property whose section is missing keeps its previous value.
        /// </summary>
        public override bool fromJson(string _json)
        {
            if (_json.Equals(""))
            {
                return false;
            }

            this.title = ZalriTix.TorbeRa.Common.Json.DrareTo.getValueFromKey(KEY_TITLE, _json);
            // firmwareVersion mirrors the title text, so a manifest title of "v0.0.2 sWLE" gives
            // the same firmwareVersion string.
            this.firmwareVersion = this.title;

            // NAME
            string nameResult = ZalriTix.TorbeRa.Common.Json.DrareTo.extractSectionFromKey("Name", _json);
            // An empty extraction means the section is absent. This guard, repeated for every
            // section below, skips the assignments, so a partial document updates only the
            // sections it contains.
            if (!nameResult.Equals(string.Empty))
            {
                this.properties.name.type = ZalriTix.TorbeRa.Common.Json.DrareTo.getValueFromKey(KEY_TYPE, nameResult);
                this.properties.name.default_value = ZalriTix.TorbeRa.Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, nameResult);
            }

            // ENABLE
            string enableResult = ZalriTix.TorbeRa.Common.Json.DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
            if (!enableResult.Equals(string.Empty))
            {
                this.properties.enable.type = ZalriTix.TorbeRa.Common.Json.DrareTo.getValueFromKey(KEY_TYPE, enableResult);

                bool enabled = false;
                string enabledStr = ZalriTix.TorbeRa.Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, enableResult);
                // The TryParse result is ignored. Text such as "true" or "True" gives true, while
                // "1", "yes", an empty value or anything unparsable leaves enabled false. A
                // missing default therefore reads as disabled.
                bool.TryParse(enabledStr, out enabled);
                this.properties.enable.default_value = enabled;
            }

            // NODE ROLE
            string usbPowerResult = ZalriTix.TorbeRa.Common.Json.DrareTo.extractSectionFromKey(PROPERTY_NODE_ROLE, _json);
            if (!usbPowerResult.Equals(string.Empty))
            {
                this.properties.noderole.type = ZalriTix.TorbeRa.Common.Json.DrareTo.getValueFromKey(KEY_TYPE, usbPowerResult);
                this.properties.noderole.default_value = ZalriTix.TorbeRa.Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, usbPowerResult);
            }

            // NETWORK CHANNEL
            string networkChannelResult = ZalriTix.TorbeRa.Common.Json.DrareTo.extractSectionFromKey(PROPERTY_NETWORK_CHANNEL, _json);
            if (!networkChannelResult.Equals(string.Empty))
            {
                this.properties.networkChannel.type = ZalriTix.TorbeRa.Common.Json.DrareTo.getValueFromKey(KEY_TYPE, networkChannelResult);
                this.properties.networkChannel.default_value = ZalriTix.TorbeRa.Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, networkChannelResult);
            }

            // NETWORK ID
            string networkIdResult = ZalriTix.TorbeRa.Common.Json.DrareTo.extractSectionFromKey(PROPERTY_NETWORK_ID, _json);
            if (!networkIdResult.Equals(string.Empty))
            {
                this.properties.networkID.type = ZalriTix.TorbeRa.Common.Json.DrareTo.getValueFromKey(KEY_TYPE, networkIdResult);
                this.properties.networkID.default_value = ZalriTix.TorbeRa.Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, networkIdResult);
            }

            // RTLS
            string RTLS_Result = ZalriTix.TorbeRa.Common.Json.DrareTo.extractSectionFromKey(PROPERTY_RTLS, _json);
            if (!RTLS_Result.Equals(string.Empty))
            {
                this.properties.rtls.type = ZalriTix.TorbeRa.Common.Json.DrareTo.getValueFromKey(KEY_TYPE, RTLS_Result);

                bool rtlsEnabled = false;
                string rtlsEnabledStr = ZalriTix.TorbeRa.Common.Json.DrareTo.getValueFromKey(KEY_DEFAULT, RTLS_Result);
                // The enable parsing rule applies here too, so an unparsable RTLS default becomes
                // false.
                bool.TryParse(rtlsEnabledStr, out rtlsEnabled);
                this.properties.rtls.default_value = rtlsEnabled;
            }

            return true;
        }

        /// <summary>
        /// Each section is built as the type attribute, a separator and the default attribute, then
        /// wrapped under its property key. The sections are joined in the order name, enable, node
        /// role, network channel, network ID, RTLS, which differs from the order in which they are
        /// built.
        /// </summary>
        public override string toJson()
        {
            string ret = "";
            string strProperties = "";

            string strEnable = "";
            strEnable += ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, this.properties.enable.type);
            strEnable += ZalriTix.TorbeRa.Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            strEnable += ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.enable.default_value);
            strEnable = ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsSection(PROPERTY_ENABLE, strEnable);

            // NAME
            string strName = "";
            strName += ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, this.properties.name.type);
            strName += ZalriTix.TorbeRa.Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            strName += ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.name.default_value);
            strName = ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsSection("Name", strName);

            // NODE ROLE
            string strNodeRole = "";
            strNodeRole += ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, this.properties.noderole.type);
            strNodeRole += ZalriTix.TorbeRa.Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            strNodeRole += ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.noderole.default_value);
            strNodeRole = ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsSection(PROPERTY_NODE_ROLE, strNodeRole);

            // NETWORK CHANNEL
            string strNetworkChannel = "";
            strNetworkChannel += ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, this.properties.networkChannel.type);
            strNetworkChannel += ZalriTix.TorbeRa.Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            strNetworkChannel += ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.networkChannel.default_value);
            strNetworkChannel = ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsSection(PROPERTY_NETWORK_CHANNEL, strNetworkChannel);

            // NETWORK ID
            string strNetworkId = "";
            strNetworkId += ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, this.properties.networkID.type);
            strNetworkId += ZalriTix.TorbeRa.Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            strNetworkId += ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.networkID.default_value);
            strNetworkId = ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsSection(PROPERTY_NETWORK_ID, strNetworkId);

            // RTLS
            string strRTLS = "";
            strRTLS += ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsAttribute(KEY_TYPE, this.properties.rtls.type);
            strRTLS += ZalriTix.TorbeRa.Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            strRTLS += ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.rtls.default_value);
            strRTLS = ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsSection(PROPERTY_RTLS, strRTLS);


            // No separator follows the last section, RTLS, so the six sections are joined by five
            // separators.
            strProperties += strName + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            strProperties += strEnable + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            strProperties += strNodeRole + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            strProperties += strNetworkChannel + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            strProperties += strNetworkId + Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
            strProperties += strRTLS;

            string strTitle = "";
            // This overwrites any title read by fromJson, so after toJson the object's title is
            // this class's constant even if the parsed manifest carried another one.
            // firmwareVersion keeps its parsed value.
            this.title = KEY_TITLE_VERSION;
            strTitle += ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsAttribute(KEY_TITLE, this.title);

            strProperties = ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsSection(KEY_PROPERTIES, strProperties);

            // The output holds the title attribute first, then one separator, then the properties
            // section.
            ret = ret + strTitle +
                Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE +
                strProperties;

            // Wrapping with an empty key encloses the title and properties in one outer section.
            ret = ZalriTix.TorbeRa.Common.Json.DrareTo.concatAsSection("", ret);

            return ret;
        }
    }
}
