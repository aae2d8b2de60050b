namespace ZalriTix.TorbeRa.Common.Json
{
    /// <summary>
    /// Parts of a JSON setting: value, init, min, max, items.
    /// </summary>
    public enum EnuJsonProperty
    {
        json_value,
        json_init,
        json_minimum,
        json_maximum,
        json_items,
    }
}
