/*
 * Gathers a large set of device settings as 72 nullable JsonField properties, grouped by key
 * prefixes such as lora_, ibeacon_, eddystone_, sensor_, dot_ and led_alarm_, which
 * System.Text.Json binds by the exact strings in their JsonPropertyName attributes. No property is
 * required: a key absent from the JSON leaves its property null, and the public setters let
 * callers change any value after loading. Equals hands the comparison to the shared ObjectEquality
 * helper, while GetHashCode feeds every property, in declaration order, into a HashCode builder.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;
using System;
using System.Text.Json.Serialization;

namespace ZalriTix.TorbeRa.Telvovo.Configuration.Common
{
    public class TelvovoGenericProperties
    {

        /// <summary>
        /// Each key string must stay exactly as written, including spellings such as
        /// indentifiant_wp, because renaming only the C# property keeps the JSON key, while editing
        /// the attribute changes which input key fills the property.
        /// </summary>
        [JsonPropertyName("name")]
        public JsonField? name { get; set; }
        [JsonPropertyName("indentifiant_wp")]
        public JsonField? indentifiant_wp { get; set; }
        [JsonPropertyName("virtual_mac_address")]
        public JsonField? virtual_mac_address { get; set; }
        [JsonPropertyName("manufacturer_data_number")]
        public JsonField? manufacturer_data_number { get; set; }
        [JsonPropertyName("mac_address_type")]
        public JsonField? mac_address_type { get; set; }
        [JsonPropertyName("network_address")]
        public JsonField? network_address { get; set; }
        [JsonPropertyName("network_channel")]
        public JsonField? network_channel { get; set; }
        [JsonPropertyName("network_class")]
        public JsonField? network_class { get; set; }
        /// <summary>
        /// These lora_ keys and lora_class, lora_dr_mode and lora_tx_ack further down are
        /// independent properties; their position only decides the order in which GetHashCode adds
        /// them.
        /// </summary>
        [JsonPropertyName("lora_deveui")]
        public JsonField? lora_deveui { get; set; }
        [JsonPropertyName("lora_appeui")]
        public JsonField? lora_appeui { get; set; }
        [JsonPropertyName("lora_appkey")]
        public JsonField? lora_appkey { get; set; }
        /// <summary>
        /// ibeacon_uuid, ibeacon_major and ibeacon_minor are held as JsonField like every other
        /// key, so this class applies no type or range check to them.
        /// </summary>
        [JsonPropertyName("ibeacon_uuid")]
        public JsonField? ibeacon_uuid { get; set; }
        [JsonPropertyName("ibeacon_major")]
        public JsonField? ibeacon_major { get; set; }
        [JsonPropertyName("ibeacon_minor")]
        public JsonField? ibeacon_minor { get; set; }
        [JsonPropertyName("eddystone_nid")]
        public JsonField? eddystone_nid { get; set; }
        [JsonPropertyName("eddystone_bid")]
        public JsonField? eddystone_bid { get; set; }
        /// <summary>
        /// The bare enable key is just another optional JsonField, with no link in this class to
        /// other enable keys such as emulated_ble_enable.
        /// </summary>
        [JsonPropertyName("enable")]
        public JsonField? enable { get; set; }
        [JsonPropertyName("main_tx_power")]
        public JsonField? main_tx_power { get; set; }
        [JsonPropertyName("lora_class")]
        public JsonField? lora_class { get; set; }
        [JsonPropertyName("lora_dr_mode")]
        public JsonField? lora_dr_mode { get; set; }
        [JsonPropertyName("lora_tx_ack")]
        public JsonField? lora_tx_ack { get; set; }
        [JsonPropertyName("tag_wp_role")]
        public JsonField? tag_wp_role { get; set; }
        [JsonPropertyName("qp_storage_longsleep")]
        public JsonField? qp_storage_longsleep { get; set; }
        /// <summary>
        /// tx_emit_period_1_ms and tx_emit_period_2_ms bind to separate keys, and nothing here ties
        /// one to the other or checks their values.
        /// </summary>
        [JsonPropertyName("tx_emit_period_1_ms")]
        public JsonField? tx_emit_period_1_ms { get; set; }
        [JsonPropertyName("tx_emit_period_2_ms")]
        public JsonField? tx_emit_period_2_ms { get; set; }
        [JsonPropertyName("ble_frame_type")]
        public JsonField? ble_frame_type { get; set; }
        [JsonPropertyName("ble_tx_channels")]
        public JsonField? ble_tx_channels { get; set; }

        /// <summary>
        /// emul_ble_frame_type and emulated_ble_enable use different prefixes, so each attribute
        /// string has to be kept exactly as written to match the input keys.
        /// </summary>
        [JsonPropertyName("emul_ble_frame_type")]
        public JsonField? emul_ble_frame_type { get; set; }
        [JsonPropertyName("emulated_ble_enable")]
        public JsonField? emulated_ble_enable { get; set; }
        [JsonPropertyName("emulated_ble_period")]
        public JsonField? emulated_ble_period { get; set; }
        [JsonPropertyName("wp_battvoltage_period")]
        public JsonField? wp_battvoltage_period { get; set; }
        [JsonPropertyName("battvoltage_in_sr")]
        public JsonField? battvoltage_in_sr { get; set; }
        [JsonPropertyName("manufacturer_data_enable")]
        public JsonField? manufacturer_data_enable { get; set; }
        [JsonPropertyName("data_transmit_mode")]
        public JsonField? data_transmit_mode { get; set; }

        [JsonPropertyName("event_tx_ms")]
        public JsonField? event_tx_ms { get; set; }
        /// <summary>
        /// Numbered pairs such as sensor_edge_detect_01/02 and sensor_threshold_01/02 are fixed at
        /// two properties each; a third would need a new property, attribute and hash entry.
        /// </summary>
        [JsonPropertyName("sensor_edge_detect_01")]
        public JsonField? sensor_edge_detect_01 { get; set; }
        [JsonPropertyName("sensor_edge_detect_02")]
        public JsonField? sensor_edge_detect_02 { get; set; }
        [JsonPropertyName("dt_sensor_info_detect")]
        public JsonField? dt_sensor_info_detect { get; set; }
        [JsonPropertyName("null_payload_frames")]
        public JsonField? null_payload_frames { get; set; }
        [JsonPropertyName("dtm_counter_timer_enable")]
        public JsonField? dtm_counter_timer_enable { get; set; }
        [JsonPropertyName("dtm_timer_datalog_minimum_period")]
        public JsonField? dtm_timer_datalog_minimum_period { get; set; }
        [JsonPropertyName("sensor_format")]
        public JsonField? sensor_format { get; set; }
        [JsonPropertyName("number_used_sensor")]
        public JsonField? number_used_sensor { get; set; }
        [JsonPropertyName("simultaneous_sensor_config")]
        public JsonField? simultaneous_sensor_config { get; set; }
        [JsonPropertyName("sensor_measurement_period")]
        public JsonField? sensor_measurement_period { get; set; }
        [JsonPropertyName("sensor_threshold_01")]
        public JsonField? sensor_threshold_01 { get; set; }
        [JsonPropertyName("sensor_threshold_02")]
        public JsonField? sensor_threshold_02 { get; set; }
        [JsonPropertyName("sensor_datalog_enable")]
        public JsonField? sensor_datalog_enable { get; set; }
        [JsonPropertyName("sensor_datalog_period")]
        public JsonField? sensor_datalog_period { get; set; }
        [JsonPropertyName("sensor_gps_request_only")]
        public JsonField? sensor_gps_request_only { get; set; }
        /// <summary>
        /// The _2_ms variants bind to their own keys and do not fall back to sensor_datalog_period
        /// or sensor_measurement_period when absent; they simply stay null.
        /// </summary>
        [JsonPropertyName("sensor_datalog_period_2_ms")]
        public JsonField? sensor_datalog_period_2_ms { get; set; }
        [JsonPropertyName("sensor_measurement_period_2_ms")]
        public JsonField? sensor_measurement_period_2_ms { get; set; }

        /// <summary>
        /// The binary_sensor_ hold and min-signal keys come as enable and duration pairs, but
        /// nothing here requires a duration when its enable flag is present.
        /// </summary>
        [JsonPropertyName("binary_sensor_hold_enable")]
        public JsonField? binary_sensor_hold_enable { get; set; }
        [JsonPropertyName("binary_sensor_hold_duration_ms")]
        public JsonField? binary_sensor_hold_duration_ms { get; set; }
        [JsonPropertyName("binary_sensor_min_signal_enable")]
        public JsonField? binary_sensor_min_signal_enable { get; set; }
        [JsonPropertyName("binary_sensor_min_signal_duration_ms")]
        public JsonField? binary_sensor_min_signal_duration_ms { get; set; }
        [JsonPropertyName("sensor_average_depth")]
        public JsonField? sensor_average_depth { get; set; }

        [JsonPropertyName("qp_enable_acc")]
        public JsonField? qp_enable_acc { get; set; }
        [JsonPropertyName("acc_latency")]
        public JsonField? acc_latency { get; set; }
        [JsonPropertyName("mag_latency")]
        public JsonField? mag_latency { get; set; }
        /// <summary>
        /// pir_sensivity_level is spelled as in its key string; changing the attribute would stop
        /// it from matching existing JSON.
        /// </summary>
        [JsonPropertyName("pir_sensivity_level")]
        public JsonField? pir_sensivity_level { get; set; }
        [JsonPropertyName("td_range_mode")]
        public JsonField? td_range_mode { get; set; }
        [JsonPropertyName("dot_rssi_level")]
        public JsonField? dot_rssi_level { get; set; }
        [JsonPropertyName("dot_activation_delay")]
        public JsonField? dot_activation_delay { get; set; }
        [JsonPropertyName("dot_disable_delay")]
        public JsonField? dot_disable_delay { get; set; }
        [JsonPropertyName("dot_reset_time")]
        public JsonField? dot_reset_time { get; set; }
        [JsonPropertyName("led_alarm_timeout")]
        public JsonField? led_alarm_timeout { get; set; }
        [JsonPropertyName("led_alarm_blink_period")]
        public JsonField? led_alarm_blink_period { get; set; }
        [JsonPropertyName("led_alarm_total_time")]
        public JsonField? led_alarm_total_time { get; set; }
        /// <summary>
        /// at_building, at_floor and at_beacon_type close the list and are also the last values
        /// added to the hash.
        /// </summary>
        [JsonPropertyName("at_building")]
        public JsonField? at_building { get; set; }
        [JsonPropertyName("at_floor")]
        public JsonField? at_floor { get; set; }
        [JsonPropertyName("at_beacon_type")]
        public JsonField? at_beacon_type { get; set; }

        /// <summary>
        /// Equality is decided entirely by ObjectEquality.ObjectEquals given this instance and o,
        /// which may be null, and its answer is returned unchanged.
        /// </summary>
        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        /// <summary>
        /// HashCode.Combine stops at eight arguments, so with 72 properties the hash uses a
        /// HashCode builder and Add calls instead.
        /// </summary>
        public override int GetHashCode()
        {
            // Each Add mixes one property in sequence; a null property contributes 0 but still
            // advances the state, so order matters: swapping the values of name and
            // indentifiant_wp would generally give a different hash.
            var hash = new HashCode();
            // The calls follow declaration order; a new property needs its own Add here, otherwise
            // two instances differing only in that property hash the same.
            hash.Add(name);
            hash.Add(indentifiant_wp);
            hash.Add(virtual_mac_address);
            hash.Add(manufacturer_data_number);
            hash.Add(mac_address_type);
            hash.Add(network_address);
            hash.Add(network_channel);
            hash.Add(network_class);
            hash.Add(lora_deveui);
            hash.Add(lora_appeui);
            hash.Add(lora_appkey);
            hash.Add(ibeacon_uuid);
            hash.Add(ibeacon_major);
            hash.Add(ibeacon_minor);
            hash.Add(eddystone_nid);
            hash.Add(eddystone_bid);
            hash.Add(enable);
            hash.Add(main_tx_power);
            hash.Add(lora_class);
            hash.Add(lora_dr_mode);
            hash.Add(lora_tx_ack);
            hash.Add(tag_wp_role);
            hash.Add(qp_storage_longsleep);
            hash.Add(tx_emit_period_1_ms);
            hash.Add(tx_emit_period_2_ms);
            hash.Add(ble_frame_type);
            hash.Add(ble_tx_channels);
            hash.Add(emul_ble_frame_type);
            hash.Add(emulated_ble_enable);
            hash.Add(emulated_ble_period);
            hash.Add(wp_battvoltage_period);
            hash.Add(battvoltage_in_sr);
            hash.Add(manufacturer_data_enable);
            hash.Add(data_transmit_mode);
            hash.Add(event_tx_ms);
            hash.Add(sensor_edge_detect_01);
            hash.Add(sensor_edge_detect_02);
            hash.Add(dt_sensor_info_detect);
            hash.Add(null_payload_frames);
            hash.Add(dtm_counter_timer_enable);
            hash.Add(dtm_timer_datalog_minimum_period);
            hash.Add(sensor_format);
            hash.Add(number_used_sensor);
            hash.Add(simultaneous_sensor_config);
            hash.Add(sensor_measurement_period);
            hash.Add(sensor_threshold_01);
            hash.Add(sensor_threshold_02);
            hash.Add(sensor_datalog_enable);
            hash.Add(sensor_datalog_period);
            hash.Add(sensor_gps_request_only);
            hash.Add(sensor_datalog_period_2_ms);
            hash.Add(sensor_measurement_period_2_ms);
            hash.Add(binary_sensor_hold_enable);
            hash.Add(binary_sensor_hold_duration_ms);
            hash.Add(binary_sensor_min_signal_enable);
            hash.Add(binary_sensor_min_signal_duration_ms);
            hash.Add(sensor_average_depth);
            hash.Add(qp_enable_acc);
            hash.Add(acc_latency);
            hash.Add(mag_latency);
            hash.Add(pir_sensivity_level);
            hash.Add(td_range_mode);
            hash.Add(dot_rssi_level);
            hash.Add(dot_activation_delay);
            hash.Add(dot_disable_delay);
            hash.Add(dot_reset_time);
            hash.Add(led_alarm_timeout);
            hash.Add(led_alarm_blink_period);
            hash.Add(led_alarm_total_time);
            hash.Add(at_building);
            hash.Add(at_floor);
            hash.Add(at_beacon_type);
            // ToHashCode finalizes the builder; the result also depends on a random seed fixed per
            // process, so it must not be saved or compared across runs, and changing any property
            // while the object is a dictionary or set key can change its hash and lose the entry.
            return hash.ToHashCode();
        }
    }
}
