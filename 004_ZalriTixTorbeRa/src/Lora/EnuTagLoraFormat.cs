namespace ZalriTix.TorbeRa.Lora
{
    /// <summary>
    /// LoRa tag formats.
    /// </summary>
    public enum EnuTagLoraFormat
    {
        Unknown,
        Home,
        Id,
        Temp,
        Track,
    }
}
