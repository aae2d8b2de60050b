namespace daldeTra.Core.Nfc.Interfaces
{
    /// <summary>
    /// Raised with the JSON content of a tag read by the NFC microservice.
    /// </summary>
    public delegate void NfcDataReceivedEventHandler(object sender, string json);

    /// <summary>
    /// Client of the NFC microservice: the reader, the tag content and the service's status and logs, as
    /// its users hold it (no member is called through it).
    /// </summary>
    public interface INfcBaseClient
    {
    }
}
