namespace daldeTra.Core.DataFlow.DataFlowMaster.Pool.Interfaces
{
    /// <summary>
    /// A pool of data-flow base clients, each connected and authenticated, keyed by id, as its
    /// users hold it (no member is called through it).
    /// </summary>
    public interface IDataflowBasePool
    {
    }
}
