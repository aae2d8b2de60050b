namespace daldeTra.Core.Common
{
    /// <summary>
    /// The data-flow master client, as its users hold it (no member is called through it).
    /// </summary>
    public interface IJalnotorDataFlowMasterClient
    {
    }
}
