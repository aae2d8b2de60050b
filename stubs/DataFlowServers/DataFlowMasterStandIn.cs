// Stand-in for the data-flow master microservice (JalnotorDataFlowMaster.JalnotorDataFlowMasterService),
// a server this repository does not hold; 005's JalnotorDataFlowMasterClient and ExpirableMasterClient
// call it. It commands other machines, the data-flow base microservices added to it: it keeps them in
// 005's DataflowBasePool (each one connected and signed in with the login and password given when it
// is added) and hands each call to them through 005's JalnotorDataFlowBaseClient. Command responses of
// the bases reach the master clients that listen (kept until they do, once they sent commands).
// Connect checks login and password against a users file (login;password;role;expiration); the
// other calls need the session it gives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Channels;
using Channel = System.Threading.Channels.Channel;
using System.Threading.Tasks;
using Grpc.Core;
using AuthenticationServer;
using JalnotorAuthentication;
using JalnotorCommon;
using JalnotorDataFlowBase;
using JalnotorDataFlowMaster;
using JalnotorSoftwareCommon.Error;
using daldeTra.Core.DataFlow;
using daldeTra.Core.DataFlow.DataFlowBase;
using daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects;
using daldeTra.Core.DataFlow.DataFlowMaster.Pool;
using daldeTra.Core.DataFlow.DataFlowMaster.Pool.Interfaces;
using jalnotorMicroservicesGrpc.Constant;
using lanlaZa.Configuration;
using ConnectorStatus = JalnotorCommon.ConnectorStatus;

namespace DataFlowServers
{
    public class DataFlowMasterStandIn : JalnotorDataFlowMasterService.JalnotorDataFlowMasterServiceBase
    {
        // The error of an id that the pool does not hold (as DataflowBasePool.RemoveClientAsync gives it).
        private const uint ERR_UNKNOWN_MICROSERVICE = 1200;

        private class ClientState
        {
            public readonly HashSet<string> AcquiringBases = new HashSet<string>();
            public readonly List<Channel<JalnotorAcquiredDevice>> DataStreams = new List<Channel<JalnotorAcquiredDevice>>();
            public readonly List<Channel<JalnotorBaseCommandResponse>> ResponseStreams = new List<Channel<JalnotorBaseCommandResponse>>();
            public readonly List<JalnotorBaseCommandResponse> PendingResponses = new List<JalnotorBaseCommandResponse>();
            public CommandResponseReceivedEventHandler ResponseHandler;
        }

        private readonly object m_lock = new object();
        private readonly StandInSessions m_sessions;
        private readonly DataflowBasePool m_pool = new DataflowBasePool();
        private readonly Dictionary<string, ClientState> m_clients = new Dictionary<string, ClientState>();
        // base id -> number of master streams fed by its data stream
        private readonly Dictionary<string, int> m_streamingBases = new Dictionary<string, int>();

        public DataFlowMasterStandIn(string usersFile)
        {
            m_sessions = new StandInSessions(usersFile);
        }

        /// <summary>
        /// Starts the stand-in on host:port with the users of usersFile, and returns the running server.
        /// </summary>
        public static Server Start(string host, int port, string usersFile)
        {
            Server server = new Server
            {
                Services = { JalnotorDataFlowMasterService.BindService(new DataFlowMasterStandIn(usersFile)) },
                Ports = { new ServerPort(host, port, ServerCredentials.Insecure) },
            };
            server.Start();
            return server;
        }

        private ClientState client(JalnotorInputBaseRequest request)
        {
            lock (m_lock)
            {
                if (!m_clients.TryGetValue(request.ClientId, out ClientState state))
                {
                    state = new ClientState();
                    // Responses go to the client's streams, or wait for it to listen.
                    state.ResponseHandler = (sender, e) =>
                    {
                        lock (m_lock)
                        {
                            if (state.ResponseStreams.Count == 0) state.PendingResponses.Add(e.Response);
                            state.ResponseStreams.ForEach(s => s.Writer.TryWrite(e.Response));
                        }
                    };
                    m_clients[request.ClientId] = state;
                }
                return state;
            }
        }

        private void close<T>(List<Channel<T>> streams)
        {
            lock (m_lock) streams.ForEach(s => s.Writer.TryComplete());
        }

