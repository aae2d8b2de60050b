// Stand-in for a data-flow base microservice (JalnotorDataFlowBase.JalnotorDataFlowBaseService), a
// server this repository does not hold; 005's JalnotorDataFlowBaseClient, ExpirableBaseClient and
// DataflowBasePool call it.
// It acquires devices from a devices file given at start: one device a line, as the JSON of 004's
// JalnotorBaseData (lines starting with # and blank lines are skipped). While a client acquires, it
// reads one line every interval, round and round, as a base hears tags advertise again and again.
// Each client's acquisition filters (the DeviceFilter list of its request) decide which devices
// reach it: ContainsString and Regex apply to the device id, WhiteList lists device ids,
// MinimumRssi is the lowest rssi kept, ProviderHostname and MqttBrokerHostname compare with the
// device's provider (baseServiceInfos / mqttBrokerInfos hostname).
// A command (SendCommands) is answered on its sender's command-response stream (kept until the
// sender listens) with the command as sent, or with an error when the base never detected the
// target device (Bluetooth: its MAC address; Synovio: "networkId/destinationAddress").
// Connect checks login and password against a users file (login;password;role;expiration); the
// other calls need the session it gives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Channels;
using Channel = System.Threading.Channels.Channel;
using System.Threading.Tasks;
using Grpc.Core;
using AuthenticationServer;
using JalnotorAuthentication;
using JalnotorCommon;
using JalnotorDataFlowBase;
using JalnotorSoftwareCommon.Error;
using daldeTra.Core.DataFlow.Common;
using daldeTra.Core.DataFlow.Common.Tools;
using jalnotorMicroservicesGrpc.Constant;
using ZalriTix.TorbeRa.Interoperability;

namespace DataFlowServers
{
    public class DataFlowBaseStandIn : JalnotorDataFlowBaseService.JalnotorDataFlowBaseServiceBase
    {
        private class ClientState
        {
            public bool Acquiring;
            public JalnotorDeviceFilters Filters = new JalnotorDeviceFilters();
            // device id -> JSON of its last record that passed the filters
            public readonly Dictionary<string, string> LastDevices = new Dictionary<string, string>();
            public readonly List<Channel<JalnotorAcquiredDevice>> DataStreams = new List<Channel<JalnotorAcquiredDevice>>();
            public readonly List<Channel<JalnotorBaseCommandResponse>> ResponseStreams = new List<Channel<JalnotorBaseCommandResponse>>();
            public readonly List<JalnotorBaseCommandResponse> PendingResponses = new List<JalnotorBaseCommandResponse>();
        }

        private readonly object m_lock = new object();
        private readonly StandInSessions m_sessions;
        private readonly string m_devicesFile;
        private readonly string[] m_deviceLines;
        private readonly string m_technology;
        private readonly TimeSpan m_interval;
        private readonly Dictionary<string, ClientState> m_clients = new Dictionary<string, ClientState>();
        private readonly Dictionary<string, DetectedDevice> m_detected = new Dictionary<string, DetectedDevice>();
        private Timer m_acquisitionTimer;
        private int m_nextLine;
        private bool m_debugMode;

        public DataFlowBaseStandIn(string usersFile, string devicesFile, string technology, TimeSpan interval)
        {
            m_sessions = new StandInSessions(usersFile);
            m_devicesFile = devicesFile;
            m_deviceLines = StandIn.ReadRecords(devicesFile);
            m_technology = technology;
            m_interval = interval;
        }

        /// <summary>
        /// Starts the stand-in on host:port and returns the running server. technology is the
        /// service name it reports (JalnotorGrpcConstants DEFAULT_BLUETOOTH_BASE_NAME or
        /// DEFAULT_SYNOVIO_BASE_NAME); a device line is read every intervalMs while a client acquires.
        /// </summary>
        public static Server Start(string host, int port, string usersFile, string devicesFile, string technology = JalnotorGrpcConstants.DEFAULT_BLUETOOTH_BASE_NAME, int intervalMs = 100)
        {
            Server server = new Server
            {
                Services = { JalnotorDataFlowBaseService.BindService(new DataFlowBaseStandIn(usersFile, devicesFile, technology, TimeSpan.FromMilliseconds(intervalMs))) },
                Ports = { new ServerPort(host, port, ServerCredentials.Insecure) },
            };
            server.Start();
            return server;
        }

