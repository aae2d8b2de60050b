/*
 * Maps the scanner keys to 19 nullable JsonField properties by the exact strings in their
 * JsonPropertyName attributes; a key missing from the JSON leaves its property null. Unlike its
 * sibling classes it overrides neither Equals nor GetHashCode, so instances compare and hash by
 * reference, and two objects loaded from identical JSON are not equal.
 */
using ZalriTix.TorbeRa.Common.Json;
using System.Text.Json.Serialization;

namespace ZalriTix.TorbeRa.Telvovo.Configuration.Common
{
    public class TelvovoScannerProperties
    {
        [JsonPropertyName("scanner_on_request")]
        public JsonField? scanner_on_request { get; set; }

        [JsonPropertyName("scanner_duration_ms")]
        public JsonField? scanner_duration_ms { get; set; }
        [JsonPropertyName("scanner_filter_type")]
        public JsonField? scanner_filter_type { get; set; }
        [JsonPropertyName("scanner_cin_value")]
        public JsonField? scanner_cin_value { get; set; }
        [JsonPropertyName("nb_used_mac_address")]
        public JsonField? nb_used_mac_address { get; set; }
        /// <summary>
        /// The nine scanner_filter_mac_ slots are fixed properties numbered 01 to 09;
        /// nb_used_mac_address is a separate key, and nothing here links its value to how many
        /// slots are set.
        /// </summary>
        [JsonPropertyName("scanner_filter_mac_01")]
        public JsonField? scanner_filter_mac_01 { get; set; }
        [JsonPropertyName("scanner_filter_mac_02")]
        public JsonField? scanner_filter_mac_02 { get; set; }
        [JsonPropertyName("scanner_filter_mac_03")]
        public JsonField? scanner_filter_mac_03 { get; set; }
        [JsonPropertyName("scanner_filter_mac_04")]
        public JsonField? scanner_filter_mac_04 { get; set; }
        [JsonPropertyName("scanner_filter_mac_05")]
        public JsonField? scanner_filter_mac_05 { get; set; }
        [JsonPropertyName("scanner_filter_mac_06")]
        public JsonField? scanner_filter_mac_06 { get; set; }
        [JsonPropertyName("scanner_filter_mac_07")]
        public JsonField? scanner_filter_mac_07 { get; set; }
        [JsonPropertyName("scanner_filter_mac_08")]
        public JsonField? scanner_filter_mac_08 { get; set; }
        [JsonPropertyName("scanner_filter_mac_09")]
        public JsonField? scanner_filter_mac_09 { get; set; }
        [JsonPropertyName("scanner_second_filter")]
        public JsonField? scanner_second_filter { get; set; }

        [JsonPropertyName("scanner_period_ms")]
        public JsonField? scanner_period_ms { get; set; }
        /// <summary>
        /// scanner_duration_ms_2 and scanner_period_ms_2 end in _2, unlike the _2_ms keys
        /// elsewhere, so their attribute strings must be copied exactly.
        /// </summary>
        [JsonPropertyName("scanner_duration_ms_2")]
        public JsonField? scanner_duration_ms_2 { get; set; }
        [JsonPropertyName("scanner_period_ms_2")]
        public JsonField? scanner_period_ms_2 { get; set; }
        [JsonPropertyName("scan_hold_duration_after_event")]
        public JsonField? scan_hold_duration_after_event { get; set; }
    }
}
