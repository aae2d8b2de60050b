/*
 * Converts a tag configuration between an in-memory properties object and a JSON-like text, using
 * the static DrareTo helpers to pull out keyed sections and values and to build attribute and
 * section strings. fromJson walks a fixed list of property sections and, for each one
 * DrareTo.extractSectionFromKey returns as non-empty, copies its type and default into the
 * inherited properties. It also copies the min/max bounds for ranged values and the integer
 * enumeration for power. toJson reads the same properties back and emits every section in a fixed
 * order under a title attribute and a properties section. Both methods share the inherited title
 * and properties state, and toJson overwrites title with this class's version constant.
 */
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Synovio.Configuration {
  /// <summary>
  /// Overrides both conversion methods of TagWleConfig; the KEY_* and PROPERTY_* names it uses, as
  /// well as title, firmwareVersion and properties, are inherited.
  /// </summary>
  public class TagWleConfigV003 : TagWleConfig {

    #region Constantes
    /// <summary>
    /// Written into title on every toJson call, so the output always carries this title whatever
    /// fromJson read.
    /// </summary>
    protected const string KEY_TITLE_VERSION = "v0.0.3 sWLE";
    #endregion

    #region Métodos
    /// <summary>
    /// Returns false only for an empty string; a null argument throws NullReferenceException on the
    /// Equals call. Any other input returns true even if no section is found, and properties from
    /// missing sections keep whatever values they held before the call.
    /// </summary>
    public override bool fromJson(string _json) {
      if ( _json.Equals("") )
        return false;

      // The whole title value is also stored as firmwareVersion, with no further parsing of it.
      this.title = DrareTo.getValueFromKey(KEY_TITLE, _json);
      this.firmwareVersion = this.title;

      // Uses the literal key "Name" rather than a constant; the same literal is used when writing
      // in toJson, so both sides must change together.
      string nameSection = DrareTo.extractSectionFromKey("Name", _json);
      if ( !nameSection.Equals(string.Empty) ) {
        this.properties.name.type = DrareTo.getValueFromKey(KEY_TYPE, nameSection);
        this.properties.name.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, nameSection);
      }

      // Each section follows the same guard: an empty result from extractSectionFromKey skips the
      // block, leaving the existing type and default untouched.
      string enableSection = DrareTo.extractSectionFromKey(PROPERTY_ENABLE, _json);
      if ( !enableSection.Equals(string.Empty) ) {
        this.properties.enable.type = DrareTo.getValueFromKey(KEY_TYPE, enableSection);
        bool resEnable = false;
        // bool.TryParse ignores case and surrounding whitespace, and sets its out value to false
        // when it fails, so "True" gives true while "yes" or a missing default gives false.
        bool.TryParse(DrareTo.getValueFromKey(KEY_DEFAULT, enableSection), out resEnable);
        this.properties.enable.default_value = resEnable;
      }

      // Uses the _V3 variant of the node role key; toJson writes with the same key, so a round
      // trip stays consistent.
      string noderoleSection = DrareTo.extractSectionFromKey(PROPERTY_NODE_ROLE_V3, _json);
      if ( !noderoleSection.Equals(string.Empty) ) {
        this.properties.noderole.type = DrareTo.getValueFromKey(KEY_TYPE, noderoleSection);
        this.properties.noderole.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, noderoleSection);
      }

      string networkChannelSection = DrareTo.extractSectionFromKey(PROPERTY_NETWORK_CHANNEL_V3, _json);
      if ( !networkChannelSection.Equals(string.Empty) ) {
        this.properties.networkChannel.type = DrareTo.getValueFromKey(KEY_TYPE, networkChannelSection);
        this.properties.networkChannel.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, networkChannelSection);
      }

      string networkIdSection = DrareTo.extractSectionFromKey(PROPERTY_NETWORK_ID_V3, _json);
      if ( !networkIdSection.Equals(string.Empty) ) {
        this.properties.networkID.type = DrareTo.getValueFromKey(KEY_TYPE, networkIdSection);
        this.properties.networkID.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, networkIdSection);
      }

      string rtlsSection = DrareTo.extractSectionFromKey(PROPERTY_RTLS, _json);
      if ( !rtlsSection.Equals(string.Empty) ) {
        this.properties.rtls.type = DrareTo.getValueFromKey(KEY_TYPE, rtlsSection);
        bool resRTLS = false;
        bool.TryParse(DrareTo.getValueFromKey(KEY_DEFAULT, rtlsSection), out resRTLS);
        this.properties.rtls.default_value = resRTLS;
      }

      // Each int.TryParse that fails leaves 0, so a period section with min "10" and no max yields
      // minimum 10 and maximum 0. No check ties default, min and max together here.
      string periodSection = DrareTo.extractSectionFromKey(PROPERTY_PERIOD, _json);
      if ( !periodSection.Equals(string.Empty) ) {
        string keyDefaultPeriod = DrareTo.getValueFromKey(KEY_DEFAULT, periodSection);
        string keyMinPeriod = DrareTo.getValueFromKey(KEY_MIN, periodSection);
        string keyMaxPeriod = DrareTo.getValueFromKey(KEY_MAX, periodSection);
        int defaultPeriod = 0;
        int minPeriod = 0;
        int maxPeriod = 0;
        int.TryParse(keyDefaultPeriod, out defaultPeriod);
        int.TryParse(keyMinPeriod, out minPeriod);
        int.TryParse(keyMaxPeriod, out maxPeriod);
        // The bounds are stored before setDefaultValue is called, so anything inside that call
        // that reads them sees the values just parsed, not earlier ones.
        this.properties.period.minimum = minPeriod;
        this.properties.period.maximum = maxPeriod;
        this.properties.period.type = DrareTo.getValueFromKey(KEY_TYPE, periodSection);
        this.properties.period.setDefaultValue(defaultPeriod);
      }

      string longSleepENSection = DrareTo.extractSectionFromKey(PROPERTY_LONG_SLEEP_ENABLE, _json);
      if ( !longSleepENSection.Equals(string.Empty) ) {
        this.properties.longSleepEN.type = DrareTo.getValueFromKey(KEY_TYPE, longSleepENSection);

        bool resLSEN = false;
        bool.TryParse(DrareTo.getValueFromKey(KEY_DEFAULT, longSleepENSection), out resLSEN);
        this.properties.longSleepEN.default_value = resLSEN;
      }

      // Same pattern as the period block; the local names repeat those of the period block but are
      // scoped to this if, and the values go to longSleepPeriod.
      string longSleepTimeSection = DrareTo.extractSectionFromKey(PROPERTY_LONG_SLEEP_TIME, _json);
      if ( !longSleepTimeSection.Equals(string.Empty) ) {
        string keyDefaultPeriod = DrareTo.getValueFromKey(KEY_DEFAULT, longSleepTimeSection);
        string keyMinPeriod = DrareTo.getValueFromKey(KEY_MIN, longSleepTimeSection);
        string keyMaxPeriod = DrareTo.getValueFromKey(KEY_MAX, longSleepTimeSection);
        int defaultPeriod = 0;
        int minPeriod = 0;
        int maxPeriod = 0;
        int.TryParse(keyDefaultPeriod, out defaultPeriod);
        int.TryParse(keyMinPeriod, out minPeriod);
        int.TryParse(keyMaxPeriod, out maxPeriod);
        this.properties.longSleepPeriod.minimum = minPeriod;
        this.properties.longSleepPeriod.maximum = maxPeriod;
        this.properties.longSleepPeriod.type = DrareTo.getValueFromKey(KEY_TYPE, longSleepTimeSection);
        this.properties.longSleepPeriod.setDefaultValue(defaultPeriod);
      }

      string bleAdvSection = DrareTo.extractSectionFromKey(PROPERTY_BLE_ADV, _json);
      if ( !bleAdvSection.Equals(string.Empty) ) {
        this.properties.bleAdv.type = DrareTo.getValueFromKey(KEY_TYPE, bleAdvSection);
        bool resBleAdv = false;
        bool.TryParse(DrareTo.getValueFromKey(KEY_DEFAULT, bleAdvSection), out resBleAdv);
        this.properties.bleAdv.default_value = resBleAdv;
      }

      string bleNameSection = DrareTo.extractSectionFromKey(PROPERTY_BLE_NAME, _json);
      if ( !bleNameSection.Equals(string.Empty) ) {
        this.properties.bleName.type = DrareTo.getValueFromKey(KEY_TYPE, bleNameSection);
        this.properties.bleName.default_value = DrareTo.getValueFromKey(KEY_DEFAULT, bleNameSection);
      }

      // Power reads no min or max; its allowed values come as an integer list from
      // getIntValuesFromKey, set before the default so that the default is applied after the new
      // enumeration is in place.
      string powerSection = DrareTo.extractSectionFromKey(PROPERTY_POWER, _json);
      if ( !powerSection.Equals(string.Empty) ) {
        string keyDefaultPower = DrareTo.getValueFromKey(KEY_DEFAULT, powerSection);

        int defaultPower = 0;
        int.TryParse(keyDefaultPower, out defaultPower);
        // The key PROPERTY_POWER is passed again along with the already extracted powerSection,
        // unlike the single-key lookups used elsewhere.
        properties.power.setEnumerationValues(DrareTo.getIntValuesFromKey(PROPERTY_POWER, KEY_ENUM, powerSection));
        this.properties.power.type = DrareTo.getValueFromKey(KEY_TYPE, powerSection);
        this.properties.power.setDefaultValue(defaultPower);
      }

      // Here type is set before the bounds, but the default is still set last, keeping the same
      // bounds-then-default order as the other ranged values.
      string advRecSection = DrareTo.extractSectionFromKey(PROPERTY_ADV_REC, _json);
      if ( !advRecSection.Equals(string.Empty) ) {
        string keyDefaultAdv = DrareTo.getValueFromKey(KEY_DEFAULT, advRecSection);
        string keyMinAdv = DrareTo.getValueFromKey(KEY_MIN, advRecSection);
        string keyMaxAdv = DrareTo.getValueFromKey(KEY_MAX, advRecSection);
        int defaultAdv = 0;
        int minAdv = 0;
        int maxAdv = 0;
        int.TryParse(keyDefaultAdv, out defaultAdv);
        int.TryParse(keyMinAdv, out minAdv);
        int.TryParse(keyMaxAdv, out maxAdv);
        this.properties.advRec.type = DrareTo.getValueFromKey(KEY_TYPE, advRecSection);
        this.properties.advRec.minimum = minAdv;
        this.properties.advRec.maximum = maxAdv;
        this.properties.advRec.setDefaultValue(defaultAdv);
      }

      return true;
    }

    /// <summary>
    /// Builds every section whether or not fromJson filled it, so unread properties are written
    /// with their current values. Attributes inside a section are joined by
    /// JSON_SEP_INTER_ATTRIBUTE in the order type, then min and max for ranged values, or the
    /// enumeration for power, then default.
    /// </summary>
    public override string toJson() {
      string resultView = string.Empty;
      string nameSection = string.Empty;
      // concatAsAttribute is called with strings, bools and ints for the default, depending on the
      // property.
      nameSection += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.name.type);
      nameSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      nameSection += DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.name.default_value);
      nameSection = DrareTo.concatAsSection("Name", nameSection);

      string enSection = string.Empty;
      enSection += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.enable.type);
      enSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      enSection += DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.enable.default_value);
      enSection = DrareTo.concatAsSection(PROPERTY_ENABLE, enSection);

      string noderoleSection = string.Empty;
      noderoleSection += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.noderole.type);
      noderoleSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      noderoleSection += DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.noderole.default_value);
      noderoleSection = DrareTo.concatAsSection(PROPERTY_NODE_ROLE_V3, noderoleSection);

      string networkChannelSection = string.Empty;
      networkChannelSection += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.networkChannel.type);
      networkChannelSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      networkChannelSection += DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.networkChannel.default_value);
      networkChannelSection = DrareTo.concatAsSection(PROPERTY_NETWORK_CHANNEL_V3, networkChannelSection);

      string networkIdSection = string.Empty;
      networkIdSection += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.networkID.type);
      networkIdSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      networkIdSection += DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.networkID.default_value);
      networkIdSection = DrareTo.concatAsSection(PROPERTY_NETWORK_ID_V3, networkIdSection);

      string rtlsSection = string.Empty;
      rtlsSection += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.rtls.type);
      rtlsSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      rtlsSection += DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.rtls.default_value);
      rtlsSection = DrareTo.concatAsSection(PROPERTY_RTLS, rtlsSection);

      string periodSection = string.Empty;
      periodSection += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.period.type);
      periodSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      periodSection += DrareTo.concatAsAttribute(KEY_MIN, this.properties.period.minimum);
      periodSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      periodSection += DrareTo.concatAsAttribute(KEY_MAX, this.properties.period.maximum);
      periodSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      periodSection += DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.period.default_value);
      periodSection = DrareTo.concatAsSection(PROPERTY_PERIOD, periodSection);

      string longSleepENSection = string.Empty;
      longSleepENSection += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.longSleepEN.type);
      longSleepENSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      longSleepENSection += DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.longSleepEN.default_value);
      longSleepENSection = DrareTo.concatAsSection(PROPERTY_LONG_SLEEP_ENABLE, longSleepENSection);

      string longSleepTimeSection = string.Empty;
      longSleepTimeSection += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.longSleepPeriod.type);
      longSleepTimeSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      longSleepTimeSection += DrareTo.concatAsAttribute(KEY_MIN, this.properties.longSleepPeriod.minimum);
      longSleepTimeSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      longSleepTimeSection += DrareTo.concatAsAttribute(KEY_MAX, this.properties.longSleepPeriod.maximum);
      longSleepTimeSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      longSleepTimeSection += DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.longSleepPeriod.default_value);
      longSleepTimeSection = DrareTo.concatAsSection(PROPERTY_LONG_SLEEP_TIME, longSleepTimeSection);

      string bleAdvSection = string.Empty;
      bleAdvSection += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.bleAdv.type);
      bleAdvSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      bleAdvSection += DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.bleAdv.default_value);
      bleAdvSection = DrareTo.concatAsSection(PROPERTY_BLE_ADV, bleAdvSection);

      string bleNameSection = string.Empty;
      bleNameSection += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.bleName.type);
      bleNameSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      bleNameSection += DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.bleName.default_value);
      bleNameSection = DrareTo.concatAsSection(PROPERTY_BLE_NAME, bleNameSection);

      // "" here is the same value as the string.Empty used to start the other sections.
      string powerSection = "";
      powerSection += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.power.type);
      powerSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      powerSection += DrareTo.concatAsAttribute(KEY_ENUM, this.properties.power.enumeration);
      powerSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      powerSection += DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.power.default_value);
      powerSection = DrareTo.concatAsSection(PROPERTY_POWER, powerSection);

      string advRecSection = string.Empty;
      advRecSection += DrareTo.concatAsAttribute(KEY_TYPE, this.properties.advRec.type);
      advRecSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      advRecSection += DrareTo.concatAsAttribute(KEY_MIN, this.properties.advRec.minimum);
      advRecSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      advRecSection += DrareTo.concatAsAttribute(KEY_MAX, this.properties.advRec.maximum);
      advRecSection += DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      advRecSection += DrareTo.concatAsAttribute(KEY_DEFAULT, this.properties.advRec.default_value);
      advRecSection = DrareTo.concatAsSection(PROPERTY_ADV_REC, advRecSection);

      // The order of sections in the output is fixed here; fromJson looks each section up by key,
      // so this order matters only to readers of the text.
      string propertiesView = string.Empty;
      propertiesView += nameSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      propertiesView += enSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      propertiesView += noderoleSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      propertiesView += networkChannelSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      propertiesView += networkIdSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      propertiesView += rtlsSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      propertiesView += periodSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      propertiesView += longSleepENSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      propertiesView += longSleepTimeSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      propertiesView += bleAdvSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      propertiesView += bleNameSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      propertiesView += powerSection + DrareTo.JSON_SEP_INTER_ATTRIBUTE;
      // The last section gets no trailing separator, so adding a section after it means adding a
      // separator to this line as well.
      propertiesView += advRecSection;

      string titleView = "";
      // Side effect: title changes to the version constant on every call, but firmwareVersion is
      // not updated, so the two can differ after toJson.
      title = KEY_TITLE_VERSION;
      titleView += DrareTo.concatAsAttribute(KEY_TITLE, title);

      propertiesView = DrareTo.concatAsSection(KEY_PROPERTIES, propertiesView);
      // The title attribute comes before the properties section, with one separator between them.
      resultView = resultView + titleView + DrareTo.JSON_SEP_INTER_ATTRIBUTE + propertiesView;

      // The whole result is wrapped as a section with an empty key, forming the outer object
      // around the title and properties.
      resultView = DrareTo.concatAsSection(string.Empty, resultView);
      return resultView;
    }
    #endregion
  }
}
