namespace ZalriTix.TorbeRa.Common.Mqtt
{
    /// <summary>
    /// What a BLE gateway scan reports.
    /// </summary>
    public enum EnuBleScanResult
    {
        devices,
        summary,
    }
}
