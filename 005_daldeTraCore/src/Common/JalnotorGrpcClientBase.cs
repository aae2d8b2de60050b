using System;
using System.Threading.Tasks;
using Google.Protobuf;
using Grpc.Core;
using JalnotorAuthentication;
using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Log;

namespace JalnotorCommon
{
    /// <summary>
    /// Base of every microservice client: the channel, the generated client made on it by
    /// CreateGrpcClient, the request header (client id, request id, and the session id got at
    /// authentication), and the connect / authenticate calls shared by the services.
    /// </summary>
    public abstract class JalnotorGrpcClientBase
    {
        private const int CHANNEL_TEST_TIMEOUT_SECONDS = 5;

        public string Id { get; }

        protected Channel m_Channel = null;
        protected ClientBase m_GrpcClient = null;
        protected string m_strLastErrorMessage = string.Empty;
        /// <summary>
        /// Session id given by the service at authentication; sent in every request header.
        /// </summary>
        protected string m_strInternalSessionId = string.Empty;

        private string m_strHostname = null;
        private int m_iPort = 0;

        protected JalnotorGrpcClientBase() : this(Guid.NewGuid().ToString())
        {
        }

        protected JalnotorGrpcClientBase(string clientId)
        {
            Id = clientId;
        }

        /// <summary>
        /// Makes the generated client on m_Channel when the channel test gave ERR_OK.
        /// </summary>
        protected abstract void CreateGrpcClient(uint channelTestResult);

        public JalnotorInputBaseRequest GetBaseRequest()
        {
            return new JalnotorInputBaseRequest
            {
                ClientId = Id,
                RequestId = Guid.NewGuid().ToString(),
                SessionId = m_strInternalSessionId ?? string.Empty,
            };
        }

        /// <summary>
        /// Logs the exception and gives its error code: the code of a JalnotorSoftwareCommonException,
        /// ERR_CLIENT_NOT_CONNECTED when the service cannot be reached, else ERR_UNHANDLED_EXCEPTION.
        /// </summary>
        protected uint HandleClientException(Exception ex)
        {
            m_strLastErrorMessage = ex.Message;
            MultiLoggerHandler.Instance.AddLog(Id, new LogItem(ex));
            if (ex is JalnotorSoftwareCommonException jex)
            {
                return jex.ErrorCode;
            }
            if (ex is RpcException rex && rex.StatusCode == StatusCode.Unavailable)
            {
                return ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED;
            }
            return ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
        }

        /// <summary>
        /// Makes the generated client if the channel is open and the client is missing; throws
        /// ERR_CLIENT_NOT_CONNECTED when there is still none.
        /// </summary>
        protected void CheckClientInitialization()
        {
            if (m_GrpcClient == null && m_Channel != null)
            {
                CreateGrpcClient(testChannel());
            }
            if (m_GrpcClient == null)
            {
                throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
            }
        }

        private uint testChannel()
        {
            try
            {
                bool ready = m_Channel.ConnectAsync(DateTime.UtcNow.AddSeconds(CHANNEL_TEST_TIMEOUT_SECONDS)).Wait(TimeSpan.FromSeconds(CHANNEL_TEST_TIMEOUT_SECONDS + 1));
                return ready ? ErrorServiceHandlerBase.ERR_OK : ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED;
            }
            catch (Exception)
            {
                return ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED;
            }
        }

        #region Connection

