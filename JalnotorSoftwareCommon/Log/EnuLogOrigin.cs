namespace JalnotorSoftwareCommon.Log
{
    /// <summary>
    /// Which kind of component wrote a log item.
    /// </summary>
    public enum EnuLogOrigin
    {
        Library,
        Ms,
    }
}
