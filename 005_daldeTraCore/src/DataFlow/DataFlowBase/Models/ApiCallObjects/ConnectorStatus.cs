namespace daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects
{
    /// <summary>
    /// State of a data-flow connector, as the API objects show it.
    /// </summary>
    public enum ConnectorStatus
    {
        Unknown,
        SendingCommands,
        Pending,
        AcquiringData
    }
}
