using System;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace JalnotorSoftwareCommon.Crypto
{
    /// <summary>
    /// One account of the keystore file: login, password and role.
    /// </summary>
    public class KeystoreItem
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string UserRole { get; set; }

        public KeystoreItem()
        {
        }

        public KeystoreItem(string login, string password, string role)
        {
            this.Login = login;
            this.Password = password;
            this.UserRole = role;
        }

        /// <summary>
        /// The line this account takes in the keystore file: the UTF-8 JSON of the item
        /// ({"Login":…,"Password":…,"UserRole":…}) ciphered with the Windows Data Protection API
        /// (ProtectedData, machine scope, no extra entropy), in Base64. The key is the one Windows
        /// keeps for the machine: any process of that machine can read the line back, another
        /// machine cannot. Windows only.
        /// </summary>
        [SupportedOSPlatform("windows")]
        public string getCypheredEntry()
        {
            byte[] clear = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(this));
            return Convert.ToBase64String(ProtectedData.Protect(clear, null, DataProtectionScope.LocalMachine));
        }

        /// <summary>
        /// The reverse of getCypheredEntry. Throws on a line that is not one.
        /// </summary>
        [SupportedOSPlatform("windows")]
        public static KeystoreItem fromCypheredEntry(string entry)
        {
            byte[] clear = ProtectedData.Unprotect(Convert.FromBase64String(entry.Trim()), null, DataProtectionScope.LocalMachine);
            return JsonSerializer.Deserialize<KeystoreItem>(Encoding.UTF8.GetString(clear));
        }
    }
}
