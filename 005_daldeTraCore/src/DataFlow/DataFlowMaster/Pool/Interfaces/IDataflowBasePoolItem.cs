using System.Collections.Generic;
using System.Threading.Tasks;
using ZalriTix.TorbeRa;

namespace daldeTra.Core.DataFlow.DataFlowMaster.Pool.Interfaces
{
    /// <summary>
    /// One base of the pool: its technology, and the count of its acquisition
    /// users and command-response listeners.
    /// </summary>
    public interface IDataflowBasePoolItem
    {
        JalnotorTagTechno Technology { get; }

        uint ActiveDataAcquiringUsers { get; }

        uint ActiveResponsesListeners { get; }

        Task<uint> StartDataAcquisitionAsync(JalnotorDataFlowBase.DataFlowConfiguration configuration = null, List<JalnotorDataFlowBase.DeviceFilter> filters = null);

        Task<uint> StopDataAcquisitionAsync();

        Task<uint> StartListeningToResponsesAsync(CommandResponseReceivedEventHandler onReceivedResponse);

        Task<uint> StopListeningToResponsesAsync(CommandResponseReceivedEventHandler onReceivedResponse);
    }
}
