/*
 * Property bag holding a tag's name, MAC address, authentication state, password and pack, with no
 * checks.
 */
namespace ZalriTix.TorbeRa.Nfc
{
    public class NfcSecurityInfos
    {
        public string? strTagName { get; set; }
        public string? strTagMacAdress { get; set; }
        public bool bEnableAuthenticationLastState { get; set; }
        public string? sPassword { get; set; }
        public string? sPack { get; set; }
    }
}
