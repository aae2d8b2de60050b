/*
 * Holds a device's general settings: an enable flag, naming properties, a list of app protocols
 * and two emit periods. It converts them to and from JSON. toJson and fromJson both register
 * JalnotorBaseAppProtocoleConverter, so appProtocols entries pass through that converter in each
 * direction. fromJson parses into a temporary instance and loads it through copy; on any exception
 * it returns false and leaves this object untouched.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;
using ZalriTix.TorbeRa.Interoperability.PolymorphicSerialization;
using System.Text.Json;
using System.Text.Json.Serialization;
using ZalriTix.TorbeRa.Common.Tools;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorGenericProperties
    {
        public bool? isEnable { get; set; } = null;
        public JalnotorNamingProperties? naming { get; set; } = null;

        public List<JalnotorBaseAppProtocole>? appProtocols { get; set; } = null;

        public JalnotorPropertyObject? TxEmitPeriod01 { get; set; } = null;

        public JalnotorPropertyObject? TxEmitPeriod02 { get; set; } = null;
        #region general
        public void copy(JalnotorGenericProperties o)
        {
            isEnable = o.isEnable;
            naming = o.naming;
            // A new list is made, so adding or removing entries here does not affect o. The
            // entries themselves are still shared, and naming and the periods are shared
            // references too.
            appProtocols = o.appProtocols != null ? new List<JalnotorBaseAppProtocole>(o.appProtocols) : null;
            TxEmitPeriod01 = o.TxEmitPeriod01;
            TxEmitPeriod02 = o.TxEmitPeriod02;
        }
        #endregion

        #region equality
        public override bool Equals(object? o)
        {
            return (ObjectEquality.ObjectEquals(this, o));
        }
        #endregion

        #region json
        public bool fromJson(string json)
        {
            try
            {
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                    Converters = { new JalnotorBaseAppProtocoleConverter() }
                };
                // Deserializing the literal null yields null, which makes copy throw. The catch
                // turns that into false, as it does for malformed text.
                JalnotorGenericProperties o = JsonSerializer.Deserialize<JalnotorGenericProperties>(json, options);
                copy(o);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region json
        public string toJson()
        {
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                Converters = { new JalnotorBaseAppProtocoleConverter() }
            };
            string ret = JsonSerializer.Serialize(this, options);
            // Undoes the escaped '+', as in JalnotorBaseSensor.toJson.
            return ret.Replace(@"\u002B", @"+");
        }
        #endregion

        #region equality
        public override int GetHashCode()
        {
            // appProtocols is a List and contributes its reference hash, so equal content held in
            // two different lists hashes differently.
            return HashCode.Combine(isEnable, naming, appProtocols, TxEmitPeriod01, TxEmitPeriod02);
        }
        #endregion
    }
}
