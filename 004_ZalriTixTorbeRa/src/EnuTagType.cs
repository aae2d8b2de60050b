namespace ZalriTix.TorbeRa
{
    /// <summary>
    /// Kind of tag: identification only or with sensors.
    /// </summary>
    public enum EnuTagType
    {
        Unknown,
        Identification,
        Sensors,
    }
}
