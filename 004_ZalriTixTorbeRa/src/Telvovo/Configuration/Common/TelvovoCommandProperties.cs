/*
 * Wraps the single command_id key as a nullable JsonField for JSON binding, with equality
 * delegated to a shared helper and the hash built from that one field.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;
using System;
using System.Text.Json.Serialization;

namespace ZalriTix.TorbeRa.Telvovo.Configuration.Common
{
    public class TelvovoCommandProperties
    {
        [JsonPropertyName("command_id")]
        public JsonField? command_id { get; set; }

        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(command_id);
        }
    }
}
