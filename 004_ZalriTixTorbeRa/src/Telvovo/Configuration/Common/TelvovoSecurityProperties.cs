/*
 * Holds the security settings, including password and key entries, as nine nullable JsonField
 * properties bound by their JsonPropertyName strings, with absent keys left null. Equals delegates
 * to ObjectEquality, and GetHashCode adds all nine to a HashCode builder, one past the
 * eight-argument limit of HashCode.Combine.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;
using System;
using System.Text.Json.Serialization;

namespace ZalriTix.TorbeRa.Telvovo.Configuration.Common
{
    public class TelvovoSecurityProperties
    {
        [JsonPropertyName("nfc_firmware_password")]
        public JsonField? nfc_firmware_password { get; set; }

        /// <summary>
        /// The properties are not declared in lv1, lv2, lv3 order; GetHashCode adds them in this
        /// same declared order, and reordering the Add calls would change every hash value.
        /// </summary>
        [JsonPropertyName("security_password_ble_lv2")]
        public JsonField? security_password_ble_lv2 { get; set; }
        [JsonPropertyName("aes_ecb_128_key")]
        public JsonField? aes_ecb_128_key { get; set; }
        [JsonPropertyName("security_password_ble_lv1")]
        public JsonField? security_password_ble_lv1 { get; set; }
        [JsonPropertyName("security_password_ble_lv3")]
        public JsonField? security_password_ble_lv3 { get; set; }
        [JsonPropertyName("aes_ecb_128_key_2")]
        public JsonField? aes_ecb_128_key_2 { get; set; }
        [JsonPropertyName("security_mode")]
        public JsonField? security_mode { get; set; }

        [JsonPropertyName("super_user_authenticate")]
        public JsonField? super_user_authenticate { get; set; }

        [JsonPropertyName("password_authenticate_ro")]
        public JsonField? password_authenticate_ro { get; set; }

        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // The password and key fields enter the hash like any other; a null one adds 0 but
            // still takes its position.
            var hash = new HashCode();
            hash.Add(nfc_firmware_password);
            hash.Add(security_password_ble_lv2);
            hash.Add(aes_ecb_128_key);
            hash.Add(security_password_ble_lv1);
            hash.Add(security_password_ble_lv3);
            hash.Add(aes_ecb_128_key_2);
            hash.Add(security_mode);
            hash.Add(super_user_authenticate);
            hash.Add(password_authenticate_ro);
            return hash.ToHashCode();
        }
    }
}
