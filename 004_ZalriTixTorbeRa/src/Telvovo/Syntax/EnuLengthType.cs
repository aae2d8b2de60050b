namespace ZalriTix.TorbeRa.Telvovo.Syntax
{
    /// <summary>
    /// Length field of a Telvovo TLV: one byte (Simple) or more (Big).
    /// </summary>
    public enum EnuLengthType
    {
        Unknown,
        Simple,
        Big,
    }
}