        // Under m_lock.
        private ClientState client(JalnotorInputBaseRequest request)
        {
            if (!m_clients.TryGetValue(request.ClientId, out ClientState state))
            {
                state = new ClientState();
                m_clients[request.ClientId] = state;
            }
            return state;
        }

        // Under m_lock: reads devices while some client acquires.
        private void updateAcquisition()
        {
            bool acquiring = m_clients.Values.Any(c => c.Acquiring);
            if (acquiring && m_acquisitionTimer == null)
            {
                m_acquisitionTimer = new Timer(acquireNextDevice, null, TimeSpan.Zero, m_interval);
            }
            else if (!acquiring && m_acquisitionTimer != null)
            {
                m_acquisitionTimer.Dispose();
                m_acquisitionTimer = null;
            }
        }

        private static bool matches(JalnotorDeviceFilters filters, JalnotorBaseData device)
        {
            string id = device.id ?? "";
            foreach (JalnotorDataAcquisitionFilter filter in filters.Filters)
            {
                bool kept = filter.FilterType switch
                {
                    JalnotorDeviceFilterType.ContainsString => id.Contains(filter.ContainsString),
                    JalnotorDeviceFilterType.WhiteList => filter.WhiteList.Contains(id),
                    JalnotorDeviceFilterType.MinimumRssi => device.rssi >= filter.MinimumRssi,
                    JalnotorDeviceFilterType.ProviderHostname => device.provider?.baseServiceInfos?.hostname == filter.ProviderHostname,
                    JalnotorDeviceFilterType.MqttBrokerHostname => device.provider?.mqttBrokerInfos?.hostname == filter.MqttBrokerHostname,
                    JalnotorDeviceFilterType.Regex => Regex.IsMatch(id, filter.RegexPattern),
                    _ => true,
                };
                if (!kept) return false;
            }
            return true;
        }

        private void acquireNextDevice(object state)
        {
            lock (m_lock)
            {
                if (m_acquisitionTimer == null || m_deviceLines.Length == 0) return;
                string line = m_deviceLines[m_nextLine];
                m_nextLine = (m_nextLine + 1) % m_deviceLines.Length;
                JalnotorBaseData device = new JalnotorBaseData();
                try
                {
                    if (!device.fromJson(line) || string.IsNullOrEmpty(device.id)) return;
                }
                catch (Exception ex)
                {
                    m_sessions.Log(null, $"{m_devicesFile}: {ex.Message}");
                    return;
                }
                m_detected[device.id] = new DetectedDevice { Id = device.id, LastRssi = device.rssi, LastSeen = device.timestamp, Technology = device.techno.ToString() };
                string json = device.toJson();
                foreach (ClientState client in m_clients.Values.Where(c => c.Acquiring && matches(c.Filters, device)))
                {
                    client.LastDevices[device.id] = json;
                    foreach (Channel<JalnotorAcquiredDevice> stream in client.DataStreams)
                    {
                        stream.Writer.TryWrite(new JalnotorAcquiredDevice { AcquiredDeviceJson = json, Error = StandIn.Error(ErrorServiceHandlerBase.ERR_OK, null) });
                    }
                }
            }
        }

        // Under m_lock.
        private void startAcquisition(JalnotorBaseAcquisitionRequest request)
        {
            ClientState state = client(request.BaseRequest);
            state.Filters = request.CreateInterroperableFilter();
            state.Acquiring = true;
            updateAcquisition();
            m_sessions.Log(request.BaseRequest.ClientId, $"acquisition started with {state.Filters.Filters.Count} filter(s)");
        }

        // Under m_lock.
        private static void close<T>(List<Channel<T>> streams)
        {
            foreach (Channel<T> stream in streams) stream.Writer.TryComplete();
        }

        // Writes what the channel receives until it is completed or the call is cancelled (the master
        // stand-in's streams too).
        internal static async Task relay<T>(Channel<T> channel, IServerStreamWriter<T> responseStream, ServerCallContext context)
        {
            try
            {
                await foreach (T item in channel.Reader.ReadAllAsync(context.CancellationToken))
                {
                    await responseStream.WriteAsync(item);
                }
            }
            catch (Exception) when (context.CancellationToken.IsCancellationRequested)
            {
            }
        }

        public override Task<JalnotorAuthenticationResponse> Connect(JalnotorAuthenticationRequest request, ServerCallContext context)
        {
            return Task.FromResult(m_sessions.Connect(request));
        }

