/*
 * Groups a tag's security information with its configuration and values JSON text.
 */
namespace ZalriTix.TorbeRa.Nfc
{
    public class NfcWritingItem
    {
        public NfcSecurityInfos? nfcSecureElement { get; set; }
        public string? jsonConfig { get; set; }
        public string? jsonValues { get; set; }
    }
}
