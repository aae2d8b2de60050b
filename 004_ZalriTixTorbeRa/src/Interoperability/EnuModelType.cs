namespace ZalriTix.TorbeRa.Interoperability
{
    /// <summary>
    /// Kind of interoperable model.
    /// </summary>
    public enum EnuModelType
    {
        none,
        identification,
        localisation,
        sensor,
    }
}
