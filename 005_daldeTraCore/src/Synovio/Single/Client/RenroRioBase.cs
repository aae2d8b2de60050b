using System;
using System.Threading;
using System.Threading.Tasks;
using Grpc.Core;
using JalnotorCommon;
using JalnotorSoftwareCommon.Error;
using RenroRio;

namespace daldeTra.Core.Synovio.Single.Client
{
    /// <summary>
    /// Raised with each packet of the Synovio data flow, with the MQTT broker it came through.
    /// </summary>
    public delegate void RenroRioDataReceivedEventHandler(object sender, string brokerhostname, RenroRioDataPacket data);

    /// <summary>
    /// gRPC client of the Synovio data-flow microservice (RenroRioPublicService): session, status,
    /// the data flow of an MQTT broker (raised as evSynovioDataReceived) and downlink commands.
    /// </summary>
    public class RenroRioBase : JalnotorGrpcClientBase
    {
        private RenroRioPublicService.RenroRioPublicServiceClient RenroRioClient => m_GrpcClient as RenroRioPublicService.RenroRioPublicServiceClient;

        private CancellationTokenSource m_DataFlowCancellation = null;

        public event RenroRioDataReceivedEventHandler evSynovioDataReceived;

        protected override void CreateGrpcClient(uint channelTestResult)
        {
            if (channelTestResult == ErrorServiceHandlerBase.ERR_OK)
                m_GrpcClient = new RenroRioPublicService.RenroRioPublicServiceClient(m_Channel);
            else
                m_GrpcClient = null;
        }

        public uint Connect(string hostname, int port)
        {
            return connect(hostname, port);
        }

        public uint Authenticate(string login, string certificate)
        {
            return authenticate(login, certificate);
        }

        public uint Unauthenticate()
        {
            return unauthenticate();
        }

        /// <summary>
        /// The service status, or null when the call failed.
        /// </summary>
        public RenroRioMicroserviceStatus GetServiceStatus()
        {
            try
            {
                CheckClientInitialization();
                return RenroRioClient.GetServiceStatus(GetBaseRequest());
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return null;
            }
        }

        /// <summary>
        /// Opens the data flow of the MQTT broker hostname:port; its packets are raised as
        /// evSynovioDataReceived until StopSynovioDataFlow or until the service closes the flow.
        /// </summary>
        public uint StartSynovioDataFlow(string hostname, int port)
        {
            try
            {
                if (string.IsNullOrEmpty(hostname)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_HOST_ADDRESS);
                if (port <= 0) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PORT_VALUE);
                CheckClientInitialization();
                CancellationTokenSource cancellation = new CancellationTokenSource();
                m_DataFlowCancellation = cancellation;
                AsyncServerStreamingCall<RenroRioDataPacket> call = RenroRioClient.StartSynovioDataFlow(new RenroRioDataRequest
                {
                    Request = GetBaseRequest(),
                    BrokerAddress = hostname,
                    BrokerPort = port
                }, cancellationToken: cancellation.Token);
                Task.Run(() => readDataFlow(call, hostname, cancellation.Token));
                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        private async Task readDataFlow(AsyncServerStreamingCall<RenroRioDataPacket> call, string hostname, CancellationToken token)
        {
            try
            {
                using (call)
                {
                    while (await call.ResponseStream.MoveNext(token))
                    {
                        RenroRioDataPacket packet = call.ResponseStream.Current;
                        // The service ends a flow it refuses or fails with a closing packet.
                        if (packet.CloseStreamingRequest != null && packet.CloseStreamingRequest.CloseSteamingRequiered)
                        {
                            m_strLastErrorMessage = packet.CloseStreamingRequest.Error?.LastErrorMessage;
                            break;
                        }
                        evSynovioDataReceived?.Invoke(this, hostname, packet);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!token.IsCancellationRequested)
                    HandleClientException(ex);
            }
        }

        /// <summary>
        /// Ends the data flow (the service stops it when the call is cancelled).
        /// </summary>
        public uint StopSynovioDataFlow()
        {
            m_DataFlowCancellation?.Cancel();
            m_DataFlowCancellation = null;
            return ErrorServiceHandlerBase.ERR_OK;
        }

        /// <summary>
        /// Sends a command (ASCII text) to the node networkId/address through the MQTT broker; gives
        /// the error code and its message.
        /// </summary>
        public Tuple<uint, string> SendRenroRioCommand(string brokerHostname, uint brokerPort, uint networkId, uint address, uint sourceEndpoint, uint destinationEndpoint, string command)
        {
            try
            {
                CheckClientInitialization();
                JalnotorError error = RenroRioClient.SendRenroRioCommand(new RenroRioSendCommandRequest
                {
                    Request = GetBaseRequest(),
                    BrokerAddress = brokerHostname ?? string.Empty,
                    BrokerPort = (int)brokerPort,
                    NetworkId = networkId,
                    DestinationAddress = address,
                    SourceEndpoint = sourceEndpoint,
                    DestinationEndpoint = destinationEndpoint,
                    Command = command ?? string.Empty
                });
                string message = string.IsNullOrEmpty(error.LastErrorMessage) ? ErrorServiceHandlerBase.getErrorMessage(error.Error) : error.LastErrorMessage;
                return new Tuple<uint, string>(error.Error, message);
            }
            catch (Exception ex)
            {
                uint error = HandleClientException(ex);
                return new Tuple<uint, string>(error, ex.Message);
            }
        }
    }
}
