/*
 * Keeps a catalogue of tag Bluetooth firmware versions, each paired with a built-in JSON default
 * document, and turns version strings or raw JSON into the matching config, values or tag object.
 * Callers reach it through the lazily created single instance from getInstance, and the class
 * keeps no other state. Most decisions are chains of exact string comparisons against the
 * KEY_VERSION constants, with Contains or StartsWith where raw JSON is inspected, so branch order
 * decides which version wins. Unrecognised input drops to a fixed fallback in each chain, and
 * value checks are handed key by key to TagBluetoothRules.
 */
using ZalriTix.TorbeRa.Common.Configuration;
using ZalriTix.TorbeRa.Bluetooth.Configuration;
using ZalriTix.TorbeRa.Bluetooth.Configuration.V200;
using ZalriTix.TorbeRa.Bluetooth.Rules;
using ZalriTix.TorbeRa.Bluetooth.Configuration.V300;
using System;
using System.Collections.Generic;
using ZalriTix.TorbeRa.Bluetooth.Configuration.V400;

namespace ZalriTix.TorbeRa.Bluetooth
{
    /// <summary>
    /// Tag bluetooth factory
    /// </summary>
    public class TagBleFactory
    {
        #region Members

        // Manage target Version Tag
        public static readonly string KEY_VERSION_0_3 = "v0.3";
        /// <summary>
        /// Version keys below 2.0.0 carry a leading "v", while later keys have none.
        /// getShortVersionForDummyBussinesMagager removes every "v", so both styles reduce to
        /// major.minor. Most methods match these keys exactly with Equals, so a trailing space or
        /// different case selects the fallback branch instead.
        /// </summary>
        public static readonly string KEY_VERSION_0_5 = "v0.5";
        public static readonly string KEY_VERSION_0_6 = "v0.6";
        public static readonly string KEY_VERSION_0_7 = "v0.7";
        public static readonly string KEY_VERSION_0_8 = "v0.8";
        public static readonly string KEY_VERSION_0_9 = "v0.9";
        public static readonly string KEY_VERSION_1_0_0 = "v1.0.0";
        /// <summary>
        /// From here on the keys are plain dotted triples. getTag, isDoubleRecords and
        /// getFirmwareKey search raw text for them with Contains, so any text holding the same
        /// characters also matches; for example "12.1.0" contains "2.1.0".
        /// </summary>
        public static readonly string KEY_VERSION_2_0_0 = "2.0.0";
        public static readonly string KEY_VERSION_2_1_0 = "2.1.0";
        public static readonly string KEY_VERSION_2_1_1 = "2.1.1";
        public static readonly string KEY_VERSION_2_1_2 = "2.1.2";
        public static readonly string KEY_VERSION_2_2_0 = "2.2.0";
        public static readonly string KEY_VERSION_2_3_0 = "2.3.0";
        public static readonly string KEY_VERSION_3_0_0 = "3.0.0";
        public static readonly string KEY_VERSION_3_0_1 = "3.0.1";
        public static readonly string KEY_VERSION_3_0_2 = "3.0.2";
        public static readonly string KEY_VERSION_3_0_3 = "3.0.3";
        public static readonly string KEY_VERSION_3_0_4 = "3.0.4";
        public static readonly string KEY_VERSION_4_0_0 = "4.0.0";
        public static readonly string KEY_VERSION_4_1_0 = "4.1.0";
        public static readonly string KEY_VERSION_4_1_1 = "4.1.1";
        public static readonly string KEY_VERSION_4_1_2 = "4.1.2";
        public static readonly string KEY_VERSION_4_2_0 = "4.2.0";
        public static readonly string KEY_VERSION_4_3_0 = "4.3.0";

        // Version keys (not real values)
        public static readonly string KEY_V200_VALUE = "value";
        /// <summary>
        /// These are field names of the property descriptors in the 2.x and later layouts.
        /// isDoubleRecords treats their presence anywhere in a document as the mark of that layout.
        /// Because they are plain substrings, "value" also matches inside any longer word that
        /// contains it.
        /// </summary>
        public static readonly string KEY_V200_ITEMS = "items";
        public static readonly string KEY_V200_MAX = "maximum";
        public static readonly string KEY_V200_MIN = "minimum";

        // Values titles
        public static readonly string KEY_TARGET_FIRMWARE = "BLE_FW";
        /// <summary>
        /// These are the two firmware titles written into the "info" field of the flat 2.x and 3.x
        /// defaults. Only the 2.1.0 default uses the EN12830 title; the others use BLE_FW.
        /// getFirmwareKey returns one of them, and isDoubleRecords looks for either.
        /// </summary>
        public static readonly string KEY_TARGET_FIRMWARE_EN12830 = "JALNOTOR_EN12830";

        // Special names (Sensors or ID versions)
        public static readonly string KEY_VERSION_0_9_ID = "v0.9 Identification";
        /// <summary>
        /// These are display names for the two variants that v0.9 and v1.0.0 split into.
        /// getVersionsNames expands the base key into this pair. The default-config and
        /// default-values lookups accept only these split names for those two versions, not the
        /// bare base key.
        /// </summary>
        public static readonly string KEY_VERSION_0_9_SENSORS = "v0.9 Sensors";
        public static readonly string KEY_VERSION_1_0_0_ID = "v1.0.0 Identification";
        public static readonly string KEY_VERSION_1_0_0_SENSORS = "v1.0.0 Sensors";

        /// <summary>
        /// manageProductionPassword writes this password into a newly created production block when
        /// a 2.x- or 3.x-style tag has none. An existing block keeps its own password.
        /// </summary>
        private const int PRODUCTION_PWD = 14101990;

        #region Configuration Default

      /// <summary>
      /// Default document for 4.3.0. The 4.x layout nests every setting under "properties" as an
      /// object holding "value", plus either an "items" list of allowed choices or a
      /// "minimum"/"maximum" range. Firmware identity fields sit at the top level, and a
      /// "custom_frame" string follows the properties. Compared with 4.2.0, this one adds
      /// mac_address_type and has no dot_* entries. getDefaultJsonConfig returns it only for the
      /// exact key "4.3.0".
      /// </summary>
      private const string STR_JSON_DEFAULT_CONFIG_V430 = "{" +
"\"version_firm\":{\"value\":\"4.3.0\"}," +
"\"info_app\":{\"value\":\"11070001\"}," +
"\"version_telvovo\":{\"value\":1}," +

"\"properties\":{" +
"\"name\":{\"value\":\"P ID 000001\"}," +
"\"virtual_mac_address\":{\"value\":\"000000000000\"}," +
"\"manufacturer_data_number\":{\"value\":\"000000000000\"}," +
"\"mac_address_type\":{\"value\":1,\"items\":[0,1,2,3]}," +
"\"ibeacon_uuid\":{\"value\":\"0102030405060708090A0B0C0D0E0F10\"}," +
"\"ibeacon_major\":{\"value\":\"020B\"}," +
"\"ibeacon_minor\":{\"value\":\"010A\"}," +
"\"eddystone_nid\":{\"value\":\"0102030405060708090A\"}," +
"\"eddystone_bid\":{\"value\":\"010203040A0B\"}," +
"\"enable\":{\"value\":0}," +
"\"main_tx_power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"value\":4}," +
"\"tx_emit_period_1_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"tx_emit_period_2_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"ble_frame_type\":{\"items\":[0,1],\"value\":0}," +
"\"ble_tx_channels\":{\"items\":[0,1,2,3,4,5,6],\"value\":6}," +
"\"battvoltage_in_sr\":{\"items\":[0,1],\"value\":0}," +
"\"manufacturer_data_enable\":{\"value\":0}," +
"\"data_transmit_mode\":{\"items\":[0,1,2],\"value\":0}," +
"\"event_tx_ms\":{\"minimum\":100,\"maximum\":3600000,\"value\":10000}," +
"\"sensor_edge_detect_01\":{\"items\":[0,1,2,3],\"value\":0}," +
"\"sensor_edge_detect_02\":{\"items\":[0,1,2,3,4],\"value\":0}," +
"\"dt_sensor_info_detect\":{\"items\":[0,1],\"value\":0}," +
"\"null_payload_frames\":{\"minimum\":1,\"maximum\":255,\"value\":10}," +
"\"dtm_counter_timer_enable\":{\"value\":0}," +
"\"dtm_timer_datalog_minimum_period\":{\"minimum\":0,\"maximum\":65535,\"value\":0}," +
"\"sensor_format\":{\"items\":[1,7,8],\"value\":1}," +
"\"sensor_measurement_period\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"sensor_threshold_01\":{\"minimum\":-8000,\"maximum\":8000,\"value\":1000}," +
"\"sensor_threshold_02\":{\"minimum\":-8000,\"maximum\":8000,\"value\":1000}," +
"\"sensor_datalog_enable\":{\"value\":0}," +
"\"sensor_datalog_period\":{\"minimum\":10000,\"maximum\":86400000,\"value\":86400000}," +
"\"sensor_datalog_period_2_ms\":{\"minimum\":10000,\"maximum\":86400000,\"value\":86400000}," +

"\"sensor_measurement_period_2_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"binary_sensor_hold_enable\":{\"value\":0}," +
"\"binary_sensor_hold_duration_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"binary_sensor_min_signal_enable\":{\"value\":0}," +
"\"binary_sensor_min_signal_duration_ms\":{\"minimum\":100,\"maximum\":60000,\"value\":500}," +

"\"sensor_average_depth\":{\"minimum\":0,\"maximum\":255,\"value\":0}," +
"\"acc_latency\":{\"items\":[0,1],\"value\":0}," +
"\"mag_latency\":{\"items\":[0,1],\"value\":1}," +
"\"pir_sensivity_level\":{\"items\":[0,1,2,3],\"value\":3}," +
"\"td_range_mode\":{\"items\":[0,1],\"value\":0}," +
"\"led_alarm_timeout\":{\"minimum\":0,\"maximum\":65535000,\"value\":43200000}," +
"\"led_alarm_blink_period\":{\"minimum\":0,\"maximum\":3600000,\"value\":60000}," +
"\"led_alarm_total_time\":{\"value\":0}" +

"}," +

"\"custom_frame\":{\"value\":\"0000010001010002060100010103090104020A0104201045010421104C010422104101042310200104241043010425105501042610530104271054010428104F010429104D020000030000040000100000\"}" +

"}";

        /// <summary>
        /// Default document for 4.2.0, in the same layout as 4.3.0. Relative to 4.1.2 it adds the
        /// dtm_* settings, binary_sensor_min_signal_* with a 500 default, sensor_average_depth,
        /// four dot_* ranges and three led_alarm_* settings. It also has no top-level
        /// release_state.
        /// </summary>
        private const string STR_JSON_DEFAULT_CONFIG_V420 = "{" +
"\"version_firm\":{\"value\":\"4.2.0\"}," +
"\"info_app\":{\"value\":\"11070001\"}," +
"\"version_telvovo\":{\"value\":1}," +

"\"properties\":{" +
"\"name\":{\"value\":\"P ID 000001\"}," +
"\"virtual_mac_address\":{\"value\":\"000000000000\"}," +
"\"manufacturer_data_number\":{\"value\":\"000000000000\"}," +
"\"ibeacon_uuid\":{\"value\":\"0102030405060708090A0B0C0D0E0F10\"}," +
"\"ibeacon_major\":{\"value\":\"020B\"}," +
"\"ibeacon_minor\":{\"value\":\"010A\"}," +
"\"eddystone_nid\":{\"value\":\"0102030405060708090A\"}," +
"\"eddystone_bid\":{\"value\":\"010203040A0B\"}," +
"\"enable\":{\"value\":0}," +
"\"main_tx_power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"value\":4}," +
"\"tx_emit_period_1_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"tx_emit_period_2_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"ble_frame_type\":{\"items\":[0,1],\"value\":0}," +
"\"ble_tx_channels\":{\"items\":[0,1,2,3,4,5,6],\"value\":6}," +
"\"battvoltage_in_sr\":{\"items\":[0,1],\"value\":0}," +
"\"manufacturer_data_enable\":{\"value\":0}," +
"\"data_transmit_mode\":{\"items\":[0,1,2],\"value\":0}," +
"\"event_tx_ms\":{\"minimum\":100,\"maximum\":3600000,\"value\":10000}," +
"\"sensor_edge_detect_01\":{\"items\":[0,1,2,3],\"value\":0}," +
"\"sensor_edge_detect_02\":{\"items\":[0,1,2,3,4],\"value\":0}," +
"\"dt_sensor_info_detect\":{\"items\":[0,1],\"value\":0}," +
"\"null_payload_frames\":{\"minimum\":1,\"maximum\":255,\"value\":10}," +
"\"dtm_counter_timer_enable\":{\"value\":0}," +
"\"dtm_timer_datalog_minimum_period\":{\"minimum\":0,\"maximum\":65535,\"value\":0}," +
"\"sensor_format\":{\"items\":[1,7,8],\"value\":1}," +
"\"sensor_measurement_period\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"sensor_threshold_01\":{\"minimum\":-8000,\"maximum\":8000,\"value\":1000}," +
"\"sensor_threshold_02\":{\"minimum\":-8000,\"maximum\":8000,\"value\":1000}," +
"\"sensor_datalog_enable\":{\"value\":0}," +
"\"sensor_datalog_period\":{\"minimum\":10000,\"maximum\":86400000,\"value\":86400000}," +
"\"sensor_datalog_period_2_ms\":{\"minimum\":10000,\"maximum\":86400000,\"value\":86400000}," +

"\"sensor_measurement_period_2_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"binary_sensor_hold_enable\":{\"value\":0}," +
"\"binary_sensor_hold_duration_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"binary_sensor_min_signal_enable\":{\"value\":0}," +
"\"binary_sensor_min_signal_duration_ms\":{\"minimum\":100,\"maximum\":60000,\"value\":500}," +

"\"sensor_average_depth\":{\"minimum\":0,\"maximum\":255,\"value\":0}," +
"\"acc_latency\":{\"items\":[0,1],\"value\":0}," +
"\"mag_latency\":{\"items\":[0,1],\"value\":1}," +
"\"pir_sensivity_level\":{\"items\":[0,1,2,3],\"value\":3}," +
"\"td_range_mode\":{\"items\":[0,1],\"value\":0}," +
"\"dot_rssi_level\":{\"minimum\":1,\"maximum\":31,\"value\":10}," +
"\"dot_activation_delay\":{\"minimum\":1000,\"maximum\":5000,\"value\":5000}," +
"\"dot_disable_delay\":{\"minimum\":1000,\"maximum\":5000,\"value\":5000}," +
"\"dot_reset_time\":{\"minimum\":100,\"maximum\":10000,\"value\":10000}," +
"\"led_alarm_timeout\":{\"minimum\":0,\"maximum\":65535000,\"value\":43200000}," +
"\"led_alarm_blink_period\":{\"minimum\":0,\"maximum\":3600000,\"value\":60000}," +
"\"led_alarm_total_time\":{\"value\":0}" +

"}," +

"\"custom_frame\":{\"value\":\"0000010001010002060100010103090104020A0104201045010421104C010422104101042310200104241043010425105501042610530104271054010428104F010429104D020000030000040000100000\"}" +

"}";

