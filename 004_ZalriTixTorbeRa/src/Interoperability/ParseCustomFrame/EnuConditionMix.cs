namespace ZalriTix.TorbeRa.Interoperability.ParseCustomFrame
{
    /// <summary>
    /// Which custom-frame conditions failed.
    /// </summary>
    public enum EnuConditionMix
    {
        None,
        C1MainKO,
        C2MainKO,
        C1MainKOC2MainKO,
        C1MainC2SecKO,
        C2MainC1SecKO,
    }
}