        public override Task<JalnotorAuthenticationResponse> Connect(JalnotorAuthenticationRequest request, ServerCallContext context)
        {
            return Task.FromResult(m_sessions.Connect(request));
        }

        public override Task<JalnotorError> Disconnect(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            JalnotorError error = m_sessions.Disconnect(request);
            if (error.Error == ErrorServiceHandlerBase.ERR_OK)
            {
                close(client(request).DataStreams);
                close(client(request).ResponseStreams);
            }
            return Task.FromResult(error);
        }

        #region Bases

        public override async Task<JalnotorBaseMicroserviceAddResponse> AddBaseMicroservice(JalnotorBaseMicroserviceAddRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request.BaseRequest);
            JalnotorMicroserviceItem infos = request.MicroserviceInfos ?? new JalnotorMicroserviceItem();
            CfgDataflow config = new CfgDataflow { host = infos.Hostname, port = (int)infos.Port, login = infos.Login, password = infos.Password, name = infos.MicroserviceUsername };
            if (code == ErrorServiceHandlerBase.ERR_OK) code = await m_pool.AddClientAsync(config);
            JalnotorBaseMicroserviceAddResponse response = new JalnotorBaseMicroserviceAddResponse { Error = StandIn.Error(code, request.BaseRequest) };
            if (code == ErrorServiceHandlerBase.ERR_OK)
            {
                response.MicroserviceInfos = new JalnotorMicroserviceItem { Hostname = infos.Hostname, Port = infos.Port, MicroserviceUsername = infos.MicroserviceUsername, MicroserviceId = config.id };
                m_sessions.Log(request.BaseRequest.ClientId, $"base {config.id} added ({infos.Hostname}:{infos.Port})");
            }
            return response;
        }

