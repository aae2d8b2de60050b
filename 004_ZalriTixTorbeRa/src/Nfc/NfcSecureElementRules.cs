/*
 * Checks that the NFC password and pack strings are hexadecimal text of exactly 8 and 4
 * characters. Each method requires both an exact length check and an anchored hex-only pattern to
 * pass.
 */
using System.Text.RegularExpressions;

namespace ZalriTix.TorbeRa.Nfc
{
    public static class NfcSecureElementRules
    {


        private static readonly string REG_MATCH_PASSWORD = "[a-fA-F0-9]{8}";
        private static readonly string REG_MATCH_PACK = "[a-fA-F0-9]{4}";

        private static readonly int I_MAX_PASSWORD_LENGTH = 8;
        private static readonly int I_MAX_PACK_LENGTH = 4;

        /// <summary>
        /// Match rules for password, it must match
        /// [a-fA-F0-9]{8}
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool matchRulesPassword(string input)
        {
            // Length is checked separately because the anchored pattern accepts any run of hex
            // digits. For example, "0A1b2C3d" passes, "0A1B2C3" fails on length (7) and "0A1B2C3G"
            // fails on the pattern. A null input throws.
            bool hasExpectedLength = input.Length == I_MAX_PASSWORD_LENGTH;
            Regex regex = new Regex(REG_MATCH_PASSWORD);
            var result = Regex.IsMatch(input, @"\A\b[0-9a-fA-F]+\b\Z") && hasExpectedLength;
            return result;

        }

        /// <summary>
        /// Match rules for pack, it must match
        /// [a-fA-F0-9]{4}
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool matchRulesPack(string input)
        {
            bool hasExpectedLength = input.Length == I_MAX_PACK_LENGTH;
            Regex regex = new Regex(REG_MATCH_PACK);
            // The same rule as the password check, with a length of 4: "A1f0" passes, while "A1F"
            // or "A1FZ" fail.
            var result = Regex.IsMatch(input, @"\A\b[0-9a-fA-F]+\b\Z") && hasExpectedLength;
            return result;

        }

    }

}
