namespace ZalriTix.TorbeRa.Lora
{
    /// <summary>
    /// Sensors of a LoRa tag format.
    /// </summary>
    public enum EnuTagLoraSensors
    {
        Ang,
        Gps,
        Lux,
        Mag,
        Mov,
        Rht,
        Temperature,
    }
}