    /// <summary>
    /// Default document for 4.1.2. Like 4.1.0 it carries release_state 2 at the top level. Its
    /// properties end at td_range_mode, without the min-signal, dtm_*, dot_* or led_alarm_* entries
    /// of the later documents.
    /// </summary>
    private const string STR_JSON_DEFAULT_CONFIG_V412 = "{" +
"\"version_firm\":{\"value\":\"4.1.2\"}," +
"\"info_app\":{\"value\":\"11070001\"}," +
"\"release_state\":{\"value\":2}," +
"\"version_telvovo\":{\"value\":1}," +

"\"properties\":{" +
"\"name\":{\"value\":\"P ID 000001\"}," +
"\"virtual_mac_address\":{\"value\":\"000000000000\"}," +
"\"manufacturer_data_number\":{\"value\":\"000000000000\"}," +
"\"ibeacon_uuid\":{\"value\":\"0102030405060708090A0B0C0D0E0F10\"}," +
"\"ibeacon_major\":{\"value\":\"020B\"}," +
"\"ibeacon_minor\":{\"value\":\"010A\"}," +
"\"eddystone_nid\":{\"value\":\"0102030405060708090A\"}," +
"\"eddystone_bid\":{\"value\":\"010203040A0B\"}," +
"\"enable\":{\"value\":0}," +
"\"main_tx_power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"value\":4}," +
"\"tx_emit_period_1_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"tx_emit_period_2_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"ble_frame_type\":{\"items\":[0,1],\"value\":0}," +
"\"ble_tx_channels\":{\"items\":[0,1,2,3,4,5,6],\"value\":6}," +
"\"battvoltage_in_sr\":{\"items\":[0,1],\"value\":0}," +
"\"manufacturer_data_enable\":{\"value\":0}," +
"\"data_transmit_mode\":{\"items\":[0,1,2],\"value\":0}," +
"\"event_tx_ms\":{\"minimum\":100,\"maximum\":3600000,\"value\":10000}," +
"\"sensor_edge_detect_01\":{\"items\":[0,1,2,3],\"value\":0}," +
"\"sensor_edge_detect_02\":{\"items\":[0,1,2,3,4],\"value\":0}," +
"\"dt_sensor_info_detect\":{\"items\":[0,1],\"value\":0}," +
"\"null_payload_frames\":{\"minimum\":1,\"maximum\":255,\"value\":10}," +
"\"sensor_format\":{\"items\":[1,7,8],\"value\":1}," +
"\"sensor_measurement_period\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"sensor_threshold_01\":{\"minimum\":-8000,\"maximum\":8000,\"value\":1000}," +
"\"sensor_threshold_02\":{\"minimum\":-8000,\"maximum\":8000,\"value\":1000}," +
"\"sensor_datalog_enable\":{\"value\":0}," +
"\"sensor_datalog_period\":{\"minimum\":10000,\"maximum\":86400000,\"value\":86400000}," +
"\"sensor_datalog_period_2_ms\":{\"minimum\":10000,\"maximum\":86400000,\"value\":86400000}," +

"\"sensor_measurement_period_2_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"binary_sensor_hold_enable\":{\"value\":0}," +
"\"binary_sensor_hold_duration_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +

"\"acc_latency\":{\"items\":[0,1],\"value\":0}," +
"\"mag_latency\":{\"items\":[0,1],\"value\":1}," +
"\"pir_sensivity_level\":{\"items\":[0,1,2,3],\"value\":3}," +
"\"td_range_mode\":{\"items\":[0,1],\"value\":0}" +

"}," +

"\"custom_frame\":{\"value\":\"0000010001010002060100010103090104020A0104201045010421104C010422104101042310200104241043010425105501042610530104271054010428104F010429104D020000030000040000100000\"}" +

"}";

      /// <summary>
      /// Default document for 4.1.1. It differs from 4.1.2 in two ways: release_state is 1, and it
      /// has two extra binary_sensor_min_signal_* entries. Its duration defaults to 750 within the
      /// 100 to 60000 range, whereas 4.2.0 and 4.3.0 default the same entry to 500.
      /// </summary>
      private const string STR_JSON_DEFAULT_CONFIG_V411 = "{" +
"\"version_firm\":{\"value\":\"4.1.1\"}," +
"\"info_app\":{\"value\":\"11070001\"}," +
"\"release_state\":{\"value\":1}," +
"\"version_telvovo\":{\"value\":1}," +

"\"properties\":{" +
"\"name\":{\"value\":\"P ID 000001\"}," +
"\"virtual_mac_address\":{\"value\":\"000000000000\"}," +
"\"manufacturer_data_number\":{\"value\":\"000000000000\"}," +
"\"ibeacon_uuid\":{\"value\":\"0102030405060708090A0B0C0D0E0F10\"}," +
"\"ibeacon_major\":{\"value\":\"020B\"}," +
"\"ibeacon_minor\":{\"value\":\"010A\"}," +
"\"eddystone_nid\":{\"value\":\"0102030405060708090A\"}," +
"\"eddystone_bid\":{\"value\":\"010203040A0B\"}," +
"\"enable\":{\"value\":0}," +
"\"main_tx_power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"value\":4}," +
"\"tx_emit_period_1_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"tx_emit_period_2_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"ble_frame_type\":{\"items\":[0,1],\"value\":0}," +
"\"ble_tx_channels\":{\"items\":[0,1,2,3,4,5,6],\"value\":6}," +
"\"battvoltage_in_sr\":{\"items\":[0,1],\"value\":0}," +
"\"manufacturer_data_enable\":{\"value\":0}," +
"\"data_transmit_mode\":{\"items\":[0,1,2],\"value\":0}," +
"\"event_tx_ms\":{\"minimum\":100,\"maximum\":3600000,\"value\":10000}," +
"\"sensor_edge_detect_01\":{\"items\":[0,1,2,3],\"value\":0}," +
"\"sensor_edge_detect_02\":{\"items\":[0,1,2,3,4],\"value\":0}," +
"\"dt_sensor_info_detect\":{\"items\":[0,1],\"value\":0}," +
"\"null_payload_frames\":{\"minimum\":1,\"maximum\":255,\"value\":10}," +
"\"sensor_format\":{\"items\":[1,7,8],\"value\":1}," +
"\"sensor_measurement_period\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"sensor_threshold_01\":{\"minimum\":-8000,\"maximum\":8000,\"value\":1000}," +
"\"sensor_threshold_02\":{\"minimum\":-8000,\"maximum\":8000,\"value\":1000}," +
"\"sensor_datalog_enable\":{\"value\":0}," +
"\"sensor_datalog_period\":{\"minimum\":10000,\"maximum\":86400000,\"value\":86400000}," +
"\"sensor_datalog_period_2_ms\":{\"minimum\":10000,\"maximum\":86400000,\"value\":86400000}," +

"\"sensor_measurement_period_2_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"binary_sensor_hold_enable\":{\"value\":0}," +
"\"binary_sensor_hold_duration_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"binary_sensor_min_signal_enable\":{\"value\":0}," +
"\"binary_sensor_min_signal_duration_ms\":{\"minimum\":100,\"maximum\":60000,\"value\":750}," +

"\"acc_latency\":{\"items\":[0,1],\"value\":0}," +
"\"mag_latency\":{\"items\":[0,1],\"value\":1}," +
"\"pir_sensivity_level\":{\"items\":[0,1,2,3],\"value\":3}," +
"\"td_range_mode\":{\"items\":[0,1],\"value\":0}" +

"}," +

"\"custom_frame\":{\"value\":\"0000010001010002060100010103090104020A0104201045010421104C010422104101042310200104241043010425105501042610530104271054010428104F010429104D020000030000040000100000\"}" +

"}";

    /// <summary>
    /// Default document for 4.1.0. Besides answering its own key, this is what the parameterless
    /// getDefaultJsonConfig returns. The keyed lookup therefore also hands it out for any key it
    /// does not recognise, including the bare "v1.0.0" and "v0.9" keys.
    /// </summary>
    private const string STR_JSON_DEFAULT_CONFIG_V410 = "{" +
"\"version_firm\":{\"value\":\"4.1.0\"}," +
"\"info_app\":{\"value\":\"11070001\"}," +
"\"release_state\":{\"value\":2}," +
"\"version_telvovo\":{\"value\":1}," +

"\"properties\":{" +
"\"name\":{\"value\":\"P ID 000001\"}," +
"\"virtual_mac_address\":{\"value\":\"000000000000\"}," +
"\"manufacturer_data_number\":{\"value\":\"000000000000\"}," +
"\"ibeacon_uuid\":{\"value\":\"0102030405060708090A0B0C0D0E0F10\"}," +
"\"ibeacon_major\":{\"value\":\"020B\"}," +
"\"ibeacon_minor\":{\"value\":\"010A\"}," +
"\"eddystone_nid\":{\"value\":\"0102030405060708090A\"}," +
"\"eddystone_bid\":{\"value\":\"010203040A0B\"}," +
"\"enable\":{\"value\":0}," +
"\"main_tx_power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"value\":4}," +
"\"tx_emit_period_1_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"tx_emit_period_2_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"ble_frame_type\":{\"items\":[0,1],\"value\":0}," +
"\"ble_tx_channels\":{\"items\":[0,1,2,3,4,5,6],\"value\":6}," +
"\"battvoltage_in_sr\":{\"items\":[0,1],\"value\":0}," +
"\"manufacturer_data_enable\":{\"value\":0}," +
"\"data_transmit_mode\":{\"items\":[0,1,2],\"value\":0}," +
"\"event_tx_ms\":{\"minimum\":100,\"maximum\":3600000,\"value\":10000}," +
"\"sensor_edge_detect_01\":{\"items\":[0,1,2,3],\"value\":0}," +
"\"sensor_edge_detect_02\":{\"items\":[0,1,2,3,4],\"value\":0}," +
"\"dt_sensor_info_detect\":{\"items\":[0,1],\"value\":0}," +
"\"null_payload_frames\":{\"minimum\":1,\"maximum\":255,\"value\":10}," +
"\"sensor_format\":{\"items\":[1,7,8],\"value\":1}," +
"\"sensor_measurement_period\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"sensor_threshold_01\":{\"minimum\":-8000,\"maximum\":8000,\"value\":1000}," +
"\"sensor_threshold_02\":{\"minimum\":-8000,\"maximum\":8000,\"value\":1000}," +
"\"sensor_datalog_enable\":{\"value\":0}," +
"\"sensor_datalog_period\":{\"minimum\":10000,\"maximum\":86400000,\"value\":86400000}," +
"\"sensor_datalog_period_2_ms\":{\"minimum\":10000,\"maximum\":86400000,\"value\":86400000}," +

"\"sensor_measurement_period_2_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
"\"binary_sensor_hold_enable\":{\"value\":0}," +
"\"binary_sensor_hold_duration_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +

"\"acc_latency\":{\"items\":[0,1],\"value\":0}," +
"\"mag_latency\":{\"items\":[0,1],\"value\":1}," +
"\"pir_sensivity_level\":{\"items\":[0,1,2,3],\"value\":3}," +
"\"td_range_mode\":{\"items\":[0,1],\"value\":0}" +

"}," +

"\"custom_frame\":{\"value\":\"0000010001010002060100010103090104020A0104201045010421104C010422104101042310200104241043010425105501042610530104271054010428104F010429104D020000030000040000100000\"}" +

"}";

      /// <summary>
      /// Default document for 4.0.0, the smallest of the 4.x set. Its info_app is "0A" rather than
      /// the eight-character form of the later 4.x documents, and it has no release_state. Its
      /// properties stop at pir_sensivity_level, with none of the *_2_ms, binary_sensor_* or
      /// td_range_mode entries.
      /// </summary>
      private const string STR_JSON_DEFAULT_CONFIG_V400 = "{" +
      "\"version_firm\":{\"value\":\"4.0.0\"}," +
      "\"info_app\":{\"value\":\"0A\"}," +
      "\"version_telvovo\":{\"value\":1}," +

      "\"properties\":{" +
        "\"name\":{\"value\":\"P ID 000001\"}," +
        "\"virtual_mac_address\":{\"value\":\"000000000000\"}," +
        "\"manufacturer_data_number\":{\"value\":\"000000000000\"}," +
        "\"ibeacon_uuid\":{\"value\":\"0102030405060708090A0B0C0D0E0F10\"}," +
        "\"ibeacon_major\":{\"value\":\"020B\"}," +
        "\"ibeacon_minor\":{\"value\":\"010A\"}," +
        "\"eddystone_nid\":{\"value\":\"0102030405060708090A\"}," +
        "\"eddystone_bid\":{\"value\":\"010203040A0B\"}," +
        "\"enable\":{\"value\":0}," +
        "\"main_tx_power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"value\":4}," +
        "\"tx_emit_period_1_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
        "\"tx_emit_period_2_ms\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
        "\"ble_frame_type\":{\"items\":[0,1],\"value\":0}," +
        "\"ble_tx_channels\":{\"items\":[0,1,2,3,4,5,6],\"value\":6}," +
        "\"battvoltage_in_sr\":{\"items\":[0,1],\"value\":0}," +
        "\"manufacturer_data_enable\":{\"value\":0}," +
        "\"data_transmit_mode\":{\"items\":[0,1,2],\"value\":0}," +
        "\"event_tx_ms\":{\"minimum\":100,\"maximum\":3600000,\"value\":10000}," +
        "\"sensor_edge_detect_01\":{\"items\":[0,1,2,3],\"value\":0}," +
        "\"sensor_edge_detect_02\":{\"items\":[0,1,2,3,4],\"value\":0}," +
        "\"dt_sensor_info_detect\":{\"items\":[0,1],\"value\":0}," +
        "\"null_payload_frames\":{\"minimum\":1,\"maximum\":255,\"value\":10}," +
        "\"sensor_format\":{\"items\":[1,7,8],\"value\":1}," +
        "\"sensor_measurement_period\":{\"minimum\":100,\"maximum\":86400000,\"value\":3000}," +
        "\"sensor_threshold_01\":{\"minimum\":-8000,\"maximum\":8000,\"value\":1000}," +
        "\"sensor_threshold_02\":{\"minimum\":-8000,\"maximum\":8000,\"value\":1000}," +
        "\"sensor_datalog_enable\":{\"value\":0}," +
        "\"sensor_datalog_period\":{\"minimum\":10000,\"maximum\":86400000,\"value\":86400000}," +
        "\"acc_latency\":{\"items\":[0,1],\"value\":0}," +
        "\"mag_latency\":{\"items\":[0,1],\"value\":1}," +
        "\"pir_sensivity_level\":{\"items\":[0,1,2,3],\"value\":3}" +
      "}," +

