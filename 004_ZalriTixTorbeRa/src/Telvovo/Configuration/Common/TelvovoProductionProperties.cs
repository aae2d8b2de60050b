/*
 * Holds the production settings as 13 nullable JsonField properties bound to the key strings in
 * their attributes, so absent keys stay null after deserialization. Equals delegates to the shared
 * ObjectEquality helper, and GetHashCode adds all 13 properties to a HashCode builder in
 * declaration order.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;
using System;
using System.Text.Json.Serialization;

namespace ZalriTix.TorbeRa.Telvovo.Configuration.Common
{
    public class TelvovoProductionProperties
    {
        [JsonPropertyName("fast_connect_after_nfc_time")]
        public JsonField? fast_connect_after_nfc_time { get; set; }
        [JsonPropertyName("fast_connect_after_nfc_enable")]
        public JsonField? fast_connect_after_nfc_enable { get; set; }
        [JsonPropertyName("production_serial_number")]
        public JsonField? production_serial_number { get; set; }
        [JsonPropertyName("production_command_number")]
        public JsonField? production_command_number { get; set; }
        [JsonPropertyName("production_manufacturing_date")]
        public JsonField? production_manufacturing_date { get; set; }
        /// <summary>
        /// The key prodution_led_present is kept exactly as spelled; changing it would stop
        /// existing JSON from filling this property.
        /// </summary>
        [JsonPropertyName("prodution_led_present")]
        public JsonField? prodution_led_present { get; set; }
        [JsonPropertyName("production_buzzer_present")]
        public JsonField? production_buzzer_present { get; set; }
        [JsonPropertyName("production_board_sensor_detect")]
        public JsonField? production_board_sensor_detect { get; set; }
        [JsonPropertyName("production_diagnostic_flag")]
        public JsonField? production_diagnostic_flag { get; set; }
        [JsonPropertyName("production_product_range")]
        public JsonField? production_product_range { get; set; }
        [JsonPropertyName("production_datalogger_bloc_size")]
        public JsonField? production_datalogger_bloc_size { get; set; }
        [JsonPropertyName("production_cold_chain_mode")]
        public JsonField? production_cold_chain_mode { get; set; }
        [JsonPropertyName("production_mini_datalogger_size")]
        public JsonField? production_mini_datalogger_size { get; set; }

        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        /// <summary>
        /// Thirteen values exceed the eight that HashCode.Combine accepts, hence the builder.
        /// </summary>
        public override int GetHashCode()
        {
            // The order of the Add calls changes the result, and a null property adds 0 while
            // still counting as a step; a new property needs an Add here to be reflected in the
            // hash.
            var hash = new HashCode();
            hash.Add(fast_connect_after_nfc_time);
            hash.Add(fast_connect_after_nfc_enable);
            hash.Add(production_serial_number);
            hash.Add(production_command_number);
            hash.Add(production_manufacturing_date);
            hash.Add(prodution_led_present);
            hash.Add(production_buzzer_present);
            hash.Add(production_board_sensor_detect);
            hash.Add(production_diagnostic_flag);
            hash.Add(production_product_range);
            hash.Add(production_datalogger_bloc_size);
            hash.Add(production_cold_chain_mode);
            hash.Add(production_mini_datalogger_size);
            // The value is tied to a per-process random seed, so it is only meaningful within one
            // run.
            return hash.ToHashCode();
        }
    }
}