        public override Task<JalnotorError> Disconnect(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            JalnotorError error = m_sessions.Disconnect(request);
            lock (m_lock)
            {
                if (error.Error == ErrorServiceHandlerBase.ERR_OK && m_clients.Remove(request.ClientId, out ClientState state))
                {
                    close(state.DataStreams);
                    close(state.ResponseStreams);
                    updateAcquisition();
                }
            }
            return Task.FromResult(error);
        }

        public override Task<JalnotorError> StartDataAcquisition(JalnotorBaseAcquisitionRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request.BaseRequest);
            if (code == ErrorServiceHandlerBase.ERR_OK)
            {
                lock (m_lock) startAcquisition(request);
            }
            return Task.FromResult(StandIn.Error(code, request.BaseRequest));
        }

        /// <summary>
        /// The last record of each device that passed the client's filters; starts the client's
        /// acquisition, with its last filters, if it was stopped.
        /// </summary>
        public override Task<JalnotorAcquiredDevices> GetLastDevices(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            JalnotorAcquiredDevices response = new JalnotorAcquiredDevices { Error = StandIn.Error(m_sessions.Check(request), request) };
            if (response.Error.Error == ErrorServiceHandlerBase.ERR_OK)
            {
                lock (m_lock)
                {
                    ClientState state = client(request);
                    state.Acquiring = true;
                    updateAcquisition();
                    response.AcquiredDevicesJson.AddRange(state.LastDevices.Values);
                }
            }
            return Task.FromResult(response);
        }