      "\"custom_frame\":{\"value\":\"0000010001010002060100010103090104020A0104201045010421104C010422104101042310200104241043010425105501042610530104271054010428104F010429104D020000030000040000100000\"}" +

      "}";

        /// <summary>
        /// Default document for 3.0.4 in the flat 2.x/3.x layout: a single-line object with
        /// "title", "info" and "properties", where each property carries both an "init" and a
        /// current "value". This is the only 3.x document whose Power items run from -20 to 6
        /// instead of -40 to 4. Everything else matches 3.0.3.
        /// </summary>
        private const string STR_JSON_DEFAULT_CONFIG_V304 = "{\"title\":\"3.0.4\",\"info\":\"BLE_FW\",\"properties\":{\"Name\":{\"init\":\"BPUCK_ID_15char\",\"value\":\"P ID 000001\"},\"EN\":{\"init\":0,\"value\":0},\"Power\":{\"items\":[-20,-16,-12,-8,-4,0,3,4,6],\"init\":0,\"value\":4},\"Format\":{\"items\":[\"Id\",\"iBeacon\",\"Eddystone\"],\"init\":\"Id\",\"value\":\"Id\"},\"AdvRec\":{\"minimum\":0.1,\"maximum\":10,\"init\":3.0,\"value\":3.0},\"UUID\":{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"},\"Major\":{\"init\":\"020B\",\"value\":\"020B\"},\"Minor\":{\"init\":\"010A\",\"value\":\"010A\"},\"NID\":{\"init\":\"0102030405060708090A\",\"value\":\"0102030405060708090A\"},\"BID\":{\"init\":\"010203040A0B\",\"value\":\"010203040A0B\"},\"LogEN\":{\"init\":0,\"value\":0},\"LogRec\":{\"minimum\":10,\"maximum\":86400,\"init\":10,\"value\":86400},\"AccThresh\":{\"minimum\":32,\"maximum\":8000,\"init\":1000,\"value\":1000},\"MagLat\":{\"items\":[0,1],\"init\":1,\"value\":1},\"MovLat\":{\"items\":[0,1],\"init\":1,\"value\":0},\"PirSenseLvl\":{\"items\":[0,1,2,3],\"init\":3,\"value\":3},\"MfrData\":{\"init\":0,\"value\":0},\"MfrID\":{\"init\":\"010203040506\",\"value\":\"000000000000\"},\"BattVoltSR\":{\"items\":[0,1],\"init\":0,\"value\":0}}}";

