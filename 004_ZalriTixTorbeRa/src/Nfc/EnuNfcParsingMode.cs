namespace ZalriTix.TorbeRa.Nfc
{
    /// <summary>
    /// How an NFC memory dump is parsed.
    /// </summary>
    public enum EnuNfcParsingMode
    {
        NfcRaw,
        // User memory decoded as NDEF records (NfcBlockParser.setMode's other branch).
        Ndef,
    }
}
