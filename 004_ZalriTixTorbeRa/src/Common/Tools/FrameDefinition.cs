namespace ZalriTix.TorbeRa.Common.Tools
{
    /// <summary>
    /// Fixed frame definitions known to the payload decoder.
    /// </summary>
    public enum FrameDefinition
    {
        ColdChain,
    }
}
