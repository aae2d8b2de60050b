/*
 * Converts tag descriptions in both directions between the Synovio forms (a single TagWle, or a
 * TagWleConfig plus TagWleValues pair) and the interoperable JalnotorBaseTag model. The two
 * GetBaseTag overloads fill the header, the generic properties, two app protocols (Synovio, then
 * emulated BLE), and the sensor and intelligent-mode sections. Sections with no Synovio
 * counterpart are set to null. GetWleFromBaseTag and GetOldWleFromBaseTag do the reverse, and pick
 * field names and string encodings by comparing the firmware version in the header with
 * TagWleFactory version keys. Private helpers translate sensor formats and network roles between
 * Synovio strings or codes and the SensorFormats and NetworkRoles enums, using the role name
 * constants declared at the top.
 */
using System;
using System.Collections.Generic;
using ZalriTix.TorbeRa.Common.Items;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Interoperability.Model;
using ZalriTix.TorbeRa.Synovio;
using ZalriTix.TorbeRa.Synovio.Configuration;
using ZalriTix.TorbeRa.Synovio.Configuration.V110;

namespace ZalriTix.TorbeRa.Interoperability.Wrapper {

    /// <summary>
    /// Classe permettant la conversion d'un tag interoperable vers un tag Synovio.
    /// </summary>
    public class InteroperableTagSynovioWrapper {

        #region pseudo-constantes

        #region Network Roles
        /// <summary>
        /// Role names as they appear in tag descriptions. getEnuRoles(object) reads all of them,
        /// and getRole200FromEnu writes back exactly these four when the tag version is 2.0.0.
        /// </summary>
        private const string STR_KEY_ANCHOR_200 = "ANCHOR";
        private const string STR_KEY_TAG_NRLS = "TAG NRLS";
        private const string STR_KEY_TAG_AS = "TAG AS";
        private const string STR_KEY_AUTOROLE = "AUTOROLE";

        /// <summary>
        /// Second spelling of the roles. getRole210FromEnu writes these five back for the 2.1.x
        /// versions. Anchor, Mobile and Mobile + are also reused by getRole220FromEnu; Mobile HC
        /// and Sensor are not.
        /// </summary>
        private const string STR_KEY_ANCHOR_210 = "Anchor";
        private const string STR_KEY_MOBILE = "Mobile";
        private const string STR_KEY_MOBILE_PLUS = "Mobile +";
        private const string STR_KEY_MOBILE_HC = "Mobile HC";
        private const string STR_KEY_SENSOR = "Sensor";
        
        /// <summary>
        /// Written back only by getRole220FromEnu for the 2.2.x versions. Sensor R and Sensor NR
        /// are read into NetworkRoles.SensorR and SensorNR. The code-and-mode role decoders never
        /// produce those two values, and the config role encoders have no branch for them.
        /// </summary>
        private const string STR_KEY_MOBILE_AS = "Mobile AS";
        private const string STR_KEY_SENSOR_AR = "Sensor AR";
        private const string STR_KEY_SENSOR_R = "Sensor R";
        private const string STR_KEY_SENSOR_NR = "Sensor NR";
        #endregion
        #endregion
        /// <summary>
        /// Instance handed out by getInstance. None of the static conversion methods in this class
        /// read it.
        /// </summary>
        private static InteroperableTagSynovioWrapper instance;

        /**
         * Constructeur
         */
        private InteroperableTagSynovioWrapper() {
        }

        /// <summary>
        /// Récupère une instance statique de <c>InteroperableTagSynovioWrapper</c> ou en crée une.
        /// </summary>
        /// <returns>L'instance <c>InteroperableTagSynovioWrapper</c>.</returns>
        public static InteroperableTagSynovioWrapper getInstance() {
            // Created on the first call; every later call returns that same object.
            if (instance == null) {
                instance = new InteroperableTagSynovioWrapper();
            }
            return instance;
        }