        /// <summary>
        /// No error when the base is in the pool and answers its status.
        /// </summary>
        public override async Task<JalnotorBaseMicroserviceGetInfosResponse> GetBaseMicroservicesInfos(JalnotorBaseMicroserviceGetInfosRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request.BaseRequest);
            JalnotorDataFlowBaseClient baseClient = m_pool.GetClient(request.MicroserviceId);
            if (code == ErrorServiceHandlerBase.ERR_OK && baseClient == null) code = ERR_UNKNOWN_MICROSERVICE;
            if (code == ErrorServiceHandlerBase.ERR_OK)
            {
                JalnotorMicroserviceInfos status = await baseClient.GetServiceStatusAsync();
                code = status == null ? ErrorServiceHandlerBase.ERR_CLIENT_NOT_CONNECTED : status.Error?.Error ?? ErrorServiceHandlerBase.ERR_OK;
            }
            return new JalnotorBaseMicroserviceGetInfosResponse { Error = StandIn.Error(code, request.BaseRequest) };
        }

        public override async Task<JalnotorError> RemoveBaseMicroservice(JalnotorBaseMicroserviceRemoveRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request.BaseRequest);
            if (code == ErrorServiceHandlerBase.ERR_OK) code = await m_pool.RemoveClientAsync(request.MicroserviceId);
            return StandIn.Error(code, request.BaseRequest);
        }

        public override async Task<JalnotorBaseMicroserviceConfigureResponse> ConfigureBaseMicroservice(JalnotorBaseMicroserviceConfigureRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request.BaseRequest);
            JalnotorDataFlowBaseClient baseClient = m_pool.GetClient(request.MicroserviceId);
            if (code == ErrorServiceHandlerBase.ERR_OK && baseClient == null) code = ERR_UNKNOWN_MICROSERVICE;
            JalnotorMicroserviceInfos infos = code == ErrorServiceHandlerBase.ERR_OK ? await baseClient.ConfigureServiceAsync(request.DebugMode) : null;
            if (code == ErrorServiceHandlerBase.ERR_OK) code = infos == null ? ErrorServiceHandlerBase.ERR_CLIENT_NOT_CONNECTED : infos.Error?.Error ?? ErrorServiceHandlerBase.ERR_OK;
            return new JalnotorBaseMicroserviceConfigureResponse { Error = StandIn.Error(code, request.BaseRequest), MicroserviceInfos = infos };
        }

        #endregion

        #region Acquisition

        /// <summary>
        /// Each base counts this client once among its acquisition users.
        /// </summary>
        public override async Task<JalnotorMasterAcquisitionResponse> StartDataAcquisition(JalnotorMasterStartAcquisitionRequest request, ServerCallContext context)
        {
            JalnotorMasterAcquisitionResponse response = new JalnotorMasterAcquisitionResponse { GeneralError = StandIn.Error(m_sessions.Check(request.BaseRequest), request.BaseRequest) };
            if (response.GeneralError.Error != ErrorServiceHandlerBase.ERR_OK) return response;
            ClientState state = client(request.BaseRequest);
            foreach (JalnotorMasterAcquisitionRequest acquisition in request.AcquisitionRequests)
            {
                IDataflowBasePoolItem item = m_pool.GetMicroserviceItem(acquisition.MicroserviceId);
                uint code = ERR_UNKNOWN_MICROSERVICE;
                if (item != null)
                {
                    List<DeviceFilter> filters = acquisition.AcquisitionParameters?.DeviceFilters.ToList();
                    code = state.AcquiringBases.Add(acquisition.MicroserviceId)
                        ? await item.StartDataAcquisitionAsync(acquisition.AcquisitionParameters?.Configuration, filters)
                        : await m_pool.GetClient(acquisition.MicroserviceId).StartDataAcquisitionAsync(acquisition.AcquisitionParameters?.Configuration, filters);
                }
                response.ServiceResponses.Add(new JalnotorBaseAcquisitionResponse { MicroserviceId = acquisition.MicroserviceId, Error = StandIn.Error(code, request.BaseRequest) });
            }
            return response;
        }

        public override async Task<JalnotorMasterAcquisitionResponse> StopDataAcquisition(JalnotorMasterStopAcquisitionRequest request, ServerCallContext context)
        {
            JalnotorMasterAcquisitionResponse response = new JalnotorMasterAcquisitionResponse { GeneralError = StandIn.Error(m_sessions.Check(request.BaseRequest), request.BaseRequest) };
            if (response.GeneralError.Error != ErrorServiceHandlerBase.ERR_OK) return response;
            ClientState state = client(request.BaseRequest);
            foreach (string microserviceId in request.MicroserviceIds)
            {
                IDataflowBasePoolItem item = m_pool.GetMicroserviceItem(microserviceId);
                uint code = item == null ? ERR_UNKNOWN_MICROSERVICE : ErrorServiceHandlerBase.ERR_OK;
                if (item != null && state.AcquiringBases.Remove(microserviceId)) code = await item.StopDataAcquisitionAsync();
                response.ServiceResponses.Add(new JalnotorBaseAcquisitionResponse { MicroserviceId = microserviceId, Error = StandIn.Error(code, request.BaseRequest) });
            }
            return response;
        }

        public override async Task<JalnotorAcquiredDevices> GetLastDevices(JalnotorMasterGetAcquisitionRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request.BaseRequest);
            JalnotorAcquiredDevices response = new JalnotorAcquiredDevices();
            for (int i = 0; code == ErrorServiceHandlerBase.ERR_OK && i < request.MicroserviceIds.Count; i++)
            {
                JalnotorDataFlowBaseClient baseClient = m_pool.GetClient(request.MicroserviceIds[i]);
                if (baseClient == null) { code = ERR_UNKNOWN_MICROSERVICE; break; }
                var devices = await baseClient.GetLastDevicesAsync();
                code = devices.ErrorCode;
                response.AcquiredDevicesJson.AddRange(devices.devices.Select(d => d.toJson()));
            }
            response.Error = StandIn.Error(code, request.BaseRequest);
            return response;
        }

        /// <summary>
        /// Streams the devices of the requested bases, fed by one data stream per base, until
        /// StopDataStreaming or the client cancels.
        /// </summary>
        public override async Task StartDataStreaming(JalnotorMasterStartAcquisitionRequest request, IServerStreamWriter<JalnotorAcquiredDevice> responseStream, ServerCallContext context)
        {
            uint code = m_sessions.Check(request.BaseRequest);
            List<JalnotorDataFlowBaseClient> bases = request.AcquisitionRequests.Select(a => m_pool.GetClient(a.MicroserviceId)).ToList();
            if (code == ErrorServiceHandlerBase.ERR_OK && bases.Contains(null)) code = ERR_UNKNOWN_MICROSERVICE;
            if (code != ErrorServiceHandlerBase.ERR_OK)
            {
                await responseStream.WriteAsync(new JalnotorAcquiredDevice { Error = StandIn.Error(code, request.BaseRequest) });
                return;
            }
            Channel<JalnotorAcquiredDevice> channel = Channel.CreateUnbounded<JalnotorAcquiredDevice>();
            DataReceivedEventHandler handler = (sender, e) => channel.Writer.TryWrite(new JalnotorAcquiredDevice
            {
                AcquiredDeviceJson = e.Data?.toJson() ?? "",
                Error = new JalnotorError { Error = e.ErrorCode, LastErrorMessage = e.Message ?? "" },
            });
            ClientState state = client(request.BaseRequest);
            lock (m_lock)
            {
                state.DataStreams.Add(channel);
                for (int i = 0; i < bases.Count; i++)
                {
                    string id = request.AcquisitionRequests[i].MicroserviceId;
                    bases[i].evDataReceived += handler;
                    m_streamingBases[id] = m_streamingBases.GetValueOrDefault(id) + 1;
                    if (m_streamingBases[id] == 1)
                    {
                        JalnotorAcquisitionParameters parameters = request.AcquisitionRequests[i].AcquisitionParameters;
                        bases[i].StartDataStreaming(parameters?.Configuration, parameters?.DeviceFilters.ToList());
                    }
                }
            }
            await DataFlowBaseStandIn.relay(channel, responseStream, context);
            lock (m_lock)
            {
                state.DataStreams.Remove(channel);
                for (int i = 0; i < bases.Count; i++)
                {
                    string id = request.AcquisitionRequests[i].MicroserviceId;
                    bases[i].evDataReceived -= handler;
                    if (--m_streamingBases[id] == 0)
                    {
                        m_streamingBases.Remove(id);
                        bases[i].StopDataStreaming();
                    }
                }
            }
        }

        public override Task<JalnotorMasterAcquisitionResponse> StopDataStreaming(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            JalnotorMasterAcquisitionResponse response = new JalnotorMasterAcquisitionResponse { GeneralError = StandIn.Error(m_sessions.Check(request), request) };
            if (response.GeneralError.Error == ErrorServiceHandlerBase.ERR_OK) close(client(request).DataStreams);
            return Task.FromResult(response);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Listens to the responses of every base, until StopListeningToCommandResponses or the
        /// client cancels.
        /// </summary>
        public override async Task StartListeningToCommandResponses(JalnotorInputBaseRequest request, IServerStreamWriter<JalnotorBaseCommandResponse> responseStream, ServerCallContext context)
        {
            uint code = m_sessions.Check(request);
            if (code != ErrorServiceHandlerBase.ERR_OK)
            {
                await responseStream.WriteAsync(new JalnotorBaseCommandResponse { Error = StandIn.Error(code, request) });
                return;
            }
            ClientState state = client(request);
            foreach (JalnotorDataFlowBaseClient baseClient in m_pool.GetAllClients())
            {
                await m_pool.GetMicroserviceItem(baseClient.Id).StartListeningToResponsesAsync(state.ResponseHandler);
            }
            Channel<JalnotorBaseCommandResponse> channel = Channel.CreateUnbounded<JalnotorBaseCommandResponse>();
            lock (m_lock)
            {
                state.PendingResponses.ForEach(r => channel.Writer.TryWrite(r));
                state.PendingResponses.Clear();
                state.ResponseStreams.Add(channel);
            }
            await DataFlowBaseStandIn.relay(channel, responseStream, context);
            lock (m_lock) state.ResponseStreams.Remove(channel);
        }

        public override async Task<JalnotorError> StopListeningToCommandResponses(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request);
            if (code != ErrorServiceHandlerBase.ERR_OK) return StandIn.Error(code, request);
            ClientState state = client(request);
            foreach (JalnotorDataFlowBaseClient baseClient in m_pool.GetAllClients())
            {
                uint stopped = await m_pool.GetMicroserviceItem(baseClient.Id).StopListeningToResponsesAsync(state.ResponseHandler);
                if (code == ErrorServiceHandlerBase.ERR_OK) code = stopped;
            }
            close(state.ResponseStreams);
            return StandIn.Error(code, request);
        }

        /// <summary>
        /// Sends the commands to each target base; their responses are kept for the sender until it
        /// listens.
        /// </summary>
        public override async Task<JalnotorError> SendCommands(JalnotorMasterCommandsRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request.BaseRequest);
            ClientState state = client(request.BaseRequest);
            foreach (string microserviceId in request.TargetMicroserviceIds.Distinct())
            {
                if (code != ErrorServiceHandlerBase.ERR_OK) break;
                IDataflowBasePoolItem item = m_pool.GetMicroserviceItem(microserviceId);
                if (item == null) { code = ERR_UNKNOWN_MICROSERVICE; break; }
                await item.StartListeningToResponsesAsync(state.ResponseHandler);
                JalnotorBaseCommandsRequest baseRequest = new JalnotorBaseCommandsRequest();
                baseRequest.SynovioRequests.AddRange(request.SynovioRequests);
                baseRequest.BluetoothRequests.AddRange(request.BluetoothRequests);
                code = await m_pool.GetClient(microserviceId).SendCommandsAsync(baseRequest);
            }
            return StandIn.Error(code, request.BaseRequest);
        }

        public override async Task<JalnotorMasterDetectedDevicesResponse> GetAllDetectedDevices(JalnotorMasterGetAcquisitionRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request.BaseRequest);
            JalnotorMasterDetectedDevicesResponse response = new JalnotorMasterDetectedDevicesResponse();
            for (int i = 0; code == ErrorServiceHandlerBase.ERR_OK && i < request.MicroserviceIds.Count; i++)
            {
                JalnotorDataFlowBaseClient baseClient = m_pool.GetClient(request.MicroserviceIds[i]);
                if (baseClient == null) { code = ERR_UNKNOWN_MICROSERVICE; break; }
                JalnotorBaseDetectedDevices devices = new JalnotorBaseDetectedDevices { MicroserviceId = request.MicroserviceIds[i] };
                devices.Devices.AddRange(await baseClient.GetAllDetectedDevicesAsync() ?? new List<DetectedDevice>());
                response.BaseDetectedDevices.Add(devices);
            }
            response.Error = StandIn.Error(code, request.BaseRequest);
            return response;
        }

        #endregion

        #region Status and logs

        public override Task<JalnotorMicroserviceInfos> GetMasterStatus(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            int bases = m_pool.GetAllClients().Count;
            bool acquiring;
            lock (m_lock) acquiring = m_clients.Values.Any(c => c.AcquiringBases.Count > 0);
            return Task.FromResult(new JalnotorMicroserviceInfos
            {
                ServiceName = "DataFlowMaster",
                ServiceVersion = "stand-in",
                ProtoVersion = JalnotorGrpcConstants.GetVersion(),
                TargetOS = Environment.OSVersion.Platform.ToString(),
                ConnectorName = $"{bases} base microservice(s)",
                Status = acquiring ? ConnectorStatus.AcquiringData : ConnectorStatus.Pending,
                Error = StandIn.Error(m_sessions.Check(request), request),
            });
        }

        public override async Task<JalnotorGetLogsResponse> GetBaseLogs(JalnotorBaseMicroserviceGetInfosRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request.BaseRequest);
            JalnotorDataFlowBaseClient baseClient = m_pool.GetClient(request.MicroserviceId);
            if (code == ErrorServiceHandlerBase.ERR_OK && baseClient == null) code = ERR_UNKNOWN_MICROSERVICE;
            BaseApiResponse_GetLogs logs = code == ErrorServiceHandlerBase.ERR_OK ? await baseClient.GetLogsAsync() : null;
            if (code == ErrorServiceHandlerBase.ERR_OK && logs == null) code = ErrorServiceHandlerBase.ERR_CLIENT_NOT_CONNECTED;
            JalnotorGetLogsResponse response = new JalnotorGetLogsResponse { Error = StandIn.Error(code, request.BaseRequest) };
            if (logs != null)
            {
                response.ServiceLogs.AddRange(logs.ServiceLogs);
                response.ClientLogs.AddRange(logs.ClientLogs);
            }
            return response;
        }

        public override Task<JalnotorGetLogsResponse> GetMasterLogs(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            return Task.FromResult(m_sessions.GetLogs(request));
        }

        #endregion
    }
}
