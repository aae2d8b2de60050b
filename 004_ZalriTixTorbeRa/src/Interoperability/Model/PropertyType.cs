namespace ZalriTix.TorbeRa.Interoperability.Model
{
    /// <summary>
    /// Value type of an interoperable property.
    /// </summary>
    public enum PropertyType
    {
        Bool,
        Int,
        Double,
        String,
        NetworkRoles,
    }
}
