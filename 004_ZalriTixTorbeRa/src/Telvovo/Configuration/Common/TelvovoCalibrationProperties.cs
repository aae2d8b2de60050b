/*
 * Holds the calibration settings as seven nullable JsonField properties that System.Text.Json
 * binds by the exact key strings in their attributes, so a key absent from the input leaves its
 * property null. Equality is handed to the shared ObjectEquality helper, and the hash mixes all
 * seven properties.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;
using System;
using System.Text.Json.Serialization;

namespace ZalriTix.TorbeRa.Telvovo.Configuration.Common
{
    public class TelvovoCalibrationProperties
    {
        [JsonPropertyName("calibration_enable")]
        public JsonField? calibration_enable { get; set; }

        [JsonPropertyName("number_poynomial_values")]
        public JsonField? number_poynomial_values { get; set; }
        [JsonPropertyName("poynomial_coefficient")]
        public JsonField? poynomial_coefficient { get; set; }
        [JsonPropertyName("poynomial_exponents")]
        public JsonField? poynomial_exponents { get; set; }

        [JsonPropertyName("calibration_rh_enable")]
        public JsonField? calibration_rh_enable { get; set; }
        /// <summary>
        /// The attribute still applies to poynomial_rh_coefficient across the blank line, since an
        /// attribute attaches to the next declaration.
        /// </summary>
        [JsonPropertyName("poynomial_rh_coefficient")]

        public JsonField? poynomial_rh_coefficient { get; set; }
        [JsonPropertyName("poynomial_rh_exponents")]
        public JsonField? poynomial_rh_exponents { get; set; }

        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // HashCode.Combine accepts at most eight values, which covers these seven; a new
            // property must be added here too or the hash will ignore it.
            return HashCode.Combine(calibration_enable, number_poynomial_values, poynomial_coefficient, poynomial_exponents,
                calibration_rh_enable, poynomial_rh_coefficient, poynomial_rh_exponents);
        }
    }
}
