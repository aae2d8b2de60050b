namespace ZalriTix.TorbeRa.Interoperability.Model
{
    /// <summary>
    /// Application protocol of an interoperable tag.
    /// </summary>
    public enum ProtocolFormat
    {
        BluetoothAdvertising,
        BluetoothEmulacted,
        BluetoothScanner,
        Synovio,
        LoRa,
        Quuppa,
    }
}
