namespace ZalriTix.TorbeRa.Telvovo.Syntax
{
    /// <summary>
    /// Level of a Telvovo identifier in the TLV tree.
    /// </summary>
    public enum EnuIdentifiantsLevel
    {
        Unknown,
        ID0,
        ID1,
        ID2,
    }
}
