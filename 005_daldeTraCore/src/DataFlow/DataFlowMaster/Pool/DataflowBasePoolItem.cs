using lanlaZa.Configuration;
using daldeTra.Core.DataFlow.DataFlowBase;
using daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects;
using daldeTra.Core.DataFlow.DataFlowMaster.Pool.Interfaces;
using jalnotorMicroservicesGrpc.Constant;
using ZalriTix.TorbeRa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace daldeTra.Core.DataFlow.DataFlowMaster.Pool
{
    /// <summary>
    /// Manages a base calritra
    /// </summary>
    public class DataflowBasePoolItem : IDataflowBasePoolItem
    {
        #region Props
        public CfgDataflow BaseConfig { get; }
        public JalnotorDataFlowBaseClient BaseClient { get; } = new JalnotorDataFlowBaseClient();
        public JalnotorTagTechno Technology { get; private set; } = JalnotorTagTechno.Unknown;

        private readonly SemaphoreSlim m_DataAcquisitionLock = new SemaphoreSlim(1, 1);
        public uint ActiveDataAcquiringUsers { get; private set; } = 0;

        /// <summary>
        /// The listener count is the number of distinct registered handlers.
        /// </summary>
        public uint ActiveResponsesListeners { get => (uint)m_ListeningHandlers.Count; }
        #endregion

        #region Fields
        private readonly SemaphoreSlim m_ListenLock = new SemaphoreSlim(1, 1);
        private List<CommandResponseReceivedEventHandler> m_ListeningHandlers = new List<CommandResponseReceivedEventHandler>();
        #endregion

        #region Constructor
        public DataflowBasePoolItem(CfgDataflow config) {
            this.BaseConfig = config;
        }
        #endregion

        #region Initialization
        public async Task<uint> InitializeAsync() {
            // 1210 means the client or the configuration is missing.
            if (BaseClient == null || BaseConfig == null)
                return 1210;

            uint errorCode = await BaseClient.ConnectAsync(BaseConfig.host, BaseConfig.port);
            if (errorCode != 0)
                return errorCode;

            // Authentication is attempted only after a successful connect.
            errorCode = await BaseClient.AuthenticateAsync(BaseConfig.login, BaseConfig.password);
            if (errorCode != 0)
                return errorCode;

            JalnotorCommon.JalnotorMicroserviceInfos infos = await BaseClient.GetServiceStatusAsync();

            // A missing status, or a service name that matches neither constant, leaves the
            // technology as Unknown. The method still returns 0.
            if (infos != null) {
                if (infos.ServiceName == JalnotorGrpcConstants.DEFAULT_BLUETOOTH_BASE_NAME)
                    Technology = JalnotorTagTechno.Bluetooth;
                if (infos.ServiceName == JalnotorGrpcConstants.DEFAULT_SYNOVIO_BASE_NAME)
                    Technology = JalnotorTagTechno.Synovio;
            }

            return errorCode;
        }
        #endregion

        #region Data acquisiztion/Command/Response management
        /// <summary>
        /// Starts data acquisition for the current microservice (Warning : autohostremode is mandatory when using TOTAL mode)
        /// </summary>
        /// <param name="configuration">Data flow configuration</param>
        /// <param name="filters">Filters list</param>
        /// <returns>An error code with the result of the operation, 0 if ok</returns>
        public async Task<uint> StartDataAcquisitionAsync(JalnotorDataFlowBase.DataFlowConfiguration configuration = null, List<JalnotorDataFlowBase.DeviceFilter> filters = null)
        {
            await m_DataAcquisitionLock.WaitAsync();
            try
            {
                uint errorCode = 0;
                // The first user always starts acquisition. Later users restart it only when the
                // service reports it is not scanning.
                if (ActiveDataAcquiringUsers == 0)
                {
                    errorCode = await BaseClient.StartDataAcquisitionAsync(configuration, filters);
                }
                else {
                    JalnotorCommon.JalnotorMicroserviceInfos serviceStatus = await BaseClient.GetServiceStatusAsync();
                    // If the status call fails or the service reports an error, this returns 0 without incrementing the
                    // user count.
                    if(serviceStatus == null || (serviceStatus.Error != null && serviceStatus.Error.Error != 0))
                        return errorCode;

                    if (serviceStatus.Status != JalnotorCommon.ConnectorStatus.ConnectorScanning)
                    {
                        errorCode = await BaseClient.StartDataAcquisitionAsync(configuration, filters);
                    }
                }
                // The count increments even when the start call returned a nonzero error code.
                ActiveDataAcquiringUsers++;
                return errorCode;
            }
            finally
            {
                m_DataAcquisitionLock.Release();
            }
        }

        /// <summary>
        /// Stops data acquisition for the current microservice
        /// </summary>
        /// <returns>An error code with the result of the operation, 0 if ok</returns>
        public async Task<uint> StopDataAcquisitionAsync()
        {
            uint errorCode = 0;
            await m_DataAcquisitionLock.WaitAsync();
            try
            {
                // A stop with no active users is a no-op returning 0, so the count never drops
                // below zero.
                if (ActiveDataAcquiringUsers == 0)
                    return errorCode;

                // Only the last user actually stops acquisition on the service.
                if (ActiveDataAcquiringUsers == 1) {
                    errorCode = await BaseClient.StopDataAcquisitionAsync();
                }
                // The count decrements even if the stop call failed.
                ActiveDataAcquiringUsers--;
                return errorCode;
            }
            finally
            {
                m_DataAcquisitionLock.Release();
            }
        }

        /// <summary>
        /// Starts listening for command responses for the current microservice
        /// </summary>
        /// <param name="onReceivedResponse">Action to be triggered once at least one command responses has been received for the microservice</param>
        /// <returns>An error code with the result of the operation, 0 if ok</returns>
        public async Task<uint> StartListeningToResponsesAsync(CommandResponseReceivedEventHandler onReceivedResponse)
        {
            uint errorCode = 0;
            await m_ListenLock.WaitAsync();
            try
            {
                // The same handler is registered only once. Adding it again returns 0 and changes
                // nothing.
                if (!m_ListeningHandlers.Contains(onReceivedResponse))
                {
                    // The start call runs for every new handler, and the handler is subscribed
                    // whatever code it returns.
                    errorCode = BaseClient.StartListeningToCommandResponses();
                    BaseClient.evCommandResponseReceived += onReceivedResponse;

                    m_ListeningHandlers.Add(onReceivedResponse);
                }
                return errorCode;
            }
            finally
            {
                m_ListenLock.Release();
            }
        }

        /// <summary>
        /// Stops listening for command responses for the current microservice
        /// </summary>
        /// <param name="onReceivedResponse">The handler to remove</param>
        /// <returns>An error code with the result of the operation, 0 if ok</returns>
        public async Task<uint> StopListeningToResponsesAsync(CommandResponseReceivedEventHandler onReceivedResponse)
        {
            // A null handler returns 1 without taking the lock.
            if (onReceivedResponse == null)
                return 1;

            uint errorCode = 0;
            await m_ListenLock.WaitAsync();
            try
            {
                if (m_ListeningHandlers.Contains(onReceivedResponse))
                {
                    BaseClient.evCommandResponseReceived -= onReceivedResponse;
                    m_ListeningHandlers.Remove(onReceivedResponse);
                }
                // Listening is stopped whenever no handlers remain, even if the given handler was
                // not registered.
                if (m_ListeningHandlers.Count == 0)
                    errorCode = await BaseClient.StopListeningToCommandResponsesAsync();
                return errorCode;
            }
            finally
            {
                m_ListenLock.Release();
            }
        }
        #endregion
    }
}