      /// <summary>
      /// Default document for 3.0.3. Apart from the title it has the same content as 3.0.2: beacon
      /// identifiers, logging, acceleration threshold, latency, PIR level, manufacturer data and
      /// battery-voltage settings.
      /// </summary>
      private const string STR_JSON_DEFAULT_CONFIG_V303 = "{\"title\":\"3.0.3\",\"info\":\"BLE_FW\",\"properties\":{\"Name\":{\"init\":\"BPUCK_ID_15char\",\"value\":\"P ID 000001\"},\"EN\":{\"init\":0,\"value\":0},\"Power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0,\"value\":4},\"Format\":{\"items\":[\"Id\",\"iBeacon\",\"Eddystone\"],\"init\":\"Id\",\"value\":\"Id\"},\"AdvRec\":{\"minimum\":0.1,\"maximum\":10,\"init\":3.0,\"value\":3.0},\"UUID\":{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"},\"Major\":{\"init\":\"020B\",\"value\":\"020B\"},\"Minor\":{\"init\":\"010A\",\"value\":\"010A\"},\"NID\":{\"init\":\"0102030405060708090A\",\"value\":\"0102030405060708090A\"},\"BID\":{\"init\":\"010203040A0B\",\"value\":\"010203040A0B\"},\"LogEN\":{\"init\":0,\"value\":0},\"LogRec\":{\"minimum\":10,\"maximum\":86400,\"init\":10,\"value\":86400},\"AccThresh\":{\"minimum\":32,\"maximum\":8000,\"init\":1000,\"value\":1000},\"MagLat\":{\"items\":[0,1],\"init\":1,\"value\":1},\"MovLat\":{\"items\":[0,1],\"init\":1,\"value\":0},\"PirSenseLvl\":{\"items\":[0,1,2,3],\"init\":3,\"value\":3},\"MfrData\":{\"init\":0,\"value\":0},\"MfrID\":{\"init\":\"010203040506\",\"value\":\"000000000000\"},\"BattVoltSR\":{\"items\":[0,1],\"init\":0,\"value\":0}}}";

      /// <summary>
      /// Default document for 3.0.2. getTag writes this version into the title of its fallback
      /// TagBleV300 before parsing, and getAvailableSensors treats 3.0.2 exactly like 3.0.0.
      /// </summary>
      private const string STR_JSON_DEFAULT_CONFIG_V302 = "{\"title\":\"3.0.2\",\"info\":\"BLE_FW\",\"properties\":{\"Name\":{\"init\":\"BPUCK_ID_15char\",\"value\":\"P ID 000001\"},\"EN\":{\"init\":0,\"value\":0},\"Power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0,\"value\":4},\"Format\":{\"items\":[\"Id\",\"iBeacon\",\"Eddystone\"],\"init\":\"Id\",\"value\":\"Id\"},\"AdvRec\":{\"minimum\":0.1,\"maximum\":10,\"init\":3.0,\"value\":3.0},\"UUID\":{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"},\"Major\":{\"init\":\"020B\",\"value\":\"020B\"},\"Minor\":{\"init\":\"010A\",\"value\":\"010A\"},\"NID\":{\"init\":\"0102030405060708090A\",\"value\":\"0102030405060708090A\"},\"BID\":{\"init\":\"010203040A0B\",\"value\":\"010203040A0B\"},\"LogEN\":{\"init\":0,\"value\":0},\"LogRec\":{\"minimum\":10,\"maximum\":86400,\"init\":10,\"value\":86400},\"AccThresh\":{\"minimum\":32,\"maximum\":8000,\"init\":1000,\"value\":1000},\"MagLat\":{\"items\":[0,1],\"init\":1,\"value\":1},\"MovLat\":{\"items\":[0,1],\"init\":1,\"value\":0},\"PirSenseLvl\":{\"items\":[0,1,2,3],\"init\":3,\"value\":3},\"MfrData\":{\"init\":0,\"value\":0},\"MfrID\":{\"init\":\"010203040506\",\"value\":\"000000000000\"},\"BattVoltSR\":{\"items\":[0,1],\"init\":0,\"value\":0}}}";

      /// <summary>
      /// Default document for 3.0.1. It is the one 3.x variant whose Format choices are only "Id"
      /// and "PIR", and it has no UUID, Major, Minor, NID or BID entries. It adds EvtRec (0.1 to 1)
      /// and NbITFrames (1 to 50). getAvailableSensors pairs 3.0.1 on puck hardware with the Pir
      /// format alone.
      /// </summary>
      private const string STR_JSON_DEFAULT_CONFIG_V301 = "{\"title\":\"3.0.1\",\"info\":\"BLE_FW\",\"properties\":{\"Name\":{\"init\":\"BPUCK_ID_15char\",\"value\":\"P ID 000001\"},\"EN\":{\"init\":0,\"value\":0},\"Power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0,\"value\":4},\"Format\":{\"items\":[\"Id\",\"PIR\"],\"init\":\"Id\",\"value\":\"Id\"},\"AdvRec\":{\"minimum\":0.1,\"maximum\":10,\"init\":3.0,\"value\":3.0},\"EvtRec\":{\"minimum\":0.1,\"maximum\":1,\"init\":0.1,\"value\":1.0},\"NbITFrames\":{\"minimum\":1,\"maximum\":50,\"init\":10,\"value\":10},\"LogEN\":{\"init\":0,\"value\":0},\"LogRec\":{\"minimum\":10,\"maximum\":86400,\"init\":10,\"value\":86400},\"AccThresh\":{\"minimum\":32,\"maximum\":8000,\"init\":1000,\"value\":1000},\"MagLat\":{\"items\":[0,1],\"init\":1,\"value\":1},\"MovLat\":{\"items\":[0,1],\"init\":1,\"value\":0},\"PirSenseLvl\":{\"items\":[0,1,2,3],\"init\":0,\"value\":3},\"MfrData\":{\"init\":0,\"value\":0},\"MfrID\":{\"init\":\"010203040506\",\"value\":\"000000000000\"},\"BattVoltSR\":{\"items\":[0,1],\"init\":0,\"value\":0}}}";

      /// <summary>
      /// Default document for 3.0.0. It has both the EvtRec/NbITFrames pair and the beacon
      /// identifiers. Its Power value is 0 and its MovLat and BattVoltSR values are 1, where 3.0.2
      /// to 3.0.4 use 4, 0 and 0.
      /// </summary>
      private const string STR_JSON_DEFAULT_CONFIG_V300 = "{\"title\":\"3.0.0\",\"info\":\"BLE_FW\",\"properties\":{\"Name\":{\"init\":\"BPUCK_ID_15char\",\"value\":\"P ID 000001\"},\"EN\":{\"init\":0,\"value\":0},\"Power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0,\"value\":0},\"Format\":{\"items\":[\"Id\",\"iBeacon\",\"Eddystone\"],\"init\":\"Id\",\"value\":\"Id\"},\"AdvRec\":{\"minimum\":0.1,\"maximum\":10,\"init\":3.0,\"value\":3.0},\"EvtRec\":{\"minimum\":0.1,\"maximum\":1,\"init\":0.1,\"value\":1.0},\"NbITFrames\":{\"minimum\":1,\"maximum\":50,\"init\":10,\"value\":10},\"UUID\":{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"},\"Major\":{\"init\":\"020B\",\"value\":\"020B\"},\"Minor\":{\"init\":\"010A\",\"value\":\"010A\"},\"NID\":{\"init\":\"0102030405060708090A\",\"value\":\"0102030405060708090A\"},\"BID\":{\"init\":\"010203040A0B\",\"value\":\"010203040A0B\"},\"LogEN\":{\"init\":0,\"value\":0},\"LogRec\":{\"minimum\":10,\"maximum\":86400,\"init\":10,\"value\":86400},\"AccThresh\":{\"minimum\":32,\"maximum\":8000,\"init\":1000,\"value\":1000},\"MagLat\":{\"items\":[0,1],\"init\":1,\"value\":1},\"MovLat\":{\"items\":[0,1],\"init\":1,\"value\":1},\"PirSenseLvl\":{\"items\":[0,1,2,3],\"init\":3,\"value\":3},\"MfrData\":{\"init\":0,\"value\":0},\"MfrID\":{\"init\":\"010203040506\",\"value\":\"000000000000\"},\"BattVoltSR\":{\"items\":[0,1],\"init\":0,\"value\":1}}}";

        /// <summary>
        /// Default document for 2.3.0. It introduces EvtRec and NbITFrames; NbITFrames is written
        /// with spaces, which is still valid JSON. It offers MagLat choices 0 to 4 and has no
        /// PirSenseLvl or BattVoltSR entry.
        /// </summary>
        private const string STR_JSON_DEFAULT_CONFIG_V230 = "{\"title\":\"2.3.0\",\"info\":\"BLE_FW\",\"properties\":{\"Name\":{\"value\":\"P ID 000001\",\"init\":\"BPUCK_ID_15char\"},\"EN\":{\"init\":0,\"value\":0},\"Power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0,\"value\":0},\"Format\":{\"items\":[\"Id\",\"iBeacon\",\"Eddystone\"],\"init\":\"Id\",\"value\":\"Id\"},\"AdvRec\":{\"minimum\":0.1,\"maximum\":10,\"init\":3.0,\"value\":3.0},\"EvtRec\":{\"minimum\":0.1,\"maximum\":1,\"init\":0.1,\"value\":0.1},\"NbITFrames\":{\"minimum\": 1,\"maximum\": 50,\"init\": 10,\"value\": 10 },\"UUID\":{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"},\"Major\":{\"init\":\"020B\",\"value\":\"020B\"},\"Minor\":{\"init\":\"010A\",\"value\":\"010A\"},\"NID\":{\"init\":\"0102030405060708090A\",\"value\":\"0102030405060708090A\"},\"BID\":{\"init\":\"010203040A0B\",\"value\":\"010203040A0B\"},\"LogEN\":{\"init\":0,\"value\":0},\"LogRec\":{\"minimum\":10,\"maximum\":86400,\"init\":10,\"value\":86400},\"AccThresh\":{\"minimum\":32,\"maximum\":8000,\"init\":1000,\"value\":1000},\"MagLat\":{\"items\":[0,1,2,3,4],\"init\":0,\"value\":0},\"MovLat\":{\"items\":[0,1],\"init\":1,\"value\":1},\"MfrData\":{\"init\":0,\"value\":0},\"MfrID\":{\"init\":\"010203040506\",\"value\":\"000000000000\"}}}";

        /// <summary>
        /// Default document for 2.2.0, which is 2.3.0 without EvtRec and NbITFrames. AccThresh here
        /// is a numeric range of 32 to 8000, whereas the 2.1.x documents hold it as the string
        /// "0100".
        /// </summary>
        private const string STR_JSON_DEFAULT_CONFIG_V220 = "{\"title\":\"2.2.0\",\"info\":\"BLE_FW\",\"properties\":{\"Name\":{\"init\":\"BPUCK_ID_15char\",\"value\":\"P ID 000001\"},\"EN\":{\"init\":0,\"value\":0},\"Power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0,\"value\":0},\"Format\":{\"items\":[\"Id\",\"iBeacon\",\"Eddystone\"],\"init\":\"Id\",\"value\":\"Id\"},\"AdvRec\":{\"minimum\":0.1,\"maximum\":10,\"init\":3.0,\"value\":3.0},\"UUID\":{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"},\"Major\":{\"init\":\"020B\",\"value\":\"020B\"},\"Minor\":{\"init\":\"010A\",\"value\":\"010A\"},\"NID\":{\"init\":\"0102030405060708090A\",\"value\":\"0102030405060708090A\"},\"BID\":{\"init\":\"010203040A0B\",\"value\":\"010203040A0B\"},\"LogEN\":{\"init\":0,\"value\":0},\"LogRec\":{\"minimum\":10,\"maximum\":86400,\"init\":10,\"value\":86400},\"AccThresh\":{\"minimum\":32,\"maximum\":8000,\"init\":1000,\"value\":1000},\"MagLat\":{\"items\":[0,1,2,3,4],\"init\":0,\"value\":0},\"MovLat\":{\"items\":[0,1],\"init\":1,\"value\":1},\"MfrData\":{\"init\":0,\"value\":0},\"MfrID\":{\"init\":\"010203040506\",\"value\":\"000000000000\"}}}";

        /// <summary>
        /// Default document for 2.1.2. From this version back, the Name value is "PID000001"
        /// without spaces and AccThresh is the string "0100" with no range. There are also no
        /// MagLat or MovLat entries.
        /// </summary>
        private const string STR_JSON_DEFAULT_CONFIG_V212 = "{\"title\":\"2.1.2\",\"info\":\"BLE_FW\",\"properties\":{\"Name\":{\"init\":\"BPUCK_ID_15char\",\"value\":\"PID000001\"},\"EN\":{\"init\":0,\"value\":0},\"Power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0,\"value\":0},\"Format\":{\"items\":[\"Id\",\"iBeacon\",\"Eddystone\"],\"init\":\"Id\",\"value\":\"Id\"},\"AdvRec\":{\"minimum\":0.1,\"maximum\":10,\"init\":3.0,\"value\":3.0},\"UUID\":{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"},\"Major\":{\"init\":\"020B\",\"value\":\"020B\"},\"Minor\":{\"init\":\"010A\",\"value\":\"010A\"},\"NID\":{\"init\":\"0102030405060708090A\",\"value\":\"0102030405060708090A\"},\"BID\":{\"init\":\"010203040A0B\",\"value\":\"010203040A0B\"},\"LogEN\":{\"init\":0,\"value\":0},\"LogRec\":{\"minimum\":10,\"maximum\":86400,\"init\":10,\"value\":86400},\"AccThresh\":{\"init\":\"0100\",\"value\":\"0100\"},\"MfrData\":{\"init\":0,\"value\":0},\"MfrID\":{\"init\":\"010203040506\",\"value\":\"000000000000\"}}}";

        /// <summary>
        /// Default document for 2.1.1, which matches 2.1.2 except for the title.
        /// </summary>
        private const string STR_JSON_DEFAULT_CONFIG_V211 = "{\"title\":\"2.1.1\",\"info\":\"BLE_FW\",\"properties\":{\"Name\":{\"init\":\"BPUCK_ID_15char\",\"value\":\"PID000001\"},\"EN\":{\"init\":0,\"value\":0},\"Power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0,\"value\":0},\"Format\":{\"items\":[\"Id\",\"iBeacon\",\"Eddystone\"],\"init\":\"Id\",\"value\":\"Id\"},\"AdvRec\":{\"minimum\":0.1,\"maximum\":10,\"init\":3.0,\"value\":3.0},\"UUID\":{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"},\"Major\":{\"init\":\"020B\",\"value\":\"020B\"},\"Minor\":{\"init\":\"010A\",\"value\":\"010A\"},\"NID\":{\"init\":\"0102030405060708090A\",\"value\":\"0102030405060708090A\"},\"BID\":{\"init\":\"010203040A0B\",\"value\":\"010203040A0B\"},\"LogEN\":{\"init\":0,\"value\":0},\"LogRec\":{\"minimum\":10,\"maximum\":86400,\"init\":10,\"value\":86400},\"AccThresh\":{\"init\":\"0100\",\"value\":\"0100\"},\"MfrData\":{\"init\":0,\"value\":0},\"MfrID\":{\"init\":\"010203040506\",\"value\":\"000000000000\"}}}";

        /// <summary>
        /// Default document for 2.1.0. Its "info" holds the EN12830 title instead of BLE_FW.
        /// getFirmwareKey makes the same pairing for any version containing "2.1.0".
        /// </summary>
        private const string STR_JSON_DEFAULT_CONFIG_V210 = "{\"title\":\"2.1.0\",\"info\":\"JALNOTOR_EN12830\",\"properties\":{\"Name\":{\"init\":\"BPUCK_ID_15char\",\"value\":\"PID000001\"},\"EN\":{\"init\":0,\"value\":0},\"Power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0,\"value\":0},\"Format\":{\"items\":[\"Id\",\"iBeacon\",\"Eddystone\"],\"init\":\"Id\",\"value\":\"Id\"},\"AdvRec\":{\"minimum\":0.1,\"maximum\":10,\"init\":3.0,\"value\":3.0},\"UUID\":{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"},\"Major\":{\"init\":\"020B\",\"value\":\"020B\"},\"Minor\":{\"init\":\"010A\",\"value\":\"010A\"},\"NID\":{\"init\":\"0102030405060708090A\",\"value\":\"0102030405060708090A\"},\"BID\":{\"init\":\"010203040A0B\",\"value\":\"010203040A0B\"},\"LogEN\":{\"init\":0,\"value\":0},\"LogRec\":{\"minimum\":10,\"maximum\":86400,\"init\":10,\"value\":86400},\"AccThresh\":{\"init\":\"0100\",\"value\":\"0100\"},\"MfrData\":{\"init\":0,\"value\":0},\"MfrID\":{\"init\":\"010203040506\",\"value\":\"000000000000\"}}}";

        /// <summary>
        /// Default document for 2.0.0, the earliest of the flat init/value layout. It has no
        /// MfrData, MfrID or AccThresh entries. Its Name, EN, Format, AdvRec and LogEN values
        /// differ from their init values.
        /// </summary>
        private const string STR_JSON_DEFAULT_CONFIG_V200 = "{\"title\":\"2.0.0\",\"info\":\"BLE_FW\",\"properties\":{\"Name\":{\"init\":\"ELAnew\",\"value\":\"PID000001\"},\"EN\":{\"init\":0,\"value\":1},\"Power\":{\"items\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0,\"value\":0},\"Format\":{\"items\":[\"Id\",\"iBeacon\",\"Eddystone\"],\"init\":\"Id\",\"value\":\"T\"},\"AdvRec\":{\"minimum\":0.1,\"maximum\":10,\"init\":2,\"value\":1},\"UUID\":{\"init\":\"0102030405060708090A0B0C0D0E0F10\",\"value\":\"0102030405060708090A0B0C0D0E0F10\"},\"Major\":{\"init\":\"020B\",\"value\":\"020B\"},\"Minor\":{\"init\":\"010A\",\"value\":\"010A\"},\"NID\":{\"init\":\"0102030405060708090A\",\"value\":\"0102030405060708090A\"},\"BID\":{\"init\":\"010203040A0B\",\"value\":\"010203040A0B\"},\"LogEN\":{\"init\":0,\"value\":1},\"LogRec\":{\"minimum\":10,\"maximum\":86400,\"init\":10,\"value\":10}}}";

        /// <summary>
        /// Schema-style default for the v1.0.0 identification variant. Pre-2.0 documents describe
        /// each property with "type", an optional "enum" or "min"/"max", and "init", and keep
        /// current values in a separate document. This one is served only for KEY_VERSION_1_0_0_ID.
        /// Apart from the title it matches the v0.9 identification schema.
        /// </summary>
        private const string STR_JSON_DEFAUTL_CONFIG_V100_ID = "{\"title\":\"v1.0.0\",\"properties\":{"
            + "\"Name\":{\"type\":\"str\",\"init\":\"BPUCK ID\"},"
            + "\"EN\":{\"type\":\"bool\",\"init\":false},"
            + "\"Power\":{\"type\":\"int\",\"enum\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0},"
            + "\"Format\":{\"type\":\"str\",\"enum\":[\"Id\",\"iBeacon\",\"Eddystone\"],\"init\":\"Id\"},"
            + "\"AdvRec\":{\"type\":\"float\",\"min\":0.1,\"max\":10,\"init\":10},"
            + "\"UUID\":{\"type\":\"str\",\"init\":\"0102030405060708090A0B0C0D0E0F10\"},"
            + "\"Major\":{\"type\":\"str\",\"init\":\"020B\"},"
            + "\"Minor\":{\"type\":\"str\",\"init\":\"010A\"},"
            + "\"NID\":{\"type\":\"str\",\"init\":\"010A\"},"
            + "\"BID\":{\"type\":\"str\",\"init\":\"010203040A0B\"}"
            + "}}";

        /// <summary>
        /// Values document paired with the v1.0.0 identification schema: a flat map from property
        /// name to value. getDefaultJsonValues returns it for KEY_VERSION_1_0_0_ID.
        /// </summary>
        private const string STR_JSON_DEFAUTL_VALUES_V100_ID = "{"
            + "\"Name\":\"BPUCK ID\","
            + "\"EN\":false,"
            + "\"Power\":-40,"
            + "\"Format\":\"Id\","
            + "\"AdvRec\":1,"
            + "\"UUID\":\"0102030405060708090A0B0C0D0E0F10\","
            + "\"Major\":\"020B\","
            + "\"Minor\":\"010A\","
            + "\"NID\":\"0102030405060708090A\","
            + "\"BID\":\"010203040A0B\""
            + "}";

        /// <summary>
        /// Schema for the v1.0.0 sensors variant. Instead of iBeacon and Eddystone identifiers, it
        /// offers the sensor Format choices Id, T, RHT, MAG, MOV and ANG. It also has LogEN, LogRec
        /// from 10 to 86400, and AccThres as a string.
        /// </summary>
        private const string STR_JSON_DEFAUTL_CONFIG_V100_SENSORS = "{\"title\":\"v1.0.0\",\"properties\":{"
           + "\"Name\":{\"type\":\"str\",\"init\":\"BPUCK S\"},"
           + "\"EN\":{\"type\":\"bool\",\"init\":false},"
           + "\"Power\":{\"type\":\"int\",\"enum\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0},"
           + "\"Format\":{\"type\":\"str\",\"enum\":[\"Id\",\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\"],\"init\":\"Id\"},"
           + "\"AdvRec\":{\"type\":\"float\",\"min\":0.1,\"max\":10,\"init\":10},"
           + "\"LogEN\":{\"type\":\"bool\",\"init\":false},"
           + "\"LogRec\":{\"type\":\"int\",\"min\":10,\"max\":86400,\"init\":10},"
           + "\"AccThres\":{\"type\":\"str\",\"init\":\"0100\"}"
           + "}}";

        /// <summary>
        /// Flat values for the v1.0.0 sensors variant, with the same eight keys as its schema.
        /// getDefaultJsonValues returns it for KEY_VERSION_1_0_0_SENSORS.
        /// </summary>
        private const string STR_JSON_DEFAUTL_VALUES_V100_SENSORS = "{"
            + "\"Name\":\"BPUCK S\","
            + "\"EN\":false,"
            + "\"Power\":0,"
            + "\"Format\":\"Id\","
            + "\"AdvRec\":10,"
            + "\"LogEN\":true,"
            + "\"LogRec\":10,"
            + "\"AccThres\":\"0100\""
            + "}";

        /// <summary>
        /// Schema for the v0.9 identification variant, with the same content as the v1.0.0 one
        /// under the title "v0.9".
        /// </summary>
        private const string STR_JSON_DEFAUTL_CONFIG_V09_ID = "{\"title\":\"v0.9\",\"properties\":{"
            + "\"Name\":{\"type\":\"str\",\"init\":\"BPUCK ID\"},"
            + "\"EN\":{\"type\":\"bool\",\"init\":false},"
            + "\"Power\":{\"type\":\"int\",\"enum\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0},"
            + "\"Format\":{\"type\":\"str\",\"enum\":[\"Id\",\"iBeacon\",\"Eddystone\"],\"init\":\"Id\"},"
            + "\"AdvRec\":{\"type\":\"float\",\"min\":0.1,\"max\":10,\"init\":10},"
            + "\"UUID\":{\"type\":\"str\",\"init\":\"0102030405060708090A0B0C0D0E0F10\"},"
            + "\"Major\":{\"type\":\"str\",\"init\":\"020B\"},"
            + "\"Minor\":{\"type\":\"str\",\"init\":\"010A\"},"
            + "\"NID\":{\"type\":\"str\",\"init\":\"010A\"},"
            + "\"BID\":{\"type\":\"str\",\"init\":\"010203040A0B\"}"
            + "}}";

        /// <summary>
        /// Values for the v0.9 identification variant, returned for KEY_VERSION_0_9_ID.
        /// </summary>
        private const string STR_JSON_DEFAUTL_VALUES_V09_ID = "{"
            + "\"Name\":\"BPUCK ID\","
            + "\"EN\":false,"
            + "\"Power\":-40,"
            + "\"Format\":\"Id\","
            + "\"AdvRec\":1,"
            + "\"UUID\":\"0102030405060708090A0B0C0D0E0F10\","
            + "\"Major\":\"020B\","
            + "\"Minor\":\"010A\","
            + "\"NID\":\"0102030405060708090A\","
            + "\"BID\":\"010203040A0B\""
            + "}";

        /// <summary>
        /// Schema for the v0.9 sensors variant, matching the v1.0.0 sensors schema apart from the
        /// title.
        /// </summary>
        private const string STR_JSON_DEFAUTL_CONFIG_V09_SENSORS = "{\"title\":\"v0.9\",\"properties\":{"
           + "\"Name\":{\"type\":\"str\",\"init\":\"BPUCK S\"},"
           + "\"EN\":{\"type\":\"bool\",\"init\":false},"
           + "\"Power\":{\"type\":\"int\",\"enum\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0},"
           + "\"Format\":{\"type\":\"str\",\"enum\":[\"Id\",\"T\",\"RHT\",\"MAG\",\"MOV\",\"ANG\"],\"init\":\"Id\"},"
           + "\"AdvRec\":{\"type\":\"float\",\"min\":0.1,\"max\":10,\"init\":10},"
           + "\"LogEN\":{\"type\":\"bool\",\"init\":false},"
           + "\"LogRec\":{\"type\":\"int\",\"min\":10,\"max\":86400,\"init\":10},"
           + "\"AccThres\":{\"type\":\"str\",\"init\":\"0100\"}"
           + "}}";

        /// <summary>
        /// Values for the v0.9 sensors variant, returned for KEY_VERSION_0_9_SENSORS.
        /// </summary>
        private const string STR_JSON_DEFAUTL_VALUES_V09_SENSORS = "{"
            + "\"Name\":\"BPUCK S\","
            + "\"EN\":false,"
            + "\"Power\":0,"
            + "\"Format\":\"Id\","
            + "\"AdvRec\":10,"
            + "\"LogEN\":true,"
            + "\"LogRec\":10,"
            + "\"AccThres\":\"0100\""
            + "}";

        /// <summary>
        /// Schema for v0.8, which has no separate identification and sensor variants. AdvRec is an
        /// integer from 100 to 10000 and LogRec an integer from 10000 to 86400000. The iBeacon
        /// major and minor appear under the name MajorMinor.
        /// </summary>
        private const string STR_JSON_DEFAUTL_CONFIG_V08 = "{\"title\":\"v0.8\",\"properties\":{"
            + "\"Name\":{\"type\":\"str\",\"init\":\"BLUE PUCK\"},"
            + "\"EN\":{\"type\":\"bool\",\"init\":false},"
            + "\"Power\":{\"type\":\"int\",\"enum\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0},"
            + "\"Format\":{\"type\":\"str\",\"enum\":[\"Id\",\"T\",\"iBeacon\",\"Eddystone\"],\"init\":\"T\"},"
            + "\"AdvRec\":{\"type\":\"int\",\"min\":100,\"max\":10000,\"init\":10000},"
            + "\"LogRec\":{\"type\":\"int\",\"min\":10000,\"max\":86400000,\"init\":10000},"
            + "\"UUID\":{\"type\":\"str\",\"init\":\"0102030405060708090A0B0C0D0E0F10\"},"
            + "\"MajorMinor\":{\"type\":\"str\",\"init\":\"020B\"},"
            + "\"MajorMinor\":{\"type\":\"str\",\"init\":\"020B\"},"
            + "\"NID\":{\"type\":\"str\",\"init\":\"0102030405060708090A\"},"
            + "\"BID\":{\"type\":\"str\",\"init\":\"010203040A0B\"}"
            + "}}";

        /// <summary>
        /// Values for v0.8, which list Major and Minor separately. getDefaultJsonValues returns it
        /// for the exact key "v0.8".
        /// </summary>
        private const string STR_JSON_DEFAULT_VALUES_V08 = "{"
            + "\"Name\":\"BLUE PUCK\","
            + "\"EN\":false,"
            + "\"Power\":0,"
            + "\"Format\":\"T\","
            + "\"AdvRec\":10000,"
            + "\"LogRec\":86400000,"
            + "\"UUID\":\"0102030405060708090A0B0C0D0E0F10\","
            + "\"Major\":\"020B\","
            + "\"Minor\":\"010A\","
            + "\"NID\":\"0102030405060708090A\","
            + "\"BID\":\"010203040A0B\""
            + "}";

        /// <summary>
        /// Schema for v0.7. The AdvRec upper bound and the LogRec lower bound are both 10240; Power
        /// starts at 4 and AdvRec at 500.
        /// </summary>
        private const string STR_JSON_DEFAUTL_CONFIG_V07 = "{\"title\":\"v0.7\",\"properties\":{"
            + "\"Name\":{\"type\":\"str\",\"init\":\"BLUE PUCK\"},"
            + "\"EN\":{\"type\":\"bool\",\"init\":false},"
            + "\"Power\":{\"type\":\"int\",\"enum\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":4},"
            + "\"Format\":{\"type\":\"str\",\"enum\":[\"Id\",\"T\",\"iBeacon\",\"Eddystone\"],\"init\":\"T\"},"
            + "\"AdvRec\":{\"type\":\"int\",\"min\":100,\"max\":10240,\"init\":500},"
            + "\"LogRec\":{\"type\":\"int\",\"min\":10240,\"max\":86400000,\"init\":10240},"
            + "\"UUID\":{\"type\":\"str\",\"init\":\"0102030405060708090A0B0C0D0E0F10\"},"
            + "\"MajorMinor\":{\"type\":\"str\",\"init\":\"0102\"},"
            + "\"MajorMinor\":{\"type\":\"str\",\"init\":\"0102\"},"
            + "\"NID\":{\"type\":\"str\",\"init\":\"0102030405060708090A\"},"
            + "\"BID\":{\"type\":\"str\",\"init\":\"010203040506\"}"
            + "}}";

        /// <summary>
        /// Values for v0.7, returned by getDefaultJsonValues for "v0.7".
        /// </summary>
        private const string STR_JSON_DEFAULT_VALUES_V07 = "{"
            + "\"Name\":\"BLUE PUCK\","
            + "\"EN\":false,"
            + "\"Power\":4,"
            + "\"Format\":\"T\","
            + "\"AdvRec\":500,"
            + "\"LogRec\":10240,"
            + "\"UUID\":\"0102030405060708090A0B0C0D0E0F10\","
            + "\"Major\":\"0102\","
            + "\"Minor\":\"0304\","
            + "\"NID\":\"0102030405060708090A\","
            + "\"BID\":\"010203040506\""
            + "}";

        /// <summary>
        /// Schema for v0.6, which is like v0.7 but with separate Major and Minor entries.
        /// </summary>
        private const string STR_JSON_DEFAUTL_CONFIG_V06 = "{\"title\":\"v0.6\",\"properties\":{"
            + "\"Name\":{\"type\":\"str\",\"init\":\"BLUE PUCK\"},"
            + "\"EN\":{\"type\":\"bool\",\"init\":false},"
            + "\"Power\":{\"type\":\"int\",\"enum\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":4},"
            + "\"Format\":{\"type\":\"str\",\"enum\":[\"Id\",\"T\",\"iBeacon\",\"Eddystone\"],\"init\":\"T\"},"
            + "\"AdvRec\":{\"type\":\"int\",\"min\":100,\"max\":10240,\"init\":500},"
            + "\"LogRec\":{\"type\":\"int\",\"min\":10240,\"max\":86400000,\"init\":10240},"
            + "\"UUID\":{\"type\":\"str\",\"init\":\"0102030405060708090A0B0C0D0E0F10\"},"
            + "\"Major\":{\"type\":\"str\",\"init\":\"0102\"},"
            + "\"Minor\":{\"type\":\"str\",\"init\":\"0304\"},"
            + "\"NID\":{\"type\":\"str\",\"init\":\"0102030405060708090A\"},"
            + "\"BID\":{\"type\":\"str\",\"init\":\"010203040506\"}"
            + "}}";

        /// <summary>
        /// Values for v0.6, identical in content to the v0.7 values.
        /// </summary>
        private const string STR_JSON_DEFAUTL_VALUES_V06 = "{"
            + "\"Name\":\"BLUE PUCK\","
            + "\"EN\":false,"
            + "\"Power\":4,"
            + "\"Format\":\"T\","
            + "\"AdvRec\":500,"
            + "\"LogRec\":10240,"
            + "\"UUID\":\"0102030405060708090A0B0C0D0E0F10\","
            + "\"Major\":\"0102\","
            + "\"Minor\":\"0304\","
            + "\"NID\":\"0102030405060708090A\","
            + "\"BID\":\"010203040506\""
            + "}";

        /// <summary>
        /// Schema for v0.5. It spells its types "integer", "String" and "boolean" rather than the
        /// short forms of later schemas. It caps LogRec at 3600000 and has EN start as true.
        /// </summary>
        private const string STR_JSON_DEFAUTL_CONFIG_V05 = "{\"title\":\"v0.5\",\"properties\":{"
            + "\"AdvRec\":{\"type\":\"integer\",\"min\":100,\"max\":10240,\"init\":500},"
            + "\"LogRec\":{\"type\":\"integer\",\"min\":10240,\"max\":3600000,\"init\":10240},"
            + "\"Power\":{\"type\":\"integer\",\"enum\":[-40,-20,-16,-12,-8,-4,0,3,4],\"init\":0},"
            + "\"Format\":{\"type\":\"String\",\"enum\":[\"Id\",\"T\",\"iBeacon\",\"Eddystone\"],\"init\":\"T\"},"
            + "\"EN\":{\"type\":\"boolean\",\"init\":true},"
            + "\"Name\":{\"type\":\"String\",\"init\":\"BLUE PUCK TEMPL\"},"
            + "\"UUID\":{\"type\":\"String\",\"init\":\"13162902 AAFD 1985 1984 12082013FDAA\"},"
            + "\"MajorMinor\":{\"type\":\"String\",\"init\":\"21122015\"},"
            + "\"NID\":{\"type\":\"String\",\"init\":\"010203040506 0708AACF\"},"
            + "\"BID\":{\"type\":\"String\",\"init\":\"ABCDEF012345\"}"
            + "}}";

        /// <summary>
        /// Values for v0.5: a single-line flat map keyed the same way as its schema, including
        /// MajorMinor.
        /// </summary>
        private const string STR_JSON_DEFAUTL_VALUES_V05 = "{\"AdvRec\":500,\"LogRec\":10240,\"Power\":0,\"Format\":\"T\",\"EN\":true,\"Name\":\"BLUE PUCK\",\"UUID\":\"13162902 AAFD 1985 1984 12082013FDAA\",\"MajorMinor\":\"21122015\",\"NID\":\"010203040506 0708AACF\",\"BID\":\"ABCDEF012345\"}";

        /// <summary>
        /// Schema for v0.3, the oldest layout. It has a "title" plus a "v" field, properties with
        /// "default" instead of "init", an "Advertising interval" with a "unit", and an "Enable"
        /// flag instead of EN. getConfig sets FirmwareVersion itself for this version.
        /// </summary>
        private const string STR_JSON_DEFAUTL_CONFIG_V03 = "{\"title\":\"Tag Bluetooth\",\"v\":\"0.3-b1518528527\",\"properties\":{"
                + "\"Advertising interval\":{"
                + "\"type\":\"integer\","
                + "\"minimum\":100,"
                + "\"maximum\":10240,"
                + "\"unit\":\"ms\","
                + "\"default\":500"
                + "},"
                + "\"Name\":{"
                + "\"type\":\"String\","
                + "\"default\":\"PUCK ID\""
                + "},"
                + "\"Power\":{"
                + "\"type\":\"integer\","
                + "\"enum\":"
                + "["
                + "-40,"
                + "-20,"
                + "-16,"
                + "-12,"
                + "-8,"
                + "-4,"
                + "0,"
                + "3,"
                + "4"
                + "],"
                + "\"unit\":\"dBm\","
                + "\"default\":0"
                + "},"
                + "\"Format\":{"
                + "\"type\":\"String\","
                + "\"enum\":"
                + "["
                + "\"iBeacon\","
                + "\"Eddystone\","
                + "\"Id\","
                + "\"Temp\""
                + "],"
                + "\"default\":\"Id\""
                + "},"
                + "\"Enable\":{"
                + "\"type\":\"boolean\","
                + "\"default\":true"
                + "}"
                + "}"
                + "}"
                + "";

        /// <summary>
        /// Values for v0.3, keyed by the v0.3 property names such as "Advertising interval" and
        /// "Enable".
        /// </summary>
        private const string STR_JSON_DEFAUTL_VALUES_V03 = "{"
                + "\"Advertising interval\":500,"
                + "\"Name\":\"BLUE PUCK\","
                + "\"Power\":0,"
                + "\"Format\":\"Temp\","
                + "\"Enable\":true"
                + "}";

        #endregion

        #region Manage Key Bluetooth General
        /// <summary>
        /// Property names from the older flat layouts. isBluetooth searches raw JSON for the
        /// beacon, logger and accelerometer names below. The search is ordinal and case-sensitive,
        /// so lowercase 4.x names such as ibeacon_uuid or eddystone_nid do not count.
        /// </summary>
        protected const string TARGET_KEY_NAME = "Name";
        protected const string TARGET_KEY_ENABLE = "EN";
        protected const string TARGET_KEY_FORMAT = "Format";
        protected const string TARGET_KEY_POWER = "Power";
        protected const string TARGET_KEY_ADVREC = "AdvRec";
        /* Only iBeacon */
        protected const string TARGET_KEY_UUID = "UUID";
        /// <summary>
        /// These are the iBeacon major and minor names. Because matching is by substring, "Major"
        /// also matches the MajorMinor name used by the v0.5 to v0.8 schemas.
        /// </summary>
        protected const string TARGET_KEY_MAJOR = "Major";
        protected const string TARGET_KEY_MINOR = "Minor";
        /* Only Eddystone */
        protected const string TARGET_KEY_NID = "NID";
        protected const string TARGET_KEY_BID = "BID";
        /* Data Logger */
        protected const string TARGET_KEY_LOGEN = "LogEN";
        /// <summary>
        /// Data logger names. LogEN and LogRec appear in every flat 2.x and 3.x default and in the
        /// v0.9 and v1.0.0 sensors variants.
        /// </summary>
        protected const string TARGET_KEY_LOGREC = "LogRec";
        /* Accelerometer */
        protected const string TARGET_KEY_ACCTHRES = "AccThres";
        #endregion

        /// <summary>
        /// The single shared instance. getInstance creates it on first use, and nothing in the
        /// class clears it.
        /// </summary>
        private static TagBleFactory instance = null;
        #endregion

        #region Methods

        /// <summary>
        /// Private constructor
        /// </summary>
        private TagBleFactory() { }

        /// <summary>
        /// Get library instance
        /// </summary>
        /// <returns></returns>
        public static TagBleFactory getInstance()
        {
            // Creates the instance on the first call only; every later call returns that same
            // object. The keyed default lookups also go through it for their fallbacks.
            if (instance == null)
            {
                instance = new TagBleFactory();
            }
            return instance;
        }

        /// <summary>
        /// Get Firmware Key
        /// </summary>
        /// <param name="version">Version</param>
        /// <returns></returns>
        public string getFirmwareKey(string version)
        {
            // This is a substring test. "2.1.0", "v2.1.0" or any longer string containing those
            // characters gets the EN12830 title; every other version gets BLE_FW. A null version
            // throws when Contains is called.
            if ((version.Contains(KEY_VERSION_2_1_0)))
            {
                return KEY_TARGET_FIRMWARE_EN12830;
            }
            return KEY_TARGET_FIRMWARE;
        }

        /// <summary>
        /// Get Versions manages
        /// </summary>
        /// <returns>Version list</returns>
        public List<string> getVersions()
        {
            // Builds a new list of all 24 version keys on each call, from 4.3.0 down to v0.3, so
            // callers may change it freely. Only base keys are listed, not the split names of v0.9
            // and v1.0.0.
            List<string> versions = new List<string>
            {
                KEY_VERSION_4_3_0,
                KEY_VERSION_4_2_0, 
                KEY_VERSION_4_1_2,
                KEY_VERSION_4_1_1, 
                KEY_VERSION_4_1_0,
                KEY_VERSION_4_0_0,
                KEY_VERSION_3_0_4,
                KEY_VERSION_3_0_3,
                KEY_VERSION_3_0_2,
                KEY_VERSION_3_0_1,
                KEY_VERSION_3_0_0,
                KEY_VERSION_2_3_0,
                KEY_VERSION_2_2_0,
                KEY_VERSION_2_1_2,
                KEY_VERSION_2_1_1,
                KEY_VERSION_2_1_0,
                KEY_VERSION_2_0_0,
                KEY_VERSION_1_0_0,
                KEY_VERSION_0_9,
                KEY_VERSION_0_8,
                KEY_VERSION_0_7,
                KEY_VERSION_0_6,
                KEY_VERSION_0_5,
                KEY_VERSION_0_3
            };
            return versions;
        }

        /// <summary>
        /// Get Versions names
        /// </summary>
        /// <param name="version">Version</param>
        /// <returns>Version list</returns>
        public List<string> getVersionsNames(string version)
        {
            List<string> versions = new List<string>();
            // Splits the two versions that have separate identification and sensors variants into
            // their display names. For example, "v0.9" gives "v0.9 Identification" and "v0.9
            // Sensors". Any other input, known or not, comes back as a one-item list holding the
            // input itself.
            if (version.Equals(KEY_VERSION_0_9))
            {
                versions.Add(KEY_VERSION_0_9_ID);
                versions.Add(KEY_VERSION_0_9_SENSORS);
            }
            else if (version.Equals(KEY_VERSION_1_0_0))
            {
                versions.Add(KEY_VERSION_1_0_0_ID);
                versions.Add(KEY_VERSION_1_0_0_SENSORS);
            }
            else
            {
                versions.Add(version);
            }
            return versions;
        }

        /// <summary>
        /// Get Last firmware version
        /// </summary>
        /// <returns>Version</returns>
        public string getLastFirmwareVersion()
        {
            // Returns the 4.1.0 key, matching the document that the parameterless
            // getDefaultJsonConfig serves.
            return KEY_VERSION_4_1_0;
        }


        /// <summary>
        /// Get Default config
        /// </summary>
        /// <returns>Default Config</returns>
        public string getDefaultJsonConfig()
        {
            // The parameterless default is the 4.1.0 document. The keyed overload also returns it
            // for any key it does not recognise.
            return STR_JSON_DEFAULT_CONFIG_V410;
        }

        /// <summary>
        /// Get Default values
        /// </summary>
        /// <returns>Default Values</returns>
        public string getDefaultJsonValues()//Deprecated
        {
            // Always returns an empty string. The keyed overload passes this through for every key
            // at 2.0.0 and above and for unknown keys; for those versions the config document
            // itself holds a "value" for each property.
            return string.Empty;
        }


        /// <summary>
        /// Get Default config
        /// </summary>
        /// <param name="key">Key name</param>
        /// <returns>Default Config</returns>
        public string getDefaultJsonConfig(string key)
        {
            // The checks run top to bottom with exact Equals, so only the precise key strings
            // match. "4.3.0" returns the 4.3.0 document, while "v4.3.0" falls through to the 4.1.0
            // default. A null key throws on the first Equals call.
            if (key.Equals(KEY_VERSION_4_3_0)) return STR_JSON_DEFAULT_CONFIG_V430;
            if (key.Equals(KEY_VERSION_4_2_0)) return STR_JSON_DEFAULT_CONFIG_V420;
            if (key.Equals(KEY_VERSION_4_1_2)) return STR_JSON_DEFAULT_CONFIG_V412;
            if (key.Equals(KEY_VERSION_4_1_1)) return STR_JSON_DEFAULT_CONFIG_V411;
            if (key.Equals(KEY_VERSION_4_1_0)) return STR_JSON_DEFAULT_CONFIG_V410;
            if (key.Equals(KEY_VERSION_4_0_0)) return STR_JSON_DEFAULT_CONFIG_V400;
            if (key.Equals(KEY_VERSION_3_0_4)) return STR_JSON_DEFAULT_CONFIG_V304;
            if (key.Equals(KEY_VERSION_3_0_3)) return STR_JSON_DEFAULT_CONFIG_V303;
            if (key.Equals(KEY_VERSION_3_0_2)) return STR_JSON_DEFAULT_CONFIG_V302;
            if (key.Equals(KEY_VERSION_3_0_1)) return STR_JSON_DEFAULT_CONFIG_V301;
            if (key.Equals(KEY_VERSION_3_0_0)) return STR_JSON_DEFAULT_CONFIG_V300;
            if (key.Equals(KEY_VERSION_2_3_0)) return STR_JSON_DEFAULT_CONFIG_V230;
            if (key.Equals(KEY_VERSION_2_2_0)) return STR_JSON_DEFAULT_CONFIG_V220;
            if (key.Equals(KEY_VERSION_2_1_2)) return STR_JSON_DEFAULT_CONFIG_V212;
            if (key.Equals(KEY_VERSION_2_1_1)) return STR_JSON_DEFAULT_CONFIG_V211;
            if (key.Equals(KEY_VERSION_2_1_0)) return STR_JSON_DEFAULT_CONFIG_V210;
            if (key.Equals(KEY_VERSION_2_0_0)) return STR_JSON_DEFAULT_CONFIG_V200;

            // For v1.0.0 and v0.9 only the split names from getVersionsNames match. The bare
            // "v1.0.0" or "v0.9" key reaches the fallback and gets the 4.1.0 document.
            if (key.Equals(KEY_VERSION_1_0_0_ID)) return STR_JSON_DEFAUTL_CONFIG_V100_ID;
            if (key.Equals(KEY_VERSION_1_0_0_SENSORS)) return STR_JSON_DEFAUTL_CONFIG_V100_SENSORS;
            if (key.Equals(KEY_VERSION_0_9_ID)) return STR_JSON_DEFAUTL_CONFIG_V09_ID;
            if (key.Equals(KEY_VERSION_0_9_SENSORS)) return STR_JSON_DEFAUTL_CONFIG_V09_SENSORS;

            // The remaining pre-2.0 versions each have a single schema and match on their own key.
            if (key.Equals(KEY_VERSION_0_8)) return STR_JSON_DEFAUTL_CONFIG_V08;
            if (key.Equals(KEY_VERSION_0_7)) return STR_JSON_DEFAUTL_CONFIG_V07;
            if (key.Equals(KEY_VERSION_0_6)) return STR_JSON_DEFAUTL_CONFIG_V06;
            if (key.Equals(KEY_VERSION_0_5)) return STR_JSON_DEFAUTL_CONFIG_V05;
            if (key.Equals(KEY_VERSION_0_3)) return STR_JSON_DEFAUTL_CONFIG_V03;
            else
            {
                // An unrecognised key goes through the shared instance to the parameterless
                // overload. It gets the 4.1.0 document rather than an error.
                return TagBleFactory.getInstance().getDefaultJsonConfig();
            }
        }

        /// <summary>
        /// Get Default values
        /// </summary>
        /// <param name="key">Key name</param>
        /// <returns>Default Values</returns>
        public string getDefaultJsonValues(string key)//Deprecated
        {
            // Only pre-2.0 keys have separate values documents. As in the config lookup, v1.0.0
            // and v0.9 must be given by their split names.
            if (key.Equals(KEY_VERSION_1_0_0_ID)) return STR_JSON_DEFAUTL_VALUES_V100_ID;
            if (key.Equals(KEY_VERSION_1_0_0_SENSORS)) return STR_JSON_DEFAUTL_VALUES_V100_SENSORS;
            if (key.Equals(KEY_VERSION_0_9_ID)) return STR_JSON_DEFAUTL_VALUES_V09_ID;
            if (key.Equals(KEY_VERSION_0_9_SENSORS)) return STR_JSON_DEFAUTL_VALUES_V09_SENSORS;
            if (key.Equals(KEY_VERSION_0_8)) return STR_JSON_DEFAULT_VALUES_V08;
            if (key.Equals(KEY_VERSION_0_7)) return STR_JSON_DEFAULT_VALUES_V07;
            if (key.Equals(KEY_VERSION_0_6)) return STR_JSON_DEFAUTL_VALUES_V06;
            if (key.Equals(KEY_VERSION_0_5)) return STR_JSON_DEFAUTL_VALUES_V05;
            if (key.Equals(KEY_VERSION_0_3)) return STR_JSON_DEFAUTL_VALUES_V03;
            else
            {
                // Every other key, including all 2.x, 3.x and 4.x versions, gets the empty string
                // from the parameterless overload.
                return TagBleFactory.getInstance().getDefaultJsonValues();
            }
        }
        
        /// <summary>
        /// Get libary version; For dummy Bussines manager control
        /// </summary>
        /// <param name="version">Main version</param>
        /// <returns>Short version</returns>
        public string getShortVersionForDummyBussinesMagager(string version)
        {
            // Reduces a version to "major.minor". Every "v" is removed, not only a leading one,
            // and the text is then split on dots. For example, "v3.0.0" becomes "3.0.0", splits
            // into "3", "0", "0" and returns "3.0".
            string versionAndBuild = version.Replace("v", "");
            // Empty parts are kept, so "3..1" splits into three parts; the empty middle part
            // parses to 0, giving "3.0".
            string[] aux = versionAndBuild.Split('.', StringSplitOptions.None);
            int major = 0;
            int minor = 0;
            // With fewer than two parts the text is returned without its "v" characters and
            // otherwise unchanged, so "v4" gives "4".
            if (aux.Length >= 2)
            {
                // A part that is not a whole number leaves its value at 0 instead of failing.
                // "v0.9 Sensors" becomes "0.9 Sensors"; its second part "9 Sensors" does not
                // parse, so the result is "0.0". Leading zeros also vanish, so "03.01" gives
                // "3.1".
                int.TryParse(aux[0], out major);
                int.TryParse(aux[1], out minor);
                // Parts beyond the second are dropped. This lets every 3.0.x key compare equal to
                // "3.0" in createInstance and isProductionEN12830OptionAllowed.
                versionAndBuild = $"{major}.{minor}";
            }
            // The result is either the rebuilt "major.minor" or, for single-part input, the text
            // with its "v" characters removed.
            return versionAndBuild;
        }

        /// <summary>
        /// Get Tag Bluetooth config
        /// </summary>
        /// <param name="json">JSON content</param>
        /// <returns>Tag Bluetooth config instance</returns>
        public TagBleConfig getConfig(string json)
        {
            // TagBleTools reads the version out of the JSON. It is then compared exactly against
            // the pre-2.0 keys only.
            string version = TagBleTools.getFirmwareVersion(json);
            TagBleConfig tagBleConfig = null;

            // Each known pre-2.0 version gets its own config type, which is created empty and then
            // filled from the same JSON.
            if (version.Equals(KEY_VERSION_0_3))
            {
                tagBleConfig = new TagBleConfigV03();
                // FirmwareVersion is assigned after fromJson, so the v0.3 key replaces whatever
                // parsing left there. The v0.3 schema's title holds "Tag Bluetooth" rather than a
                // version.
                tagBleConfig.fromJson(json);
                //Include firmware version from Application title
                tagBleConfig.FirmwareVersion = KEY_VERSION_0_3;
            }
            else if (version.Equals(KEY_VERSION_0_5))
            {
                tagBleConfig = new TagBleConfigV05();
                tagBleConfig.fromJson(json);
            }
            else if (version.Equals(KEY_VERSION_0_6))
            {
                tagBleConfig = new TagBleConfigV06();
                tagBleConfig.fromJson(json);
            }
            else if (version.Equals(KEY_VERSION_0_7))
            {
                tagBleConfig = new TagBleConfigV07();
                tagBleConfig.fromJson(json);
            }
            else if (version.Equals(KEY_VERSION_0_8))
            {
                tagBleConfig = new TagBleConfigV08();
                tagBleConfig.fromJson(json);
            }
            else if (version.Equals(KEY_VERSION_0_9))
            {
                tagBleConfig = new TagBleConfigV09();
                tagBleConfig.fromJson(json);
            }
            else if (version.Equals(KEY_VERSION_1_0_0))
            {
                tagBleConfig = new TagBleConfigV100();
                tagBleConfig.fromJson(json);
            }
            else
            {
                //TagBleConfigV100 is the default version for future
                tagBleConfig = new TagBleConfigV100();
                // Any other version, including every 2.x, 3.x and 4.x string, is parsed as
                // TagBleConfigV100.
                tagBleConfig.fromJson(json);
            }

            // Each branch assigns a new config, so a version that gets this far always yields an
            // object. Exceptions from fromJson pass straight to the caller.
            return tagBleConfig;
        }

        /// <summary>
        /// Get Tag Bluetooth config JSON
        /// </summary>
        /// <param name="ble">Tag Bluetooth config instance</param>
        /// <returns>JSON content</returns>
        public string toJson(TagBleConfig ble)
        {
            // Serialisation is left to the config object itself. This method only forwards the
            // call, so a null argument throws.
            return ble.toJson();
        }

        /// <summary>
        /// Get Tag Bluetooth values
        /// </summary>
        /// <param name="version">Target version</param>
        /// <param name="json">JSON content</param>
        /// <returns>Tag Bluetooth values instance</returns>
        public TagBleValues getvalues(string version, string json)
        {
            TagBleValues tagBltValues = null;
            // Unlike getConfig, the version comes from the caller rather than from the JSON. The
            // type chosen follows that argument even if the JSON names another version.
            if (version.Equals(KEY_VERSION_0_3))
            {
                tagBltValues = new TagBleValuesV03();
                tagBltValues.fromJson(json);
            }
            else if (version.Equals(KEY_VERSION_0_5))
            {
                tagBltValues = new TagBleValuesV05();
                tagBltValues.fromJson(json);
            }
            else if (version.Equals(KEY_VERSION_0_6))
            {
                tagBltValues = new TagBleValuesV06();
                tagBltValues.fromJson(json);
            }
            else if (version.Equals(KEY_VERSION_0_7))
            {
                tagBltValues = new TagBleValuesV07();
                tagBltValues.fromJson(json);
            }
            else if (version.Equals(KEY_VERSION_0_8))
            {
                tagBltValues = new TagBleValuesV08();
                tagBltValues.fromJson(json);
            }
            else if (version.Equals(KEY_VERSION_0_9))
            {
                tagBltValues = new TagBleValuesV09();
                tagBltValues.fromJson(json);
            }
            else if (version.Equals(KEY_VERSION_1_0_0))
            {
                tagBltValues = new TagBleValuesV100();
                tagBltValues.fromJson(json);
            }
            else
            {
                //TagBleValuesV100 is the default version for future
                tagBltValues = new TagBleValuesV100();
                // Unmatched versions parse as TagBleValuesV100, the same fallback getConfig uses
                // for configs.
                tagBltValues.fromJson(json);
            }
            return tagBltValues;
        }

        /// <summary>
        /// Get Tag Bluetooth
        /// </summary>
        /// <param name="json">JSON content</param>
        /// <returns>Tag Bluetooth instance</returns>
        public TagBle getTag(string json)
        {
            TagBle tagBle = new TagBle();

            // The version is found by searching the whole JSON text, and the first hit wins, so
            // branch order matters. A document holding both "2.0.0" and "2.3.0" anywhere becomes
            // TagBleV200. The flat defaults carry the version in "title", but any other value
            // containing those characters also counts.
            if (json.Contains(KEY_VERSION_2_0_0))
            {
                tagBle = new TagBleV200();
                tagBle.fromJson(json);
            }
            else if (json.Contains(KEY_VERSION_2_1_0))
            {
                // This branch is reached only when "2.0.0" is absent. Each later branch likewise
                // relies on every earlier string not being found.
                tagBle = new TagBleV210();
                tagBle.fromJson(json);
            }
            else if (json.Contains(KEY_VERSION_2_1_1))
            {
                tagBle = new TagBleV211();
                tagBle.fromJson(json);
            }
            else if ((json.Contains(KEY_VERSION_2_1_2)))
            {
                tagBle = new TagBleV212();
                tagBle.fromJson(json);
            }
            else if ((json.Contains(KEY_VERSION_2_2_0)))
            {
                tagBle = new TagBleV220();
                tagBle.fromJson(json);
            }
            else if ((json.Contains(KEY_VERSION_2_3_0)))
            {
                tagBle = new TagBleV230();
                tagBle.fromJson(json);
            }
            else if ((json.StartsWith(getShortVersionForDummyBussinesMagager(KEY_VERSION_3_0_0))))
            {
                // StartsWith compares against "3.0", the short form of 3.0.0. Only text whose very
                // first characters are "3.0" lands here; a document starting with "{" goes to the
                // fallback, which also builds a TagBleV300.
                tagBle = new TagBleV300();
                tagBle.fromJson(json);
            }
            else
            {
                //TagBleV300 is the default version for future
                tagBle = new TagBleV300();
                // Title and info are set before parsing, giving the fallback object the 3.0.2
                // version and the BLE_FW title. fromJson then reads the content into that same
                // object.
                tagBle.title = KEY_VERSION_3_0_2;
                tagBle.info = KEY_TARGET_FIRMWARE;
                tagBle.fromJson(json);
            }
            return tagBle;
        }

        #region OTA Methods

        /// <summary>
        /// Create Tag instance
        /// </summary>
        /// <param name="version">Target version</param>
        /// <returns>Tag instance</returns>
        public object createConfigInstance(string version)
        {
            // Maps a version to an empty config object for over-the-air use. Like getConfig, it
            // recognises only pre-2.0 keys and returns TagBleConfigV100 for v1.0.0 and anything
            // else.
            if (version.Equals(KEY_VERSION_0_3))
            {
                return new TagBleConfigV03();
            }
            else if (version.Equals(KEY_VERSION_0_5))
            {
                return new TagBleConfigV05();
            }
            else if (version.Equals(KEY_VERSION_0_6))
            {
                return new TagBleConfigV06();
            }
            else if (version.Equals(KEY_VERSION_0_7))
            {
                return new TagBleConfigV07();
            }
            else if (version.Equals(KEY_VERSION_0_8))
            {
                return new TagBleConfigV08();
            }
            else if (version.Equals(KEY_VERSION_0_9))
            {
                return new TagBleConfigV09();
            }
            else
            {
                //TagBleConfigV100 is the default version for future
                version.Equals(KEY_VERSION_1_0_0);
                // Reached for v1.0.0 and every unmatched version, including all 2.x and later
                // keys. The return type is object, so callers must cast.
                return new TagBleConfigV100();
            }
        
        }

        /// <summary>
        /// Create instances for target versions
        /// </summary>
        /// <param name="version">Target version</param>
        /// <returns>Tag instance</returns>
        public object createInstance(string version)
        {
            // Returns an empty object of the type for the given version: values types below 2.0.0
            // and tag types from 2.0.0 on. Matching uses exact Equals up to 2.3.0, and a null
            // version throws.
            if (version.Equals(KEY_VERSION_0_3))
            {
                return new TagBleValuesV03();
            }
            else if (version.Equals(KEY_VERSION_0_5))
            {
                return new TagBleValuesV05();
            }
            else if (version.Equals(KEY_VERSION_0_6))
            {
                return new TagBleValuesV06();
            }
            else if (version.Equals(KEY_VERSION_0_7))
            {
                return new TagBleValuesV07();
            }
            else if (version.Equals(KEY_VERSION_0_8))
            {
                return new TagBleValuesV08();
            }
            else if (version.Equals(KEY_VERSION_0_9))
            {
                return new TagBleValuesV09();
            }
            else if (version.Equals(KEY_VERSION_1_0_0))
            {
                return new TagBleValuesV100();
            }
            else if (version.Equals(KEY_VERSION_2_0_0))
            {
                // From 2.0.0 on, the returned objects are the same tag types that getTag builds
                // from JSON, not values types.
                return new TagBleV200();
            }
            else if (version.Equals(KEY_VERSION_2_1_0))
            {
                return new TagBleV210();
            }
            else if (version.Equals(KEY_VERSION_2_1_1))
            {
                return new TagBleV211();
            }
            else if (version.Equals(KEY_VERSION_2_1_2))
            {
                return new TagBleV212();
            }
            else if (version.Equals(KEY_VERSION_2_2_0))
            {
                return new TagBleV220();
            }
            else if (version.Equals(KEY_VERSION_2_3_0))
            {
                return new TagBleV230();
            }
            else if ((getShortVersionForDummyBussinesMagager(version).Equals(getShortVersionForDummyBussinesMagager(KEY_VERSION_3_0_0))))
            {
                // Any version whose major.minor is "3.0", such as "3.0.4", gets TagBleV300. So
                // does every other string after this branch, including the 4.x keys.
                return new TagBleV300();
            }
            //TagBleV300 is the default version for future
            return new TagBleV300();
        }

        /// <summary>
        /// Check Production EN12830 option is allowed
        /// </summary>
        /// <param name="version">Target version</param>
        /// <returns>true is allowed | false is forbiden</returns>
        public bool isProductionEN12830OptionAllowed(string version)
        {
            //PID Software not choice EN12830 on this versions >> so not allowed
            if (version.Equals(KEY_VERSION_0_3) ||
                version.Equals(KEY_VERSION_0_5) ||
                version.Equals(KEY_VERSION_0_6) ||
                version.Equals(KEY_VERSION_0_7) ||
                version.Equals(KEY_VERSION_0_8) ||
                version.Equals(KEY_VERSION_0_9) ||
                version.Equals(KEY_VERSION_0_9_ID) ||
                version.Equals(KEY_VERSION_0_9_SENSORS) ||
                version.Equals(KEY_VERSION_1_0_0) ||
                version.Equals(KEY_VERSION_1_0_0_ID) ||
                version.Equals(KEY_VERSION_1_0_0_SENSORS) ||
                version.Equals(KEY_VERSION_2_0_0) ||
                version.Equals(KEY_VERSION_2_1_1) ||
                version.Equals(KEY_VERSION_2_1_2) ||
                version.Equals(KEY_VERSION_2_2_0) ||
                version.Equals(KEY_VERSION_2_3_0) ||
                (getShortVersionForDummyBussinesMagager(version).Equals(getShortVersionForDummyBussinesMagager(KEY_VERSION_3_0_0))))
            {
                // Returns false for every pre-2.0 key and split name, every 2.x key except 2.1.0,
                // and any version whose major.minor is "3.0". So "2.1.0", all 4.x keys and unknown
                // strings are allowed. For example, "4.1.0" shortens to "4.1", which is not "3.0",
                // and reaches the true return.
                return false;
            }

            // Reached only by versions not listed in the condition above.
            return true;
        }

        /// <summary>
        /// Check version is doble records >> Max 10 Notification data
        /// </summary>
        /// <param name="jsonFirstRecord">Target JSON config content</param>
        /// <returns>Fiurmare version</returns>
        public bool isDoubleRecords(string jsonFirstRecord)
        {
            // The checks run in three stages, and any hit returns false. The first stage looks for
            // 2.x version strings or "3.0" anywhere in the text. That covers a 3.0.x title and
            // also a value such as the AdvRec 3.0 found in the flat defaults.
            if (jsonFirstRecord.Contains(KEY_VERSION_2_0_0)||
                jsonFirstRecord.Contains(KEY_VERSION_2_1_0)||
                jsonFirstRecord.Contains(KEY_VERSION_2_1_1) ||
                jsonFirstRecord.Contains(KEY_VERSION_2_1_2) ||
                jsonFirstRecord.Contains(KEY_VERSION_2_2_0) ||
                jsonFirstRecord.Contains(KEY_VERSION_2_3_0) ||
                jsonFirstRecord.Contains(getShortVersionForDummyBussinesMagager(KEY_VERSION_3_0_0)))
            //*** KEY_VERSION_3_0_0 uses special version v3.0.0.22 on production and develop
            {
                return false;
            }

            //TBLV100 is special >> So not allowed
            if (jsonFirstRecord.Contains(KEY_TARGET_FIRMWARE) ||
                jsonFirstRecord.Contains(KEY_TARGET_FIRMWARE_EN12830))
            {
                // Second stage: either firmware title, as found in the "info" field of the flat
                // layouts.
                return false;
            }

            //TBLV100 is special >> So not allowed
            if (jsonFirstRecord.Contains(KEY_V200_VALUE) ||
                jsonFirstRecord.Contains(KEY_V200_ITEMS) ||
                jsonFirstRecord.Contains(KEY_V200_MAX) ||
                jsonFirstRecord.Contains(KEY_V200_MIN))
            {
                // Third stage: the descriptor field names of the 2.x and later layouts. Every 4.x
                // default contains "value" and returns false here, as does the v0.3 schema with
                // its "maximum". The v1.0.0 identification values contain none of these words and
                // go on to true.
                return false;
            }

            // True means the text matched none of the three stages.
            return true;
        }

        #endregion

        #region Methods for Tag Factory

        /// <summary>
        /// Check this json file is bluethooth tag version 1.3
        /// </summary>
        /// <param name="json">Json for check</param>
        /// <returns>true is version 1.3</returns>
        public bool isBluetooth(string json)
        {
            /* Bluetooth 1.3 >> Eddystone & iBeacon */
            if (json.Contains(TARGET_KEY_UUID) ||
            json.Contains(TARGET_KEY_MAJOR) ||
            json.Contains(TARGET_KEY_MINOR) ||
            json.Contains(TARGET_KEY_NID) ||
            json.Contains(TARGET_KEY_BID))
            {
                // True when any iBeacon or Eddystone property name is found as a case-sensitive
                // substring. The v0.3 schema has none of them and goes on to the next test.
                return true;
            }
            /* Accelerometer & Data logger */
            else if (json.Contains(TARGET_KEY_ADVREC) ||
            json.Contains(TARGET_KEY_LOGEN) ||
            json.Contains(TARGET_KEY_LOGREC) ||
            json.Contains(TARGET_KEY_ACCTHRES))
            {
                // Logger, advertising or accelerometer names also count. "AccThres" matches as a
                // prefix of the "AccThresh" used in the flat 2.x and 3.x documents. The 3.0.1
                // default, which lacks beacon identifiers, is caught here by AdvRec.
                return true;
            }
            // False for text containing none of the names. Examples are the v0.3 schema, whose
            // properties are "Advertising interval", "Name", "Power", "Format" and "Enable", and
            // the 4.x defaults, whose keys are lowercase.
            return false;
        }
        #endregion


        #region Methods to manage Tag Bluetooth Rules

        /// <summary>
        /// Manage rule available in the Tag version 2.0.0
        /// </summary>
        /// <param name="key">Tag key</param>
        /// <param name="value">Tag value</param>
        /// <param name="min">Allowed minimum value; Integer or Double type</param>
        /// <param name="max">Allowed maximum value; Integer or Double type</param>
        /// <param name="items">Allowed dropdown value (String or IList)</param>
        /// <returns>true is matched</returns>
        public bool matchValue(string key, object value, object min = null, object max = null, object items = null)
        {
            // Dispatches on the key to one rule in TagBluetoothRules and reports that rule's
            // result. A key that matches none of the branches leaves matched false.
            bool matched = false;
            // Keys come from TagBleConstants and are compared exactly. Only the advertising rule
            // receives min and max, and only the format rule receives items. Every other rule sees
            // value alone, so bounds passed for other keys have no effect.
            if (key.Equals(TagBleConstants.KEY_TAG_BLE_ACC_THRES))
            {
                matched = TagBluetoothRules.matchAccelerationThreshold(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_ADVERTISING))
            {
                // The caller's min and max are passed through as given and may be null when
                // omitted.
                matched = TagBluetoothRules.matchBluetoothAdvertising(value, min, max);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_BID))
            {
                matched = TagBluetoothRules.matchEddyBID(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_ENABLE))
            {
                matched = TagBluetoothRules.matchEnable(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_FORMAT))
            {
                // The format is checked against the caller's items, which default to null.
                matched = TagBluetoothRules.matchTagFormat(value, items);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_LOG_ENABLE))
            {
                matched = TagBluetoothRules.matchLoggerEnable(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_LOG_REC))
            {
                matched = TagBluetoothRules.matchDataLoggerRec(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_MAG_LAT))
            {
                matched = TagBluetoothRules.matchMagLat(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_MAJOR))
            {
                matched = TagBluetoothRules.matchiBeaconMajor(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_MAN_DATA))
            {
                matched = TagBluetoothRules.matchManufacturerData(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_MAN_ID))
            {
                matched = TagBluetoothRules.matchManufacturerID(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_MINOR))
            {
                matched = TagBluetoothRules.matchiBeaconMinor(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_MOV_LAT))
            {
                matched = TagBluetoothRules.matchMovLat(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_NAME))
            {
                matched = TagBluetoothRules.matchName(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_NID))
            {
                matched = TagBluetoothRules.matchEddyNID(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_POWER))
            {
                // The power branch returns at once instead of storing into matched. The outcome is
                // the same, because only the final return follows the chain.
                return TagBluetoothRules.matchTagPower(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_UUID))
            {
                matched = TagBluetoothRules.matchiBeaconUUID(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_EVT_REC))
            {
                matched = TagBluetoothRules.matchEventPeriod(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_IT_FR))
            {
                matched = TagBluetoothRules.matchNumberItFrame(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_PIR_LVL))
            {
                matched = TagBluetoothRules.matchPirLevel(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_BATT_VOLTAGE_SR))
            {
                matched = TagBluetoothRules.matchBattVoltageSr(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_BUZZ))
            {
                matched = TagBluetoothRules.matchProductionBuzzer(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_CMD_N))
            {
                matched = TagBluetoothRules.matchProductionCommandNumber(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_DATE))
            {
                matched = TagBluetoothRules.matchProductionDate(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_EN12830))
            {
                matched = TagBluetoothRules.matchProductionEn12830(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_HW))
            {
                matched = TagBluetoothRules.matchProductionHardware(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_LED))
            {
                matched = TagBluetoothRules.matchProductionLed(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_PR))
            {
                matched = TagBluetoothRules.matchProductionPr(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_PWD))
            {
                matched = TagBluetoothRules.matchProductionPwd(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_PROD_SN))
            {
                matched = TagBluetoothRules.matchProductionSerialNumber(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_SECURITY))
            {
                matched = TagBluetoothRules.matchBluetoothPassword(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE))
            {
                matched = TagBluetoothRules.matchDataloggerDate(value);
            }

            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_CAL))//Datalogger calibratio date
            {
                // The report date and the calibration date keys both go through the same date
                // rule.
                matched = TagBluetoothRules.matchDataloggerDate(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_DL_CALIB_ENABLE))
            {
                matched = TagBluetoothRules.matchDataloggerCalibState(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_DL_CALIB_RESULT))
            {
                matched = TagBluetoothRules.matchDataloggerCalibResult(value);
            }

            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_HOUR))
            {
                matched = TagBluetoothRules.matchDataloggerHour(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_DL_REPORT_DATE_GMT))
            {
                matched = TagBluetoothRules.matchDataloggerGMT(value);
            }


            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_DL_TARGET_MEASURED_TEMP_VALUE))
            {
                // Calibration target values and polynomial coefficients each have their own rule,
                // and they are the last keys checked.
                matched = TagBluetoothRules.matchDataloggerCalibrationValues(value);
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_DL_POLY_EXPO_COEFF))
            {
                matched = TagBluetoothRules.matchDataloggerPolynomialValues(value);
            }


            return matched;
        }

        /// <summary>
        /// Gets the available parameters for the Tag bluetooth formats and power allow.
        /// </summary>
        /// <param name="key">Tag key</param>
        /// <returns>Parameter list</returns>
        public List<object> getAvailableParameters(string key)
        {
            // Only the format and power keys have parameter lists; any other key gets an empty
            // list. The items are copied into a new List<object>, so the caller owns the result.
            var parameters = new List<object>();

            if (key.Equals(TagBleConstants.KEY_TAG_BLE_FORMAT))
            {
                // Format choices come from TagBleFormatTranslate.getFirmwareKey, in the order that
                // method yields them.
                foreach (var param in TagBleFormatTranslate.getFirmwareKey())
                {
                    parameters.Add(param);
                }
            }
            else if (key.Equals(TagBleConstants.KEY_TAG_BLE_POWER))
            {
                // Power choices come from TagBleAllowedPower.getAvailablePower, in the order that
                // method yields them.
                foreach (var param in TagBleAllowedPower.getAvailablePower())
                {
                    parameters.Add(param);
                }
            }
            return parameters;
        }

        /// <summary>
        /// Generates production password from the factory
        /// </summary>
        /// <param name="tags">Tag instances</param>
        /// <returns>Tag instance updated</returns>
        public Tuple<object, object> manageProductionPassword(Tuple<object, object> tags)
        {
            // Only the first item is touched, and only when it is a 2.x- or 3.x-style base type
            // whose production block is null. In that case a new block is created with the fixed
            // password. The 2.x check runs first, and an existing block is left as it is.
            if (tags.Item1 is TagBleBase300 || tags.Item1 is TagBleBase200)
            {
                //Check on release
                if (tags.Item1 is TagBleBase200 && (((TagBleBase200)tags.Item1).production == null))
                {
                    ((TagBleBase200)tags.Item1).production = new ProductionV200();
                    ((TagBleBase200)tags.Item1).production.PWD = PRODUCTION_PWD;
                }
                else if (tags.Item1 is TagBleBase300 && (((TagBleBase300)tags.Item1).production == null))
                {
                    ((TagBleBase300)tags.Item1).production = new Production();
                    ((TagBleBase300)tags.Item1).production.PWD = PRODUCTION_PWD;
                }

            }

            // Returns a new tuple around the same two objects, so the change made to the first
            // item is also visible through the tuple passed in. The second item passes through
            // untouched.
            return new Tuple<object, object>(tags.Item1, tags.Item2);
        }

        /// <summary>
        /// Gets the available sensors depending on tag type (HW type) and firmware version.
        /// </summary>
        /// <param name="hwType">Tag hardware type</param>
        /// <param name="fwVersion">Tag firmware version</param>
        /// <returns>Available sensors list</returns>
        public List<object> getAvailableSensors(EnuTagHardwareType hwType, string fwVersion)
        {
            // Looks up which formats a hardware type supports for a given firmware version.
            // Matching is exact, and any combination not listed, including every 4.x version,
            // returns an empty list.
            var sensors = new List<object>();

            // Puck hardware has the widest table. Some versions list a single format: "2.1.0"
            // gives Temperature and "3.0.1" gives Pir. Versions 3.0.0 and 3.0.2 list thirteen
            // formats.
            if (hwType.Equals(EnuTagHardwareType.puck))
            {
                if (fwVersion.Equals("2.1.0"))
                {
                    sensors.Add(EnuTagBleFormat.Temperature);
                }
                else if (fwVersion.Equals("2.1.1"))
                {
                    sensors.Add(EnuTagBleFormat.Identification);
                    sensors.Add(EnuTagBleFormat.iBeacon);
                    sensors.Add(EnuTagBleFormat.Eddystone);
                    sensors.Add(EnuTagBleFormat.Mov);
                    sensors.Add(EnuTagBleFormat.Ang);
                    sensors.Add(EnuTagBleFormat.DigiIn);
                    sensors.Add(EnuTagBleFormat.DigiOut);
                    sensors.Add(EnuTagBleFormat.InAn);
                }
                else if (fwVersion.Equals("2.1.2"))
                {
                    sensors.Add(EnuTagBleFormat.Temperature);
                    sensors.Add(EnuTagBleFormat.Rht);
                }
                else if (fwVersion.Equals("2.2.0"))
                {
                    sensors.Add(EnuTagBleFormat.Mag);
                }
                else if (fwVersion.Equals(KEY_VERSION_3_0_0) || fwVersion.Equals(KEY_VERSION_3_0_2))
                {
                    sensors.Add(EnuTagBleFormat.Identification);
                    sensors.Add(EnuTagBleFormat.iBeacon);
                    sensors.Add(EnuTagBleFormat.Eddystone);
                    sensors.Add(EnuTagBleFormat.Mov);
                    sensors.Add(EnuTagBleFormat.Ang);
                    sensors.Add(EnuTagBleFormat.DigiIn);
                    sensors.Add(EnuTagBleFormat.DigiOut);
                    sensors.Add(EnuTagBleFormat.InAn);
                    sensors.Add(EnuTagBleFormat.Temperature);
                    sensors.Add(EnuTagBleFormat.Rht);
                    sensors.Add(EnuTagBleFormat.Mag);
                    sensors.Add(EnuTagBleFormat.TEN);
                    sensors.Add(EnuTagBleFormat.TProbe);
                }
                else if (fwVersion.Equals("3.0.1"))
                {
                    sensors.Add(EnuTagBleFormat.Pir);
                }
                else if (fwVersion.Equals(KEY_VERSION_3_0_3) || fwVersion.Equals(KEY_VERSION_3_0_4))
                {
                    // On puck hardware, 3.0.3 and 3.0.4 give the identification, beacon,
                    // Temperature and TEN formats, five in all.
                    sensors.Add(EnuTagBleFormat.Identification);
                    sensors.Add(EnuTagBleFormat.iBeacon);
                    sensors.Add(EnuTagBleFormat.Eddystone);
                    sensors.Add(EnuTagBleFormat.Temperature);
                    sensors.Add(EnuTagBleFormat.TEN);
                }
            }
            else if (hwType.Equals(EnuTagHardwareType.coin) || hwType.Equals(EnuTagHardwareType.watch))
            {
                // Coin and watch share one table. It has no entries for 2.1.0, 3.0.1, 3.0.3 or
                // 3.0.4, which therefore give an empty list.
                if (fwVersion.Equals("2.1.1"))
                {
                    sensors.Add(EnuTagBleFormat.Identification);
                    sensors.Add(EnuTagBleFormat.iBeacon);
                    sensors.Add(EnuTagBleFormat.Eddystone);
                    sensors.Add(EnuTagBleFormat.Mov);
                    sensors.Add(EnuTagBleFormat.Ang);
                }
                else if (fwVersion.Equals("2.1.2"))
                {
                    sensors.Add(EnuTagBleFormat.Temperature);
                }
                else if (fwVersion.Equals("2.2.0"))
                {
                    sensors.Add(EnuTagBleFormat.Mag);
                }
                else if (fwVersion.Equals(KEY_VERSION_3_0_0) || fwVersion.Equals(KEY_VERSION_3_0_2))
                {
                    sensors.Add(EnuTagBleFormat.Identification);
                    sensors.Add(EnuTagBleFormat.iBeacon);
                    sensors.Add(EnuTagBleFormat.Eddystone);
                    sensors.Add(EnuTagBleFormat.Mov);
                    sensors.Add(EnuTagBleFormat.Ang);
                    sensors.Add(EnuTagBleFormat.Temperature);
                    sensors.Add(EnuTagBleFormat.Mag);
                }
            }
            else if (hwType.Equals(EnuTagHardwareType.slim))
            {
                // Slim hardware offers only the identification and beacon formats, for 2.1.1,
                // 3.0.0 and 3.0.2.
                if (fwVersion.Equals("2.1.1") || fwVersion.Equals(KEY_VERSION_3_0_0) || fwVersion.Equals(KEY_VERSION_3_0_2))
                {
                    sensors.Add(EnuTagBleFormat.Identification);
                    sensors.Add(EnuTagBleFormat.iBeacon);
                    sensors.Add(EnuTagBleFormat.Eddystone);
                }
            }
            else if (hwType.Equals(EnuTagHardwareType.lite))
            {
                // Lite hardware offers the same three formats, but for 2.2.0 instead of 2.1.1.
                if (fwVersion.Equals("2.2.0") || fwVersion.Equals(KEY_VERSION_3_0_0) || fwVersion.Equals(KEY_VERSION_3_0_2))
                {
                    sensors.Add(EnuTagBleFormat.Identification);
                    sensors.Add(EnuTagBleFormat.iBeacon);
                    sensors.Add(EnuTagBleFormat.Eddystone);
                }
            }

            // The list is new on each call. Any hardware type not handled above also gets it back
            // empty.
            return sensors;
        }


        /// <summary>
        /// Check it is a target version
        /// </summary>
        /// <param name="version">Tag fiwmare version</param>
        /// <returns>true is allowed version</returns>
        public bool IsJsonVersion(string version)
        {
            // Exact match against the 18 keys from v0.3 through 3.0.4. The 4.x keys and split
            // names such as "v0.9 Sensors" are not in the set and give false.
            if (version.Equals(KEY_VERSION_0_3) ||
                version.Equals(KEY_VERSION_0_5) ||
                version.Equals(KEY_VERSION_0_6) ||
                version.Equals(KEY_VERSION_0_7) ||
                version.Equals(KEY_VERSION_0_8) ||
                version.Equals(KEY_VERSION_0_9) ||
                version.Equals(KEY_VERSION_1_0_0) ||
                version.Equals(KEY_VERSION_2_0_0) ||
                version.Equals(KEY_VERSION_2_1_0) ||
                version.Equals(KEY_VERSION_2_1_1) ||
                version.Equals(KEY_VERSION_2_1_2) ||
                version.Equals(KEY_VERSION_2_2_0) ||
                version.Equals(KEY_VERSION_2_3_0) ||
                version.Equals(KEY_VERSION_3_0_0) ||
                version.Equals(KEY_VERSION_3_0_1) ||
                version.Equals(KEY_VERSION_3_0_2) ||
                version.Equals(KEY_VERSION_3_0_3) ||
                version.Equals(KEY_VERSION_3_0_4)
                )
            {
                return true;
            }

            // Any other string, including every 4.x version and any null-free unknown text, ends
            // here.
            return false;
        }

        #endregion

        #endregion
    }
}