        /// <summary>
        /// Opens a channel to hostname:port, tests it and makes the generated client. Returns ERR_OK
        /// or the channel test's error.
        /// </summary>
        public uint connect(string hostname, int port)
        {
            try
            {
                if (string.IsNullOrEmpty(hostname)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_HOST_ADDRESS);
                if (port <= 0) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PORT_VALUE);
                closeChannel();
                m_strHostname = hostname;
                m_iPort = port;
                m_Channel = new Channel(hostname, port, ChannelCredentials.Insecure);
                uint result = testChannel();
                CreateGrpcClient(result);
                if (result != ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(result);
                }
                return result;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        public Task<uint> ConnectAsync(string hostname, int port)
        {
            return Task.Run(() => connect(hostname, port));
        }

        /// <summary>
        /// Closes the channel and opens it again on the last host and port.
        /// </summary>
        public uint reconnect()
        {
            if (m_strHostname == null)
            {
                return ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED;
            }
            return connect(m_strHostname, m_iPort);
        }

        public uint disconnect()
        {
            try
            {
                closeChannel();
                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        public Task<uint> DisconnectAsync()
        {
            return Task.Run(() => disconnect());
        }

        public bool isMicroserviceOnline()
        {
            // An idle channel (no call for a while) reconnects at the next call.
            return m_Channel != null && m_GrpcClient != null && (m_Channel.State == ChannelState.Ready || m_Channel.State == ChannelState.Idle);
        }

        private void closeChannel()
        {
            m_GrpcClient = null;
            if (m_Channel != null)
            {
                Channel channel = m_Channel;
                m_Channel = null;
                channel.ShutdownAsync().Wait();
            }
        }

        #endregion

        #region Authentication

        /// <summary>
        /// The service's unary method of that name (every service has Connect and Disconnect).
        /// </summary>
        private Method<TRequest, TResponse> serviceMethod<TRequest, TResponse>(string name, MessageParser<TRequest> requestParser, MessageParser<TResponse> responseParser)
            where TRequest : class, Google.Protobuf.IMessage<TRequest>
            where TResponse : class, Google.Protobuf.IMessage<TResponse>
        {
            // The generated client class is nested in its service class, which holds the descriptor.
            Type serviceType = m_GrpcClient.GetType().DeclaringType;
            var descriptor = (Google.Protobuf.Reflection.ServiceDescriptor)serviceType.GetProperty("Descriptor").GetValue(null);
            return new Method<TRequest, TResponse>(MethodType.Unary, descriptor.FullName, name,
                Marshallers.Create(r => Google.Protobuf.MessageExtensions.ToByteArray(r), requestParser.ParseFrom),
                Marshallers.Create(r => Google.Protobuf.MessageExtensions.ToByteArray(r), responseParser.ParseFrom));
        }

        /// <summary>
        /// Opens a session with the service (its Connect call); the session id it gives is sent in
        /// every later request.
        /// </summary>
        public uint authenticate(string login, string certificate)
        {
            try
            {
                if (string.IsNullOrEmpty(login)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_LOGIN);
                if (string.IsNullOrEmpty(certificate)) throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_INVALID_PASSWORD);
                CheckClientInitialization();
                JalnotorAuthenticationRequest request = new JalnotorAuthenticationRequest { Login = login, Certificate = certificate, BaseRequest = GetBaseRequest() };
                JalnotorAuthenticationResponse response = new DefaultCallInvoker(m_Channel).BlockingUnaryCall(
                    serviceMethod("Connect", JalnotorAuthenticationRequest.Parser, JalnotorAuthenticationResponse.Parser), null, new CallOptions(), request);
                uint error = response.Error?.Error ?? ErrorServiceHandlerBase.ERR_OK;
                if (error == ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strInternalSessionId = response.SessionId;
                }
                else
                {
                    m_strLastErrorMessage = response.Error.LastErrorMessage;
                }
                return error;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        public Task<uint> AuthenticateAsync(string login, string certificate)
        {
            return Task.Run(() => authenticate(login, certificate));
        }

        /// <summary>
        /// Closes the session with the service (its Disconnect call).
        /// </summary>
        public uint unauthenticate()
        {
            try
            {
                CheckClientInitialization();
                JalnotorError response = new DefaultCallInvoker(m_Channel).BlockingUnaryCall(
                    serviceMethod("Disconnect", JalnotorInputBaseRequest.Parser, JalnotorError.Parser), null, new CallOptions(), GetBaseRequest());
                if (response.Error == ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strInternalSessionId = string.Empty;
                }
                else
                {
                    m_strLastErrorMessage = response.LastErrorMessage;
                }
                return response.Error;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        public Task<uint> UnauthenticateAsync()
        {
            return Task.Run(() => unauthenticate());
        }

        #endregion
    }
}
