namespace ZalriTix.TorbeRa.Nfc
{
    /// <summary>
    /// How an NFC memory dump is parsed.
    /// </summary>
    public enum EnuNfcParsingMode
    {
        NfcRaw,
    }
}
