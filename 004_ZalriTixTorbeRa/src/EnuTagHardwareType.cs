namespace ZalriTix.TorbeRa
{
    /// <summary>
    /// Tag casing / hardware family.
    /// </summary>
    public enum EnuTagHardwareType
    {
        Unknwon,
        puck,
        coin,
        slim,
        lite,
        aero,
        anchor,
        watch,
    }
}
