/*
 * Implements IDataflowBasePoolItem without any connection. Initialization and every start or stop
 * call complete at once with 0. The only effect of each call is to change counters and a flag, and
 * handler and configuration arguments are ignored.
 */
using lanlaZa.Configuration;
using daldeTra.Core.DataFlow.DataFlowMaster.Pool.Interfaces;
using ZalriTix.TorbeRa;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace daldeTra.Core.DataFlow.DataFlowMaster.Pool.Mock
{
    public class DataflowBasePoolItemMock : IDataflowBasePoolItem
    {
        #region Props
        public CfgDataflow BaseConfig { get; }
        /// <summary>
        /// Nothing assigns Technology, so it stays Unknown.
        /// </summary>
        public JalnotorTagTechno Technology { get; private set; } = JalnotorTagTechno.Unknown;
        public uint ActiveDataAcquiringUsers { get; private set; } = 0;

        /// <summary>
        /// Reflects only the most recent start or stop call, independent of
        /// ActiveResponsesListeners.
        /// </summary>
        public bool IsListeningToCommandsResponses { get; private set; } = false;
        public uint ActiveResponsesListeners { get; private set; } = 0;
        #endregion

        #region Constructor
        public DataflowBasePoolItemMock(CfgDataflow config)
        {
            this.BaseConfig = config;
        }
        #endregion

        #region Initialization
        public Task<uint> InitializeAsync()
        {
            return Task.FromResult(0u);
        }
        #endregion

        #region Data acquisiztion/Command/Response management
        /// <summary>
        /// Both arguments are ignored, and every call counts one more user.
        /// </summary>
        public Task<uint> StartDataAcquisitionAsync(JalnotorDataFlowBase.DataFlowConfiguration configuration = null, List<JalnotorDataFlowBase.DeviceFilter> filters = null)
        {
            ActiveDataAcquiringUsers++;
            return Task.FromResult(0u);
        }

        public Task<uint> StopDataAcquisitionAsync()
        {
            ActiveDataAcquiringUsers--;
            return Task.FromResult(0u);
        }

        /// <summary>
        /// The handler is neither stored nor subscribed, so passing the same handler twice raises
        /// the count to 2.
        /// </summary>
        public Task<uint> StartListeningToResponsesAsync(CommandResponseReceivedEventHandler onReceivedResponse)
        {
            IsListeningToCommandsResponses = true;
            ActiveResponsesListeners++;
            return Task.FromResult(0u);
        }

        public Task<uint> StopListeningToResponsesAsync(CommandResponseReceivedEventHandler onReceivedResponse)
        {
            IsListeningToCommandsResponses = false;
            ActiveResponsesListeners--;
            return Task.FromResult(0u);
        }
        #endregion
    }
}
