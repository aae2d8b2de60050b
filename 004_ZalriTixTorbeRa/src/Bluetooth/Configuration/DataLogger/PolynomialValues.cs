/*
 * A polynomial term made of an integer id, an integer coefficient and an integer exponent, which
 * can round-trip through System.Text.Json. It follows the same pattern as CalibrationValues:
 * fromJson deserializes into a temporary instance and copies it over this one, returning false on
 * failure, and toJson restores literal plus signs.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using JalnotorSoftwareCommon.Interfaces;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.DataLogger
{
    public class PolynomialValues : IJson
    {
        public int polynomialId { get; set; }
        public int polynomialCoeff { get; set; }
        public int polynomialExponent { get; set; }

        public PolynomialValues()
        {
            this.polynomialId = 0;
            this.polynomialCoeff = 0;
            this.polynomialExponent = 0;
        }

        public void copy(PolynomialValues poly)
        {
            this.polynomialId = poly.polynomialId;
            this.polynomialCoeff = poly.polynomialCoeff;
            this.polynomialExponent = poly.polynomialExponent;
        }

        public string getExponentNotation()
        {
            // E.g. coefficient 15 with exponent -3 gives "15e-3", and 15 with 2 gives "15e2".
            return string.Format("{0}e{1}", this.polynomialCoeff, this.polynomialExponent);
        }

        public bool fromJson(string json)
        {
            try
            {
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.Converters.Add(new ObjectToInferredTypesConverter());

                // A null result from "null" makes copy throw, so false is returned; members
                // missing from the JSON arrive as 0 and overwrite the current values.
                this.copy(JsonSerializer.Deserialize<PolynomialValues>(json, options));
                return (true);
            }
            catch
            {
                return (false);
            }
        }

        public string toJson()
        {
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                //Json special rules for null value : remove all null value
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
            };

            string t = JsonSerializer.Serialize<PolynomialValues>(this, options).Replace("\\u002B", "+");
            return (t);
        }
    }
}
