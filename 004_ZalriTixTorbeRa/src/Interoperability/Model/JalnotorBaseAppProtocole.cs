/*
 * Reads and writes protocol settings as JSON: toJson and fromJson build the same options, which
 * omit null properties and register JalnotorBaseAppProtocoleConverter, and fromJson reads into a
 * separate instance before copying its format into this one.
 */
using JalnotorSoftwareCommon.Interfaces;
using System.Text.Json.Serialization;
using System.Text.Json;
using ZalriTix.TorbeRa.Interoperability.PolymorphicSerialization;
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    /// <summary>
    /// Base for protocol settings, serialised polymorphically through
    /// JalnotorBaseAppProtocoleConverter.
    /// </summary>
    public abstract class JalnotorBaseAppProtocole : IJson
    {
        public ProtocolFormat format { get; set; }

        /// <summary>
        /// Only format is transferred; a null argument throws NullReferenceException.
        /// </summary>
        public void copy(JalnotorBaseAppProtocole o)
        {
            this.format = o.format;
        }

        public override bool Equals(object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public bool fromJson(string json)
        {
            try
            {
                JsonSerializerOptions jsonSettings = new()
                {
                    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                    Converters = { new JalnotorBaseAppProtocoleConverter() }
                };
                // The JSON literal null yields a null tmp, which makes copy throw, so the method
                // returns false.
                var tmp = JsonSerializer.Deserialize<JalnotorBaseAppProtocole>(json, jsonSettings);
                copy(tmp);
                return true;
            }
            catch
            {
                // Any parse or copy failure is swallowed, which leaves this object unchanged and
                // is reported only through false.
                return false;
            }
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(format);
        }

        public string toJson()
        {
            JsonSerializerOptions jsonSettings = new()
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                Converters = { new JalnotorBaseAppProtocoleConverter() }
            };
            return JsonSerializer.Serialize(this, jsonSettings).Replace("\\u002B", "+");
        }
    }
}