        /// <summary>
        /// Converti un TagWle en tag interoperable.
        /// </summary>
        /// <param name="tag">Le Tag Synovio.</param>
        /// <returns>Le tag intéroperable.</returns>
        public static JalnotorBaseTag GetBaseTag(TagWle tag) {
            // When tag is null the result is an empty JalnotorBaseTag, not null. Callers always
            // get an object, but in that case every section keeps its constructor default.
            JalnotorBaseTag jalnotorTag = new JalnotorBaseTag();
            if (tag != null) {
                #region entête
                jalnotorTag.header = new JalnotorHeader();
                // The tag's title carries the firmware version. GetWleFromBaseTag copies
                // versionFirmware back into title, so the version survives a round trip.
                jalnotorTag.header.versionModel = JalnotorModelVersion.get();
                if (tag.title != null) {
                    jalnotorTag.header.versionFirmware = tag.title;
                }
                // applicationInfo is fixed to synovioApp1 whatever the source. FW_RS becomes
                // releaseState, which GetWleFromBaseTag copies back to FW_RS and then passes as
                // the release argument of getWleFormat.
                jalnotorTag.header.applicationInfo = ApplicationInfo.synovioApp1;
                if (tag.FW_RS != null) {
                    jalnotorTag.header.releaseState = tag.FW_RS;
                }
                // The TagWle form has no Telvovo or stack version, so both fields are cleared
                // explicitly rather than left at their defaults.
                jalnotorTag.header.versionTelvovo = null;
                jalnotorTag.header.stackVersion = null;
                #endregion

                #region properties
                // The properties, the naming block and both app protocols exist only when the
                // source has properties. Without them, jalnotorTag.properties is never assigned
                // here.
                if (tag.properties != null) {
                    jalnotorTag.properties = new JalnotorGenericProperties();

                    int intValue;
                    // EN.value is turned into text before parsing, so both a number 1 and the
                    // string "1" give true. Any other integer, such as 0 or 2, gives false. A
                    // value that does not parse leaves isEnable unset rather than false.
                    if (tag.properties.EN != null && tag.properties.EN.value != null && int.TryParse(tag.properties.EN.value.ToString(), out intValue)) {
                        jalnotorTag.properties.isEnable = (1 == intValue);
                    }

                    if (tag.properties.Pmax != null) {
                        // Pmax fills TxEmitPeriod01 and Pmin fills TxEmitPeriod02. Each is read as
                        // a generic property and then passed through getTimeMs. GetWleFromBaseTag
                        // pairs these two with getTimeSecondsInt when writing Pmax and Pmin back.
                        jalnotorTag.properties.TxEmitPeriod01 = InteroperableTagFactory.getTimeMs(InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Pmax));
                    }

                    if (tag.properties.Pmin != null) {
                        jalnotorTag.properties.TxEmitPeriod02 = InteroperableTagFactory.getTimeMs(InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Pmin));
                    }

                    // naming is created as soon as properties exist, even when none of Name, Id,
                    // UUID, Major or Minor is present. Readers can rely on it being non-null in
                    // that case.
                    jalnotorTag.properties.naming = new JalnotorNamingProperties();
                    if (tag.properties.Name != null) {
                        jalnotorTag.properties.naming.name = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Name);
                    }
                    if (tag.properties.Id != null) {
                        jalnotorTag.properties.naming.synovioIdentifiant = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Id);
                    }
                    if (tag.properties.UUID != null) {
                        jalnotorTag.properties.naming.iBeaconUUID = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.UUID);
                    }
                    if (tag.properties.Major != null) {
                        jalnotorTag.properties.naming.iBeaconMajor = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Major);
                    }
                    if (tag.properties.Minor != null) {
                        jalnotorTag.properties.naming.iBeaconMinor = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Minor);
                    }
                    // Eddystone, virtual MAC, LoRa and manufacturer data have no field in TagWle,
                    // so they are cleared explicitly.
                    jalnotorTag.properties.naming.eddystoneNID = null;
                    jalnotorTag.properties.naming.eddystoneBID = null;
                    jalnotorTag.properties.naming.virtualMacAddress = null;
                    jalnotorTag.properties.naming.loraDevEUI = null;
                    jalnotorTag.properties.naming.manufacturerData = null;

                    // GetWleFromBaseTag tells the two protocol entries apart by their runtime
                    // type, not by their position in this list.
                    jalnotorTag.properties.appProtocols = new List<JalnotorBaseAppProtocole>();

                    #region appProtocole synovio
                    // The Synovio protocol is always added first and the emulated BLE protocol
                    // second, even when all their fields are missing.
                    RenroRioAppProtocole synovioAppProtocole = new RenroRioAppProtocole();
                    // The Synovio protocol collects the network address, channel, class and role.
                    // Each is copied only when the matching TagWle field exists, so absent ones
                    // stay unset on the protocol object.
                    synovioAppProtocole.format = ProtocolFormat.Synovio;
                    if (tag.properties.Add != null) {
                        synovioAppProtocole.NetworkAddress = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Add);
                    }
                    if (tag.properties.Chan != null) {
                        synovioAppProtocole.NetworkChannel = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Chan);
                    }
                    if (tag.properties.Class != null) {
                        synovioAppProtocole.NetworkClass = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Class);
                    }
                    if (tag.properties.Role != null) {
                        // The role goes through getNetworkRole(JalnotorPropertyObject), which maps
                        // the items, init and value names to NetworkRoles. A name it does not
                        // recognise becomes NetworkRoles.Unknown instead of being dropped, so the
                        // item count is preserved.
                        synovioAppProtocole.NetworkRole = getNetworkRole(InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Role));
                    }

                    jalnotorTag.properties.appProtocols.Add(synovioAppProtocole);
                    #endregion

                    #region appProtocole ble emulé
                    JalnotorBleEmulatedAppProtocol bleEmulatedAppProtocol =new JalnotorBleEmulatedAppProtocol();
                    // The format value keeps the enum member's spelling as declared.
                    // GetWleFromBaseTag matches on the protocol class, not on this format.
                    bleEmulatedAppProtocol.format = ProtocolFormat.BluetoothEmulacted;
                    if (tag.properties.EB != null) {
                        bleEmulatedAppProtocol.EnableBleEmulated = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.EB);
                    }
                    if (tag.properties.Rec != null) {
                        // Rec, the emulated BLE period, takes the same getTimeMs step as the
                        // emission periods. GetWleFromBaseTag writes it back through
                        // getTimeSecondsInt.
                        bleEmulatedAppProtocol.PeriodBleEmulated = InteroperableTagFactory.getTimeMs(InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Rec));
                    }
                    if (tag.properties.BleFormat != null) {
                        // FormatBleEmulated is created only when BleFormat exists, so an absent
                        // BleFormat leaves it null rather than an empty list. The entries come
                        // from InteroperableTagBluetoothWrapper.getSensorList, not from this
                        // class's own getSensorList.
                        bleEmulatedAppProtocol.FormatBleEmulated = new List<JalnotorSensorProperty>();
                        bleEmulatedAppProtocol.FormatBleEmulated.AddRange(InteroperableTagBluetoothWrapper.getSensorList(tag.properties.BleFormat));
                    }
                    if (tag.properties.Pwr != null) {
                        bleEmulatedAppProtocol.ProtocolTxPower = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Pwr);
                    }
                    jalnotorTag.properties.appProtocols.Add(bleEmulatedAppProtocol);
                    #endregion
                }
                #endregion

                #region sensor
                // A sensor section is built when Format or Level is present. With only Level,
                // SimultSensorConfig stays unset and PirSensivityLevel is the one filled field.
                if (tag.properties!=null && (tag.properties.Format != null || tag.properties.Level != null)) {
                    jalnotorTag.sensor = new JalnotorBaseSensor();

                    if (tag.properties.Format != null) {
                        jalnotorTag.sensor.SimultSensorConfig = new List<JalnotorSensorProperty>();
                        // The private getSensorList(JsonField) keeps only the items it recognises.
                        // It marks the one equal to value as active and the one equal to init as
                        // default.
                        jalnotorTag.sensor.SimultSensorConfig.AddRange(getSensorList(tag.properties.Format));
                    }

                    //eau
                    jalnotorTag.sensor.SensorMeasPeriod = null;
                    // Every sensor field with no TagWle counterpart is cleared explicitly, so the
                    // section holds only Format and Level data.
                    jalnotorTag.sensor.SensorMeasPeriod2 = null;
                    jalnotorTag.sensor.AccLatency = null;
                    jalnotorTag.sensor.MagLatency = null;
                    if (tag.properties.Level != null) { //manque d'info sur le type en sortie
                        // Level is copied as a generic property. GetWleFromBaseTag writes
                        // PirSensivityLevel back to Level unchanged.
                        jalnotorTag.sensor.PirSensivityLevel = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Level);
                    }
                    //eau
                    jalnotorTag.sensor.TdRangeMode = null;
                    jalnotorTag.sensor.DotRssiLevel = null;
                    jalnotorTag.sensor.DotActivationDelay = null;
                    jalnotorTag.sensor.DotDisableDelay = null;
                    jalnotorTag.sensor.DotResetTime = null;

                    //binary
                    jalnotorTag.sensor.BinarySensorHoldEnable = null;
                    jalnotorTag.sensor.BinarySensorHoldDuration = null;
                    jalnotorTag.sensor.BinarySensorMinimalDurationEnable = null;
                    jalnotorTag.sensor.BinarySensorMinimalDurationValue = null;

                    jalnotorTag.sensor.SensorAverageDepth = null;
                }
                #endregion

                #region intelligent mode
                // Intelligent mode is created only when Thres is present. Thres becomes
                // SensorThreshold01, and every other threshold, timing and transmit field is
                // cleared.
                if (tag.properties!=null && tag.properties.Thres != null) {
                    jalnotorTag.intelligentMode = new JalnotorBaseIntelligentMode();

                    jalnotorTag.intelligentMode.DataTransmitMode = null;
                    jalnotorTag.intelligentMode.EventTxTimeMs = null;
                    jalnotorTag.intelligentMode.SensorEdgeDetectDT1 = null;
                    jalnotorTag.intelligentMode.SensorEdgeDetectDT2 = null;
                    jalnotorTag.intelligentMode.DTSensorInfoDetect = null;
                    if (tag.properties.Thres != null) {
                        jalnotorTag.intelligentMode.SensorThreshold01 = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.Thres);
                    }
                    jalnotorTag.intelligentMode.SensorThreshold02 = null;
                    jalnotorTag.intelligentMode.TimerCounterEnable = null;
                    jalnotorTag.intelligentMode.TimerDatalogMinimumPeriod = null;

                    #region alarmes
                    // alarm is cleared only inside this branch. When Thres is absent, alarm keeps
                    // whatever the JalnotorBaseTag constructor gave it.
                    jalnotorTag.alarm = null;
                    #endregion
                }
                #endregion

                #region production
                // TagWle describes no production, calibration, data logger, security or custom
                // frame data, so these sections are cleared whenever a tag is given.
                jalnotorTag.production = null;
                #endregion
                #region calibration
                jalnotorTag.calibration = null;
                #endregion
                #region dataLogger
                jalnotorTag.dataLogger = null;
                #endregion
                #region security
                jalnotorTag.security = null;
                #endregion
                #region customFrame
                jalnotorTag.customFrame = null;
                #endregion
            }
            // Also reached with the empty tag when the input is null.
            return jalnotorTag;
        }

        /// <summary>
        /// Converti la configuration TagWleConfig et les valeurs TagWleValues en tag interoperable.
        /// </summary>
        /// <param name="config">La configuration du tag Synovio.</param>
        /// <param name="values">Les valeurs du tag Synovio.</param>
        /// <returns>Le tag interoperable.</returns>
        public static JalnotorBaseTag GetBaseTag(TagWleConfig config, TagWleValues values) {
            // Both config and values must be non-null. If either is missing, an empty
            // JalnotorBaseTag comes back with nothing filled.
            JalnotorBaseTag jalnotorTag = new JalnotorBaseTag();
            if (config != null && values != null) {
                #region entête
                jalnotorTag.header = new JalnotorHeader();
                // The header is built as in the TagWle overload, except that releaseState is
                // always null here because this pair of objects carries no release state.
                jalnotorTag.header.versionModel = JalnotorModelVersion.get();
                if (config.Title != null) {
                    jalnotorTag.header.versionFirmware = config.Title;
                }
                jalnotorTag.header.applicationInfo = ApplicationInfo.synovioApp1;
                jalnotorTag.header.releaseState = null;
                jalnotorTag.header.versionTelvovo = null;
                jalnotorTag.header.stackVersion = null;
                #endregion

                #region properties
                if (config.properties != null) {
                    jalnotorTag.properties = new JalnotorGenericProperties();

                    // The config entry only shows that the tag has an enable setting. The flag
                    // itself is read from values.enable, and no parsing step is involved.
                    if (config.properties.enable != null) {
                        jalnotorTag.properties.isEnable = values.enable;
                    }
                    // Each setting below is read only when both its config entry and that entry's
                    // default_value exist. getPropertyFromJsonField receives the config
                    // description and the current value together, so limits, default and current
                    // value end up in one property.
                    if (config.properties.period != null && config.properties.period.default_value != null) {
                        jalnotorTag.properties.TxEmitPeriod01 = InteroperableTagFactory.getTimeMs(InteroperableTagFactory.getPropertyFromJsonField(config.properties.period, values.period));
                    }
                    // The v100_ entries describe the 1.0.x layouts. Each is tested after its newer
                    // counterpart and writes the same target, so when both exist the v100 value is
                    // the one kept.
                    if (config.properties.v100_pmax != null && config.properties.v100_pmax.default_value != null) { //v1.0.0 - v1.0.1 - v1.0.2 - v1.0.3
                        jalnotorTag.properties.TxEmitPeriod01 = InteroperableTagFactory.getTimeMs(InteroperableTagFactory.getPropertyFromJsonField(config.properties.v100_pmax, values.v100_pmax));
                    }
                    if (config.properties.v100_pmin != null && config.properties.v100_pmin.default_value != null) { //v1.0.0 - v1.0.1 - v1.0.2 - v1.0.3
                        // Only the 1.0.x layout has a second emission period. With a newer layout,
                        // TxEmitPeriod02 stays unset.
                        jalnotorTag.properties.TxEmitPeriod02 = InteroperableTagFactory.getTimeMs(InteroperableTagFactory.getPropertyFromJsonField(config.properties.v100_pmin, values.v100_pmin));
                    }

                    jalnotorTag.properties.naming = new JalnotorNamingProperties();
                    // bleName and v100_ble_name both feed naming.name, and the later v100 test
                    // wins if both are present.
                    if (config.properties.bleName != null && config.properties.bleName.default_value != null) {
                        jalnotorTag.properties.naming.name = InteroperableTagFactory.getPropertyFromJsonField(config.properties.bleName, values.bleName);
                    }
                    if (config.properties.v100_ble_name != null && config.properties.v100_ble_name.default_value != null) {//v1.0.0 - v1.0.1 - v1.0.2 - v1.0.3
                        jalnotorTag.properties.naming.name = InteroperableTagFactory.getPropertyFromJsonField(config.properties.v100_ble_name, values.v100_ble_name);
                    }
                    if (config.properties.name != null && config.properties.name.default_value != null) {
                        // The identifier goes through getSynovioInt. GetOldWleFromBaseTag writes
                        // it back as six uppercase hex digits, for example 4660 as "001234".
                        jalnotorTag.properties.naming.synovioIdentifiant = InteroperableTagFactory.getSynovioInt(InteroperableTagFactory.getPropertyFromJsonField(config.properties.name, values.name));
                    }
                    if (config.properties.v100_id != null && config.properties.v100_id.default_value != null) {//v1.0.0 - v1.0.1 - v1.0.2 - v1.0.3
                        jalnotorTag.properties.naming.synovioIdentifiant = InteroperableTagFactory.getSynovioInt(InteroperableTagFactory.getPropertyFromJsonField(config.properties.v100_id, values.v100_id));
                    }
                    // The config form has no iBeacon, Eddystone, MAC, LoRa or manufacturer fields,
                    // so every one of them is cleared.
                    jalnotorTag.properties.naming.iBeaconUUID = null;
                    jalnotorTag.properties.naming.iBeaconMajor = null;
                    jalnotorTag.properties.naming.iBeaconMinor = null;
                    jalnotorTag.properties.naming.eddystoneNID = null;
                    jalnotorTag.properties.naming.eddystoneBID = null;
                    jalnotorTag.properties.naming.virtualMacAddress = null;
                    jalnotorTag.properties.naming.loraDevEUI = null;
                    jalnotorTag.properties.naming.manufacturerData = null;

                    // A fresh list each time. The Synovio protocol is added before the emulated
                    // BLE one, and both are added even when none of their fields are found.
                    jalnotorTag.properties.appProtocols = new List<JalnotorBaseAppProtocole>();
                    #region appProtocole synovio
                    /*
                     * V0.0.0 à V1.2.2 - TagNrls
                     * V1.2.3+ - Mobile à HC -> Hautacuité
                     * V1.4.2+ - Mobile+ à MobileHC -> HautacuitéCellulaire
                     * 
                     * 
                     * V1.4.8, V1.4.9, V1.4.10, V1.4.11 - Mobile+ à MobileAS
                     * 
                     * ...
                     * 
                     * v1.5.13 : Mobile à Mobile+
                     * v1.5.13 : Mobile+ à MobileHC
                     * v1.5.13 : MobileHC à MobileAS
                     * 
                     * v1.5.18 : Mobile à MobileHC
                     * v1.5.18 : MobileHC à MobileAS
                     * 
                     * Firmware v1.5.18 : MobileAS --> DeviceNodeRole --> remplacé par SensorR et SensorNR impossible dans l’app
                     * 
                    */
                    RenroRioAppProtocole synovioProtocol = new RenroRioAppProtocole();
                    synovioProtocol.format = ProtocolFormat.Synovio;
                    if (config.properties.networkID != null && config.properties.networkID.default_value != null) {
                        // Address and channel read the snake_case values fields network_id and
                        // network_channel while reading the camelCase config entries. Both go
                        // through getSynovioInt, and the v100_add and v100_chan entries override
                        // them when present.
                        synovioProtocol.NetworkAddress = InteroperableTagFactory.getSynovioInt(InteroperableTagFactory.getPropertyFromJsonField(config.properties.networkID, values.network_id));
                    }
                    if (config.properties.v100_add != null && config.properties.v100_add.default_value != null) {//v1.0.0 - v1.0.1 - v1.0.2 - v1.0.3
                        synovioProtocol.NetworkAddress = InteroperableTagFactory.getSynovioInt(InteroperableTagFactory.getPropertyFromJsonField(config.properties.v100_add, values.v100_add));
                    }
                    if (config.properties.networkChannel != null && config.properties.networkChannel.default_value != null) {
                        synovioProtocol.NetworkChannel = InteroperableTagFactory.getSynovioInt(InteroperableTagFactory.getPropertyFromJsonField(config.properties.networkChannel, values.network_channel));
                    }
                    if (config.properties.v100_chan != null && config.properties.v100_chan.default_value != null) {//v1.0.0 - v1.0.1 - v1.0.2 - v1.0.3
                        synovioProtocol.NetworkChannel = InteroperableTagFactory.getSynovioInt(InteroperableTagFactory.getPropertyFromJsonField(config.properties.v100_chan, values.v100_chan));
                    }
                    // v100_class is copied without getSynovioInt, while v101_class goes through
                    // it. This matches GetOldWleFromBaseTag, which stores v100_class as an integer
                    // and v101_class as two hex digits. The v101 test runs last, so it wins if
                    // both exist.
                    if (config.properties.v100_class != null && config.properties.v100_class.default_value != null) {//v1.0.0 - v1.0.1 - v1.0.2 - v1.0.3
                        synovioProtocol.NetworkClass = InteroperableTagFactory.getPropertyFromJsonField(config.properties.v100_class, values.v100_class);
                    }
                    if (config.properties.v101_class != null && config.properties.v101_class.default_value != null) {
                        synovioProtocol.NetworkClass = InteroperableTagFactory.getSynovioInt(InteroperableTagFactory.getPropertyFromJsonField(config.properties.v101_class, values.v101_class));
                    }
                    // The newer role needs noderole, nodeRoleFlag and mode, each with a default.
                    // The 1.0.x role needs v100_role and mode. Both branches share the same mode
                    // entry, and the 1.0.x branch runs last, so it overrides the other when both
                    // match.
                    if (config.properties.noderole != null && config.properties.nodeRoleFlag != null && config.properties.mode != null && config.properties.noderole.default_value != null && config.properties.nodeRoleFlag.default_value != null && config.properties.mode.default_value != null) {
                        // Combines role code, role flag and mode into one NetworkRoles value. The
                        // item list comes from the mode range, and init and value come from the
                        // defaults and the current values.
                        synovioProtocol.NetworkRole = getNetworkRole(config.properties.noderole, config.properties.nodeRoleFlag, config.properties.mode, values.node_role, values.node_role_flag, values.mode);
                    }
                    if (config.properties.v100_role != null && config.properties.mode != null && config.properties.v100_role.default_value != null && config.properties.mode.default_value != null) {//v1.0.0 - v1.0.1 - v1.0.2 - v1.0.3
                        synovioProtocol.NetworkRole = getNetworkRole(config.properties.v100_role, config.properties.mode, values.v100_role, values.mode);
                    }

                    jalnotorTag.properties.appProtocols.Add(synovioProtocol);
                    #endregion
                    #region appProtocole ble emulé
                    JalnotorBleEmulatedAppProtocol bleEmulatedProtocol = new JalnotorBleEmulatedAppProtocol();
                    bleEmulatedProtocol.format = ProtocolFormat.BluetoothEmulacted;
                    // bleAdv and v100_ble_enabe both fill EnableBleEmulated. The later v100 check
                    // wins, like the other v100 pairs.
                    if (config.properties.bleAdv != null && config.properties.bleAdv.default_value != null) {
                        bleEmulatedProtocol.EnableBleEmulated = InteroperableTagFactory.getPropertyFromJsonField(config.properties.bleAdv, values.bleAdv);
                    }
                    if (config.properties.v100_ble_enabe != null && config.properties.v100_ble_enabe.default_value != null) {//v1.0.0 - v1.0.1 - v1.0.2 - v1.0.3
                        bleEmulatedProtocol.EnableBleEmulated = InteroperableTagFactory.getPropertyFromJsonField(config.properties.v100_ble_enabe, values.v100_ble_enabe);
                    }
                    if (config.properties.advRec != null && config.properties.advRec.default_value != null) {
                        // The advertising period takes the getTimeMs step, like the emission
                        // periods. The reverse direction divides by 1000.
                        bleEmulatedProtocol.PeriodBleEmulated = InteroperableTagFactory.getTimeMs(InteroperableTagFactory.getPropertyFromJsonField(config.properties.advRec, values.advRec));
                    }
                    if (config.properties.v100_ble_adverting_interval != null && config.properties.v100_ble_adverting_interval.default_value != null) {//v1.0.0 - v1.0.1 - v1.0.2 - v1.0.3
                        bleEmulatedProtocol.PeriodBleEmulated = InteroperableTagFactory.getTimeMs(InteroperableTagFactory.getPropertyFromJsonField(config.properties.v100_ble_adverting_interval, values.v100_ble_adverting_interval));
                    }
                    if (config.properties.power != null && config.properties.power.default_value != null) {
                        // Power is copied as a generic property without conversion, from power or
                        // from v100_ble_power.
                        bleEmulatedProtocol.ProtocolTxPower = InteroperableTagFactory.getPropertyFromJsonField(config.properties.power, values.power);
                    }
                    if (config.properties.v100_ble_power != null && config.properties.v100_ble_power.default_value != null) {//v1.0.0 - v1.0.1 - v1.0.2 - v1.0.3
                        bleEmulatedProtocol.ProtocolTxPower = InteroperableTagFactory.getPropertyFromJsonField(config.properties.v100_ble_power, values.v100_ble_power);
                    }
                    //eau -> cf InteroperableTagBluetoothWrapper
                    bleEmulatedProtocol.FormatBleEmulated = null;
                    // FormatBleEmulated is null in this overload because the config pair carries
                    // no emulated BLE format.
                    jalnotorTag.properties.appProtocols.Add(bleEmulatedProtocol);
                    #endregion
                }
                #endregion

                #region sensor
                // A sensor section is built only when format has a default value.
                // getSensorList(StringValue, string) calls ToString on that default without a null
                // check, so this guard is what keeps the call valid.
                if (config.properties != null && config.properties.format != null && config.properties.format.default_value != null) {
                    jalnotorTag.sensor = new JalnotorBaseSensor();

                    if (config.properties.format != null && config.properties.format.default_value != null) {
                        jalnotorTag.sensor.SimultSensorConfig = new List<JalnotorSensorProperty>();
                        // Recognised enumeration entries become sensor properties. The one equal
                        // to values.format is active and the one equal to the default is the
                        // default.
                        jalnotorTag.sensor.SimultSensorConfig.AddRange(getSensorList(config.properties.format, values.format));
                    }
                    //eau
                    jalnotorTag.sensor.SensorMeasPeriod = null;
                    jalnotorTag.sensor.SensorMeasPeriod2 = null;
                    jalnotorTag.sensor.AccLatency = null;
                    jalnotorTag.sensor.MagLatency = null;
                    // Unlike the TagWle overload, the config form has no PIR level, so it is
                    // cleared here.
                    jalnotorTag.sensor.PirSensivityLevel = null;
                    //eau
                    jalnotorTag.sensor.TdRangeMode = null;
                    jalnotorTag.sensor.DotRssiLevel = null;
                    jalnotorTag.sensor.DotActivationDelay = null;
                    jalnotorTag.sensor.DotDisableDelay = null;
                    jalnotorTag.sensor.DotResetTime = null;

                    //binary
                    jalnotorTag.sensor.BinarySensorHoldEnable = null;
                    jalnotorTag.sensor.BinarySensorHoldDuration = null;
                    jalnotorTag.sensor.BinarySensorMinimalDurationEnable = null;
                    jalnotorTag.sensor.BinarySensorMinimalDurationValue = null;

                    jalnotorTag.sensor.SensorAverageDepth = null;
                }
                #endregion

                #region intelligent mode
                // Intelligent mode exists when accThres or v100_threshold carries a default.
                // Either one alone is enough.
                if (config.properties != null && ((config.properties.accThres != null && config.properties.accThres.default_value != null) || (config.properties.v100_threshold != null && config.properties.v100_threshold.default_value != null))) {        
                    jalnotorTag.intelligentMode = new JalnotorBaseIntelligentMode();

                    jalnotorTag.intelligentMode.DataTransmitMode = null;
                    jalnotorTag.intelligentMode.EventTxTimeMs = null;
                    jalnotorTag.intelligentMode.SensorEdgeDetectDT1 = null;
                    jalnotorTag.intelligentMode.SensorEdgeDetectDT2 = null;
                    jalnotorTag.intelligentMode.DTSensorInfoDetect = null;
                    if (config.properties.accThres != null && config.properties.accThres.default_value != null) {
                        // Both thresholds go through getAccThreshInt. The later v100 test
                        // overrides accThres when both exist. GetOldWleFromBaseTag encodes the
                        // threshold back as four hex digits.
                        jalnotorTag.intelligentMode.SensorThreshold01 = InteroperableTagFactory.getAccThreshInt(InteroperableTagFactory.getPropertyFromJsonField(config.properties.accThres, values.accThres));
                    }
                    if (config.properties.v100_threshold != null && config.properties.v100_threshold.default_value != null) {//v1.0.0 - v1.0.1 - v1.0.2 - v1.0.3
                        jalnotorTag.intelligentMode.SensorThreshold01 = InteroperableTagFactory.getAccThreshInt(InteroperableTagFactory.getPropertyFromJsonField(config.properties.v100_threshold, values.v100_threshold));
                    }
                    jalnotorTag.intelligentMode.SensorThreshold02 = null;
                    jalnotorTag.intelligentMode.TimerCounterEnable = null;
                    jalnotorTag.intelligentMode.TimerDatalogMinimumPeriod = null;

                    #region alarmes
                    // As in the TagWle overload, alarm is cleared only when intelligent mode is
                    // built.
                    jalnotorTag.alarm = null;
                    #endregion
                }
                #endregion

                #region production
                // Sections without a Synovio counterpart are cleared whenever both inputs are
                // given.
                jalnotorTag.production = null;
                #endregion
                #region calibration
                jalnotorTag.calibration = null;
                #endregion
                #region dataLogger
                jalnotorTag.dataLogger = null;
                #endregion
                #region security
                jalnotorTag.security = null;
                #endregion
                #region customFrame
                jalnotorTag.customFrame = null;
                #endregion

            }
            return jalnotorTag;
        }

        /// <summary>
        /// Renvois un tag en format V110 à partir d'un tag interoperable.
        /// </summary>
        /// <param name="tagBase">Le tag interoperable.</param>
        /// <returns>Un tag Synovio de version V110.</returns>
        public static TagWle GetWleFromBaseTag(JalnotorBaseTag tagBase) {
            // A null tagBase gives an empty TagWle. Otherwise properties is always created, even
            // when tagBase.properties is null, so later sections can write into it.
            TagWle tag = new TagWle();
            if (tagBase != null) {
                #region info
                if (tagBase.header != null) {
                    // The header block must come first: the role and format conversions below read
                    // tag.title and tag.info, and without a header both stay unset when those
                    // calls are made.
                    tag.title = tagBase.header.versionFirmware;
                    // info does not come from the interoperable tag. It is set to the factory's
                    // Synovio info key whenever a header exists.
                    tag.info = TagWleFactory.KEY_SYNOVIO_INFO;
                    tag.FW_RS = tagBase.header.releaseState;
                }
                #endregion
                #region properties
                tag.properties = new TagWle.Properties();

                if (tagBase.properties != null) {
                    if (tagBase.properties.isEnable.HasValue) {
                        // EN is rebuilt with init 0 and value 1 for true or 0 for false. A missing
                        // isEnable leaves EN absent rather than false.
                        tag.properties.EN = new JsonField() {
                            init = 0, value = tagBase.properties.isEnable.Value ? 1 : 0
                        };
                    }
                    if (tagBase.properties.TxEmitPeriod01 != null) {
                        // Periods go back through getJsonFieldFromProperty and then
                        // getTimeSecondsInt, mirroring the getTimeMs step in GetBaseTag.
                        tag.properties.Pmax = InteroperableTagFactory.getTimeSecondsInt(InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.TxEmitPeriod01));
                    }
                    if (tagBase.properties.TxEmitPeriod02 != null) {
                        tag.properties.Pmin = InteroperableTagFactory.getTimeSecondsInt(InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.TxEmitPeriod02));
                    }

                    #region naming
                    // Naming is optional here. Only the fields TagWle knows are copied, and
                    // Eddystone, MAC, LoRa and manufacturer data are dropped.
                    if (tagBase.properties.naming != null) {
                        if (tagBase.properties.naming.name != null) {
                            tag.properties.Name = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.name);
                        }
                        if (tagBase.properties.naming.synovioIdentifiant != null) {
                            tag.properties.Id = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.synovioIdentifiant);
                        }
                        if (tagBase.properties.naming.iBeaconUUID != null) {
                            tag.properties.UUID = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.iBeaconUUID);
                        }
                        if (tagBase.properties.naming.iBeaconMajor != null) {
                            tag.properties.Major = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.iBeaconMajor);
                        }
                        if (tagBase.properties.naming.iBeaconMinor != null) {
                            tag.properties.Minor = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.iBeaconMinor);
                        }
                    }
                    #endregion
                    #region appProtocoles
                    // Protocols are matched by type, so their order in the list is irrelevant. If
                    // two entries share a type, the later one overwrites the fields set by the
                    // earlier one.
                    if (tagBase.properties.appProtocols != null) {
                        foreach (JalnotorBaseAppProtocole protocole in tagBase.properties.appProtocols) {

                            #region appProtocole synovio
                            if (protocole is RenroRioAppProtocole synovio) {
                                if (synovio.NetworkAddress != null) {
                                    tag.properties.Add = InteroperableTagFactory.getJsonFieldFromProperty(synovio.NetworkAddress);
                                }
                                if (synovio.NetworkChannel != null) {
                                    tag.properties.Chan = InteroperableTagFactory.getJsonFieldFromProperty(synovio.NetworkChannel);
                                }
                                if (synovio.NetworkClass != null) {
                                    tag.properties.Class = InteroperableTagFactory.getJsonFieldFromProperty(synovio.NetworkClass);
                                }
                                if (synovio.NetworkRole != null) {
                                    // The role is translated back to Synovio strings by
                                    // getWleRole, which chooses the spelling from the version in
                                    // tag.title. For a title outside the 2.0.0, 2.1.x and 2.2.x
                                    // keys, the role items are empty and init and value stay
                                    // unset.
                                    tag.properties.Role = getWleRole(InteroperableTagFactory.getJsonFieldFromProperty(synovio.NetworkRole), tag.title, tag.info);
                                }
                            }
                            #endregion
                            #region appProtocole ble emulé
                            else if (protocole is JalnotorBleEmulatedAppProtocol bleEmu) {
                                if (bleEmu.EnableBleEmulated != null) {
                                    tag.properties.EB = InteroperableTagFactory.getJsonFieldFromProperty(bleEmu.EnableBleEmulated);
                                }
                                if (bleEmu.PeriodBleEmulated != null) {
                                    tag.properties.Rec = InteroperableTagFactory.getTimeSecondsInt(InteroperableTagFactory.getJsonFieldFromProperty(bleEmu.PeriodBleEmulated));
                                }
                                if (bleEmu.FormatBleEmulated != null) {
                                    // The emulated BLE format is rebuilt by
                                    // InteroperableTagBluetoothWrapper.getFormat, with title and
                                    // info as context.
                                    tag.properties.BleFormat = InteroperableTagBluetoothWrapper.getFormat(bleEmu.FormatBleEmulated, tag.title, tag.info); 
                                }
                                if (bleEmu.ProtocolTxPower != null) {
                                    tag.properties.Pwr = InteroperableTagFactory.getJsonFieldFromProperty(bleEmu.ProtocolTxPower);
                                }
                            }
                            #endregion
                        }
                    }
                    #endregion
                }
                #endregion

                #region sensor
                if (tagBase.sensor != null) {
                    if (tagBase.sensor.SimultSensorConfig != null) {
                        // getWleFormat turns each sensor entry into its Synovio string for this
                        // title. It also sets value from the active entry and init from the
                        // default entry.
                        tag.properties.Format = getWleFormat(tagBase.sensor.SimultSensorConfig, tag.title, tag.FW_RS);
                    }
                    if (tagBase.sensor.PirSensivityLevel != null) {
                        tag.properties.Level = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.PirSensivityLevel);
                    }
                }
                #endregion

                #region intelligentMode
                if (tagBase.intelligentMode != null) {
                    if (tagBase.intelligentMode.SensorThreshold01 != null) {
                        // Only SensorThreshold01 has a TagWle field. The other intelligent-mode
                        // fields are dropped.
                        tag.properties.Thres = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.intelligentMode.SensorThreshold01);
                    }
                }
                #endregion
            }
            // Also returned, empty, when tagBase is null.
            return tag;
        }

        /// <summary>
        /// Renvois un tag en format V100 à partir d'un tag interoperable.
        /// </summary>
        /// <param name="tagBase">Le tag interoperable.</param>
        /// <returns>Un tag Synovio de version V100.</returns>
        public static Tuple<TagWleConfig, TagWleValues> GetOldWleFromBaseTag(JalnotorBaseTag tagBase) {
            // Everything runs inside one try block. Any exception, for example int.Parse on a
            // missing minimum or an unexpected value type, makes the method return a pair of nulls
            // instead of a partly filled result.
            try {
                // A header is required because the firmware version in it chooses both the factory
                // templates and every v100 versus newer branch below.
                if (tagBase != null && tagBase.header != null) {
                    
                    TagWleConfig config = TagWleFactory.getInstance().createConfigInstance(tagBase.header.versionFirmware);
                    // The factory result is cast to TagWleValues. If the factory returns another
                    // type, the cast throws and the catch turns the call into a pair of nulls.
                    TagWleValues values = (TagWleValues)TagWleFactory.getInstance().createInstance(tagBase.header.versionFirmware);

                    #region titre
                    // Title holds the version string that every branch below compares with the
                    // KEY_VERSION_1_0_x_ID keys. A match selects the v100_ fields; anything else
                    // selects the newer ones.
                    config.Title = tagBase.header.versionFirmware;
                    #endregion

                    // config.properties is replaced with a fresh TagWleProperties. Later steps
                    // write into enable, v100_id, name, v100_ble_name, bleName, networkID,
                    // networkChannel, v100_add, v100_chan, bleAdv, accThres and v100_threshold
                    // without creating them. Whichever of these is null in a new TagWleProperties
                    // ends the conversion in the catch when its branch runs.
                    config.properties = new TagWleProperties();
                    if (tagBase.properties != null) {
                        // The enable default is forced to false whatever the interoperable
                        // default. Only the current value comes from isEnable.
                        config.properties.enable.setDefaultValue(false);
                        if (tagBase.properties.isEnable.HasValue) {
                            values.enable = tagBase.properties.isEnable.Value;
                        }

                        if(tagBase.properties.TxEmitPeriod01 != null) {
                            // Limits and default are parsed from text and divided by 1000 with
                            // integer division; a part that does not parse becomes 0. For example,
                            // init 60000 gives 60 and 1500 gives 1.
                            IntegerValue pmax = new IntegerValue() {
                                minimum = int.TryParse(tagBase.properties.TxEmitPeriod01.minimum.ToString(), out int mini) ? System.Convert.ToInt32(mini / 1000) : 0,
                                maximum = int.TryParse(tagBase.properties.TxEmitPeriod01.maximum.ToString(), out int maxi) ? System.Convert.ToInt32(maxi / 1000) : 0,
                                default_value = int.TryParse(tagBase.properties.TxEmitPeriod01.init.ToString(), out int init)? System.Convert.ToInt32(init / 1000) : 0
                            };
                            // The same IntegerValue goes to v100_pmax for 1.0.x titles and to
                            // period for every other title, and the current value follows it.
                            if (config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_0_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_1_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_2_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_3_ID)) { //v100
                                if (int.TryParse(tagBase.properties.TxEmitPeriod01.value.ToString(), out int pmaxv100)) {
                                    values.v100_pmax = System.Convert.ToInt32(pmaxv100 / 1000);
                                }
                                config.properties.v100_pmax = pmax;
                            } else {
                                if (int.TryParse(tagBase.properties.TxEmitPeriod01.value.ToString(), out int period)) {
                                    values.period = System.Convert.ToInt32(period / 1000);
                                }
                                config.properties.period = pmax;
                            }
                        }
                        if (tagBase.properties.TxEmitPeriod02 != null) {
                            // The second period is written only when its type is Int, and only
                            // into the v100_pmin fields, whatever the version. Its limits use
                            // int.Parse, so a null or non-numeric minimum, maximum or init throws
                            // and the catch takes over.
                            if (tagBase.properties.TxEmitPeriod02.type.Equals(PropertyType.Int)) {

                                if (int.TryParse(tagBase.properties.TxEmitPeriod02.value.ToString(), out int pmin)) {
                                    values.v100_pmin = System.Convert.ToInt32(pmin / 1000);
                                }
                                config.properties.v100_pmin = new IntegerValue() {
                                    minimum = System.Convert.ToInt32(int.Parse(tagBase.properties.TxEmitPeriod02.minimum.ToString()) / 1000),
                                    maximum = System.Convert.ToInt32(int.Parse(tagBase.properties.TxEmitPeriod02.maximum.ToString()) / 1000),
                                    default_value = System.Convert.ToInt32(int.Parse(tagBase.properties.TxEmitPeriod02.init.ToString()) / 1000)
                                };
                            }
                        }

                        if (tagBase.properties.naming != null) {
                            if (tagBase.properties.naming.synovioIdentifiant != null) {
                                // An integer identifier is written as six uppercase hex digits,
                                // for example 4660 as "001234". Value and default are each skipped
                                // when they are null or do not parse.
                                if (tagBase.properties.naming.synovioIdentifiant.type.Equals(PropertyType.Int)) {
                                    if (config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_0_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_1_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_2_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_3_ID)) { //v100
                                        if (tagBase.properties.naming.synovioIdentifiant.value != null && int.TryParse(tagBase.properties.naming.synovioIdentifiant.value.ToString(), out int id)) {
                                            values.v100_id = id.ToString("X6");
                                        }
                                        if (tagBase.properties.naming.synovioIdentifiant.init != null && int.TryParse(tagBase.properties.naming.synovioIdentifiant.init.ToString(), out int idInit)) {
                                            config.properties.v100_id.default_value = idInit.ToString("X6");
                                        }
                                    } else {
                                        if (tagBase.properties.naming.synovioIdentifiant.value != null && int.TryParse(tagBase.properties.naming.synovioIdentifiant.value.ToString(), out int id)) {
                                            values.name = id.ToString("X6");
                                        }

                                        if (tagBase.properties.naming.synovioIdentifiant.init != null && int.TryParse(tagBase.properties.naming.synovioIdentifiant.init.ToString(), out int idInit)) {
                                            config.properties.name.default_value = idInit.ToString("X6");
                                        }
                                    }
                                }
                            }
                            if (tagBase.properties.naming.name != null) {
                                // A string name is copied as text. init is stored as default_value
                                // unchanged, without a string conversion or null check.
                                if (tagBase.properties.naming.name.type.Equals(PropertyType.String)) {
                                    if (config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_0_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_1_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_2_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_3_ID)) { //v100
                                        if (tagBase.properties.naming.name.value != null) {
                                            values.v100_ble_name = tagBase.properties.naming.name.value.ToString(); 
                                        }
                                        config.properties.v100_ble_name.default_value = tagBase.properties.naming.name.init;
                                    } else {
                                        if (tagBase.properties.naming.name.value != null) {
                                            values.bleName = tagBase.properties.naming.name.value.ToString();
                                        }
                                        config.properties.bleName.default_value = tagBase.properties.naming.name.init;
                                    }
                                }
                            }
                        }
                        if (tagBase.properties.appProtocols != null) {
                            // Each protocol is matched by type. The Synovio and emulated BLE
                            // branches each split again on the 1.0.x titles.
                            foreach (JalnotorBaseAppProtocole protocole in tagBase.properties.appProtocols) {
                                #region synovio app
                                if (protocole is RenroRioAppProtocole synovio) {
                                    if (config.Title == TagWleFactory.KEY_VERSION_1_0_0_ID || config.Title == TagWleFactory.KEY_VERSION_1_0_1_ID ||   config.Title == TagWleFactory.KEY_VERSION_1_0_2_ID || config.Title == TagWleFactory.KEY_VERSION_1_0_3_ID) {
                                        if (synovio.NetworkAddress != null) {
                                            if (synovio.NetworkAddress.value != null && int.TryParse(synovio.NetworkAddress.value.ToString(), out int id)) {
                                                // On 1.0.x titles the address is written as six hex
                                                // digits, and the channel at 673 as two, for example
                                                // channel 11 as "0B".
                                                values.v100_add = id.ToString("X6");
                                            }
                                            if (synovio.NetworkAddress.init != null && int.TryParse(synovio.NetworkAddress.init.ToString(), out int idInit)) {
                                                config.properties.v100_add.default_value = idInit.ToString("X6");
                                            }
                                        }
                                        if (synovio.NetworkChannel != null) {
                                            if (synovio.NetworkChannel.value != null && int.TryParse(synovio.NetworkChannel.value.ToString(), out int chan)) {
                                                values.v100_chan = chan.ToString("X2");
                                            }
                                            if (synovio.NetworkChannel.init != null && int.TryParse(synovio.NetworkChannel.init.ToString(), out int chanInit)) {
                                                config.properties.v100_chan.default_value = chanInit.ToString("X2");
                                            }
                                        }

                                        // Only 1.0.0 stores the class as a plain integer, with
                                        // limits parsed by int.Parse. 1.0.1 to 1.0.3 use two hex
                                        // digits and an enumeration instead.
                                        if (config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_0_ID)) { //v1.0.0
                                            if (synovio.NetworkClass != null) {
                                                if (int.TryParse(synovio.NetworkClass.value.ToString(), out int @c)) {
                                                    values.v100_class = c;
                                                }
                                                config.properties.v100_class = new IntegerValue() {
                                                    minimum = int.Parse(synovio.NetworkClass.minimum.ToString()),
                                                    maximum = int.Parse(synovio.NetworkClass.maximum.ToString()),
                                                    default_value = int.Parse(synovio.NetworkClass.init.ToString())
                                                };
                                            }
                                        } else { //v1.0.1 - v1.0.2 - v1.0.3
                                            if (synovio.NetworkClass != null && synovio.NetworkClass.value != null && int.TryParse(synovio.NetworkClass.value.ToString(), out int chan)) {
                                                values.v101_class = chan.ToString("X2");
                                            }
                                            if(synovio.NetworkClass != null && synovio.NetworkClass.init != null && synovio.NetworkClass.items!= null) {
                                                // The default stays string.Empty when init does not
                                                // parse. Items that are null or not integers are
                                                // skipped, so items 1, 12 and "x" give the
                                                // enumeration "01", "0C".
                                                string initVal = string.Empty;
                                                List<object> items = new List<object>();
                                                if(int.TryParse(synovio.NetworkClass.init.ToString(), out int chanInit)) {
                                                    initVal = chanInit.ToString("X2");
                                                }
                                                foreach (object item in synovio.NetworkClass.items) {
                                                    if(item!=null && int.TryParse(item.ToString(), out int itemVal)) {
                                                        items.Add(itemVal.ToString("X2"));
                                                    }
                                                }
                                                config.properties.v101_class = new StringValue() {
                                                    default_value = initVal,
                                                    enumeration = items
                                                };
                                            }
                                        }

                                        if (synovio.NetworkRole != null) {
                                            // The 1.0.x role layout has no role flag.
                                            // getSynovioConfigRoleV100 returns role config, mode
                                            // config, RTLS config, then the role code, mode and
                                            // RTLS flag, in that order.
                                            var v100Config = getSynovioConfigRoleV100(synovio.NetworkRole);
                                            config.properties.v100_role = v100Config.Item1;
                                            config.properties.mode = v100Config.Item2;
                                            config.properties.v101_en_rtls = v100Config.Item3;
                                            values.v100_role = v100Config.Item4;
                                            values.mode = v100Config.Item5;
                                            values.enableRtls = v100Config.Item6;
                                        }
                                    } else {
                                        // Newer titles write address and channel to the networkID
                                        // and networkChannel entries, using the same six- and
                                        // two-digit hex encodings as the 1.0.x fields.
                                        if (synovio.NetworkAddress != null) {
                                            if (synovio.NetworkAddress.value != null && int.TryParse(synovio.NetworkAddress.value.ToString(), out int id)) {
                                                values.network_id = id.ToString("X6");
                                            }
                                            if (synovio.NetworkAddress.init != null && int.TryParse(synovio.NetworkAddress.init.ToString(), out int idInit)) {
                                                config.properties.networkID.default_value = idInit.ToString("X6");
                                            }
                                        }
                                        if (synovio.NetworkChannel != null) {
                                            if (synovio.NetworkChannel.value != null && int.TryParse(synovio.NetworkChannel.value.ToString(), out int chan)) {
                                                values.network_channel = chan.ToString("X2");
                                            }
                                            if (synovio.NetworkChannel.init != null && int.TryParse(synovio.NetworkChannel.init.ToString(), out int chanInit)) {
                                                config.properties.networkChannel.default_value = chanInit.ToString("X2");
                                            }
                                        }
                                        if (synovio.NetworkRole != null) {
                                            // getSynovioConfigRole returns eight parts. Because
                                            // Tuple can hold only seven items before TRest, the
                                            // eighth element, the RTLS flag, is nested and read
                                            // through Rest.Item1.
                                            var newConfig = getSynovioConfigRole(synovio.NetworkRole);
                                            config.properties.noderole = newConfig.Item1;
                                            config.properties.nodeRoleFlag = newConfig.Item2;
                                            config.properties.mode = newConfig.Item3;
                                            config.properties.rtls = newConfig.Item4;
                                            values.node_role = newConfig.Item5;
                                            values.node_role_flag = newConfig.Item6;
                                            values.mode = newConfig.Item7;
                                            values.rtls = newConfig.Rest.Item1;
                                        }
                                    }
                                }
                                #endregion
                                #region Ble emulated app
                                else if (protocole is JalnotorBleEmulatedAppProtocol bleEmu) {
                                    // On 1.0.x titles, the enable, period and power settings are
                                    // stored as integers with limits. Their minimum, maximum and
                                    // init go through int.Parse, so any missing one throws into
                                    // the catch.
                                    if (config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_0_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_1_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_2_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_3_ID)) { //v100
                                        if (bleEmu.EnableBleEmulated != null) { 
                                            if (int.TryParse(bleEmu.EnableBleEmulated.value.ToString(), out int enable)){
                                                values.v100_ble_enabe = enable;
                                            }
                                            config.properties.v100_ble_enabe = new IntegerValue() {
                                                minimum = int.Parse(bleEmu.EnableBleEmulated.minimum.ToString()),
                                                maximum = int.Parse(bleEmu.EnableBleEmulated.maximum.ToString()),
                                                default_value = int.Parse(bleEmu.EnableBleEmulated.init.ToString())
                                            };
                                        }
                                        if (bleEmu.PeriodBleEmulated != null) {
                                            if (int.TryParse(bleEmu.PeriodBleEmulated.value.ToString(), out int interval)) {
                                                // The period is divided by 1000 with integer
                                                // division, the same way as the emission periods;
                                                // 2500 becomes 2.
                                                values.v100_ble_adverting_interval = System.Convert.ToInt32(interval / 1000);
                                            }
                                            config.properties.v100_ble_adverting_interval = new IntegerValue() {
                                                minimum = System.Convert.ToInt32(int.Parse(bleEmu.PeriodBleEmulated.minimum.ToString()) / 1000),
                                                maximum = System.Convert.ToInt32(int.Parse(bleEmu.PeriodBleEmulated.maximum.ToString()) / 1000),
                                                default_value = System.Convert.ToInt32(int.Parse(bleEmu.PeriodBleEmulated.init.ToString()) / 1000)
                                            };
                                        }
                                        if (bleEmu.ProtocolTxPower != null) {
                                            if (int.TryParse(bleEmu.ProtocolTxPower.value.ToString(), out int power)) {
                                                values.v100_ble_power = power;
                                            }
                                            // The allowed power levels are copied into a new list.
                                            // A null items makes the List constructor throw, which
                                            // ends in the catch.
                                            config.properties.v100_ble_power = new IntegerValue() {
                                                enumeration = new List<object>(bleEmu.ProtocolTxPower.items),
                                                default_value = int.Parse(bleEmu.ProtocolTxPower.init.ToString())
                                            };
                                        }
                                    } else {
                                        if (bleEmu.EnableBleEmulated != null) {
                                            // Newer titles accept the enable value only when it is
                                            // a boolean. A numeric value leaves bleAdv untouched,
                                            // including its default.
                                            if (bleEmu.EnableBleEmulated.value is bool) {
                                                config.properties.bleAdv.setDefaultValue(false);
                                                values.bleAdv = (bool)bleEmu.EnableBleEmulated.value;
                                            }
                                        }
                                        if (bleEmu.PeriodBleEmulated != null) {
                                            if (int.TryParse(bleEmu.PeriodBleEmulated.value.ToString(), out int interval)) {
                                                values.advRec = System.Convert.ToInt32(interval / 1000);
                                            }
                                            // Unlike the 1.0.x branch, the period value and limits
                                            // go to advRec, with the same division by 1000.
                                            config.properties.advRec = new IntegerValue() {
                                                minimum = System.Convert.ToInt32(int.Parse(bleEmu.PeriodBleEmulated.minimum.ToString()) / 1000),
                                                maximum = System.Convert.ToInt32(int.Parse(bleEmu.PeriodBleEmulated.maximum.ToString()) / 1000),
                                                default_value = System.Convert.ToInt32(int.Parse(bleEmu.PeriodBleEmulated.init.ToString()) / 1000)
                                            };
                                        }
                                        if (bleEmu.ProtocolTxPower != null) {
                                            if (int.TryParse(bleEmu.ProtocolTxPower.value.ToString(), out int power)) {
                                                values.power = power;
                                            }
                                            config.properties.power = new IntegerValue() {
                                                enumeration = new List<object>(bleEmu.ProtocolTxPower.items),
                                                default_value = int.Parse(bleEmu.ProtocolTxPower.init.ToString())
                                            };
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                    #region sensor
                    // getOldWleFormat returns the format description and the active value
                    // together, and both are stored.
                    if (tagBase.sensor != null && tagBase.sensor.SimultSensorConfig != null) {
                        var newSensorConfig = getOldWleFormat(tagBase.sensor.SimultSensorConfig, config.Title);
                        config.properties.format = newSensorConfig.Item1;
                        values.format = newSensorConfig.Item2;
                    }
                    #endregion
                    #region tresholds
                    if (tagBase.intelligentMode != null) {
                        // Only the first threshold is written back, and only when it has a current
                        // value. Its init is used only if that is also present.
                        if (tagBase.intelligentMode.SensorThreshold01 != null && tagBase.intelligentMode.SensorThreshold01.value != null) {
                            if (config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_0_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_1_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_2_ID) || config.Title.Equals(TagWleFactory.KEY_VERSION_1_0_3_ID)) { //v100
                                if (int.TryParse(tagBase.intelligentMode.SensorThreshold01.value.ToString(), out int thres)) {
                                    // A value of exactly 1000 is written as "0100". Every other
                                    // value is divided by 4 and written as four hex digits, so 200
                                    // gives 50 and then "0032".
                                    values.v100_threshold = (thres == 1000) ? "0100" : ((thres / 4).ToString("X4"));
                                }
                                if (tagBase.intelligentMode.SensorThreshold01.init != null && int.TryParse(tagBase.intelligentMode.SensorThreshold01.init.ToString(), out int thresInit)) {
                                    config.properties.v100_threshold.default_value = (thresInit == 1000) ? "0100" : ((thresInit / 4).ToString("X4"));
                                }
                            } else {
                                if (int.TryParse(tagBase.intelligentMode.SensorThreshold01.value.ToString(), out int thres)) {
                                    // Newer titles use the same encoding as the 1.0.x branch but
                                    // store it in accThres.
                                    values.accThres = (thres == 1000) ? "0100" : ((thres / 4).ToString("X4"));
                                }
                                if (tagBase.intelligentMode.SensorThreshold01.init != null && int.TryParse(tagBase.intelligentMode.SensorThreshold01.init.ToString(), out int thresInit)) {
                                    config.properties.accThres.default_value = (thresInit == 1000) ? "0100" : ((thresInit / 4).ToString("X4"));
                                }
                            }
                        }
                    }
                    #endregion
                    // Reached only when the header exists and no step threw.
                    return new Tuple<TagWleConfig, TagWleValues>(config, values);
                }
            }catch {
                //nothing here
            }
            // Returned when tagBase or its header is null, or when any step above threw.
            return new Tuple<TagWleConfig, TagWleValues>(null, null);
        }

        /// <summary>
        /// Converti une <c>JalnotorSensorProperty</c> en format <c>MovingFormat</c> intéroperable en format Synovio <c>SensorFormats</c>.
        /// </summary>
        /// <param name="field">Une propriété au format <c>MovingFormat</c>.</param>
        /// <returns>Un format<c>SensorFormats</c> défini par le tag Synovio.</returns>
        private static List<JalnotorSensorProperty> getSensorList(JsonField field) {
            // field must be non-null because items is read directly. Items are compared with value
            // and init as text, so numeric and string forms of the same token match. Items the
            // format lookup does not recognise are dropped.
            List<JalnotorSensorProperty> properties = new List<JalnotorSensorProperty>();

            if (field.items != null) {
                foreach (object item in field.items) {
                    // getEnuSensorFormats returns Unknown for non-string items, including null, so
                    // those items are skipped before ToString is called on them.
                    if (getEnuSensorFormats(item) != SensorFormats.Unknown) {
                        bool isActive = false;
                        bool isDefault = false;
                        // If value and init name the same item, that entry is both active and
                        // default. With items A and B and value B, the result has two entries and
                        // only the second is active.
                        if (field.value != null && field.value.ToString().Equals(item.ToString())) {
                            isActive = true;
                        }
                        if (field.init != null && field.init.ToString().Equals(item.ToString())) {
                            isDefault = true;
                        }
                        properties.Add(new JalnotorSensorProperty() {
                            sensor = getEnuSensorFormats(item), isActive = isActive, isDefault = isDefault
                        });
                    }
                }
            }
            return properties;
        }

        /// <summary>
        /// Converti une <c>JalnotorSensorProperty</c> en format <c>SensorFormats</c> intéroperable en format Synovio <c>SensorFormats</c>.
        /// </summary>
        /// <param name="field">Une propriété au format <c>SensorFormats</c>.</param>
        /// <returns>Un format<c>SensorFormats</c> défini par le tag Synovio.</returns>
        private static List<JalnotorSensorProperty> getSensorList(StringValue config, string value) {
            // The foreach casts each enumeration entry to string, so every entry must be a string.
            // Recognised entries are turned into sensor properties as in the JsonField overload.
            List<JalnotorSensorProperty> properties = new List<JalnotorSensorProperty>();

            if (config.enumeration != null) {
                foreach (string item in config.enumeration) {
                    if (getEnuSensorFormats(item) != SensorFormats.Unknown) {
                        bool isActive = false;
                        bool isDefault = false;
                        if (value != null && value.Equals(item)) {
                            isActive = true;
                        }
                        // ToString is called on default_value directly, so callers must check that
                        // it is not null. GetBaseTag does so before calling.
                        if (config.default_value.ToString() != null && config.default_value.ToString().Equals(item)) {
                            isDefault = true;
                        }
                        properties.Add(new JalnotorSensorProperty() {
                            sensor = getEnuSensorFormats(item), isActive = isActive, isDefault = isDefault
                        });
                    }
                }
            }
            return properties;
        }

        /// <summary>
        /// Converti une liste de format de senseurs <c>SensorFormats</c> en interne à partir d'une liste de <c>JalnotorSensorProperty</c> en format Synovio.
        /// </summary>
        /// <param name="lProperties">La liste à convertir.</param>
        /// <param name="version">La version du tag.</param>
        /// <param name="release">La version de la release du tag dans le cas d'indéterminée pour les versions 2.0.0 à 2.2.4 des releases R00 à R04.</param>
        /// <returns>Une <c>JsonField</c> convertie</returns>
        private static JsonField getWleFormat(List<JalnotorSensorProperty> lProperties, string version, string release) {
            // Each entry is turned into the Synovio string for this version. If several entries
            // are active or default, the last one wins. A null lProperties gives a field with no
            // items.
            JsonField field = new JsonField();
            if (lProperties != null) {
                field.items = new List<object>();
                foreach (JalnotorSensorProperty property in lProperties) {
                    string item = getWleFormatFromEnu(property.sensor, version);
                    // An unmatched format returns null from getWleFormatFromEnu and is still
                    // added, so items keeps one slot per entry.
                    field.items.Add(item);
                    if (property.isActive) {
                        field.value = item;
                    }
                    if (property.isDefault) {
                        field.init = item;
                    }
                }
            }
            return field;
        }

        /// <summary>
        /// Converti une liste de format de senseurs <c>SensorFormats</c> en interne à partir d'une liste de <c>JalnotorSensorProperty</c> en format Synovio.
        /// </summary>
        /// <param name="lProperties">La liste à convertir.</param>
        /// <param name="version">La version du tag.</param>
        /// <returns>Une <c>JsonField</c> convertie</returns>
        private static Tuple<StringValue,string> getOldWleFormat(List<JalnotorSensorProperty> lProperties, string version) {
            // Same mapping as getWleFormat, but into a StringValue plus a separate current value.
            // The value stays null when no entry is active.
            StringValue field = new StringValue();
            string value = null;
            if (lProperties != null) {
                field.enumeration = new List<object>();
                foreach (JalnotorSensorProperty property in lProperties) {
                    string item = getWleFormatFromEnu(property.sensor, version);
                    field.enumeration.Add(item);
                    if (property.isActive) {
                        value = item;
                    }
                    if (property.isDefault) {
                        field.default_value = item;
                    }
                }
            }
            return new Tuple<StringValue, string>(field, value);
        }

        /// <summary>
        /// Renvois une valeur <c>SensorFormats</c> à partir d'une valeur de type <c>Object</c> en format Synovio.
        /// </summary>
        /// <param name="o">La valeur Synovio.</param>
        /// <returns>une valeur <c>SensorFormats</c>.</returns>
        private static SensorFormats getEnuSensorFormats(object o) {
            // Non-string inputs always give Unknown. Keys are tested in order and the first match
            // wins. The three identifier keys all map to Id, and the RHT key maps to the combined
            // T and RH flags.
            if (o is string) {
                #region id
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_ID)) {
                    return SensorFormats.Id;
                }
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_NA)) {
                    return SensorFormats.Id;
                }
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_NO_SENSOR)) {
                    return SensorFormats.Id;
                }
                #endregion
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_T)) {
                    return SensorFormats.T;
                }
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_RHT)) {
                    return SensorFormats.T | SensorFormats.RH;
                }
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MAG)) {
                    return SensorFormats.MAG;
                }
                #region digital in
                // Both spellings of the digital input key, and of the digital output key below,
                // map to the same enum value. getWleFormatFromEnu picks the spelling back from the
                // version.
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IN_DI)) {
                    return SensorFormats.DigiIn;
                }
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_DI_200)) {
                    return SensorFormats.DigiIn;
                }
                #endregion
                #region digital out
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_OUT_DO)) {
                    return SensorFormats.DigiOut;
                }
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_DO_200)) {
                    return SensorFormats.DigiOut;
                }
                #endregion
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_AT)) {
                    return SensorFormats.AT;
                }
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MOV)) {
                    return SensorFormats.MOV;
                }
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_ANG)) {
                    return SensorFormats.ANG;
                }
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_AI)) {
                    return SensorFormats.AnalogIn;
                }
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_T_PROBE)) {
                    return SensorFormats.TProbe;
                }
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_PIR)) {
                    return SensorFormats.PIR;
                }
                if (o.ToString().Equals(TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_TOUCH)) {
                    return SensorFormats.TOUCH;
                }
            }
            return SensorFormats.Unknown;
        }

        /// <summary>
        /// Renvois une valeur en format Synovio à partir d'une valeur <c>SensorFormats</c> .
        /// </summary>
        /// <param name="format">La valeur <c>SensorFormats</c>.</param>
        /// <param name="version">La version du tag.</param>
        /// <returns>une valeur Synovio <c>Object</c>.</returns>
        private static string getWleFormatFromEnu(SensorFormats format, string version) {
            // Id or None gives the NA key for 2.0.0 and the no-sensor key for the 2.1.x and 2.2.x
            // versions listed below. Every other version gets the ID key at 1046.
            if (format.HasFlag(SensorFormats.Id) || format.HasFlag(SensorFormats.None)) {
                if (version.Equals(TagWleFactory.KEY_VERSION_2_0_0)) {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_NA;
                }
            }
            if (format.HasFlag(SensorFormats.Id) || format.HasFlag(SensorFormats.None)) {
                if (version.Equals(TagWleFactory.KEY_VERSION_2_1_0) || version.Equals(TagWleFactory.KEY_VERSION_2_1_1) || version.Equals(TagWleFactory.KEY_VERSION_2_1_2) || version.Equals(TagWleFactory.KEY_VERSION_2_2_0) || version.Equals(TagWleFactory.KEY_VERSION_2_2_1) || version.Equals(TagWleFactory.KEY_VERSION_2_2_2) || version.Equals(TagWleFactory.KEY_VERSION_2_2_4)) {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_NO_SENSOR;
                }
            }
            #region id
            if (format.HasFlag(SensorFormats.Id) || format.HasFlag(SensorFormats.None)) {
                return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_ID;
            }
            #endregion
            // T with RH must be tested before T alone, because HasFlag(T) is also true for the
            // combined value. HasFlag with both flags requires both bits to be set.
            if (format.HasFlag(SensorFormats.T | SensorFormats.RH)) {
                return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_RHT;
            }
            if (format.HasFlag(SensorFormats.T)) {
                return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_T;
            }
            if (format.HasFlag(SensorFormats.MAG)) {
                return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MAG;
            }
            #region digital in
            // Digital input uses the DI_200 spelling for every 2.x version listed and falls
            // through to the IN_DI spelling for any other version. Digital output is handled the
            // same way.
            if (format.HasFlag(SensorFormats.DigiIn)) {
                if (version.Equals(TagWleFactory.KEY_VERSION_2_0_0) || version.Equals(TagWleFactory.KEY_VERSION_2_1_0) || version.Equals(TagWleFactory.KEY_VERSION_2_1_1) || version.Equals(TagWleFactory.KEY_VERSION_2_1_2) || version.Equals(TagWleFactory.KEY_VERSION_2_2_0) || version.Equals(TagWleFactory.KEY_VERSION_2_2_1) || version.Equals(TagWleFactory.KEY_VERSION_2_2_2) || version.Equals(TagWleFactory.KEY_VERSION_2_2_4)) {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_DI_200;
                }
            }
            #endregion
            #region digital out
            if (format.HasFlag(SensorFormats.DigiOut)) {
                if (version.Equals(TagWleFactory.KEY_VERSION_2_0_0) || version.Equals(TagWleFactory.KEY_VERSION_2_1_0) || version.Equals(TagWleFactory.KEY_VERSION_2_1_1) || version.Equals(TagWleFactory.KEY_VERSION_2_1_2) || version.Equals(TagWleFactory.KEY_VERSION_2_2_0) || version.Equals(TagWleFactory.KEY_VERSION_2_2_1) || version.Equals(TagWleFactory.KEY_VERSION_2_2_2) || version.Equals(TagWleFactory.KEY_VERSION_2_2_4)) {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_DO_200;
                }
            }
            #endregion
            #region digital in/out
            if (format.HasFlag(SensorFormats.DigiIn)) {
                return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IN_DI;
            }
            if (format.HasFlag(SensorFormats.DigiOut)) {
                return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_OUT_DO;
            }
            #endregion
            if (format.HasFlag(SensorFormats.AT)) {
                return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_AT;
            }
            if (format.HasFlag(SensorFormats.MOV)) {
                return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MOV;
            }
            if (format.HasFlag(SensorFormats.ANG)) {
                return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_ANG;
            }
            if (format.HasFlag(SensorFormats.AnalogIn)) {
                return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_AI;
            }
            if (format.HasFlag(SensorFormats.TProbe)) {
                return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_T_PROBE;
            }
            if (format.HasFlag(SensorFormats.PIR)) {
                return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_PIR;
            }
            if (format.HasFlag(SensorFormats.TOUCH)) {
                return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_TOUCH;
            }
            // Formats that match no flag give null, which callers store as is.
            return null;
        }

        /// <summary>
        /// Converti une propriété <c>JalnotorPropertyObject</c> en format Synovio <c>JsonField</c> en tant que rôle réseau <c>NetworkRoles</c>.
        /// </summary>
        /// <param name="property">La propriété à convertir.</param>
        /// <returns>La <c>JalnotorPropertyObject</c> convertie.</returns>
        private static JalnotorPropertyObject getNetworkRole(JalnotorPropertyObject property) {
            // Each item, init and value is mapped to a NetworkRoles value. Items map one to one,
            // so unrecognised names stay in the list as Unknown. The user level is copied
            // unchanged.
            JalnotorPropertyObject networkRole = new JalnotorPropertyObject();
            networkRole.type = PropertyType.NetworkRoles;
            if (property.items != null) {
                networkRole.items = new List<object>();
                foreach (object item in property.items) {
                    networkRole.items.Add(getEnuRoles(item));
                }
            }
            if (property.init != null) {
                networkRole.init = getEnuRoles(property.init);
            }
            if (property.value != null) {
                networkRole.value = getEnuRoles(property.value);
            }
            networkRole.user = property.user;
            return networkRole;
        }

        /// <summary>
        /// Converti des propriétés Synovio v2.X <c>JsonField</c> en propriété interne <c>JalnotorPropertyObject</c> en tant que rôle réseau <c>NetworkRoles</c>.
        /// </summary>
        /// <param name="configRole">La config du rôle contenu dans la <c>JsonField</c> a convertir.</param>
        /// <param name="configRoleFlag">La config du flag du rôle contenu dans la <c>JsonField</c> a convertir.</param>
        /// <param name="configMode">La config du mode du rôle contenu dans la <c>JsonField</c> a convertir.</param>
        /// <param name="valuesRole">La valeur du  rôle contenu dans la <c>JsonField</c> a convertir.</param>
        /// <param name="valuesRoleFlag">La valeur du flag du rôle contenu dans la <c>JsonField</c> a convertir.</param>
        /// <param name="valuesMode">La valeur du mode contenus dans la <c>JsonField</c> a convertir.</param>
        /// <returns>La <c>JalnotorPropertyObject</c> convertie.</returns>
        private static JalnotorPropertyObject getNetworkRole(StringValue configRole, StringValue configRoleFlag, IntegerValue configMode, string valuesRole, string valuesRoleFlag, int valuesMode) {
            // The user level is always set to Admin. Items come from the mode range, and value is
            // always set, even when the combination is Unknown.
            JalnotorPropertyObject networkRole = new JalnotorPropertyObject();
            networkRole.type = PropertyType.NetworkRoles;
            networkRole.user = JalnotorSoftwareCommon.Model.Users.EnuUserType.Admin;
            networkRole.items = new List<object>();
            // Every mode from minimum to maximum inclusive is tested, and only 1 to 4 add a role.
            // A range of 1 to 4 gives AnchorLe, MobileLe, MobileASLe and SensorAR; a range of 5 to
            // 9 gives an empty list.
            for (int i = configMode.minimum; i <= configMode.maximum; i++) {
                if (1==i) { //Anchor
                    networkRole.items.Add(NetworkRoles.AnchorLe);
                }else if(2==i) { //Mobile
                    networkRole.items.Add(NetworkRoles.MobileLe);
                }else if (3 == i) { //MobileAS
                    networkRole.items.Add(NetworkRoles.MobileASLe);
                }else if (4 == i) { //SensorAR
                    networkRole.items.Add(NetworkRoles.SensorAR);
                }
            }
            if (configRole.default_value != null && configRoleFlag.default_value != null && configMode.default_value != null) {
                // The default role is decoded only when role, flag and mode defaults all exist.
                // The cast unboxes the mode default to int.
                networkRole.init = getEnuRoles(configRole.default_value.ToString(), (int)configMode.default_value, configRoleFlag.default_value.ToString());
            }
            // getEnuRoles needs a non-null role string, because it calls Equals on it.
            networkRole.value = getEnuRoles(valuesRole, valuesMode, valuesRoleFlag);
            return networkRole;
        }

        /// <summary>
        /// Converti une propriété Synovio v1.X <c>JsonField</c> en propriété interne <c>JalnotorPropertyObject</c> en tant que rôle réseau <c>NetworkRoles</c>.
        /// </summary>
        /// <param name="configRole">La config du rôle contenu dans la <c>JsonField</c> a convertir.</param>
        /// <param name="configMode">La config du mode contenus dans la <c>JsonField</c> a convertir.</param>
        /// <param name="valuesRole">La valeur du rôle contenu dans la <c>JsonField</c> a convertir.</param>
        /// <param name="valuesMode">La valeur du mode contenus dans la <c>JsonField</c> a convertir.</param>
        /// <returns>La <c>JalnotorPropertyObject</c> convertie.</returns>
        private static JalnotorPropertyObject getNetworkRole(StringValue configRole, IntegerValue configMode, string valuesRole, int valuesMode) {
            // The 1.0.x form has no role flag, so roles are decoded from role code and mode alone.
            JalnotorPropertyObject networkRole = new JalnotorPropertyObject();
            networkRole.type = PropertyType.NetworkRoles;
            networkRole.user = JalnotorSoftwareCommon.Model.Users.EnuUserType.Admin;
            // When role and mode enumerations have the same length, they are paired by index. For
            // example, roles "01","02" with modes 4,1 give AnchorLe and MobileLe. Each mode entry
            // must be a boxed int for the cast to succeed.
            if (configRole.enumeration != null && configMode.enumeration != null && configRole.enumeration.Count == configMode.enumeration.Count) {
                networkRole.items = new List<object>();
                for(int i = 0; i < configRole.enumeration.Count; i++) {
                    networkRole.items.Add(getEnuRoles(configRole.enumeration[i].ToString(), (int)configMode.enumeration[i]));
                }
            }else { 
                // Without matching enumerations, the item list falls back to the same mode-range
                // rule as the newer layout.
                networkRole.items = new List<object>();
                for (int i = configMode.minimum; i<= configMode.maximum; i++) {
                    if (1 == i) { //Anchor
                        networkRole.items.Add(NetworkRoles.AnchorLe);
                    } else if (2 == i) { //Mobile
                        networkRole.items.Add(NetworkRoles.MobileLe);
                    } else if (3 == i) { //MobileAS
                        networkRole.items.Add(NetworkRoles.MobileASLe);
                    } else if (4 == i) { //SensorAR
                        networkRole.items.Add(NetworkRoles.SensorAR);
                    }
                }
            }
            if (configRole.default_value != null && configMode.default_value != null) {
                networkRole.init = getEnuRoles(configRole.default_value.ToString(), (int)configMode.default_value);
            }
            networkRole.value = getEnuRoles(valuesRole, valuesMode);
            return networkRole;
        }

        /// <summary>
        /// Converti une propriété <c>JalnotorPropertyObject</c> en format Synovio <c>JsonField</c> en tant que rôle réseau <c>NetworkRoles</c> pour les versions V2.X du tag.
        /// </summary>
        /// <param name="field">La propriété à convertir.</param>
        /// <param name="version">La version du tag.</param>
        /// <param name="release">La version de la release du tag dans le cas d'indéterminée pour les versions 2.0.0 à 2.2.4 des releases R00 à R04.</param>
        /// <returns>Une <c>JsonField</c> convertie</returns>
        private static JsonField getWleRole(JsonField field, string version, string release) {
            // The tag version picks the role spelling. For a version outside 2.0.0, 2.1.x and
            // 2.2.x, items is created but stays empty, and init and value stay unset.
            JsonField jsonField = new JsonField();

            if (field != null) {
                if (field.items != null) {
                    jsonField.items = new List<object>();
                    foreach (object item in field.items) {
                        // The three version tests are independent ifs, but the versions they list
                        // do not overlap, so each item is added at most once.
                        if (version.Equals(TagWleFactory.KEY_VERSION_2_0_0)) {
                            jsonField.items.Add(getRole200FromEnu(item));
                        }
                        if (version.Equals(TagWleFactory.KEY_VERSION_2_1_0) || version.Equals(TagWleFactory.KEY_VERSION_2_1_1) || version.Equals(TagWleFactory.KEY_VERSION_2_1_2)) {
                            jsonField.items.Add(getRole210FromEnu(item));
                        }
                        if (version.Equals(TagWleFactory.KEY_VERSION_2_2_0) || version.Equals(TagWleFactory.KEY_VERSION_2_2_1) || version.Equals(TagWleFactory.KEY_VERSION_2_2_2) || version.Equals(TagWleFactory.KEY_VERSION_2_2_4)) {
                            jsonField.items.Add(getRole220FromEnu(item));
                        }
                    }
                }
                if (field.init != null) {
                    if (version.Equals(TagWleFactory.KEY_VERSION_2_0_0)) {
                        jsonField.init = getRole200FromEnu(field.init);
                    }
                    if (version.Equals(TagWleFactory.KEY_VERSION_2_1_0) || version.Equals(TagWleFactory.KEY_VERSION_2_1_1) || version.Equals(TagWleFactory.KEY_VERSION_2_1_2)) {
                        jsonField.init = getRole210FromEnu(field.init);
                    }
                    if (version.Equals(TagWleFactory.KEY_VERSION_2_2_0) || version.Equals(TagWleFactory.KEY_VERSION_2_2_1) || version.Equals(TagWleFactory.KEY_VERSION_2_2_2) || version.Equals(TagWleFactory.KEY_VERSION_2_2_4)) {
                        jsonField.init = getRole220FromEnu(field.init);
                    }
                }
                if (field.value != null) {
                    if (version.Equals(TagWleFactory.KEY_VERSION_2_0_0)) {
                        jsonField.value = getRole200FromEnu(field.value);
                    }
                    if (version.Equals(TagWleFactory.KEY_VERSION_2_1_0) || version.Equals(TagWleFactory.KEY_VERSION_2_1_1) || version.Equals(TagWleFactory.KEY_VERSION_2_1_2)) {
                        jsonField.value = getRole210FromEnu(field.value);
                    }
                    if (version.Equals(TagWleFactory.KEY_VERSION_2_2_0) || version.Equals(TagWleFactory.KEY_VERSION_2_2_1) || version.Equals(TagWleFactory.KEY_VERSION_2_2_2) || version.Equals(TagWleFactory.KEY_VERSION_2_2_4)) {
                        jsonField.value = getRole220FromEnu(field.value);
                    }
                }
            }
            return jsonField;
        }

        /// <summary>
        /// Converti une propriété <c>JalnotorPropertyObject</c> en format interne <c>JalnotorPropertyObject</c> en tant que rôle réseau <c>NetworkRoles</c> pour les versions V2.X du tag.
        /// </summary>
        /// <param name="field">La propriété à convertir.</param>
        /// <returns>Une <c>StringValue</c> convertie</returns>
        private static Tuple<StringValue, StringValue, IntegerValue, BooleanValue, string, string, int, Tuple<bool>> getSynovioConfigRole(JalnotorPropertyObject property) {
            // Only properties typed NetworkRoles are translated. Any other type gives all nulls,
            // mode 0 and RTLS true. Roles are compared by name, so init and value may hold the
            // enum or its string form.
            if (property.type.Equals(PropertyType.NetworkRoles)) {
                StringValue wleRoleConfig = new StringValue();
                StringValue wleRoleFlagConfig = new StringValue();
                IntegerValue wleRoleModeConfig = new IntegerValue();
                BooleanValue wleRtlsConfig = new BooleanValue();
                string role = null;
                string roleFlag = null;
                int mode = 0;

                // When value matches no known role, this default makes the result role null, flag
                // null, mode 0 and RTLS true.
                bool enableRtls = true;

                if (property.init !=null) {
                    // Anchor gives role "01", flag "00", mode 4. Mobile gives "02", "00", 1, and
                    // MobileAS gives "02", "00", 2. SensorAR gives "01", "40", mode 3, with RTLS
                    // off. getEnuRoles decodes these same combinations back to the same roles.
                    if (property.init.ToString().Equals(NetworkRoles.AnchorLe.ToString())) {
                        wleRoleConfig.default_value = "01";
                        wleRoleFlagConfig.default_value = "00";
                        wleRoleModeConfig.default_value = 4;
                        wleRtlsConfig.default_value = true;
                    }else if(property.init.ToString().Equals(NetworkRoles.MobileLe.ToString())) {
                        wleRoleConfig.default_value = "02";
                        wleRoleFlagConfig.default_value = "00";
                        wleRoleModeConfig.default_value = 1;
                        wleRtlsConfig.default_value = true;
                    } else if (property.init.ToString().Equals(NetworkRoles.MobileASLe.ToString())) {
                        wleRoleConfig.default_value = "02";
                        wleRoleFlagConfig.default_value = "00";
                        wleRoleModeConfig.default_value = 2;
                        wleRtlsConfig.default_value = true;
                    } else if (property.init.ToString().Equals(NetworkRoles.SensorAR.ToString())) {
                        wleRoleConfig.default_value = "01";
                        wleRoleFlagConfig.default_value = "40";
                        wleRoleModeConfig.default_value = 3;
                        wleRtlsConfig.default_value = false;
                    }
                    // The mode limits of 1 to 4 are set only when init exists, and are set even
                    // when init matched no role.
                    wleRoleModeConfig.minimum = 1;
                    wleRoleModeConfig.maximum = 4;
                }
                if (property.value != null) {
                    if (property.value.ToString().Equals(NetworkRoles.AnchorLe.ToString())) {
                        role = "01";
                        roleFlag = "00";
                        mode = 4;
                        enableRtls = true;
                    }else if (property.value.ToString().Equals(NetworkRoles.MobileLe.ToString())) {
                        role = "02";
                        roleFlag = "00";
                        mode = 1;
                        enableRtls = true;
                    } else if (property.value.ToString().Equals(NetworkRoles.MobileASLe.ToString())) {
                        role = "02";
                        roleFlag = "00";
                        mode = 2;
                        enableRtls = true;
                    } else if (property.value.ToString().Equals(NetworkRoles.SensorAR.ToString())) {
                        role = "01";
                        roleFlag = "40";
                        mode = 3;
                        enableRtls = false;
                    }
                }
                return new Tuple<StringValue, StringValue, IntegerValue, BooleanValue, string, string, int, Tuple<bool>>(wleRoleConfig, wleRoleFlagConfig, wleRoleModeConfig, wleRtlsConfig, role, roleFlag, mode, new Tuple<bool>(enableRtls));
            }

            return new Tuple<StringValue, StringValue, IntegerValue, BooleanValue, string, string, int, Tuple<bool>>(null, null, null, null, null, null, 0, new Tuple<bool>(true));
        }

        /// <summary>
        /// Converti une propriété <c>JalnotorPropertyObject</c> en format interne <c>JalnotorPropertyObject</c> en tant que rôle réseau <c>NetworkRoles</c> pour les tous versions et release du tag.
        /// </summary>
        /// <param name="field">La propriété à convertir.</param>
        /// <returns>Une <c>StringValue</c> convertie</returns>
        private static Tuple<StringValue, IntegerValue, BooleanValue, string, int, bool> getSynovioConfigRoleV100(JalnotorPropertyObject property) {
            // Same translation as getSynovioConfigRole for the 1.0.x layout, which has no flag
            // entry. SensorAR uses the single code "41" instead of "01" with flag "40".
            if (property.type.Equals(PropertyType.NetworkRoles)) {
                StringValue wleRoleConfigV100 = new StringValue();
                IntegerValue wleRoleModeConfigV100 = new IntegerValue();
                BooleanValue wleRtlsConfigV100 = new BooleanValue();
                string role = null;
                int mode = 0;

                bool enableRtls = true;

                if (property.init != null) {
                    wleRoleModeConfigV100.minimum = 1;
                    wleRoleModeConfigV100.maximum = 4;
                    if (property.init.ToString().Equals(NetworkRoles.AnchorLe.ToString())) {
                        wleRoleConfigV100.default_value = "01";
                        wleRoleModeConfigV100.default_value = 4;
                        wleRtlsConfigV100.default_value = true;
                    } else if (property.init.ToString().Equals(NetworkRoles.MobileLe.ToString())) {
                        wleRoleConfigV100.default_value = "02";
                        wleRoleModeConfigV100.default_value = 1;
                        wleRtlsConfigV100.default_value = true;
                    }  else if (property.init.ToString().Equals(NetworkRoles.MobileASLe.ToString())) {
                        wleRoleConfigV100.default_value = "02";
                        wleRoleModeConfigV100.default_value = 2;
                        wleRtlsConfigV100.default_value = true;
                    }else if (property.init.ToString().Equals(NetworkRoles.SensorAR.ToString())) {
                        wleRoleConfigV100.default_value = "41";
                        wleRoleModeConfigV100.default_value = 3;
                        wleRtlsConfigV100.default_value = false;
                    }
                    wleRoleModeConfigV100.minimum = 1;
                    wleRoleModeConfigV100.maximum = 4;
                }
                // Mobile and MobileAS share code "02", which is added only once. SensorAR adds
                // both "41" and "42". For example, items Anchor, Mobile, MobileAS, SensorAR give
                // "01","02","41","42".
                if (property.items != null) {
                    wleRoleConfigV100.enumeration = new List<object>();
                    foreach (object o in property.items) {
                        if (o != null) {
                            if (o.ToString().Equals(NetworkRoles.AnchorLe.ToString())) {
                                wleRoleConfigV100.enumeration.Add("01");
                            } else if (o.ToString().Equals(NetworkRoles.MobileLe.ToString()) && !wleRoleConfigV100.enumeration.Contains("02")) {
                                wleRoleConfigV100.enumeration.Add("02");
                            } else if (o.ToString().Equals(NetworkRoles.MobileASLe.ToString()) && !wleRoleConfigV100.enumeration.Contains("02")) {
                                wleRoleConfigV100.enumeration.Add("02");
                            } else if (o.ToString().Equals(NetworkRoles.SensorAR.ToString())) {
                                wleRoleConfigV100.enumeration.Add("41");
                                wleRoleConfigV100.enumeration.Add("42");
                            }
                        }
                    }
                }
                // The current value uses the same codes as the default. getEnuRoles without a flag
                // decodes "41" with mode 3 back to SensorAR.
                if (property.value != null) {
                    if (property.value.ToString().Equals(NetworkRoles.AnchorLe.ToString())) {
                        role = "01";
                        mode = 4;
                        enableRtls = true;
                    } else if (property.value.ToString().Equals(NetworkRoles.MobileLe.ToString())) {
                        role = "02";
                        mode = 1;
                        enableRtls = true;
                    } else if (property.value.ToString().Equals(NetworkRoles.MobileASLe.ToString())) {
                        role = "02";
                        mode = 2;
                        enableRtls = true;
                    } else if (property.value.ToString().Equals(NetworkRoles.SensorAR.ToString())) {
                        role = "41";
                        mode = 3;
                        enableRtls = false;
                    }
                }
                return new Tuple<StringValue, IntegerValue,BooleanValue,string,int,bool>(wleRoleConfigV100, wleRoleModeConfigV100, wleRtlsConfigV100, role, mode, enableRtls);
            }

            return new Tuple<StringValue, IntegerValue, BooleanValue, string, int, bool>(null, null, null, null, 0 , true);
        }

        /// <summary>
        /// Converti un rôle réseau dans un type <c>NetworkRoles</c>.
        /// </summary>
        /// <param name="o">La valeur d'entrée au format <c>Object</c>.</param>
        /// <returns>La valeur convertie en type <c>NetworkRoles</c>.</returns>
        private static NetworkRoles getEnuRoles(object o) {
            // Non-string inputs, including null and enum values, give Unknown. Matching is exact
            // and case-sensitive, which is why both "ANCHOR" and "Anchor" are listed.
            if (o is string) {
                #region v2.0.0
                if (o.ToString().Equals(STR_KEY_ANCHOR_200)) {
                    return NetworkRoles.AnchorLe;
                }
                if (o.ToString().Equals(STR_KEY_ANCHOR_210)) {
                    return NetworkRoles.AnchorLe;
                }
                if (o.ToString().Equals(STR_KEY_TAG_NRLS)) {
                    return NetworkRoles.MobileLe;
                }
                if (o.ToString().Equals(STR_KEY_MOBILE)) {
                    return NetworkRoles.MobileLe;
                }
                #endregion
                #region v2.1.0
                if (o.ToString().Equals(STR_KEY_MOBILE_PLUS)) {
                    return NetworkRoles.MobilePlusLe;
                }
                #endregion
                #region v200
                // Tag AS, Mobile HC and Mobile AS all decode to MobileASLe. GetWleFromBaseTag
                // later writes that role back with the spelling of the target version.
                if (o.ToString().Equals(STR_KEY_TAG_AS)) {
                    return NetworkRoles.MobileASLe;
                }
                #endregion
                #region v2.1.0
                if (o.ToString().Equals(STR_KEY_MOBILE_HC)) {
                    return NetworkRoles.MobileASLe;
                }
                #endregion
                #region v2.2.0
                if (o.ToString().Equals(STR_KEY_MOBILE_AS)) {
                    return NetworkRoles.MobileASLe;
                }
                #endregion
                #region v200
                // Autorole, Sensor and Sensor AR all decode to SensorAR.
                if (o.ToString().Equals(STR_KEY_AUTOROLE)) {
                    return NetworkRoles.SensorAR;
                }
                #endregion
                #region v2.1.0
                if (o.ToString().Equals(STR_KEY_SENSOR)) {
                    return NetworkRoles.SensorAR;
                }
                #endregion
                #region v2.2.0

                if (o.ToString().Equals(STR_KEY_SENSOR_AR)) {
                    return NetworkRoles.SensorAR;
                }


                #endregion
                // Sensor R and Sensor NR are the only names with their own enum values, and only
                // the 2.2.x writer emits them again.
                if (o.ToString().Equals(STR_KEY_SENSOR_R)) {
                    return NetworkRoles.SensorR;
                }
                if (o.ToString().Equals(STR_KEY_SENSOR_NR)) {
                    return NetworkRoles.SensorNR;
                }

            }
            return NetworkRoles.Unknown;
        }

        /// <summary>
        /// Converti un rôle réseau dans un type <c>NetworkRoles</c>.
        /// </summary>
        /// <param name="role">La valeur d'entrée au format String de role de réseau.</param>
        /// <param name="mode">La valeur d'entrée au format entier de mode de role de réseau.</param>
        /// <returns>La valeur convertie en type <c>NetworkRoles</c>.</returns>
        private static NetworkRoles getEnuRoles(string role, int mode, string roleFlag = null) {
            // Without a flag, only role and mode must match. With a flag, Anchor, Mobile and
            // MobileAS also need flag "00". SensorAR is the exception: "41" with mode 3 and no
            // flag, or "01" with mode 3 and flag "40". Any other combination, such as "02" with
            // mode 4, gives Unknown.
            if ((roleFlag == null && role.Equals("01") && 4 == mode) || (role.Equals("01") && 4 == mode && roleFlag!=null && roleFlag.Equals("00")) ) {
                return NetworkRoles.AnchorLe;
            } else if ((roleFlag == null && role.Equals("02") && 1 == mode) || (role.Equals("02") && 1 == mode && roleFlag != null && roleFlag.Equals("00"))) {
                return NetworkRoles.MobileLe;
            } else if ((roleFlag == null && role.Equals("02") && 2 == mode) || (role.Equals("02") && 2 == mode && roleFlag != null && roleFlag.Equals("00"))) {
                return NetworkRoles.MobileASLe;
            } else if ((roleFlag == null && role.Equals("41") && 3 == mode) || (role.Equals("01") && 3 == mode && roleFlag != null && roleFlag.Equals("40"))) {
                return NetworkRoles.SensorAR;
            }
            return NetworkRoles.Unknown;
        }

        /// <summary>
        /// Converti un rôle réseau en tant que <c>NetworkRoles</c> vers un rôle au format Synovio V2.0.0.
        /// </summary>
        /// <param name="o">La valeur d'entrée au format <c>Object</c>.</param>
        /// <returns>La valeur convertie en type <c>String</c>.</returns>
        private static string getRole200FromEnu(object o) {
            // Roles with no 2.0.0 spelling, such as MobilePlusLe or SensorR, give null and are
            // still added to the item list.
            if (o != null) {
                if (o.ToString().Equals(NetworkRoles.AnchorLe.ToString())) {
                    return STR_KEY_ANCHOR_200;
                }
                if (o.ToString().Equals(NetworkRoles.MobileLe.ToString())) {
                    return STR_KEY_TAG_NRLS;
                }
                if (o.ToString().Equals(NetworkRoles.MobileASLe.ToString())) {
                    return STR_KEY_TAG_AS;
                }
                if (o.ToString().Equals(NetworkRoles.SensorAR.ToString())) {
                    return STR_KEY_AUTOROLE;
                }
            }
            return null;
        }

        /// <summary>
        /// Converti un rôle réseau en tant que <c>NetworkRoles</c> vers un rôle au format Synovio V2.1.0.
        /// </summary>
        /// <param name="o">La valeur d'entrée au format <c>Object</c>.</param>
        /// <returns>La valeur convertie en type <c>String</c>.</returns>
        private static string getRole210FromEnu(object o) {
            // For 2.1.x, MobileASLe is written as Mobile HC and SensorAR as Sensor. SensorR and
            // SensorNR give null.
            if (o != null) {
                if (o.ToString().Equals(NetworkRoles.AnchorLe.ToString())) {
                    return STR_KEY_ANCHOR_210;
                }
                if (o.ToString().Equals(NetworkRoles.MobileLe.ToString())) {
                    return STR_KEY_MOBILE;
                }
                if (o.ToString().Equals(NetworkRoles.MobilePlusLe.ToString())) {
                    return STR_KEY_MOBILE_PLUS;
                }
                if (o.ToString().Equals(NetworkRoles.MobileASLe.ToString())) {
                    return STR_KEY_MOBILE_HC;
                }
                if (o.ToString().Equals(NetworkRoles.SensorAR.ToString())) {
                    return STR_KEY_SENSOR;
                }
            }
            return null;
        }

        /// <summary>
        /// Converti un rôle réseau en tant que <c>NetworkRoles</c> vers un rôle au format Synovio V2.2.0.
        /// </summary>
        /// <param name="o">La valeur d'entrée au format <c>Object</c>.</param>
        /// <returns>La valeur convertie en type <c>String</c>.</returns>
        private static string getRole220FromEnu(object o) {
            // For 2.2.x, MobileASLe is written as Mobile AS and SensorAR as Sensor AR. This is the
            // only writer that emits Sensor R and Sensor NR.
            if (o != null) {
                if (o.ToString().Equals(NetworkRoles.AnchorLe.ToString())) {
                    return STR_KEY_ANCHOR_210;
                }
                if (o.ToString().Equals(NetworkRoles.MobileLe.ToString())) {
                    return STR_KEY_MOBILE;
                }
                if (o.ToString().Equals(NetworkRoles.MobilePlusLe.ToString())) {
                    return STR_KEY_MOBILE_PLUS;
                }
                if (o.ToString().Equals(NetworkRoles.MobileASLe.ToString())) {
                    return STR_KEY_MOBILE_AS;
                }
                if (o.ToString().Equals(NetworkRoles.SensorAR.ToString())) {
                    return STR_KEY_SENSOR_AR;
                }
                if (o.ToString().Equals(NetworkRoles.SensorR.ToString())) {
                    return STR_KEY_SENSOR_R;
                }
                if (o.ToString().Equals(NetworkRoles.SensorNR.ToString())) {
                    return STR_KEY_SENSOR_NR;
                }
            }
            return null;
        }
    }
}
