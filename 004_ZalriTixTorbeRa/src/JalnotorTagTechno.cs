namespace ZalriTix.TorbeRa
{
    /// <summary>
    /// Radio family of a tag. Written as an integer in the JalnotorBaseData JSON shared with 005 and 008.
    /// </summary>
    public enum JalnotorTagTechno
    {
        Unknown = 0,
        Bluetooth,
        Synovio,
        LoRa,
        Quuppa,
        Radio,
    }
}
