namespace ZalriTix.TorbeRa.Common.Model
{
    /// <summary>
    /// User level a tag command is meant for.
    /// </summary>
    public enum EnuUserLevel
    {
    }
}
