/*
 * Carries the datalog keys as six nullable JsonField properties, matched by the exact JSON names
 * in the attributes rather than the C# names, so a key missing from the input leaves its property
 * null.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;
using System;
using System.Text.Json.Serialization;

namespace ZalriTix.TorbeRa.Telvovo.Configuration.Common
{
    public class TelvovoDataloggerProperties
    {
        [JsonPropertyName("datalog_calibration_t_date")]
        public JsonField? datalog_calibration_t_date { get; set; }

        [JsonPropertyName("datalog_value_report_date")]
        public JsonField? datalog_value_report_date { get; set; }
        [JsonPropertyName("datalog_value_report_number_values")]
        public JsonField? datalog_value_report_number_values { get; set; }
        [JsonPropertyName("datalog_value_report_target_values")]
        public JsonField? datalog_value_report_target_values { get; set; }
        [JsonPropertyName("datalog_value_report_measured_values")]
        public JsonField? datalog_value_report_measured_values { get; set; }

        [JsonPropertyName("datalog_value_report_result")]
        public JsonField? datalog_value_report_result { get; set; }

        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // All six properties go into HashCode.Combine, whose result depends on argument order
            // and on a per-process random seed, so these hashes must not be stored or compared
            // across runs.
            return HashCode.Combine(datalog_calibration_t_date, datalog_value_report_date, datalog_value_report_number_values,
                datalog_value_report_target_values, datalog_value_report_measured_values, datalog_value_report_result);
        }
    }
}
