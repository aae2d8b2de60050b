/*
 * Converts a tag configuration in both directions between two forms. One is the flat firmware JSON
 * form, TagTelvovoBase, whose settings are JsonField entries grouped into properties, scanner,
 * production, calibration, datalogger and security. The other is the grouped model,
 * JalnotorBaseTag, with header, naming, app protocols, sensor, intelligent mode, alarm, data
 * logger, security and custom frame. GetBaseTag reads the JSON side and GetTelvovoFromBaseTag
 * writes it back; both are static, share no state and build a new result on every call. Most plain
 * fields are copied through InteroperableTagFactory, while the private helpers here translate
 * hex-packed strings, network roles and sensor format lists. A model section is created only when
 * at least one of its trigger fields is present, and the reverse pass writes only what is set,
 * apart from the exceptions noted inline.
 */
using JalnotorSoftwareCommon.Model.Users;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Telvovo.Configuration;
using ZalriTix.TorbeRa.Telvovo.Configuration.Common;
using ZalriTix.TorbeRa.Interoperability.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ZalriTix.TorbeRa.Interoperability.Wrapper
{
    /// <summary>
    /// Singleton class to scan all property of the new configuration and convert into telvovo_structure
    /// </summary>
    public class InteroperableTagTelvovoWrapper
    {
        /// <summary>
        /// Cached instance handed out by getInstance. It is created on the first call and is not
        /// read by either conversion method, because both of those are static.
        /// </summary>
        private static InteroperableTagTelvovoWrapper instance = null;

        /// <summary>
        /// The constructor is private, so instances can come only from getInstance.
        /// </summary>
        private InteroperableTagTelvovoWrapper() { }

        /// <summary>
        /// Returns the cached instance, creating it on the first call; every later call returns
        /// that same object.
        /// </summary>
        public static InteroperableTagTelvovoWrapper getInstance()
        {
            if (instance == null)
            {
                instance = new InteroperableTagTelvovoWrapper();
            }

            return instance;
        }

        /// <summary>
        /// Builds the model from the firmware JSON. A null tag yields a JalnotorBaseTag with every
        /// section left null. Otherwise the header is always created, and each other section only
        /// when one of its trigger fields is non-null. Sections are filled in a fixed order:
        /// header, property groups, scanner, production, calibration, datalogger settings from
        /// properties, the datalogger section, security, custom frame and command. The order
        /// matters for dataLogger: production, properties and datalogger each create it only if it
        /// is still null, so all three write into one shared object.
        /// </summary>
        public static JalnotorBaseTag GetBaseTag(TagTelvovoBase tag)
        {
            JalnotorBaseTag tagBase = new JalnotorBaseTag();
            // The header exists for any non-null tag, even one with no header fields, so callers
            // can read tagBase.header without a null check whenever the input was not null.
            if (tag != null)
            {
                tagBase.header = new JalnotorHeader();
                // The model version is not taken from the tag; JalnotorModelVersion.get() supplies
                // it on every conversion.
                tagBase.header.versionModel = JalnotorModelVersion.get();
                // Each header field is copied only when both the JsonField and its value are
                // non-null, and it is stored as the value's ToString() text. GetTelvovoFromBaseTag
                // later parses release state, target microprocessor and git version back to int,
                // and drops them if that parse fails.
                if (tag.version_firm != null
                    && tag.version_firm.value != null)
                {
                    tagBase.header.versionFirmware = tag.version_firm.value.ToString();
                }
                if (tag.info_app != null
                    && tag.info_app.value != null)
                {
                    // The whole info_app text is passed to getEnumFromHex for applicationInfo.
                    // Everything after the first two characters becomes stackVersion, so "0A0103"
                    // gives stackVersion "0103". A text of two characters or fewer sets
                    // stackVersion to null. GetTelvovoFromBaseTag rebuilds info_app by appending
                    // stackVersion to the enum's value.
                    tagBase.header.applicationInfo = ApplicationInfoTranslate.getEnumFromHex(tag.info_app.value.ToString());
                    if (tag.info_app.value.ToString().Length > 2)
                    {
                        tagBase.header.stackVersion = tag.info_app.value.ToString().Substring(2, tag.info_app.value.ToString().Length - 2);
                    } 
                    else
                    {
                        tagBase.header.stackVersion = null;
                    }
                }
                if (tag.release_state != null
                    && tag.release_state.value != null)
                {
                    tagBase.header.releaseState = tag.release_state.value.ToString();
                }
                if (tag.version_telvovo != null
                    && tag.version_telvovo.value != null)
                {
                    tagBase.header.versionTelvovo = tag.version_telvovo.value.ToString();
                }
                if (tag.target_microprocessor != null
                    && tag.target_microprocessor.value != null)
                {
                    tagBase.header.targetMicroprocessor = tag.target_microprocessor.value.ToString();
                }
                if (tag.git_firm_version != null
                    && tag.git_firm_version.value != null)
                {
                    tagBase.header.gitFirmwareCodeVersion = tag.git_firm_version.value.ToString();
                }

                // Everything under properties is spread over several model sections below: generic
                // flags and naming, app protocols, sensor, intelligent mode and alarm. The
                // datalogger settings kept in properties are read separately, after production.
                if (tag.properties != null)
                {
                    // GENERIC PROPERTIES
                    tagBase.properties = new JalnotorGenericProperties();
                    // An integer flag becomes a boolean only when its text parses as an int. The
                    // value 1 gives true and any other integer gives false. Text that does not
                    // parse, such as "yes", leaves isEnable unset rather than false. Most flags
                    // below follow this 1-is-true rule.
                    if (tag.properties.enable != null
                        && tag.properties.enable.value != null)
                    {
                        int enable = 0;
                        if (int.TryParse(tag.properties.enable.value.ToString(), out enable))
                        {
                            tagBase.properties.isEnable = 1 == enable;
                        }
                    }
                    // Plain settings go through InteroperableTagFactory.getPropertyFromJsonField
                    // together with a user type. These use EnuUserType.advanced; a few fields
                    // further down pass internalUser instead.
                    if (tag.properties.tx_emit_period_1_ms != null)
                    {
                        tagBase.properties.TxEmitPeriod01 = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.tx_emit_period_1_ms, EnuUserType.advanced);
                    }
                    if (tag.properties.tx_emit_period_2_ms != null)
                    {
                        tagBase.properties.TxEmitPeriod02 = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.tx_emit_period_2_ms, EnuUserType.advanced);
                    }
                    // The naming object exists only when at least one of these ten fields is
                    // present, and each present field is then copied one to one.
                    // GetTelvovoFromBaseTag writes the same ten fields back only when naming is
                    // non-null.
                    if (tag.properties.name != null
                        || tag.properties.indentifiant_wp != null
                        || tag.properties.ibeacon_uuid != null
                        || tag.properties.ibeacon_major != null
                        || tag.properties.ibeacon_minor != null
                        || tag.properties.eddystone_nid != null
                        || tag.properties.eddystone_bid != null
                        || tag.properties.virtual_mac_address != null
                        || tag.properties.lora_deveui != null 
                        || tag.properties.manufacturer_data_number != null)
                    {
                        // A field that is present but holds a null value still creates naming,
                        // because these checks test only the JsonField and not its value.
                        tagBase.properties.naming = new JalnotorNamingProperties();
                        if (tag.properties.name != null)
                        {
                            tagBase.properties.naming.name = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.name, EnuUserType.advanced);
                        }
                        if (tag.properties.indentifiant_wp != null)
                        {
                            tagBase.properties.naming.synovioIdentifiant = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.indentifiant_wp, EnuUserType.advanced);
                        }
                        if (tag.properties.ibeacon_uuid != null)
                        {
                            tagBase.properties.naming.iBeaconUUID = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.ibeacon_uuid, EnuUserType.advanced);
                        }
                        if (tag.properties.ibeacon_major != null)
                        {
                            tagBase.properties.naming.iBeaconMajor = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.ibeacon_major, EnuUserType.advanced);
                        }
                        if (tag.properties.ibeacon_minor != null)
                        {
                            tagBase.properties.naming.iBeaconMinor = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.ibeacon_minor, EnuUserType.advanced);
                        }
                        if (tag.properties.eddystone_nid != null)
                        {
                            tagBase.properties.naming.eddystoneNID = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.eddystone_nid, EnuUserType.advanced);
                        }
                        if (tag.properties.eddystone_bid != null)
                        {
                            tagBase.properties.naming.eddystoneBID = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.eddystone_bid, EnuUserType.advanced);
                        }
                        if (tag.properties.virtual_mac_address != null)
                        {
                            tagBase.properties.naming.virtualMacAddress = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.virtual_mac_address, EnuUserType.advanced);
                        }
                        if (tag.properties.lora_deveui != null)
                        {
                            tagBase.properties.naming.loraDevEUI = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.lora_deveui, EnuUserType.advanced);
                        }
                        if (tag.properties.manufacturer_data_number != null)
                        {
                            tagBase.properties.naming.manufacturerData = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.manufacturer_data_number, EnuUserType.advanced);
                        }
                    }

                    // APP PROTOCOL
                    List<object> protocols = new List<object>();
                    // Each protocol block below is created when one of its trigger fields is
                    // present. Blocks are appended to protocols in a fixed order: Synovio, LoRa,
                    // BLE advertising, Quuppa, BLE emulated; the scanner protocol is appended
                    // later. Some fields are read inside a block without being one of its
                    // triggers, such as main_tx_power. Those are picked up only if the block
                    // already exists.
                    if (tag.properties.network_address != null
                        || tag.properties.network_channel != null
                        || tag.properties.network_class != null
                        || tag.properties.tag_wp_role != null
                        || tag.properties.wp_battvoltage_period != null)
                    {
                        // The Synovio protocol carries network address, channel, class, role and
                        // battery voltage period, and it is tagged ProtocolFormat.Synovio so
                        // readers can tell it apart from the other protocol types in the list.
                        RenroRioAppProtocole protocol = new RenroRioAppProtocole();
                        protocol.format = ProtocolFormat.Synovio;
                        if (tag.properties.network_address != null)
                        {
                            protocol.NetworkAddress = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.network_address, EnuUserType.advanced);
                        }
                        if (tag.properties.network_channel != null)
                        {
                            protocol.NetworkChannel = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.network_channel, EnuUserType.advanced);
                        }
                        if (tag.properties.network_class != null)
                        {
                            protocol.NetworkClass = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.network_class, EnuUserType.advanced);
                        }
                        if (tag.properties.tag_wp_role != null)
                        {
                            // The role passes through getNetworkRole, which turns numeric items
                            // and value into NetworkRoles entries. GetTelvovoFromBaseTag reverses
                            // this with getTelvovoRoleValue.
                            protocol.NetworkRole = getNetworkRole(InteroperableTagFactory.getPropertyFromJsonField(tag.properties.tag_wp_role, EnuUserType.advanced));
                        }
                        if (tag.properties.wp_battvoltage_period != null)
                        {
                            protocol.BattVoltagePeriod = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.wp_battvoltage_period, EnuUserType.advanced);
                        }

                        protocols.Add(protocol);
                    }
                    // GPS request only and main_tx_power are read in this block but do not trigger
                    // it. A tag whose only LoRa-related field is main_tx_power therefore gets no
                    // LoRa protocol.
                    if (tag.properties.lora_appeui != null
                        || tag.properties.lora_appkey != null
                        || tag.properties.lora_class != null
                        || tag.properties.lora_dr_mode != null
                        || tag.properties.lora_tx_ack != null)
                    {
                        // The LoRa protocol is tagged ProtocolFormat.LoRa; its app EUI, key,
                        // class, data rate mode and acknowledge setting are copied unchanged with
                        // EnuUserType.advanced.
                        JalnotorLoRaAppProtocole protocol = new JalnotorLoRaAppProtocole();
                        protocol.format = ProtocolFormat.LoRa;
                        if (tag.properties.lora_appeui != null)
                        {
                            protocol.LoRaAppEUI = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.lora_appeui, EnuUserType.advanced);
                        }
                        if (tag.properties.lora_appkey != null)
                        {
                            protocol.LoRaAppKey = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.lora_appkey, EnuUserType.advanced);
                        }
                        if (tag.properties.lora_class != null)
                        {
                            protocol.LoRaClass = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.lora_class, EnuUserType.advanced);
                        }
                        if (tag.properties.lora_dr_mode != null)
                        {
                            protocol.LoRaDrMode = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.lora_dr_mode, EnuUserType.advanced);
                        }
                        if (tag.properties.lora_tx_ack != null)
                        {
                            protocol.LoRaTxAck = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.lora_tx_ack, EnuUserType.advanced);
                        }
                        if (tag.properties.sensor_gps_request_only != null)
                        {
                            protocol.GPSRequestOnly = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.sensor_gps_request_only, EnuUserType.advanced);
                        }
                        if (tag.properties.main_tx_power != null)
                        {
                            // main_tx_power is copied into every protocol block that exists (LoRa,
                            // BLE advertising and BLE emulated), so several protocols can hold the
                            // same source value. On the way back each of them writes main_tx_power
                            // in turn, and the last one in the protocol list wins.
                            protocol.ProtocolTxPower = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.main_tx_power, EnuUserType.advanced);
                        }

                        protocols.Add(protocol);
                    }
                    if (tag.properties.ble_tx_channels != null
                        || tag.properties.null_payload_frames != null
                        || tag.properties.battvoltage_in_sr != null
                        || tag.properties.manufacturer_data_enable != null)
                    {
                        // The BLE advertising block is triggered by tx channels, null payload
                        // frames, battery voltage in scan response or manufacturer data enable.
                        // mac_address_type and main_tx_power are read only once it exists.
                        JalnotorBleAppProtocole protocol = new JalnotorBleAppProtocole();
                        protocol.format = ProtocolFormat.BluetoothAdvertising;
                        if (tag.properties.ble_tx_channels != null)
                        {
                            // TxChannel and NullPayloadNumber are copied with
                            // EnuUserType.internalUser rather than advanced.
                            protocol.TxChannel = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.ble_tx_channels, EnuUserType.internalUser);
                        }
                        if (tag.properties.null_payload_frames != null)
                        {
                            protocol.NullPayloadNumber = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.null_payload_frames, EnuUserType.internalUser);
                        }
                        // Unlike most flags here, this one treats any non-zero integer as true, so
                        // 2 gives true and 0 gives false. GetTelvovoFromBaseTag writes it back as
                        // 1 or 0 together with items {0, 1}.
                        if (tag.properties.battvoltage_in_sr != null
                            && tag.properties.battvoltage_in_sr.value != null) {
                            int val_battvoltage_in_sr = 0;
                            if (int.TryParse(tag.properties.battvoltage_in_sr.value.ToString(), out val_battvoltage_in_sr)) {
                                protocol.IsBattVoltageInScanResp = 0 != val_battvoltage_in_sr;
                            }
                        }
                        if (tag.properties.manufacturer_data_enable != null
                            && tag.properties.manufacturer_data_enable.value != null)
                        {
                            int val_manufacturer_data_enable = 0;
                            // Manufacturer data enable goes back to the stricter rule: only 1 is
                            // true, so 2 gives false here even though it would give true for the
                            // battery voltage flag above.
                            if (int.TryParse(tag.properties.manufacturer_data_enable.value.ToString(), out val_manufacturer_data_enable))
                            {
                                protocol.EnableManufacturerData = 1 == val_manufacturer_data_enable;
                            }
                        }
                        if (tag.properties.main_tx_power != null)
                        {
                            protocol.ProtocolTxPower = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.main_tx_power, EnuUserType.advanced);
                        }
                        if (tag.properties.mac_address_type != null)
                        {
                            protocol.MacAddressType = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.mac_address_type, EnuUserType.advanced);
                        }

                        protocols.Add(protocol);
                    }
                    // The Quuppa protocol carries only two flags. Each is true only for the
                    // integer 1 and stays unset when its text does not parse.
                    if (tag.properties.qp_enable_acc != null
                        || tag.properties.qp_storage_longsleep != null)
                    {
                        JalnotorQuuppaAppProtocole protocol = new JalnotorQuuppaAppProtocole();
                        protocol.format = ProtocolFormat.Quuppa;
                        if (tag.properties.qp_enable_acc != null
                            && tag.properties.qp_enable_acc.value != null)
                        {
                            int qp_enable_acc = 0;
                            if (int.TryParse(tag.properties.qp_enable_acc.value.ToString(), out qp_enable_acc))
                            {
                                protocol.EnableAcc = 1 == qp_enable_acc;
                            }
                        }
                        if (tag.properties.qp_storage_longsleep != null
                            && tag.properties.qp_storage_longsleep.value != null)
                        {
                            int qp_storage_longsleep = 0;
                            if (int.TryParse(tag.properties.qp_storage_longsleep.value.ToString(), out qp_storage_longsleep))
                            {
                                protocol.LongSleepStorage = 1 == qp_storage_longsleep;
                            }
                        }

                        protocols.Add(protocol);
                    }
                    // The emulated BLE block is triggered by its enable or period field. Its frame
                    // type list is rebuilt by getBleEmulatedSensorList, which uses its own
                    // numbering (0, 1, 2) rather than the numbering of getSensorList.
                    if (tag.properties.emulated_ble_enable != null
                        || tag.properties.emulated_ble_period != null)
                    {
                        JalnotorBleEmulatedAppProtocol protocol = new JalnotorBleEmulatedAppProtocol();
                        protocol.format = ProtocolFormat.BluetoothEmulacted;
                        if (tag.properties.emulated_ble_enable != null)
                        {
                            protocol.EnableBleEmulated = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.emulated_ble_enable, EnuUserType.advanced);
                        }
                        if (tag.properties.emulated_ble_period != null)
                        {
                            protocol.PeriodBleEmulated = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.emulated_ble_period, EnuUserType.advanced);
                        }
                        if (tag.properties.main_tx_power != null)
                        {
                            protocol.ProtocolTxPower = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.main_tx_power, EnuUserType.advanced);
                        }
                        if (tag.properties.emul_ble_frame_type != null)
                        {
                            // A new list is created and filled from the helper, so
                            // FormatBleEmulated is non-null whenever emul_ble_frame_type was
                            // present, even if the helper returns no entries.
                            protocol.FormatBleEmulated = new List<JalnotorSensorProperty>();
                            protocol.FormatBleEmulated.AddRange(getBleEmulatedSensorList(tag.properties.emul_ble_frame_type));
                        }

                        protocols.Add(protocol);
                    }

                    // appProtocols is set only when at least one protocol was built. Each entry is
                    // converted with the as operator because the list was collected as objects.
                    // The scanner section below creates the list itself if it is still null.
                    if (protocols.Count > 0)
                    {
                        tagBase.properties.appProtocols = new List<JalnotorBaseAppProtocole>(protocols.Select(protocol => protocol as JalnotorBaseAppProtocole));
                    }

                    // SENSOR
                    if (tag.properties.sensor_format != null
                        || (tag.properties.number_used_sensor != null && tag.properties.simultaneous_sensor_config != null)
                        || tag.properties.sensor_measurement_period != null
                        || tag.properties.sensor_measurement_period_2_ms != null
                        || tag.properties.acc_latency != null
                        || tag.properties.mag_latency != null
                        || tag.properties.pir_sensivity_level != null
                        || tag.properties.td_range_mode != null
                        || tag.properties.dot_rssi_level != null
                        || tag.properties.dot_activation_delay != null
                        || tag.properties.dot_disable_delay != null
                        || tag.properties.dot_reset_time != null)
                    {
                        // The sensor section is triggered by any of the listed fields;
                        // number_used_sensor counts only together with simultaneous_sensor_config.
                        // The binary sensor and average depth fields are read below but are not
                        // triggers, so on their own they produce no sensor section.
                        tagBase.sensor = new JalnotorBaseSensor();

                        // sensor_format takes priority: its items become the sensor list through
                        // getSensorList. When it is absent but both number_used_sensor and
                        // simultaneous_sensor_config are present, the list is created empty, and
                        // neither of those two fields is read into it.
                        if (tag.properties.sensor_format != null)
                        {
                            tagBase.sensor.SimultSensorConfig = new List<JalnotorSensorProperty>();
                            tagBase.sensor.SimultSensorConfig.AddRange(getSensorList(tag.properties.sensor_format));
                        } 
                        else if (tag.properties.number_used_sensor != null && tag.properties.simultaneous_sensor_config != null)
                        {
                            tagBase.sensor.SimultSensorConfig = new List<JalnotorSensorProperty>();
                        }
                        // Both measurement periods use EnuUserType.advanced. The second period is
                        // separate from the first and has no fallback to it.
                        if (tag.properties.sensor_measurement_period != null)
                        {
                            tagBase.sensor.SensorMeasPeriod = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.sensor_measurement_period, EnuUserType.advanced);
                        }
                        if (tag.properties.sensor_measurement_period_2_ms != null)
                        {
                            tagBase.sensor.SensorMeasPeriod2 = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.sensor_measurement_period_2_ms, EnuUserType.advanced);
                        }
                        if (tag.properties.acc_latency != null)
                        {
                            // AccLatency, MagLatency and TdRangeMode are copied with
                            // EnuUserType.internalUser; the other sensor settings in this section
                            // use advanced.
                            tagBase.sensor.AccLatency = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.acc_latency, EnuUserType.internalUser);
                        }
                        if (tag.properties.mag_latency != null)
                        {
                            tagBase.sensor.MagLatency = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.mag_latency, EnuUserType.internalUser);
                        }
                        if (tag.properties.pir_sensivity_level != null)
                        {
                            tagBase.sensor.PirSensivityLevel = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.pir_sensivity_level, EnuUserType.advanced);
                        }
                        if (tag.properties.td_range_mode != null)
                        {
                            tagBase.sensor.TdRangeMode = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.td_range_mode, EnuUserType.internalUser);
                        }
                        if (tag.properties.dot_rssi_level != null)
                        {
                            tagBase.sensor.DotRssiLevel = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.dot_rssi_level, EnuUserType.advanced);
                        }

                        if (tag.properties.dot_activation_delay != null)
                        {
                            tagBase.sensor.DotActivationDelay = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.dot_activation_delay, EnuUserType.advanced);
                        }
                        if (tag.properties.dot_disable_delay != null)
                        {
                            tagBase.sensor.DotDisableDelay = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.dot_disable_delay, EnuUserType.advanced);
                        }
                        if (tag.properties.dot_reset_time != null)
                        {
                            tagBase.sensor.DotResetTime = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.dot_reset_time, EnuUserType.advanced);
                        }
                        // Both binary sensor flags use the 1-is-true rule and stay unset on
                        // unparsable text. The hold and minimal signal durations are copied with
                        // internalUser.
                        if(tag.properties.binary_sensor_hold_enable != null
                            && tag.properties.binary_sensor_hold_enable.value != null) {
                            int val_binary_sensor_hold_enable = 0;
                            if (int.TryParse(tag.properties.binary_sensor_hold_enable.value.ToString(), out val_binary_sensor_hold_enable)) {
                                tagBase.sensor.BinarySensorHoldEnable = 1 == val_binary_sensor_hold_enable;
                            }
                        }
                        if (tag.properties.binary_sensor_hold_duration_ms != null) {
                            tagBase.sensor.BinarySensorHoldDuration = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.binary_sensor_hold_duration_ms, EnuUserType.internalUser);
                        }
                        if (tag.properties.binary_sensor_min_signal_enable != null
                            && tag.properties.binary_sensor_min_signal_enable.value != null) {
                            int val_binary_sensor_min_signal_enable = 0;
                            if (int.TryParse(tag.properties.binary_sensor_min_signal_enable.value.ToString(), out val_binary_sensor_min_signal_enable)) {
                                tagBase.sensor.BinarySensorMinimalDurationEnable = 1 == val_binary_sensor_min_signal_enable;
                            }
                        }
                        if (tag.properties.binary_sensor_min_signal_duration_ms != null) {
                            tagBase.sensor.BinarySensorMinimalDurationValue = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.binary_sensor_min_signal_duration_ms, EnuUserType.internalUser);
                        }
                        // Average depth is copied with advanced, and only when the sensor section
                        // was already triggered by one of the fields above.
                        if (tag.properties.sensor_average_depth != null) {
                            tagBase.sensor.SensorAverageDepth = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.sensor_average_depth, EnuUserType.advanced);
                        }
                    }

                    // INTELLECTUAL MODE
                    if (tag.properties.data_transmit_mode != null
                        || tag.properties.event_tx_ms != null
                        || tag.properties.sensor_edge_detect_01 != null
                        || tag.properties.sensor_edge_detect_02 != null
                        || tag.properties.dt_sensor_info_detect != null
                        || tag.properties.sensor_threshold_01 != null
                        || tag.properties.sensor_threshold_02 != null)
                    {
                        // The intelligent mode section is triggered by seven fields. The counter
                        // timer flag and the minimum datalog period are read only after the
                        // section exists, so alone they create nothing.
                        tagBase.intelligentMode = new JalnotorBaseIntelligentMode();

                        if (tag.properties.data_transmit_mode != null)
                        {
                            tagBase.intelligentMode.DataTransmitMode = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.data_transmit_mode, EnuUserType.advanced);
                        }
                        if (tag.properties.event_tx_ms != null)
                        {
                            tagBase.intelligentMode.EventTxTimeMs = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.event_tx_ms, EnuUserType.advanced);
                        }
                        if (tag.properties.sensor_edge_detect_01 != null)
                        {
                            tagBase.intelligentMode.SensorEdgeDetectDT1 = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.sensor_edge_detect_01, EnuUserType.advanced);
                        }
                        if (tag.properties.sensor_edge_detect_02 != null)
                        {
                            tagBase.intelligentMode.SensorEdgeDetectDT2 = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.sensor_edge_detect_02, EnuUserType.advanced);
                        }
                        if (tag.properties.dt_sensor_info_detect != null)
                        {
                            tagBase.intelligentMode.DTSensorInfoDetect = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.dt_sensor_info_detect, EnuUserType.advanced);
                        }
                        if (tag.properties.sensor_threshold_01 != null)
                        {
                            tagBase.intelligentMode.SensorThreshold01 = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.sensor_threshold_01, EnuUserType.advanced);
                        }
                        if (tag.properties.sensor_threshold_02 != null)
                        {
                            tagBase.intelligentMode.SensorThreshold02 = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.sensor_threshold_02, EnuUserType.advanced);
                        }
                        // The counter timer flag is true only for the integer 1; text that is not
                        // an integer leaves TimerCounterEnable unset.
                        if (tag.properties.dtm_counter_timer_enable != null
                            && tag.properties.dtm_counter_timer_enable.value != null)
                        {
                            int val_dtm_counter_timer_enable = 0;
                            if (int.TryParse(tag.properties.dtm_counter_timer_enable.value.ToString(), out val_dtm_counter_timer_enable))
                            {
                                tagBase.intelligentMode.TimerCounterEnable = val_dtm_counter_timer_enable == 1;
                            }
                        }
                        if (tag.properties.dtm_timer_datalog_minimum_period != null)
                        {
                            tagBase.intelligentMode.TimerDatalogMinimumPeriod = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.dtm_timer_datalog_minimum_period, EnuUserType.advanced);
                        }
                    }

                    // ALARM
                    if (tag.properties.led_alarm_timeout != null
                        || tag.properties.led_alarm_blink_period != null
                        || tag.properties.led_alarm_total_time != null)
                    {
                        // The alarm section holds the three LED alarm settings and is created only
                        // when at least one of them is present.
                        tagBase.alarm = new JalnotorBaseAlarm();
                        if (tag.properties.led_alarm_timeout != null)
                        {
                            tagBase.alarm.LedAlarmTimeout = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.led_alarm_timeout, EnuUserType.advanced);
                        }
                        if (tag.properties.led_alarm_blink_period != null)
                        {
                            tagBase.alarm.LedAlarmBlinkPeriod = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.led_alarm_blink_period, EnuUserType.advanced);
                        }
                        if (tag.properties.led_alarm_total_time != null)
                        {
                            tagBase.alarm.LedAlarmTotalTime = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.led_alarm_total_time, EnuUserType.advanced);
                        }
                    }
                }
                // The scanner becomes a BluetoothScanner protocol appended after any protocols
                // built from properties. properties is created first if the tag had none, so a tag
                // with only a scanner section still gets a generic properties object holding just
                // this protocol.
                if (tag.scanner != null)
                {
                    if (tagBase.properties == null)
                    {
                        tagBase.properties = new JalnotorGenericProperties();
                    }
                    JalnotorBleScannerAppProtocol protocol = new JalnotorBleScannerAppProtocol();
                    protocol.format = ProtocolFormat.BluetoothScanner;

                    // ScanRequestOnly follows the 1-is-true rule and stays unset when the text is
                    // not an integer.
                    if (tag.scanner.scanner_on_request != null
                        && tag.scanner.scanner_on_request.value != null)
                    {
                        int val_scanner_on_request = 0;
                        if (int.TryParse(tag.scanner.scanner_on_request.value.ToString(), out val_scanner_on_request))
                        {
                            protocol.ScanRequestOnly = 1 == val_scanner_on_request;
                        }
                    }
                    // The scanner's durations, filter settings, periods, hold time and MAC count
                    // are copied one to one with EnuUserType.advanced; the second duration and
                    // period are kept apart from the first pair.
                    if (tag.scanner.scanner_duration_ms != null)
                    {
                        protocol.ScanDuration = InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_duration_ms, EnuUserType.advanced);
                    }
                    if (tag.scanner.scanner_filter_type != null)
                    {
                        protocol.FilterType = InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_filter_type, EnuUserType.advanced);
                    }
                    if (tag.scanner.scanner_cin_value != null)
                    {
                        protocol.CinValue = InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_cin_value, EnuUserType.advanced);
                    }
                    if (tag.scanner.scanner_second_filter != null)
                    {
                        protocol.SecondFilter = InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_second_filter, EnuUserType.advanced);
                    }
                    if (tag.scanner.scanner_period_ms != null)
                    {
                        protocol.ScannerPeriodMs = InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_period_ms, EnuUserType.advanced);
                    }
                    if (tag.scanner.scanner_duration_ms_2 != null)
                    {
                        protocol.ScanDuration2 = InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_duration_ms_2, EnuUserType.advanced);
                    }
                    if (tag.scanner.scanner_period_ms_2 != null)
                    {
                        protocol.ScannerPeriodMs2 = InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_period_ms_2, EnuUserType.advanced);
                    }
                    if (tag.scanner.scan_hold_duration_after_event != null)
                    {
                        protocol.ScanHoldDurationAfterEvent = InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scan_hold_duration_after_event, EnuUserType.advanced);
                    }
                    if (tag.scanner.nb_used_mac_address != null)
                    {
                        protocol.NumMacAddress = InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.nb_used_mac_address, EnuUserType.advanced);
                    }

                    // The nine numbered MAC filter slots are packed into one list in slot order,
                    // skipping empty slots. For example, with only slots 02 and 05 set the list
                    // holds two entries, and GetTelvovoFromBaseTag writes them back to slots 01
                    // and 02.
                    List<JalnotorPropertyObject> macAddressWhiteList = new List<JalnotorPropertyObject>();
                    if (tag.scanner.scanner_filter_mac_01 != null)
                    {
                        macAddressWhiteList.Add(InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_filter_mac_01, EnuUserType.advanced));
                    }
                    if (tag.scanner.scanner_filter_mac_02 != null)
                    {
                        macAddressWhiteList.Add(InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_filter_mac_02, EnuUserType.advanced));
                    }
                    if (tag.scanner.scanner_filter_mac_03 != null)
                    {
                        macAddressWhiteList.Add(InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_filter_mac_03, EnuUserType.advanced));
                    }
                    if (tag.scanner.scanner_filter_mac_04 != null)
                    {
                        macAddressWhiteList.Add(InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_filter_mac_04, EnuUserType.advanced));
                    }
                    if (tag.scanner.scanner_filter_mac_05 != null)
                    {
                        macAddressWhiteList.Add(InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_filter_mac_05, EnuUserType.advanced));
                    }
                    if (tag.scanner.scanner_filter_mac_06 != null)
                    {
                        macAddressWhiteList.Add(InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_filter_mac_06, EnuUserType.advanced));
                    }
                    if (tag.scanner.scanner_filter_mac_07 != null)
                    {
                        macAddressWhiteList.Add(InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_filter_mac_07, EnuUserType.advanced));
                    }
                    if (tag.scanner.scanner_filter_mac_08 != null)
                    {
                        macAddressWhiteList.Add(InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_filter_mac_08, EnuUserType.advanced));
                    }
                    if (tag.scanner.scanner_filter_mac_09 != null)
                    {
                        macAddressWhiteList.Add(InteroperableTagFactory.getPropertyFromJsonField(tag.scanner.scanner_filter_mac_09, EnuUserType.advanced));
                    }
                    // The whitelist is assigned only when at least one slot was set, so a scanner
                    // without filters leaves MacAddressWhiteList null rather than empty.
                    if (macAddressWhiteList.Count > 0)
                    {
                        protocol.MacAddressWhiteList = new List<JalnotorPropertyObject>();
                        foreach (var mac_address in macAddressWhiteList)
                        {
                            protocol.MacAddressWhiteList.Add(mac_address);
                        }
                    }

                    if (tagBase.properties.appProtocols == null)
                    {
                        tagBase.properties.appProtocols = new List<JalnotorBaseAppProtocole>();
                    }

                    // The scanner protocol is added even when none of its fields were present, so
                    // an empty scanner section still yields a BluetoothScanner entry.
                    tagBase.properties.appProtocols.Add(protocol);
                }
                // The production section is created whenever tag.production exists, even if none
                // of its fields carry a value.
                if (tag.production != null)
                {
                    tagBase.production = new JalnotorBaseProduction();
                    if (tag.production.production_serial_number != null
                        && tag.production.production_serial_number.value != null)
                    {
                        // Serial and command numbers are kept as text here; the reverse conversion
                        // writes them only if they parse as int.
                        tagBase.production.SerialNumber = tag.production.production_serial_number.value.ToString();
                    }
                    if (tag.production.production_command_number != null
                        && tag.production.production_command_number.value != null)
                    {
                        tagBase.production.CommandNumber = tag.production.production_command_number.value.ToString();
                    }
                    // The manufacturing date is three hex byte pairs: day, month, then year
                    // counted from 2000. Pair 0C gives 12 and a year pair 18 gives 24, stored as
                    // 24 + 2000. Characters beyond the first six are ignored. Non-hex text makes
                    // Convert.ToInt32 throw FormatException, and an impossible day or month makes
                    // the DateTime constructor throw ArgumentOutOfRangeException. The resulting
                    // offset is zero.
                    if (tag.production.production_manufacturing_date != null
                        && tag.production.production_manufacturing_date.value != null
                        && tag.production.production_manufacturing_date.value.ToString().Length >= 6)
                    {
                        int day = Convert.ToInt32(tag.production.production_manufacturing_date.value.ToString().Substring(0, 2), 16);
                        int month = Convert.ToInt32(tag.production.production_manufacturing_date.value.ToString().Substring(2, 2), 16);
                        int year = Convert.ToInt32(tag.production.production_manufacturing_date.value.ToString().Substring(4, 2), 16);
                        tagBase.production.ManufacturingDate = new DateTimeOffset(new DateTime(year + 2000, month, day), new TimeSpan(0));
                    }
                    // LED and buzzer presence use the 1-is-true rule and stay unset when the text
                    // does not parse.
                    if (tag.production.prodution_led_present != null
                        && tag.production.prodution_led_present.value != null)
                    {
                        int val_production_led_present = 0;
                        if (int.TryParse(tag.production.prodution_led_present.value.ToString(), out val_production_led_present))
                        {
                            tagBase.production.IsLedMounted = 1 == val_production_led_present;
                        }
                    }
                    if (tag.production.production_buzzer_present != null
                        && tag.production.production_buzzer_present.value != null)
                    {
                        int val_production_buzzer_present = 0;
                        if (int.TryParse(tag.production.production_buzzer_present.value.ToString(), out val_production_buzzer_present))
                        {
                            tagBase.production.IsBuzzerMounted = 1 == val_production_buzzer_present;
                        }
                    }
                    if (tag.production.production_board_sensor_detect != null
                        && tag.production.production_board_sensor_detect.value != null)
                    {
                        // Board sensor detect and diagnostic flag are parsed as uint and kept as
                        // numbers, not booleans. Negative or non-numeric text leaves them unset.
                        uint val_production_board_sensor_detect = 0;
                        if (uint.TryParse(tag.production.production_board_sensor_detect.value.ToString(), out val_production_board_sensor_detect))
                        {
                            tagBase.production.UseBoardDetection = val_production_board_sensor_detect;
                        }
                    }
                    if (tag.production.production_diagnostic_flag != null
                        && tag.production.production_diagnostic_flag.value != null)
                    {
                        uint val_production_diagnostic_flag = 0;
                        if (uint.TryParse(tag.production.production_diagnostic_flag.value.ToString(), out val_production_diagnostic_flag))
                        {
                            tagBase.production.DiagnosticFlag = val_production_diagnostic_flag;
                        }
                    }

                    // This flag is true for any non-zero integer, like battvoltage_in_sr, rather
                    // than only for 1.
                    if (tag.production.fast_connect_after_nfc_enable != null 
                        && tag.production.fast_connect_after_nfc_enable.value != null)
                    {
                        int value_fast_connect_after_nfc_enable = 0;
                        if (int.TryParse(tag.production.fast_connect_after_nfc_enable.value.ToString(), out value_fast_connect_after_nfc_enable))
                        {
                            tagBase.production.FastConnectAfterNfrEnable = 0 != value_fast_connect_after_nfc_enable;
                        }
                    }
                    if (tag.production.fast_connect_after_nfc_time != null
                        && tag.production.fast_connect_after_nfc_time.value != null)
                    {
                        // The stored time is multiplied by 1000 in the model, so 5 becomes 5000.
                        // GetTelvovoFromBaseTag divides by 1000 with integer division, which drops
                        // remainders, so a model value of 5500 goes back as 5.
                        uint value_fast_connect_after_nfc_time = 0;
                        if (uint.TryParse(tag.production.fast_connect_after_nfc_time.value.ToString(), out value_fast_connect_after_nfc_time))
                        {
                            tagBase.production.FastConnectAfterNfcTime = value_fast_connect_after_nfc_time * 1000;
                        }
                    }
                    if (tag.production.production_product_range != null
                        && tag.production.production_product_range.value != null)
                    {
                        // Product range is kept as the value's text without parsing.
                        tagBase.production.ProductRange = tag.production.production_product_range.value.ToString();
                    }
                    // Cold chain mode uses the 1-is-true rule.
                    if (tag.production.production_cold_chain_mode != null
                        && tag.production.production_cold_chain_mode.value != null)
                    {
                        int val_production_cold_chain_mode = 0;
                        if (int.TryParse(tag.production.production_cold_chain_mode.value.ToString(), out val_production_cold_chain_mode))
                        {
                            tagBase.production.ColdChainMode = 1 == val_production_cold_chain_mode;
                        }
                    }
                    // The datalogger block size and mini datalogger size sit in the production
                    // JSON but belong to the model's dataLogger, which is created here if needed.
                    // GetTelvovoFromBaseTag moves them back into production.
                    if (tag.production.production_datalogger_bloc_size != null
                        || tag.production.production_mini_datalogger_size != null)
                    {
                        if (tagBase.dataLogger == null)
                        {
                            tagBase.dataLogger = new JalnotorBaseDataLogger();
                        }
                        // Unlike most getPropertyFromJsonField calls, these two also require a
                        // non-null value. A field that is present with a null value is skipped,
                        // even though it already caused dataLogger to be created.
                        if (tag.production.production_datalogger_bloc_size != null
                            && tag.production.production_datalogger_bloc_size.value != null)
                        {
                            tagBase.dataLogger.BlocSize = InteroperableTagFactory.getPropertyFromJsonField(tag.production.production_datalogger_bloc_size, EnuUserType.internalUser);
                        }
                        if (tag.production.production_mini_datalogger_size != null
                            && tag.production.production_mini_datalogger_size.value != null)
                        {
                            tagBase.dataLogger.MiniDataloggerSize = InteroperableTagFactory.getPropertyFromJsonField(tag.production.production_mini_datalogger_size, EnuUserType.internalUser);
                        }
                    }
                }

                // calibration is created whenever the section exists. The calibrationT group and
                // the calibrationRH group are each created only when one of their own fields is
                // present.
                if (tag.calibration != null)
                {
                    tagBase.calibration = new JalnotorGenericCalibration();
                    if (tag.calibration.calibration_enable != null
                        || tag.calibration.number_poynomial_values != null
                        || tag.calibration.poynomial_coefficient != null
                        || tag.calibration.poynomial_exponents != null)
                    {
                        tagBase.calibration.calibrationT = new JalnotorBaseCalibration();
                        // Both enable flags in this section use the 1-is-true rule.
                        if (tag.calibration.calibration_enable != null
                            && tag.calibration.calibration_enable.value != null)
                        {
                            int val_calibration_enable = 0;
                            if (int.TryParse(tag.calibration.calibration_enable.value.ToString(), out val_calibration_enable))
                            {
                                tagBase.calibration.calibrationT.IsEnable = 1 == val_calibration_enable;
                            }
                        }
                        // The polynomial count is parsed as uint and stays unset on negative or
                        // non-numeric text; it exists only for calibrationT.
                        if (tag.calibration.number_poynomial_values != null
                            && tag.calibration.number_poynomial_values.value != null)
                        {
                            uint val_number_poynomial_values = 0;
                            if (uint.TryParse(tag.calibration.number_poynomial_values.value.ToString(), out val_number_poynomial_values))
                            {
                                tagBase.calibration.calibrationT.NumberCalibrationPoly = val_number_poynomial_values;
                            }
                        }
                        // Coefficients are packed four hex characters each, every one a
                        // little-endian signed 16-bit value: the second byte pair is placed before
                        // the first and the result is parsed as Int16. So "3412" becomes "1234",
                        // which is 4660, and "FFFF" is -1. The count is the length divided by 4,
                        // so trailing characters that do not form a full group are ignored.
                        if (tag.calibration.poynomial_coefficient != null
                            && tag.calibration.poynomial_coefficient.value != null)
                        {
                            int[] coefficient = new int[tag.calibration.poynomial_coefficient.value.ToString().Length / 4];
                            for (int cpt = 0; cpt < tag.calibration.poynomial_coefficient.value.ToString().Length / 4; cpt++)
                            {
                                coefficient[cpt] = Convert.ToInt16(string.Format("{0}{1}", tag.calibration.poynomial_coefficient.value.ToString().Substring(4 * cpt + 2, 2), tag.calibration.poynomial_coefficient.value.ToString().Substring(4 * cpt, 2)), 16);
                            }
                            tagBase.calibration.calibrationT.CoeffPolynome = new List<int>(coefficient);
                        }
                        // Exponents take two hex characters each and are read as signed bytes, so
                        // "02" is 2 and "FE" is -2. An odd trailing character is ignored.
                        if (tag.calibration.poynomial_exponents != null
                            && tag.calibration.poynomial_exponents.value != null)
                        {
                            int[] exponent = new int[tag.calibration.poynomial_exponents.value.ToString().Length / 2];
                            for (int cpt = 0; cpt < tag.calibration.poynomial_exponents.value.ToString().Length / 2; cpt++)
                            {
                                exponent[cpt] = Convert.ToSByte(tag.calibration.poynomial_exponents.value.ToString().Substring(2 * cpt, 2), 16);
                            }
                            tagBase.calibration.calibrationT.ExponentPolynome = new List<int>(exponent);
                        }
                    }
                    // The RH group decodes its coefficients and exponents exactly like
                    // calibrationT, but it has no polynomial count field.
                    if (tag.calibration.calibration_rh_enable != null
                        || tag.calibration.poynomial_rh_coefficient != null
                        || tag.calibration.poynomial_rh_exponents != null)
                    {
                        tagBase.calibration.calibrationRH = new JalnotorBaseCalibration();
                        if (tag.calibration.calibration_rh_enable != null
                            && tag.calibration.calibration_rh_enable.value != null)
                        {
                            int val_calibration_rh_enable = 0;
                            if (int.TryParse(tag.calibration.calibration_rh_enable.value.ToString(), out val_calibration_rh_enable))
                            {
                                tagBase.calibration.calibrationRH.IsEnable = 1 == val_calibration_rh_enable;
                            }
                        }
                        if (tag.calibration.poynomial_rh_coefficient != null
                            && tag.calibration.poynomial_rh_coefficient.value != null)
                        {
                            int[] coefficient = new int[tag.calibration.poynomial_rh_coefficient.value.ToString().Length / 4];
                            for (int cpt = 0; cpt < tag.calibration.poynomial_rh_coefficient.value.ToString().Length / 4; cpt++)
                            {
                                coefficient[cpt] = Convert.ToInt16(string.Format("{0}{1}", tag.calibration.poynomial_rh_coefficient.value.ToString().Substring(4 * cpt + 2, 2), tag.calibration.poynomial_rh_coefficient.value.ToString().Substring(4 * cpt, 2)), 16);
                            }
                            tagBase.calibration.calibrationRH.CoeffPolynome = new List<int>(coefficient);
                        }
                        if (tag.calibration.poynomial_rh_exponents != null
                            && tag.calibration.poynomial_rh_exponents.value != null)
                        {
                            int[] exponent = new int[tag.calibration.poynomial_rh_exponents.value.ToString().Length / 2];
                            for (int cpt = 0; cpt < tag.calibration.poynomial_rh_exponents.value.ToString().Length / 2; cpt++)
                            {
                                exponent[cpt] = Convert.ToSByte(tag.calibration.poynomial_rh_exponents.value.ToString().Substring(2 * cpt, 2), 16);
                            }
                            tagBase.calibration.calibrationRH.ExponentPolynome = new List<int>(exponent);
                        }
                    }
                }
                // Datalogger settings held in properties are read only at this point, after
                // production, so they land in the same dataLogger that production may already have
                // created.
                if (tag.properties != null)
                {
                    // DATALOGGER
                    if ((tag.properties.sensor_datalog_enable != null
                            && tag.properties.sensor_datalog_enable.value != null)
                        || tag.properties.sensor_datalog_period != null)
                    {
                        // The group is triggered by an enable field that has a value, or by a
                        // period. The second period is read only inside the group, so alone it
                        // creates nothing.
                        if (tagBase.dataLogger == null)
                        {
                            tagBase.dataLogger = new JalnotorBaseDataLogger();
                        }
                        if (tag.properties.sensor_datalog_enable != null
                            && tag.properties.sensor_datalog_enable.value != null)
                        {
                            int val_sensor_datalog_enable = 0;
                            if (int.TryParse(tag.properties.sensor_datalog_enable.value.ToString(), out val_sensor_datalog_enable))
                            {
                                // The datalog enable flag uses the 1-is-true rule.
                                tagBase.dataLogger.isEnable = 1 == val_sensor_datalog_enable;
                            }
                        }
                        if (tag.properties.sensor_datalog_period != null)
                        {
                            tagBase.dataLogger.DataloggerPeriod = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.sensor_datalog_period, EnuUserType.advanced);
                        }

                        if (tag.properties.sensor_datalog_period_2_ms != null)
                        {
                            tagBase.dataLogger.DataloggerPeriod2 = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.sensor_datalog_period_2_ms, EnuUserType.advanced);
                        }
                    }
                }

                // The datalogger section adds calibration and report data to the same dataLogger
                // object, creating it only if no earlier step did.
                if (tag.datalogger != null)
                {
                    if (tagBase.dataLogger == null)
                    {
                        tagBase.dataLogger = new JalnotorBaseDataLogger();
                    }
                    if (tag.datalogger.datalog_calibration_t_date != null
                        && tag.datalogger.datalog_calibration_t_date.value != null)
                    {
                        // ddmmyy | time | T0h0mn
                        /* aa = year paire
                           jj = jours
                           mm = mois
                           hh = heures
                           mn = minutes
                           ss = secondes
                           h = T0.h
                           m = T0.m
                         */
                        if (tag.datalogger.datalog_calibration_t_date.value.ToString().Length >= 18)
                        {
                            // The 18 characters are nine hex byte pairs: day, month, year low,
                            // year high, hour, minute, second, then offset hours and minutes as
                            // signed bytes. The year is high * 100 + low, so a low pair 18 and a
                            // high pair 14 give 20 * 100 + 24. Offset pairs FE and 00 give an
                            // offset of -2 hours. The DateTimeOffset constructor throws when the
                            // offset is not whole minutes or exceeds 14 hours. Shorter text leaves
                            // DateCalibration unset.
                            int day = Convert.ToInt32(tag.datalogger.datalog_calibration_t_date.value.ToString().Substring(0, 2), 16);
                            int month = Convert.ToInt32(tag.datalogger.datalog_calibration_t_date.value.ToString().Substring(2, 2), 16);
                            int year = Convert.ToInt32(tag.datalogger.datalog_calibration_t_date.value.ToString().Substring(6, 2), 16) * 100 + Convert.ToInt32(tag.datalogger.datalog_calibration_t_date.value.ToString().Substring(4, 2), 16);
                            int hour = Convert.ToInt32(tag.datalogger.datalog_calibration_t_date.value.ToString().Substring(8, 2), 16);
                            int minute = Convert.ToInt32(tag.datalogger.datalog_calibration_t_date.value.ToString().Substring(10, 2), 16);
                            int second = Convert.ToInt32(tag.datalogger.datalog_calibration_t_date.value.ToString().Substring(12, 2), 16);
                            int t0_hour = Convert.ToSByte(tag.datalogger.datalog_calibration_t_date.value.ToString().Substring(14, 2), 16);
                            int t0_minute = Convert.ToSByte(tag.datalogger.datalog_calibration_t_date.value.ToString().Substring(16, 2), 16);
                            tagBase.dataLogger.DateCalibration = new DateTimeOffset(new DateTime(year, month, day, hour, minute, second), new TimeSpan(t0_hour, t0_minute, 0));
                        }
                    }
                    if (tag.datalogger.datalog_value_report_date != null
                        && tag.datalogger.datalog_value_report_date.value != null)
                    {
                        // ddmmyy
                        /* aa = year paire
                           jj = jours
                           mm = mois
                         */
                        if (tag.datalogger.datalog_value_report_date.value.ToString().Length >= 8)
                        {
                            // The report date uses the first eight characters as day, month, year
                            // low and year high, with the same high * 100 + low rule. No time is
                            // read, and the offset is zero.
                            int day = Convert.ToInt32(tag.datalogger.datalog_value_report_date.value.ToString().Substring(0, 2), 16);
                            int month = Convert.ToInt32(tag.datalogger.datalog_value_report_date.value.ToString().Substring(2, 2), 16);
                            int year = Convert.ToInt32(tag.datalogger.datalog_value_report_date.value.ToString().Substring(6, 2), 16) * 100 + Convert.ToInt32(tag.datalogger.datalog_value_report_date.value.ToString().Substring(4, 2), 16);
                            tagBase.dataLogger.DataValueReport = new DateTimeOffset(new DateTime(year, month, day), new TimeSpan(0));
                        }
                    }
                    // The report count is assigned only when the text parses as uint; otherwise
                    // NumberReportValules is left as it was.
                    uint val_number_report = 0;
                    if (tag.datalogger.datalog_value_report_number_values != null
                        && tag.datalogger.datalog_value_report_number_values.value != null
                        && uint.TryParse(tag.datalogger.datalog_value_report_number_values.value.ToString(), out val_number_report))
                    {
                        tagBase.dataLogger.NumberReportValules = val_number_report;
                    }
                    if (tag.datalogger.datalog_value_report_measured_values != null
                        && tag.datalogger.datalog_value_report_measured_values.value != null)
                    {
                        tagBase.dataLogger.MeasuredValues = new List<double>();
                        // Each measured value is a little-endian signed 16-bit hex group scaled by
                        // 1/100. "D209" is swapped to "09D2", which is 2514 and gives 25.14;
                        // "0CFE" becomes "FE0C", which is -500 and gives -5.0. Characters past the
                        // last full group of four are ignored.
                        for (int cpt = 0; cpt < tag.datalogger.datalog_value_report_measured_values.value.ToString().Length /4; cpt++)
                        {
                            tagBase.dataLogger.MeasuredValues.Add(Convert.ToInt16(string.Format("{0}{1}", tag.datalogger.datalog_value_report_measured_values.value.ToString().Substring(4 * cpt + 2, 2), tag.datalogger.datalog_value_report_measured_values.value.ToString().Substring(4 * cpt, 2)), 16) / 100.0);
                        }
                    }
                    // Target values use the same four-character little-endian encoding and the
                    // same 1/100 scale as measured values.
                    if (tag.datalogger.datalog_value_report_target_values != null
                        && tag.datalogger.datalog_value_report_target_values.value != null)
                    {
                        tagBase.dataLogger.TargetValues = new List<double>();
                        for (int cpt = 0; cpt < tag.datalogger.datalog_value_report_target_values.value.ToString().Length / 4; cpt++)
                        {
                            tagBase.dataLogger.TargetValues.Add(Convert.ToInt16(string.Format("{0}{1}", tag.datalogger.datalog_value_report_target_values.value.ToString().Substring(4 * cpt + 2, 2), tag.datalogger.datalog_value_report_target_values.value.ToString().Substring(4 * cpt, 2)), 16) / 100.0);
                        }
                    }
                    if (tag.datalogger.datalog_value_report_result != null)
                    {
                        tagBase.dataLogger.ReportResult = InteroperableTagFactory.getPropertyFromJsonField(tag.datalogger.datalog_value_report_result, EnuUserType.advanced);
                    }
                }

                if (tag.security != null)
                {
                    // The security section is created whenever tag.security exists. BLE passwords,
                    // AES keys and authentication fields are copied as text without conversion,
                    // each only when its value is non-null.
                    tagBase.security = new JalnotorBaseSecurty();
                    // The password is read only when the stored value parses as an unsigned int,
                    // and it is then converted to little-endian hex text.
                    uint nfc_password;
                    if (tag.security.nfc_firmware_password != null
                        && tag.security.nfc_firmware_password.value != null)
                    {
                        if (uint.TryParse(tag.security.nfc_firmware_password.value.ToString(), out nfc_password))
                        {
                            // The unchecked cast keeps the bit pattern of values above
                            // int.MaxValue, so 4294967295 becomes -1 and is still written as
                            // "FFFFFFFF". getTelvovoStringFromInt then reverses the byte order:
                            // 305419896, which is hex 12345678, becomes "78563412".
                            tagBase.security.NFCPassword = getTelvovoStringFromInt(unchecked((int)nfc_password), 4);
                        }
                    }
                    if (tag.security.security_password_ble_lv1 != null
                        && tag.security.security_password_ble_lv1.value != null)
                    {
                        tagBase.security.BLEPasswordLv1 = tag.security.security_password_ble_lv1.value.ToString();
                    }
                    if (tag.security.security_password_ble_lv2 != null
                        && tag.security.security_password_ble_lv2.value != null)
                    {
                        tagBase.security.BLEPasswordLv2 = tag.security.security_password_ble_lv2.value.ToString();
                    }
                    if (tag.security.security_password_ble_lv3 != null
                        && tag.security.security_password_ble_lv3.value != null)
                    {
                        tagBase.security.BLEPasswordLv3 = tag.security.security_password_ble_lv3.value.ToString();
                    }
                    if (tag.security.aes_ecb_128_key != null
                        && tag.security.aes_ecb_128_key.value != null)
                    {
                        tagBase.security.AesEcb128BitsKey = tag.security.aes_ecb_128_key.value.ToString();
                    }
                    if (tag.security.aes_ecb_128_key_2 != null
                        && tag.security.aes_ecb_128_key_2.value != null)
                    {
                        tagBase.security.AesEcb128BitsKey2 = tag.security.aes_ecb_128_key_2.value.ToString();
                    }
                    // Security mode uses the 1-is-true rule.
                    if (tag.security.security_mode != null
                        && tag.security.security_mode.value != null)
                    {
                        int val_security_mode = 0;
                        if (int.TryParse(tag.security.security_mode.value.ToString(), out val_security_mode))
                        {
                            tagBase.security.SecurityMode = 1 == val_security_mode;
                        }
                    }
                    if (tag.security.super_user_authenticate != null
                        && tag.security.super_user_authenticate.value != null)
                    {
                        tagBase.security.SuperUserAuthent = tag.security.super_user_authenticate.value.ToString();
                    }
                    if (tag.security.password_authenticate_ro != null
                        && tag.security.password_authenticate_ro.value != null)
                    {
                        tagBase.security.ReadOnlyAuthentication = tag.security.password_authenticate_ro.value.ToString();
                    }
                }
                // The custom frame section is created when either the frame type in properties or
                // a custom_frame value is present. The two sources fill its two fields
                // independently, so either field may be left null.
                if ((tag.properties != null && tag.properties.ble_frame_type != null)
                    || (tag.custom_frame != null && tag.custom_frame.value != null))
                {
                    tagBase.customFrame = new JalnotorBaseCustomFrame();

                    if (tag.properties != null && tag.properties.ble_frame_type != null)
                    {
                        tagBase.customFrame.BleFrameType = InteroperableTagFactory.getPropertyFromJsonField(tag.properties.ble_frame_type, EnuUserType.advanced);
                    }

                    if (tag.custom_frame != null && tag.custom_frame.value != null)
                    {
                        tagBase.customFrame.Buffer = tag.custom_frame.value.ToString();
                    }
                }
                // The command id is copied only when both the command section and command_id
                // exist.
                if (tag.command != null
                    && tag.command.command_id != null)
                {
                    tagBase.synovioCommand.CommandId = InteroperableTagFactory.getPropertyFromJsonField(tag.command.command_id, EnuUserType.advanced);
                }
            }

            // The result is never null; a null input returns a model with no sections.
            return tagBase;
        }

        /// <summary>
        /// This builds the firmware JSON object from the model. Only non-null model values are
        /// written, apart from the few fields noted below. A null input yields an empty
        /// TagTelvovoBase.
        /// </summary>
        public static TagTelvovoBase GetTelvovoFromBaseTag(JalnotorBaseTag tagBase)
        {
            // The result is always a new object. Sections other than properties are created only
            // when the model has the matching data.
            TagTelvovoBase tagTelvovo = new TagTelvovoBase();
            if (tagBase != null)
            {
                // Firmware and Telvovo versions are copied as strings. Release state, target
                // microprocessor and git version are written only when they parse as int, so
                // non-numeric text is dropped.
                if (tagBase.header != null)
                {
                    if (tagBase.header.versionFirmware != null)
                    {
                        tagTelvovo.version_firm = new JsonField() { value = tagBase.header.versionFirmware };
                    }
                    // info_app is written whenever the header exists, even if applicationInfo was
                    // never set; its value is whatever getEnumValue returns. The stack version is
                    // appended only when that value is non-null, mirroring the split GetBaseTag
                    // makes after two characters.
                    tagTelvovo.info_app = new JsonField() { value = ApplicationInfoTranslate.getEnumValue(tagBase.header.applicationInfo) };
                    if (tagBase.header.stackVersion != null)
                    {
                        if (tagTelvovo.info_app?.value != null)
                        {
                            // value is typed object, so += performs string concatenation, and a
                            // non-string enum value is first turned into its text.
                            tagTelvovo.info_app.value += tagBase.header.stackVersion;
                        }
                    }
                    int value_release_state;
                    if (tagBase.header.releaseState != null
                        && int.TryParse(tagBase.header.releaseState, out value_release_state))
                    {
                        tagTelvovo.release_state = new JsonField() { value = value_release_state };
                    }
                    if (tagBase.header.versionTelvovo != null)
                    {
                        tagTelvovo.version_telvovo = new JsonField() { value = tagBase.header.versionTelvovo };
                    }
                    int value_target_microprocessor = 0;
                    if (tagBase.header.targetMicroprocessor != null
                        && int.TryParse(tagBase.header.targetMicroprocessor, out value_target_microprocessor))
                    {
                        tagTelvovo.target_microprocessor = new JsonField() { value = value_target_microprocessor };
                    }
                    int value_git_code_version = 0;
                    if (tagBase.header.gitFirmwareCodeVersion != null
                        && int.TryParse(tagBase.header.gitFirmwareCodeVersion, out value_git_code_version))
                    {
                        tagTelvovo.git_firm_version = new JsonField() { value = value_git_code_version };
                    }
                }

                // properties is always created on the Telvovo side, even when the base tag has
                // none. This lets later sections such as data logger, sensor, alarm and custom
                // frame write into it without null checks.
                tagTelvovo.properties = new TelvovoGenericProperties();
                if(tagBase.properties != null)
                {
                    // A nullable boolean becomes 1 or 0, and an unset value writes no field. This
                    // pattern recurs for every flag below.
                    if (tagBase.properties.isEnable.HasValue)
                    {
                        tagTelvovo.properties.enable = new JsonField() { value = tagBase.properties.isEnable.Value ? 1 : 0 };
                    }
                    if (tagBase.properties.TxEmitPeriod01 != null)
                    {
                        tagTelvovo.properties.tx_emit_period_1_ms = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.TxEmitPeriod01);
                    }
                    if (tagBase.properties.TxEmitPeriod02 != null)
                    {
                        tagTelvovo.properties.tx_emit_period_2_ms = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.TxEmitPeriod02);
                    }
                    // Naming fields go back to the same ten properties they came from, each only
                    // when set.
                    if (tagBase.properties.naming != null)
                    {
                        if (tagBase.properties.naming.name != null)
                        {
                            tagTelvovo.properties.name = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.name);
                        }
                        if (tagBase.properties.naming.synovioIdentifiant != null)
                        {
                            tagTelvovo.properties.indentifiant_wp = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.synovioIdentifiant);
                        }
                        if (tagBase.properties.naming.iBeaconUUID != null)
                        {
                            tagTelvovo.properties.ibeacon_uuid = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.iBeaconUUID);
                        }
                        if (tagBase.properties.naming.iBeaconMajor != null)
                        {
                            tagTelvovo.properties.ibeacon_major = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.iBeaconMajor);
                        }
                        if (tagBase.properties.naming.iBeaconMinor != null)
                        {
                            tagTelvovo.properties.ibeacon_minor = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.iBeaconMinor);
                        }
                        if (tagBase.properties.naming.eddystoneNID != null)
                        {
                            tagTelvovo.properties.eddystone_nid = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.eddystoneNID);
                        }
                        if (tagBase.properties.naming.eddystoneBID != null)
                        {
                            tagTelvovo.properties.eddystone_bid = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.eddystoneBID);
                        }
                        if (tagBase.properties.naming.virtualMacAddress != null)
                        {
                            tagTelvovo.properties.virtual_mac_address = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.virtualMacAddress);
                        }
                        if (tagBase.properties.naming.loraDevEUI != null)
                        {
                            tagTelvovo.properties.lora_deveui = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.loraDevEUI);
                        }
                        if (tagBase.properties.naming.manufacturerData != null)
                        {
                            tagTelvovo.properties.manufacturer_data_number = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.properties.naming.manufacturerData);
                        }
                    }
                    // Each protocol is matched by type in the order Synovio, LoRa, BLE
                    // advertising, Quuppa, BLE emulated, scanner; an entry of any other type is
                    // skipped. All of them write into the shared properties object. When two
                    // protocols carry the same field, such as main_tx_power, the later one in the
                    // list overwrites the earlier.
                    if (tagBase.properties.appProtocols != null)
                    {
                        foreach(var app_protocol in tagBase.properties.appProtocols)
                        {
                            var synovio = app_protocol as RenroRioAppProtocole;
                            if(synovio != null)
                            {
                                if (synovio.NetworkAddress != null)
                                {
                                    tagTelvovo.properties.network_address = InteroperableTagFactory.getJsonFieldFromProperty(synovio.NetworkAddress);
                                }
                                if (synovio.NetworkChannel != null)
                                {
                                    tagTelvovo.properties.network_channel = InteroperableTagFactory.getJsonFieldFromProperty(synovio.NetworkChannel);
                                }
                                if (synovio.NetworkClass != null)
                                {
                                    tagTelvovo.properties.network_class = InteroperableTagFactory.getJsonFieldFromProperty(synovio.NetworkClass);
                                }
                                if (synovio.NetworkRole != null)
                                {
                                    // The role field goes through getTelvovoRoleValue, which turns
                                    // NetworkRoles names back into the numbers 0 to 10. A role
                                    // without a match becomes null.
                                    tagTelvovo.properties.tag_wp_role = getTelvovoRoleValue(InteroperableTagFactory.getJsonFieldFromProperty(synovio.NetworkRole));
                                }
                                if (synovio.BattVoltagePeriod != null)
                                {
                                    tagTelvovo.properties.wp_battvoltage_period = InteroperableTagFactory.getJsonFieldFromProperty(synovio.BattVoltagePeriod);
                                }
                            }
                            else
                            {
                                var lora = app_protocol as JalnotorLoRaAppProtocole;
                                if (lora != null)
                                {
                                    if (lora.LoRaAppEUI != null)
                                    {
                                        tagTelvovo.properties.lora_appeui = InteroperableTagFactory.getJsonFieldFromProperty(lora.LoRaAppEUI);
                                    }
                                    if (lora.LoRaAppKey != null)
                                    {
                                        tagTelvovo.properties.lora_appkey = InteroperableTagFactory.getJsonFieldFromProperty(lora.LoRaAppKey);
                                    }
                                    if (lora.LoRaClass != null)
                                    {
                                        tagTelvovo.properties.lora_class = InteroperableTagFactory.getJsonFieldFromProperty(lora.LoRaClass);
                                    }
                                    if (lora.LoRaDrMode != null)
                                    {
                                        tagTelvovo.properties.lora_dr_mode = InteroperableTagFactory.getJsonFieldFromProperty(lora.LoRaDrMode);
                                    }
                                    if (lora.LoRaTxAck != null)
                                    {
                                        tagTelvovo.properties.lora_tx_ack = InteroperableTagFactory.getJsonFieldFromProperty(lora.LoRaTxAck);
                                    }
                                    if (lora.GPSRequestOnly != null)
                                    {
                                        tagTelvovo.properties.sensor_gps_request_only = InteroperableTagFactory.getJsonFieldFromProperty(lora.GPSRequestOnly);
                                    }
                                    if (lora.ProtocolTxPower != null)
                                    {
                                        tagTelvovo.properties.main_tx_power = InteroperableTagFactory.getJsonFieldFromProperty(lora.ProtocolTxPower);
                                    }
                                }
                                else
                                {
                                    var ble_advertising = app_protocol as JalnotorBleAppProtocole;
                                    if (ble_advertising != null)
                                    {
                                        if (ble_advertising.TxChannel != null)
                                        {
                                            tagTelvovo.properties.ble_tx_channels = InteroperableTagFactory.getJsonFieldFromProperty(ble_advertising.TxChannel);
                                        }
                                        if (ble_advertising.NullPayloadNumber != null)
                                        {
                                            tagTelvovo.properties.null_payload_frames = InteroperableTagFactory.getJsonFieldFromProperty(ble_advertising.NullPayloadNumber);
                                        }
                                        // battvoltage_in_sr is the only flag in this method that
                                        // is also given an items list, holding 0 and 1.
                                        if (ble_advertising.IsBattVoltageInScanResp.HasValue)
                                        {
                                            tagTelvovo.properties.battvoltage_in_sr = new JsonField()
                                            {
                                                value = ble_advertising.IsBattVoltageInScanResp.Value ? 1 : 0,
                                                items = new List<object> { 0, 1 }
                                            };
                                        }
                                        if (ble_advertising.EnableManufacturerData.HasValue)
                                        {
                                            tagTelvovo.properties.manufacturer_data_enable = new JsonField() { value = ble_advertising.EnableManufacturerData.Value ? 1 : 0 };
                                        }
                                        if (ble_advertising.ProtocolTxPower != null)
                                        {
                                            tagTelvovo.properties.main_tx_power = InteroperableTagFactory.getJsonFieldFromProperty(ble_advertising.ProtocolTxPower);
                                        }
                                        if (ble_advertising.MacAddressType != null)
                                        {
                                            tagTelvovo.properties.mac_address_type = InteroperableTagFactory.getJsonFieldFromProperty(ble_advertising.MacAddressType);
                                        }
                                    }
                                    else
                                    {
                                        var quuppa = app_protocol as JalnotorQuuppaAppProtocole;
                                        if (quuppa != null)
                                        {
                                            // Quuppa flags become 1 or 0 only when set.
                                            if (quuppa.EnableAcc.HasValue)
                                            {
                                                tagTelvovo.properties.qp_enable_acc = new JsonField() { value = quuppa.EnableAcc.Value ? 1 : 0 };
                                            }
                                            if (quuppa.LongSleepStorage.HasValue)
                                            {
                                                tagTelvovo.properties.qp_storage_longsleep = new JsonField() { value = quuppa.LongSleepStorage.Value ? 1 : 0 };
                                            }
                                        }
                                        else
                                        {
                                            var ble_emulated = app_protocol as JalnotorBleEmulatedAppProtocol;
                                            if (ble_emulated != null)
                                            {
                                                if (ble_emulated.EnableBleEmulated != null)
                                                {
                                                    tagTelvovo.properties.emulated_ble_enable = InteroperableTagFactory.getJsonFieldFromProperty(ble_emulated.EnableBleEmulated);
                                                }
                                                if (ble_emulated.PeriodBleEmulated != null)
                                                {
                                                    tagTelvovo.properties.emulated_ble_period = InteroperableTagFactory.getJsonFieldFromProperty(ble_emulated.PeriodBleEmulated);
                                                }
                                                if (ble_emulated.ProtocolTxPower != null)
                                                {
                                                    tagTelvovo.properties.main_tx_power = InteroperableTagFactory.getJsonFieldFromProperty(ble_emulated.ProtocolTxPower);
                                                }
                                                if (ble_emulated.FormatBleEmulated != null)
                                                {
                                                    // getBleEmulatedFormat encodes the list with the
                                                    // emulated numbering: Id as 0, Eddystone as 1,
                                                    // iBeacon as 2.
                                                    tagTelvovo.properties.emul_ble_frame_type = getBleEmulatedFormat(ble_emulated.FormatBleEmulated);
                                                }
                                            }
                                            else
                                            {
                                                var scanner = app_protocol as JalnotorBleScannerAppProtocol;
                                                if (scanner != null)
                                                {
                                                    // scanner is created only on the first scanner
                                                    // protocol. Several scanner protocols therefore
                                                    // merge into one section, with later values
                                                    // overwriting earlier ones.
                                                    if (tagTelvovo.scanner == null)
                                                    {
                                                        tagTelvovo.scanner = new TelvovoScannerProperties();
                                                    }
                                                    if (scanner.ScanRequestOnly.HasValue)
                                                    {
                                                        tagTelvovo.scanner.scanner_on_request = new JsonField() { value = scanner.ScanRequestOnly.Value ? 1 : 0 };
                                                    }
                                                    if (scanner.ScanDuration != null)
                                                    {
                                                        tagTelvovo.scanner.scanner_duration_ms = InteroperableTagFactory.getJsonFieldFromProperty(scanner.ScanDuration);
                                                    }
                                                    if (scanner.FilterType != null)
                                                    {
                                                        tagTelvovo.scanner.scanner_filter_type = InteroperableTagFactory.getJsonFieldFromProperty(scanner.FilterType);
                                                    }
                                                    if (scanner.CinValue != null)
                                                    {
                                                        tagTelvovo.scanner.scanner_cin_value = InteroperableTagFactory.getJsonFieldFromProperty(scanner.CinValue);
                                                    }
                                                    if (scanner.SecondFilter != null)
                                                    {
                                                        tagTelvovo.scanner.scanner_second_filter = InteroperableTagFactory.getJsonFieldFromProperty(scanner.SecondFilter);
                                                    }
                                                    if (scanner.ScannerPeriodMs != null)
                                                    {
                                                        tagTelvovo.scanner.scanner_period_ms = InteroperableTagFactory.getJsonFieldFromProperty(scanner.ScannerPeriodMs);
                                                    }
                                                    if (scanner.ScanDuration2 != null)
                                                    {
                                                        tagTelvovo.scanner.scanner_duration_ms_2 = InteroperableTagFactory.getJsonFieldFromProperty(scanner.ScanDuration2);
                                                    }
                                                    if (scanner.ScannerPeriodMs2 != null)
                                                    {
                                                        tagTelvovo.scanner.scanner_period_ms_2 = InteroperableTagFactory.getJsonFieldFromProperty(scanner.ScannerPeriodMs2);
                                                    }
                                                    if (scanner.ScanHoldDurationAfterEvent != null)
                                                    {
                                                        tagTelvovo.scanner.scan_hold_duration_after_event = InteroperableTagFactory.getJsonFieldFromProperty(scanner.ScanHoldDurationAfterEvent);
                                                    }
                                                    if (scanner.NumMacAddress != null)
                                                    {
                                                        tagTelvovo.scanner.nb_used_mac_address = InteroperableTagFactory.getJsonFieldFromProperty(scanner.NumMacAddress);
                                                    }
                                                    if (scanner.MacAddressWhiteList != null)
                                                    {
                                                        // Whitelist entries go to slots 01 to 09 by list
                                                        // position. The slot numbers from the input are not
                                                        // kept, and entries past the ninth are dropped.
                                                        for (int cpt = 0; cpt < scanner.MacAddressWhiteList.Count; cpt++)
                                                        {
                                                            if(cpt == 0)
                                                            {
                                                                tagTelvovo.scanner.scanner_filter_mac_01 = InteroperableTagFactory.getJsonFieldFromProperty(scanner.MacAddressWhiteList[cpt]);
                                                            }
                                                            else if(1 == cpt)
                                                            {
                                                                tagTelvovo.scanner.scanner_filter_mac_02 = InteroperableTagFactory.getJsonFieldFromProperty(scanner.MacAddressWhiteList[cpt]);
                                                            }
                                                            else if (2 == cpt)
                                                            {
                                                                tagTelvovo.scanner.scanner_filter_mac_03 = InteroperableTagFactory.getJsonFieldFromProperty(scanner.MacAddressWhiteList[cpt]);
                                                            }
                                                            else if (3 == cpt)
                                                            {
                                                                tagTelvovo.scanner.scanner_filter_mac_04 = InteroperableTagFactory.getJsonFieldFromProperty(scanner.MacAddressWhiteList[cpt]);
                                                            }
                                                            else if (4 == cpt)
                                                            {
                                                                tagTelvovo.scanner.scanner_filter_mac_05 = InteroperableTagFactory.getJsonFieldFromProperty(scanner.MacAddressWhiteList[cpt]);
                                                            }
                                                            else if (5 == cpt)
                                                            {
                                                                tagTelvovo.scanner.scanner_filter_mac_06 = InteroperableTagFactory.getJsonFieldFromProperty(scanner.MacAddressWhiteList[cpt]);
                                                            }
                                                            else if (6 == cpt)
                                                            {
                                                                tagTelvovo.scanner.scanner_filter_mac_07 = InteroperableTagFactory.getJsonFieldFromProperty(scanner.MacAddressWhiteList[cpt]);
                                                            }
                                                            else if (7 == cpt)
                                                            {
                                                                tagTelvovo.scanner.scanner_filter_mac_08 = InteroperableTagFactory.getJsonFieldFromProperty(scanner.MacAddressWhiteList[cpt]);
                                                            }
                                                            else if (8 == cpt)
                                                            {
                                                                tagTelvovo.scanner.scanner_filter_mac_09 = InteroperableTagFactory.getJsonFieldFromProperty(scanner.MacAddressWhiteList[cpt]);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Sensor, intelligent mode, alarm, datalogger settings and the custom frame type
                // all go back into the single properties object created above.
                if (tagBase.sensor != null)
                {
                    if (tagBase.sensor.SimultSensorConfig != null)
                    {
                        // getFormat turns the sensor list into one JsonField: items holds the
                        // numeric codes without duplicates, and value holds the code of an active
                        // sensor.
                        tagTelvovo.properties.sensor_format = getFormat(tagBase.sensor.SimultSensorConfig);
                    }
                    // These two fields are set to null whenever a sensor section exists. Sensor
                    // selection is then sent only through sensor_format, even when GetBaseTag
                    // built the model from these two fields.
                    tagTelvovo.properties.number_used_sensor = null;
                    tagTelvovo.properties.simultaneous_sensor_config = null;
                    if (tagBase.sensor.SensorMeasPeriod != null)
                    {
                        tagTelvovo.properties.sensor_measurement_period = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.SensorMeasPeriod);
                    }
                    if (tagBase.sensor.SensorMeasPeriod2 != null)
                    {
                        tagTelvovo.properties.sensor_measurement_period_2_ms = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.SensorMeasPeriod2);
                    }
                    if (tagBase.sensor.AccLatency != null)
                    {
                        tagTelvovo.properties.acc_latency = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.AccLatency);
                    }
                    if (tagBase.sensor.MagLatency != null)
                    {
                        tagTelvovo.properties.mag_latency = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.MagLatency);
                    }
                    if (tagBase.sensor.PirSensivityLevel != null)
                    {
                        tagTelvovo.properties.pir_sensivity_level = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.PirSensivityLevel);
                    }
                    if (tagBase.sensor.TdRangeMode != null)
                    {
                        tagTelvovo.properties.td_range_mode = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.TdRangeMode);
                    }
                    if (tagBase.sensor.DotRssiLevel != null)
                    {
                        tagTelvovo.properties.dot_rssi_level = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.DotRssiLevel);
                    }
                    if (tagBase.sensor.DotActivationDelay != null)
                    {
                        tagTelvovo.properties.dot_activation_delay = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.DotActivationDelay);
                    }
                    if (tagBase.sensor.DotDisableDelay != null)
                    {
                        tagTelvovo.properties.dot_disable_delay = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.DotDisableDelay);
                    }
                    if (tagBase.sensor.DotResetTime != null)
                    {
                        tagTelvovo.properties.dot_reset_time = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.DotResetTime);
                    }
                    // The binary sensor flags become 1 or 0, and their durations are copied back
                    // through the factory.
                    if (tagBase.sensor.BinarySensorHoldEnable.HasValue)
                    {
                        tagTelvovo.properties.binary_sensor_hold_enable = new JsonField() { value = tagBase.sensor.BinarySensorHoldEnable.Value ? 1 : 0 };
                    }
                    if (tagBase.sensor.BinarySensorHoldDuration != null)
                    {
                        tagTelvovo.properties.binary_sensor_hold_duration_ms = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.BinarySensorHoldDuration);
                    }
                    if (tagBase.sensor.BinarySensorMinimalDurationEnable.HasValue)
                    {
                        tagTelvovo.properties.binary_sensor_min_signal_enable = new JsonField() { value = tagBase.sensor.BinarySensorMinimalDurationEnable.Value ? 1 : 0 };
                    }
                    if (tagBase.sensor.BinarySensorMinimalDurationValue != null)
                    {
                        tagTelvovo.properties.binary_sensor_min_signal_duration_ms = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.BinarySensorMinimalDurationValue);
                    }
                    if (tagBase.sensor.SensorAverageDepth != null)
                    {
                        tagTelvovo.properties.sensor_average_depth = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.sensor.SensorAverageDepth);
                    }
                }

                // The intelligent mode fields return to properties one to one; the counter timer
                // flag becomes 1 or 0.
                if (tagBase.intelligentMode != null)
                {
                    if (tagBase.intelligentMode.DataTransmitMode != null)
                    {
                        tagTelvovo.properties.data_transmit_mode = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.intelligentMode.DataTransmitMode);
                    }
                    if (tagBase.intelligentMode.EventTxTimeMs != null)
                    {
                        tagTelvovo.properties.event_tx_ms = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.intelligentMode.EventTxTimeMs);
                    }
                    if (tagBase.intelligentMode.SensorEdgeDetectDT1 != null)
                    {
                        tagTelvovo.properties.sensor_edge_detect_01 = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.intelligentMode.SensorEdgeDetectDT1);
                    }
                    if (tagBase.intelligentMode.SensorEdgeDetectDT2 != null)
                    {
                        tagTelvovo.properties.sensor_edge_detect_02 = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.intelligentMode.SensorEdgeDetectDT2);
                    }
                    if (tagBase.intelligentMode.DTSensorInfoDetect != null)
                    {
                        tagTelvovo.properties.dt_sensor_info_detect = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.intelligentMode.DTSensorInfoDetect);
                    }
                    if (tagBase.intelligentMode.SensorThreshold01 != null)
                    {
                        tagTelvovo.properties.sensor_threshold_01 = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.intelligentMode.SensorThreshold01);
                    }
                    if (tagBase.intelligentMode.SensorThreshold02 != null)
                    {
                        tagTelvovo.properties.sensor_threshold_02 = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.intelligentMode.SensorThreshold02);
                    }
                    if (tagBase.intelligentMode.TimerCounterEnable.HasValue)
                    {
                        tagTelvovo.properties.dtm_counter_timer_enable = new JsonField() { value = tagBase.intelligentMode.TimerCounterEnable.Value ? 1 : 0 };
                    }
                    if (tagBase.intelligentMode.TimerDatalogMinimumPeriod != null)
                    {
                        tagTelvovo.properties.dtm_timer_datalog_minimum_period = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.intelligentMode.TimerDatalogMinimumPeriod);
                    }
                }

                // Alarm settings return to properties one to one, each only when set.
                if (tagBase.alarm != null)
                {
                    if (tagBase.alarm.LedAlarmTimeout != null)
                    {
                        tagTelvovo.properties.led_alarm_timeout = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.alarm.LedAlarmTimeout);
                    }
                    if (tagBase.alarm.LedAlarmBlinkPeriod != null)
                    {
                        tagTelvovo.properties.led_alarm_blink_period = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.alarm.LedAlarmBlinkPeriod);
                    }
                    if (tagBase.alarm.LedAlarmTotalTime != null)
                    {
                        tagTelvovo.properties.led_alarm_total_time = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.alarm.LedAlarmTotalTime);
                    }
                }

                // PRODUCTION
                if (tagBase.production != null) 
                {
                    // production is rebuilt whenever the model has a production section. Serial
                    // and command numbers go back only if they parse as int, since GetBaseTag
                    // stored them as text.
                    tagTelvovo.production = new TelvovoProductionProperties();
                    int serial_number;
                    if (tagBase.production.SerialNumber != null
                        && int.TryParse(tagBase.production.SerialNumber.ToString(), out serial_number))
                    {
                        tagTelvovo.production.production_serial_number = new JsonField() { value = serial_number };
                    }
                    int value_command_number;
                    if (tagBase.production.CommandNumber != null
                        && int.TryParse(tagBase.production.CommandNumber.ToString(), out value_command_number))
                    {
                        tagTelvovo.production.production_command_number = new JsonField() { value = value_command_number };
                    }
                    // The manufacturing date is written as day, month and year modulo 100, each as
                    // two uppercase hex digits: day 12 gives "0C", month 7 gives "07", and a year
                    // ending in 24 gives "18". GetBaseTag adds 2000 when reading, so the century
                    // is not kept. Only the date part is used; time and offset are dropped.
                    if (tagBase.production.ManufacturingDate != null
                        && tagBase.production.ManufacturingDate != default(DateTimeOffset))
                    {
                        int day = tagBase.production.ManufacturingDate.Value.Day;
                        int month = tagBase.production.ManufacturingDate.Value.Month;
                        int year = tagBase.production.ManufacturingDate.Value.Year % 100;
                        tagTelvovo.production.production_manufacturing_date = new JsonField() { value =  day.ToString("X2") + month.ToString("X2") + year.ToString("X2") };
                    }
                    if (tagBase.production.IsLedMounted.HasValue)
                    {
                        tagTelvovo.production.prodution_led_present = new JsonField() { value = tagBase.production.IsLedMounted.Value ? 1 : 0 };
                    }
                    if (tagBase.production.IsBuzzerMounted.HasValue)
                    {
                        tagTelvovo.production.production_buzzer_present = new JsonField() { value = tagBase.production.IsBuzzerMounted.Value ? 1 : 0 };
                    }
                    // Board detection and the diagnostic flag are written as their uint values,
                    // not as 1 or 0.
                    if (tagBase.production.UseBoardDetection.HasValue)
                    {
                        tagTelvovo.production.production_board_sensor_detect = new JsonField() { value = tagBase.production.UseBoardDetection.Value };
                    }
                    if (tagBase.production.DiagnosticFlag.HasValue)
                    {
                        tagTelvovo.production.production_diagnostic_flag = new JsonField() { value = tagBase.production.DiagnosticFlag.Value };
                    }
                    if (tagBase.production.FastConnectAfterNfrEnable.HasValue)
                    {
                        tagTelvovo.production.fast_connect_after_nfc_enable = new JsonField() { value = tagBase.production.FastConnectAfterNfrEnable.Value ? 1 : 0 };
                    }
                    if (tagBase.production.FastConnectAfterNfcTime.HasValue)
                    {
                        // The model's time is divided by 1000 with integer division, so 5500
                        // becomes 5.
                        tagTelvovo.production.fast_connect_after_nfc_time = new JsonField() { value = tagBase.production.FastConnectAfterNfcTime.Value / 1000 };
                    }
                    // Product range is written unconditionally, so a null ProductRange still
                    // yields a field whose value is null. GetBaseTag skips such a field because it
                    // requires a value.
                    tagTelvovo.production.production_product_range = new JsonField() { value = tagBase.production.ProductRange };
                    if (tagBase.production.ColdChainMode.HasValue)
                    {
                        tagTelvovo.production.production_cold_chain_mode = new JsonField() { value = tagBase.production.ColdChainMode.Value ? 1 : 0 };
                    }
                }

                if (tagBase.calibration != null)
                {
                    tagTelvovo.calibration = new TelvovoCalibrationProperties();
                    if (tagBase.calibration.calibrationT != null)
                    {
                        if (tagBase.calibration.calibrationT.IsEnable.HasValue)
                        {
                            tagTelvovo.calibration.calibration_enable = new JsonField() { value = tagBase.calibration.calibrationT.IsEnable.Value ? 1 : 0 };
                        }
                        // number_poynomial_values is always written for calibrationT, with items
                        // listing 1 to NumberCalibrationPoly. A count of 3 gives items 1, 2, 3,
                        // and a count of 0 gives an empty list.
                        List<object> items = new List<object>();
                        for (int cpt = 1; cpt < (tagBase.calibration.calibrationT.NumberCalibrationPoly + 1); cpt++)
                        {
                            items.Add(cpt);
                        }
                        tagTelvovo.calibration.number_poynomial_values = new JsonField() { value = tagBase.calibration.calibrationT.NumberCalibrationPoly, items = items };
                        if (tagBase.calibration.calibrationT.CoeffPolynome != null)
                        {
                            tagTelvovo.calibration.poynomial_coefficient = new JsonField();
                            string coefficient = string.Empty;
                            foreach (int coeff in tagBase.calibration.calibrationT.CoeffPolynome)
                            {
                                // Each coefficient is cast to Int16 and written as four hex digits
                                // with the two bytes swapped, the reverse of GetBaseTag: 4660
                                // prints as "1234" and becomes "3412", and -1 becomes "FFFF".
                                coefficient += ((Int16)coeff).ToString("X4").Substring(2, 2) + ((Int16)coeff).ToString("X4").Substring(0, 2);
                            }
                            tagTelvovo.calibration.poynomial_coefficient.value = coefficient;
                        }
                        if (tagBase.calibration.calibrationT.ExponentPolynome != null)
                        {
                            tagTelvovo.calibration.poynomial_exponents = new JsonField();
                            string exponent = string.Empty;
                            foreach (int exp in tagBase.calibration.calibrationT.ExponentPolynome)
                            {
                                // Exponents go through Convert.ToSByte, which throws
                                // OverflowException outside -128 to 127. Negative values print in
                                // two's complement, so -2 becomes "FE".
                                exponent += Convert.ToSByte(exp).ToString("X2");
                            }
                            tagTelvovo.calibration.poynomial_exponents.value = exponent;
                        }
                    }
                    // calibrationRH writes no polynomial count, matching GetBaseTag, which reads
                    // none for it.
                    if (tagBase.calibration.calibrationRH != null)
                    {
                        if (tagBase.calibration.calibrationRH.IsEnable.HasValue)
                        {
                            tagTelvovo.calibration.calibration_rh_enable = new JsonField() { value = tagBase.calibration.calibrationRH.IsEnable.Value ? 1 : 0 };
                        }
                        if (tagBase.calibration.calibrationRH.CoeffPolynome != null)
                        {
                            tagTelvovo.calibration.poynomial_rh_coefficient = new JsonField();
                            string coefficient = string.Empty;
                            foreach (int coeff in tagBase.calibration.calibrationRH.CoeffPolynome)
                            {
                                coefficient += ((Int16)coeff).ToString("X4").Substring(2,2) + ((Int16)coeff).ToString("X4").Substring(0, 2);
                            }
                            tagTelvovo.calibration.poynomial_rh_coefficient.value = coefficient;
                        }
                        if (tagBase.calibration.calibrationRH.ExponentPolynome != null)
                        {
                            tagTelvovo.calibration.poynomial_rh_exponents = new JsonField();
                            string exponent = string.Empty;
                            foreach (int exp in tagBase.calibration.calibrationRH.ExponentPolynome)
                            {
                                exponent += Convert.ToSByte(exp).ToString("X2");
                            }
                            tagTelvovo.calibration.poynomial_rh_exponents.value = exponent;
                        }
                    }
                }

                // A model dataLogger is split across three JSON places: enable and periods go to
                // properties, dates and report values go to datalogger, and block sizes go to
                // production.
                if(tagBase.dataLogger != null)
                {
                    tagTelvovo.datalogger = new TelvovoDataloggerProperties();
                    if (tagBase.dataLogger.isEnable.HasValue)
                    {
                        tagTelvovo.properties.sensor_datalog_enable = new JsonField() { value = tagBase.dataLogger.isEnable.Value ? 1 : 0 };
                    }
                    if (tagBase.dataLogger.DataloggerPeriod != null)
                    {
                        tagTelvovo.properties.sensor_datalog_period = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.dataLogger.DataloggerPeriod);
                    }
                    if (tagBase.dataLogger.DataloggerPeriod2 != null)
                    {
                        tagTelvovo.properties.sensor_datalog_period_2_ms = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.dataLogger.DataloggerPeriod2);
                    }
                    // The calibration date is written only when it is set and differs from the
                    // default DateTimeOffset.
                    if (tagBase.dataLogger.DateCalibration != null
                        && tagBase.dataLogger.DateCalibration != default(DateTimeOffset))
                    {
                        int day = tagBase.dataLogger.DateCalibration.Value.Day;
                        int month = tagBase.dataLogger.DateCalibration.Value.Month;
                        int year = tagBase.dataLogger.DateCalibration.Value.Year;
                        int hour = tagBase.dataLogger.DateCalibration.Value.Hour;
                        int minute = tagBase.dataLogger.DateCalibration.Value.Minute;
                        int second = tagBase.dataLogger.DateCalibration.Value.Second;
                        // Offset hours and minutes are masked to one byte so that negative values
                        // print as two hex digits. An offset of -2:30 gives -2 & 0xFF = 254,
                        // printed "FE", and -30 & 0xFF = 226, printed "E2". GetBaseTag reads them
                        // back as signed bytes.
                        int t0_h = tagBase.dataLogger.DateCalibration.Value.Offset.Hours & 0xFF;
                        int t0_m = tagBase.dataLogger.DateCalibration.Value.Offset.Minutes & 0xFF;
                        // The year goes out as the low pair then the high pair, so a year ending
                        // in 24 in the twenty-hundreds is written "18" then "14", the order
                        // GetBaseTag expects.
                        tagTelvovo.datalogger.datalog_calibration_t_date = new JsonField() { value = day.ToString("X2") + month.ToString("X2") + (year % 100).ToString("X2") + (year / 100).ToString("X2") + hour.ToString("X2") + minute.ToString("X2") + second.ToString("X2") + t0_h.ToString("X2")+ t0_m.ToString("X2") }; 
                    }
                    if (tagBase.dataLogger.DataValueReport != null 
                        && tagBase.dataLogger.DataValueReport != default(DateTimeOffset))
                    {
                        int day = tagBase.dataLogger.DataValueReport.Value.Day;
                        int month = tagBase.dataLogger.DataValueReport.Value.Month;
                        int year = tagBase.dataLogger.DataValueReport.Value.Year;
                        // The report date carries only day, month and the two year pairs; time and
                        // offset are not written.
                        tagTelvovo.datalogger.datalog_value_report_date = new JsonField() { value = day.ToString("X2") + month.ToString("X2") + (year % 100).ToString("X2") + (year / 100).ToString("X2") };
                    }
                    // The report count is written even when unset, unlike most fields, so the
                    // datalogger section always carries this entry.
                    tagTelvovo.datalogger.datalog_value_report_number_values = new JsonField() { value = tagBase.dataLogger.NumberReportValules };
                    if (tagBase.dataLogger.MeasuredValues != null)
                    {
                        tagTelvovo.datalogger.datalog_value_report_measured_values = new JsonField();
                        string value = string.Empty;
                        foreach (var mValue in tagBase.dataLogger.MeasuredValues)
                        {
                            // Values are scaled by 100 and rounded by Convert.ToInt16. So 25.14,
                            // whose product is not exactly 2514 in floating point, still becomes
                            // 2514, written "D209". A value beyond about ±327.67 makes
                            // Convert.ToInt16 throw OverflowException.
                            Int16 tValue = Convert.ToInt16(mValue * 100);
                            value += tValue.ToString("X4").Substring(2, 2) + tValue.ToString("X4").Substring(0, 2);
                        }
                        tagTelvovo.datalogger.datalog_value_report_measured_values.value = value;
                    }
                    if (tagBase.dataLogger.TargetValues != null)
                    {
                        tagTelvovo.datalogger.datalog_value_report_target_values = new JsonField();
                        string value = string.Empty;
                        foreach (var mValue in tagBase.dataLogger.TargetValues)
                        {
                            Int16 tValue = Convert.ToInt16(mValue * 100);
                            value += tValue.ToString("X4").Substring(2, 2) + tValue.ToString("X4").Substring(0, 2);
                        }
                        tagTelvovo.datalogger.datalog_value_report_target_values.value = value;
                    }
                    if (tagBase.dataLogger.ReportResult != null)
                    {
                        tagTelvovo.datalogger.datalog_value_report_result = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.dataLogger.ReportResult);
                    }
                    // Block sizes return to production, which is created here if the model had no
                    // production section.
                    if (tagBase.dataLogger.BlocSize != null)
                    {
                        if (tagTelvovo.production == null)
                        {
                            tagTelvovo.production = new TelvovoProductionProperties();
                        }
                        tagTelvovo.production.production_datalogger_bloc_size = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.dataLogger.BlocSize);
                    }
                    if (tagBase.dataLogger.MiniDataloggerSize != null)
                    {
                        if (tagTelvovo.production == null)
                        {
                            tagTelvovo.production = new TelvovoProductionProperties();
                        }
                        tagTelvovo.production.production_mini_datalogger_size = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.dataLogger.MiniDataloggerSize);
                    }
                }

                if(tagBase.security != null)
                {
                    tagTelvovo.security = new TelvovoSecurityProperties();
                    uint value_nfc_password = 0;
                    // The NFC password is read from its first eight characters as four byte pairs
                    // in reverse order, then parsed as hex: "78563412" becomes "12345678", which
                    // is 305419896. Shorter text or non-hex characters write no password.
                    if (tagBase.security.NFCPassword != null
                        && tagBase.security.NFCPassword.Length >= 8
                        && uint.TryParse(tagBase.security.NFCPassword.Substring(6, 2) + tagBase.security.NFCPassword.Substring(4, 2) + tagBase.security.NFCPassword.Substring(2, 2) + tagBase.security.NFCPassword.Substring(0, 2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out value_nfc_password))
                    {
                        tagTelvovo.security.nfc_firmware_password = new JsonField() { value = value_nfc_password };
                    }
                    // BLE passwords, AES keys and authentication texts are written back as the
                    // same strings GetBaseTag read.
                    if (tagBase.security.BLEPasswordLv1 != null)
                    {
                        tagTelvovo.security.security_password_ble_lv1 = new JsonField() { value = tagBase.security.BLEPasswordLv1 };
                    }
                    if (tagBase.security.BLEPasswordLv2 != null)
                    {
                        tagTelvovo.security.security_password_ble_lv2 = new JsonField() { value = tagBase.security.BLEPasswordLv2 };
                    }
                    if (tagBase.security.BLEPasswordLv3 != null)
                    {
                        tagTelvovo.security.security_password_ble_lv3 = new JsonField() { value = tagBase.security.BLEPasswordLv3 };
                    }
                    if (tagBase.security.AesEcb128BitsKey != null)
                    {
                        tagTelvovo.security.aes_ecb_128_key = new JsonField() { value = tagBase.security.AesEcb128BitsKey };
                    }
                    if (tagBase.security.AesEcb128BitsKey2 != null)
                    {
                        tagTelvovo.security.aes_ecb_128_key_2 = new JsonField() { value = tagBase.security.AesEcb128BitsKey2 };
                    }
                    if (tagBase.security.SecurityMode.HasValue)
                    {
                        tagTelvovo.security.security_mode = new JsonField() { value = tagBase.security.SecurityMode.Value ? 1 : 0 };
                    }
                    if (tagBase.security.SuperUserAuthent != null)
                    {
                        tagTelvovo.security.super_user_authenticate = new JsonField() { value = tagBase.security.SuperUserAuthent };
                    }
                    if (tagBase.security.ReadOnlyAuthentication != null)
                    {
                        tagTelvovo.security.password_authenticate_ro = new JsonField() { value = tagBase.security.ReadOnlyAuthentication };
                    }
                }

                // The frame type goes to properties and the buffer to custom_frame, each only when
                // set.
                if (tagBase.customFrame != null)
                {
                    if (tagBase.customFrame.BleFrameType != null)
                    {
                        tagTelvovo.properties.ble_frame_type = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.customFrame.BleFrameType);
                    }
                    if (tagBase.customFrame.Buffer != null)
                    {
                        tagTelvovo.custom_frame = new JsonField() { value = tagBase.customFrame.Buffer };
                    }
                }

                // The command id is written only when the model has a command with an id.
                if (tagBase.synovioCommand != null &&
                    tagBase.synovioCommand.CommandId != null)
                {
                    tagTelvovo.command.command_id = InteroperableTagFactory.getJsonFieldFromProperty(tagBase.synovioCommand.CommandId);
                }
            }

            return tagTelvovo;
        }

        /// <summary>
        /// Formats entry as ibytes * 2 hex digits and emits the byte pairs from last to first,
        /// turning big-endian text into little-endian; with ibytes 4, 0x0A0B0C0D gives "0D0C0B0A".
        /// Negative ints print in two's complement. In this file it is called only with ibytes 4,
        /// for the NFC password.
        /// </summary>
        private static string getTelvovoStringFromInt(int entry, int ibytes)
        {
            string value = string.Empty;
            string buffer = entry.ToString(string.Format("X{0}", ibytes * 2));
            for (int cpt = ibytes; cpt > 0; cpt--)
            {
                value = string.Format("{0}{1}", value, buffer.Substring(cpt * 2 - 2, 2));
            }

            return value;
        }

        /// <summary>
        /// Builds a new property with type NetworkRoles, copying user and mapping items and value
        /// through getRoleEnu; other members of the input are not copied. A null input returns
        /// null.
        /// </summary>
        private static JalnotorPropertyObject getNetworkRole(JalnotorPropertyObject property)
        {
            JalnotorPropertyObject role = null;

            if (property != null)
            {
                role = new JalnotorPropertyObject();
                role.user= property.user;
                role.type = PropertyType.NetworkRoles;
                if (property.items != null)
                {
                    role.items = new List<object>();
                    foreach (var item in property.items)
                    {
                        role.items.Add(getRoleEnu(item));
                    }
                }
                if (property.value != null)
                {
                    role.value = getRoleEnu(property.value);
                }
            }

            return role;
        }

        /// <summary>
        /// Reverse of getNetworkRole on the JSON side: it builds a new JsonField whose items and
        /// value are the numbers for each role name. Only items and value are set, and a null input
        /// returns null.
        /// </summary>
        private static JsonField getTelvovoRoleValue(JsonField field)
        {
            JsonField role = null;

            if (field != null)
            {
                role = new JsonField();
                if (field.items != null)
                {
                    role.items = new List<object>();
                    foreach(var item in field.items)
                    {
                        role.items.Add(getTelvovoFromEnu(item));
                    }
                }
                if (field.value != null)
                {
                    role.value = getTelvovoFromEnu(field.value);
                }
            }

            return role;
        }

        /// <summary>
        /// Parses the object's text as int and maps 0 to 10 onto NetworkRoles in a fixed order.
        /// Null, non-numeric text or a number outside 0 to 10 gives NetworkRoles.Unknown.
        /// </summary>
        private static NetworkRoles getRoleEnu(object o)
        {
            int val = 0;
            if (o != null
                && int.TryParse(o.ToString(), out val))
            {
                if (val == 0)
                {
                    return NetworkRoles.AnchorLe;
                }
                else if (1 == val)
                {
                    return NetworkRoles.AnchorLl;
                }
                else if (2 == val)
                {
                    return NetworkRoles.SensorR;
                }
                else if (3 == val)
                {
                    return NetworkRoles.SensorNR;
                }
                else if (4 == val)
                {
                    return NetworkRoles.SensorAR;
                }
                else if (5 == val)
                {
                    return NetworkRoles.MobileLe;
                }
                else if (6 == val)
                {
                    return NetworkRoles.MobilePlusLe;
                }
                else if (7 == val)
                {
                    return NetworkRoles.MobileASLe;
                }
                else if (8 == val)
                {
                    return NetworkRoles.MobileLl;
                }
                else if (9 == val)
                {
                    return NetworkRoles.MobilePlusLl;
                }
                else if (10 == val)
                {
                    return NetworkRoles.MobileASLl;
                }
            }

            return NetworkRoles.Unknown;
        }

        /// <summary>
        /// Inverse of getRoleEnu. It compares the object's text with each role's name, so both an
        /// enum value and its name string match. Unknown or any other text returns null, which
        /// callers store as is.
        /// </summary>
        private static object getTelvovoFromEnu(object o)
        {
            if (o != null)
            {
                if (o.ToString().Equals(NetworkRoles.AnchorLe.ToString()))
                {
                    return 0;
                }
                else if (o.ToString().Equals(NetworkRoles.AnchorLl.ToString()))
                {
                    return 1;
                }
                else if (o.ToString().Equals(NetworkRoles.SensorR.ToString()))
                {
                    return 2;
                }
                else if (o.ToString().Equals(NetworkRoles.SensorNR.ToString()))
                {
                    return 3;
                }
                else if (o.ToString().Equals(NetworkRoles.SensorAR.ToString()))
                {
                    return 4;
                }
                else if (o.ToString().Equals(NetworkRoles.MobileLe.ToString()))
                {
                    return 5;
                }
                else if (o.ToString().Equals(NetworkRoles.MobilePlusLe.ToString()))
                {
                    return 6;
                }
                else if (o.ToString().Equals(NetworkRoles.MobileASLe.ToString()))
                {
                    return 7;
                }
                else if (o.ToString().Equals(NetworkRoles.MobileLl.ToString()))
                {
                    return 8;
                }
                else if (o.ToString().Equals(NetworkRoles.MobilePlusLl.ToString()))
                {
                    return 9;
                }
                else if (o.ToString().Equals(NetworkRoles.MobileASLl.ToString()))
                {
                    return 10;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds one entry per item whose code maps to something other than SensorFormats.None:
        /// code 0 is dropped, while unmapped codes are kept as Unknown. An item is active when its
        /// text equals the field's value, and default when it equals init. With items 0, 2, 3,
        /// value 3 and init 2, the list holds T marked default and T|RH marked active. field must
        /// not be null.
        /// </summary>
        private static List<JalnotorSensorProperty> getSensorList(JsonField field)
        {
            List<JalnotorSensorProperty> sensorList = new List<JalnotorSensorProperty>();
            if (field.items != null)
            {
                foreach (var item in field.items)
                {
                    if(getEnuSensorFormats(item) != SensorFormats.None)
                    {
                        bool isActive = false;
                        bool isDefault = false;
                        if (field.value != null
                            && field.value.ToString().Equals(item.ToString()))
                        {
                            isActive = true;
                        }
                        if (field.init != null
                            && field.init.ToString().Equals(item.ToString()))
                        {
                            isDefault = true;
                        }
                        sensorList.Add(new JalnotorSensorProperty() { sensor = getEnuSensorFormats(item), isActive = isActive, isDefault = isDefault });
                    }
                }
            }

            return sensorList;
        }

        /// <summary>
        /// Inverse of getSensorList. items receives each sensor's code once, in list order, and
        /// value the code of an active entry; if several distinct sensors are active, the last one
        /// wins. A duplicate code is skipped along with its isActive flag. A null or empty list
        /// gives a field with null items and null value.
        /// </summary>
        private static JsonField getFormat(List<JalnotorSensorProperty> properties)
        {
            JsonField fields = new JsonField();
            if (properties != null)
            {
                foreach (var prop in properties)
                {
                    if (fields.items == null)
                    {
                        fields.items = new List<object>();
                    }
                    if (!fields.items.Contains(getSensorFromEnu(prop.sensor)))
                    {
                        fields.items.Add(getSensorFromEnu(prop.sensor));
                        if (prop.isActive)
                        {
                            fields.value = getSensorFromEnu(prop.sensor);
                        }
                    }
                }
            }

            return fields;
        }

        /// <summary>
        /// Only boxed integral types are accepted, so a string "3" or a double 3.0 returns Unknown.
        /// Codes 1 to 20 map to one format each, except code 3, which maps to the combined T and RH
        /// flags. Code 0 maps to None, and higher numbers map to Unknown.
        /// </summary>
        private static SensorFormats getEnuSensorFormats(object o)
        {
            if (o is byte || o is short || o is int || o is long || o is ushort || o is uint || o is ulong)
            {
                ulong val = ulong.Parse(o.ToString());
                if (val == 0)
                {
                    return SensorFormats.None;
                }
                if (1 == val)
                {
                    return SensorFormats.Id;
                }
                if (2 == val)
                {
                    return SensorFormats.T;
                }
                if (3 == val)
                {
                    return SensorFormats.T | SensorFormats.RH;
                }
                if (4 == val)
                {
                    return SensorFormats.MAG;
                }
                if (5 == val)
                {
                    return SensorFormats.MOV;
                }
                if (6 == val)
                {
                    return SensorFormats.ANG;
                }
                if (7 == val)
                {
                    return SensorFormats.iBeacon;
                }
                if (8 == val)
                {
                    return SensorFormats.Eddystone;
                }
                if (9 == val)
                {
                    return SensorFormats.DigiIn;
                }
                if (10 == val)
                {
                    return SensorFormats.DigiOut;
                }
                if (11 == val)
                {
                    return SensorFormats.AnalogIn;
                }
                if (12 == val)
                {
                    return SensorFormats.PIR;
                }
                if (13 == val)
                {
                    return SensorFormats.TEN;
                }
                if (14 == val)
                {
                    return SensorFormats.TD;
                }
                if (15 == val)
                {
                    return SensorFormats.TProbe;
                }
                if (16 == val)
                {
                    return SensorFormats.TOUCH;
                }
                if (17 == val)
                {
                    return SensorFormats.PROXIR;
                }
                if (18 == val)
                {
                    return SensorFormats.DOT;
                }
                if (19 == val)
                {
                    return SensorFormats.GPS;
                }
                if (20 == val)
                {
                    return SensorFormats.SCAN;
                }
            }

            return SensorFormats.Unknown;
        }

        /// <summary>
        /// Tests flags in the order shown and returns the code of the first match, or null when
        /// none matches. The combined T|RH test comes before T because a value with both flags also
        /// has T.
        /// </summary>
        private static object getSensorFromEnu(SensorFormats format)
        {
            if (format.HasFlag(SensorFormats.None))
            {
                return 0;
            }
            if (format.HasFlag(SensorFormats.Id))
            {
                return 1;
            }
            if (format.HasFlag(SensorFormats.T | SensorFormats.RH))
            {
                return 3;
            }
            if (format.HasFlag(SensorFormats.T))
            {
                return 2;
            }
            if (format.HasFlag(SensorFormats.MAG))
            {
                return 4;
            }
            if (format.HasFlag(SensorFormats.MOV))
            {
                return 5;
            }
            if (format.HasFlag(SensorFormats.ANG))
            {
                return 6;
            }
            if (format.HasFlag(SensorFormats.iBeacon))
            {
                return 7;
            }
            if (format.HasFlag(SensorFormats.Eddystone))
            {
                return 8;
            }
            if (format.HasFlag(SensorFormats.DigiIn))
            {
                return 9;
            }
            if (format.HasFlag(SensorFormats.DigiOut))
            {
                return 10;
            }
            if (format.HasFlag(SensorFormats.AnalogIn))
            {
                return 11;
            }
            if (format.HasFlag(SensorFormats.PIR))
            {
                return 12;
            }
            if (format.HasFlag(SensorFormats.TEN))
            {
                return 13;
            }
            if (format.HasFlag(SensorFormats.TD))
            {
                return 14;
            }
            if (format.HasFlag(SensorFormats.TProbe))
            {
                return 15;
            }
            if (format.HasFlag(SensorFormats.TOUCH))
            {
                return 16;
            }
            if (format.HasFlag(SensorFormats.PROXIR))
            {
                return 17;
            }
            if (format.HasFlag(SensorFormats.DOT))
            {
                return 18;
            }
            if (format.HasFlag(SensorFormats.GPS))
            {
                return 19;
            }
            if (format.HasFlag(SensorFormats.SCAN))
            {
                return 20;
            }

            return null;
        }

        /// <summary>
        /// Same shape as getSensorList but decoded with getEnuBleEmulatedSensorFormats. None of its
        /// codes map to None, so every item is kept, and unmatched ones are kept as Unknown.
        /// </summary>
        private static List<JalnotorSensorProperty> getBleEmulatedSensorList(JsonField field)
        {
            List<JalnotorSensorProperty> sensorList = new List<JalnotorSensorProperty>();
            if (field.items != null)
            {
                foreach (var item in field.items)
                {
                    if (getEnuBleEmulatedSensorFormats(item) != SensorFormats.None)
                    {
                        bool isActive = false;
                        bool isDefault = false;
                        if (field.value != null
                            && field.value.ToString().Equals(item.ToString()))
                        {
                            isActive = true;
                        }
                        if (field.init != null
                            && field.init.ToString().Equals(item.ToString()))
                        {
                            isDefault = true;
                        }
                        sensorList.Add(new JalnotorSensorProperty() { sensor = getEnuBleEmulatedSensorFormats(item), isActive = isActive, isDefault = isDefault });
                    }
                }
            }

            return sensorList;
        }

        /// <summary>
        /// Same as getFormat, except that each sensor is encoded with getBleEmulatedSensorFromEnu.
        /// </summary>
        private static JsonField getBleEmulatedFormat(List<JalnotorSensorProperty> properties)
        {
            JsonField fields = new JsonField();
            if (properties != null)
            {
                foreach (var prop in properties)
                {
                    if (fields.items == null)
                    {
                        fields.items = new List<object>();
                    }
                    if (!fields.items.Contains(getBleEmulatedSensorFromEnu(prop.sensor)))
                    {
                        fields.items.Add(getBleEmulatedSensorFromEnu(prop.sensor));
                        if (prop.isActive)
                        {
                            fields.value = getBleEmulatedSensorFromEnu(prop.sensor);
                        }
                    }
                }
            }

            return fields;
        }

        /// <summary>
        /// Emulated BLE numbering: 0 is Id, 1 is Eddystone and 2 is iBeacon. Other numbers and
        /// non-integral objects give Unknown.
        /// </summary>
        private static SensorFormats getEnuBleEmulatedSensorFormats(object o)
        {
            if (o is byte || o is short || o is int || o is long || o is ushort || o is uint || o is ulong)
            {
                ulong val = ulong.Parse(o.ToString());
                if (val == 0)
                {
                    return SensorFormats.Id;
                }
                if (1 == val)
                {
                    return SensorFormats.Eddystone;
                }
                if (2 == val)
                {
                    return SensorFormats.iBeacon;
                }
            }

            return SensorFormats.Unknown;
        }

        /// <summary>
        /// Inverse of getEnuBleEmulatedSensorFormats: Id gives 0, Eddystone 1 and iBeacon 2, tested
        /// in that order; anything else returns null.
        /// </summary>
        private static object getBleEmulatedSensorFromEnu(SensorFormats format)
        {
            if (format.HasFlag(SensorFormats.Id))
            {
                return 0;
            }
            if (format.HasFlag(SensorFormats.Eddystone))
            {
                return 1;
            }
            if (format.HasFlag(SensorFormats.iBeacon))
            {
                return 2;
            }

            return null;
        }
    }
}
