namespace ZalriTix.TorbeRa.CustomFrames.Syntax
{
    /// <summary>
    /// Condition under which a custom-frame item is present.
    /// </summary>
    public enum EnuCustomCondition
    {
        none,
        never,
        condition1,
        not_condition1,
        condition2,
        not_condition2,
    }
}