        /// <summary>
        /// Stops the client's acquisition and ends its data streams.
        /// </summary>
        public override Task<JalnotorError> StopDataAcquisition(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request);
            if (code == ErrorServiceHandlerBase.ERR_OK)
            {
                lock (m_lock)
                {
                    ClientState state = client(request);
                    state.Acquiring = false;
                    close(state.DataStreams);
                    updateAcquisition();
                    m_sessions.Log(request.ClientId, "acquisition stopped");
                }
            }
            return Task.FromResult(StandIn.Error(code, request));
        }

        /// <summary>
        /// Starts the client's acquisition with the request's parameters and streams each device
        /// that passes them, until StopDataStreaming, StopDataAcquisition or the client cancels.
        /// </summary>
        public override async Task StartDataStreaming(JalnotorBaseAcquisitionRequest request, IServerStreamWriter<JalnotorAcquiredDevice> responseStream, ServerCallContext context)
        {
            uint code = m_sessions.Check(request.BaseRequest);
            if (code != ErrorServiceHandlerBase.ERR_OK)
            {
                await responseStream.WriteAsync(new JalnotorAcquiredDevice { Error = StandIn.Error(code, request.BaseRequest) });
                return;
            }
            Channel<JalnotorAcquiredDevice> channel = Channel.CreateUnbounded<JalnotorAcquiredDevice>();
            lock (m_lock)
            {
                startAcquisition(request);
                client(request.BaseRequest).DataStreams.Add(channel);
            }
            await relay(channel, responseStream, context);
            lock (m_lock) client(request.BaseRequest).DataStreams.Remove(channel);
        }

        public override Task<JalnotorError> StopDataStreaming(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request);
            if (code == ErrorServiceHandlerBase.ERR_OK)
            {
                lock (m_lock) close(client(request).DataStreams);
            }
            return Task.FromResult(StandIn.Error(code, request));
        }

        public override Task<JalnotorError> SendCommands(JalnotorBaseCommandsRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request.BaseRequest);
            if (code != ErrorServiceHandlerBase.ERR_OK) return Task.FromResult(StandIn.Error(code, request.BaseRequest));
            lock (m_lock)
            {
                ClientState state = client(request.BaseRequest);
                foreach (BluetoothCommandsRequest bluetooth in request.BluetoothRequests)
                {
                    foreach (BluetoothCommandArguments command in bluetooth.Commands)
                    {
                        answer(state, request.BaseRequest, bluetooth.TargetMacAddress, command.CommandRequestId, command.GetCommandString());
                    }
                }
                foreach (SynovioCommandRequest synovio in request.SynovioRequests)
                {
                    answer(state, request.BaseRequest, $"{synovio.NetworkId}/{synovio.DestinationAddress}", synovio.CommandRequestId, synovio.GetCommandString());
                }
            }
            return Task.FromResult(StandIn.Error(code, request.BaseRequest));
        }

        // Under m_lock: the response to one command, on the sender's streams or kept for them.
        private void answer(ClientState state, JalnotorInputBaseRequest request, string deviceId, string requestId, string command)
        {
            bool detected = m_detected.ContainsKey(deviceId);
            JalnotorBaseCommandResponse response = new JalnotorBaseCommandResponse
            {
                CommandRequestId = requestId,
                CommandResponse = detected ? command : "",
                Error = detected ? StandIn.Error(ErrorServiceHandlerBase.ERR_OK, request)
                                 : StandIn.Error(ErrorServiceHandlerBase.ERR_INVALID_OBJECT, request, $"Device {deviceId} not detected"),
            };
            m_sessions.Log(request.ClientId, $"command {requestId} to {deviceId}: {(detected ? command : "device not detected")}");
            if (state.ResponseStreams.Count == 0)
            {
                state.PendingResponses.Add(response);
            }
            foreach (Channel<JalnotorBaseCommandResponse> stream in state.ResponseStreams)
            {
                stream.Writer.TryWrite(response);
            }
        }

        public override async Task StartListeningToCommandResponses(JalnotorInputBaseRequest request, IServerStreamWriter<JalnotorBaseCommandResponse> responseStream, ServerCallContext context)
        {
            uint code = m_sessions.Check(request);
            if (code != ErrorServiceHandlerBase.ERR_OK)
            {
                await responseStream.WriteAsync(new JalnotorBaseCommandResponse { Error = StandIn.Error(code, request) });
                return;
            }
            Channel<JalnotorBaseCommandResponse> channel = Channel.CreateUnbounded<JalnotorBaseCommandResponse>();
            lock (m_lock)
            {
                ClientState state = client(request);
                state.PendingResponses.ForEach(r => channel.Writer.TryWrite(r));
                state.PendingResponses.Clear();
                state.ResponseStreams.Add(channel);
            }
            await relay(channel, responseStream, context);
            lock (m_lock) client(request).ResponseStreams.Remove(channel);
        }

        public override Task<JalnotorError> StopListeningToCommandResponses(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            uint code = m_sessions.Check(request);
            if (code == ErrorServiceHandlerBase.ERR_OK)
            {
                lock (m_lock) close(client(request).ResponseStreams);
            }
            return Task.FromResult(StandIn.Error(code, request));
        }

        public override Task<AcquisitionSessionInfos> GetSessionInfo(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            return Task.FromResult(new AcquisitionSessionInfos());
        }

        public override Task<JalnotorMicroserviceInfos> GetServiceStatus(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            return Task.FromResult(status(request));
        }

        private JalnotorMicroserviceInfos status(JalnotorInputBaseRequest request)
        {
            lock (m_lock)
            {
                return new JalnotorMicroserviceInfos
                {
                    ServiceName = m_technology,
                    ServiceVersion = "stand-in",
                    ProtoVersion = JalnotorGrpcConstants.GetVersion(),
                    TargetOS = Environment.OSVersion.Platform.ToString(),
                    ConnectorName = Path.GetFileName(m_devicesFile),
                    DebugMode = m_debugMode,
                    Status = m_acquisitionTimer != null ? ConnectorStatus.ConnectorScanning : ConnectorStatus.Pending,
                    Error = StandIn.Error(m_sessions.Check(request), request),
                };
            }
        }

        public override Task<JalnotorMicroserviceInfos> ConfigureService(ConfigureServiceRequest request, ServerCallContext context)
        {
            if (m_sessions.Check(request.BaseRequest) == ErrorServiceHandlerBase.ERR_OK)
            {
                lock (m_lock) m_debugMode = request.DebugMode;
            }
            return Task.FromResult(status(request.BaseRequest));
        }

        public override Task<JalnotorBaseDetectedDevicesResponse> GetAllDetectedDevices(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            JalnotorBaseDetectedDevicesResponse response = new JalnotorBaseDetectedDevicesResponse();
            if (m_sessions.Check(request) == ErrorServiceHandlerBase.ERR_OK)
            {
                lock (m_lock) response.Devices.AddRange(m_detected.Values.Select(d => d.Clone()));
            }
            return Task.FromResult(response);
        }

        public override Task<JalnotorGetLogsResponse> GetLogs(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            return Task.FromResult(m_sessions.GetLogs(request));
        }
    }
}
