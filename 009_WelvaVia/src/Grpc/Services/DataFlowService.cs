/*
 * Serves a gRPC API that authenticates clients and relays MQTT data packets to them, reporting
 * every outcome as a numeric error code inside the reply rather than as a gRPC failure. Connect
 * validates the login request and hands back a session id. Every data or command call then checks
 * that session and client id through isSessionAllowed before doing anything else. Packets reach
 * the client in one of two ways: StartSynovioDataFlow streams them from a per-call handler, while
 * StartListening, GetPackets and StopListening share handlers stored in m_RingBuffer under the
 * session id. SendRenroRioCommand opens a short-lived broker connection for each command.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;
using JalnotorAuthentication;
using JalnotorCommon;
using RenroRio;
using JalnotorSoftwareCommon.Error;
using static Google.Protobuf.WellKnownTypes.Empty;
using System.Runtime.InteropServices;
using NorteVo.MQTT;
using jalnotorMicroservicesGrpc.Constant;
using lanlaZa.Controller.Authentication;
using lanlaZa.Error;
using WelvaVia.Controllers;
using System.IO;
using JalnotorSoftwareCommon.Log;

namespace WelvaVia.Grpc.Services
{
    /// <summary>
    /// All RPCs follow the same shape: log entry, check the session, act, catch any exception into
    /// ERR_UNHANDLED_EXCEPTION, log leave. Packet handlers from StartListening are visible only to
    /// later calls that reach this same instance and its m_RingBuffer.
    /// </summary>
    public class DataFlowService : RenroRioPublicService.RenroRioPublicServiceBase
    {
        /// <summary>
        /// Holds the polling-mode handlers by session id. StartListening creates entries,
        /// GetPackets reads them, and StopListening stops and removes them. StartSynovioDataFlow
        /// never touches this buffer.
        /// </summary>
        private readonly RenroRioRingBuffer m_RingBuffer = new RenroRioRingBuffer();
        /// <summary>
        /// Runs two checks in order, entry parameters and then the authentication request, before
        /// asking AuthenticationController for a session. A failure at either check is reported as
        /// ERR_INVALID_REQUEST_OBJECT.
        /// </summary>
        public override Task<JalnotorAuthenticationResponse> Connect(JalnotorAuthenticationRequest authRequest,
           ServerCallContext context)
        {
            RenroRioStateController.getInstance().Logger.add(new LogItem("[ENTER][Connect] Try to connect to the authenticate with service"));
            // This error object is reused and mutated along the way. Whatever code it holds at the
            // end becomes the reply's error.
            JalnotorError error = ErrorHandler.checkEntryParameters(authRequest);
            JalnotorAuthenticationResponse response = new JalnotorAuthenticationResponse();
            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    error = ErrorHandler.checkAuthenticationRequest(authRequest);
                    if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                    {
                        AuthenticationResult authResult = AuthenticationController.getInstance().connectUser(authRequest.Login,
                                                                                               authRequest.Certificate,
                                                                                               authRequest.BaseRequest.ClientId);
                        // On the success path, connectUser's own code replaces ERR_OK, so a
                        // rejected login still returns its specific reason.
                        error.Error = authResult.ErrorCode;
                        // A null session id becomes an empty string because generated protobuf
                        // string properties reject null. On failure the client therefore sees an
                        // empty SessionId.
                        response.SessionId = authResult.SessionId ?? string.Empty;
                    }
                    else
                    {
                        // The specific code from checkAuthenticationRequest is overwritten here,
                        // so the client only learns that the request object was invalid.
                        error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                    }
                }
                else
                {
                    error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception ex)
            {
                RenroRioStateController.getInstance().Logger.add(new LogItem(ex));
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
            }
            // The message is derived from the final code, so it matches whichever branch set it,
            // including the exception branch.
            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            // A clone goes into the response, so the reply does not share this error instance.
            response.Error = error.Clone();
            RenroRioStateController.getInstance().Logger.add(new LogItem(String.Format("[LEAVE][Connect] Error code : {0}", response.Error.Error)));
            return Task.FromResult(response);
        }

        /// <summary>
        /// Checks only the entry parameters, not isSessionAllowed, and returns disconnectUser's
        /// code as is. Unlike Connect, it sets no LastErrorMessage.
        /// </summary>
        public override Task<JalnotorError> Disconnect(JalnotorInputBaseRequest request,
                                                 ServerCallContext context)
        {
            RenroRioStateController.getInstance().Logger.add(new LogItem("[ENTER][Disconnect] Try to disconnect to the authenticate with service"));
            JalnotorError error = ErrorHandler.checkEntryParameters(request);
            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    error.Error = AuthenticationController.getInstance().disconnectUser(request.SessionId);
                }
                else
                {
                    error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception ex)
            {
                RenroRioStateController.getInstance().Logger.add(new LogItem(ex));
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
            }

            RenroRioStateController.getInstance().Logger.add(new LogItem(String.Format("[LEAVE][Disconnect] Error code : {0}", error.Error)));
            return Task.FromResult(error);
        }

        /// <summary>
        /// Server-streaming call: it builds a private handler, polls it until the client cancels,
        /// and writes each packet to the stream. Packets are polled roughly every 100 ms. Denial or
        /// an exception produces a single close-streaming packet from the finally block. Plain
        /// cancellation ends the stream without one.
        /// </summary>
        public override async Task StartSynovioDataFlow(RenroRioDataRequest request,
                                                        IServerStreamWriter<RenroRioDataPacket> responseStream,
                                                        ServerCallContext context)
        {
            RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][StartSynovioDataFlow] Enter"));
            
            RenroRioDatapacketHandler packetHandler = null;
            RenroRioDataPacket errorPacket = null;
            try
            {
                // Both the session id and the client id must be accepted. Any non-OK code takes
                // the denial branch below.
                uint error = AuthenticationController.getInstance().isSessionAllowed(request.Request.SessionId,
                                                                                     request.Request.ClientId);
                if (ErrorServiceHandlerBase.ERR_OK == error)
                {
                    // This handler belongs to this call alone and is never put into m_RingBuffer.
                    // GetPackets and StopListening cannot reach it.
                    packetHandler = new RenroRioDatapacketHandler(new SynovioMqttController(
                                                                    request.BrokerAddress,
                                                                    request.BrokerPort));
                    packetHandler.StartListening();
                    while (!context.CancellationToken.IsCancellationRequested)
                    {
                        // Each pass forwards whatever GetLast() returns. An empty list just leads
                        // to the delay and another pass.
                        List<RenroRioDataPacket> packetList = packetHandler.GetLast();
                        foreach (RenroRioDataPacket packet in packetList)
                        {
                            try
                            {
                                // Writes are awaited one at a time because a gRPC response stream
                                // accepts only one pending write.
                                await responseStream.WriteAsync(packet);
                            }
                            catch (RpcException e)
                            {
                                // A failed write is logged and the loop moves on to the next
                                // packet. The failed packet is not resent.
                                RenroRioStateController.getInstance().Logger.add(new LogItem(String.Format("[DataFlowService][StartSynovioDataFlow] Exception ({0}) while writing packet into stream: status code = {1}. {2} ", e.GetType().Name, e.StatusCode, e.Message), EnuLogLevel.ERROR));
                            }
                            catch (IOException e)
                            {
                                RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][StartSynovioDataFlow] Exception (" + e.GetType().Name + ") while writing packet into stream: " + e.Message + " ", EnuLogLevel.ERROR));
                            }
                        }
                        // The delay is not tied to the cancellation token. A cancel is noticed
                        // only after the current pass and up to 100 ms of waiting.
                        await Task.Delay(100);
                    }
                }
                else
                {
                    RenroRioStateController.getInstance().Logger.add(new LogItem(String.Format("[DataFlowService][StartSynovioDataFlow] Access denied with error code: {0} ({1})",
                                                                                                error,
                                                                                                ErrorServiceHandlerBase.getErrorMessage(error))));
                    // Denial is reported in-band as a packet asking the client to close the
                    // stream, carrying the auth code and its message, rather than as an
                    // RpcException.
                    errorPacket = new RenroRioDataPacket
                    {
                        
                        CloseStreamingRequest = new JalnotorCommon.JalnotorCloseStreamingRequest
                        {
                            CloseSteamingRequiered = true,
                            Error = new JalnotorError
                            {
                                Error = error,
                                LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error)
                            }
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][StartSynovioDataFlow] Unknown exception: " + ex.Message));
                // In this packet the exception text goes into LastExceptionMessage.
                // LastErrorMessage is left unset.
                errorPacket = new RenroRioDataPacket
                {
                    CloseStreamingRequest = new JalnotorCommon.JalnotorCloseStreamingRequest
                    {
                        CloseSteamingRequiered = true,
                        Error = new JalnotorError
                        {
                            Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION,
                            LastExceptionMessage = ex.Message
                        }
                    }
                };
            }
            finally
            {
                // The handler is stopped in every outcome (cancellation, denial or exception), so
                // the broker subscription ends with the call.
                if (null != packetHandler)
                {
                    packetHandler.StopListening();
                }
                if (null != errorPacket)
                {
                    // An exception thrown by this write leaves the method from the finally block,
                    // and the Leave log line is skipped.
                    await responseStream.WriteAsync(errorPacket);
                }
            }
            RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][StartSynovioDataFlow] Leave"));
        }

        /// <summary>
        /// Creates a handler in m_RingBuffer keyed by the session id and starts it. The return
        /// value carries only a code: the handler's start result, the auth denial code, or
        /// ERR_UNHANDLED_EXCEPTION.
        /// </summary>
        public override Task<JalnotorError> StartListening(RenroRioDataRequest request,
                                              ServerCallContext context)
        {
            RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][StartListening] Enter"));
            JalnotorError error = null;
            try
            {
                uint authError = AuthenticationController.getInstance().isSessionAllowed(request.Request.SessionId,
                                                                                        request.Request.ClientId);
                if (ErrorServiceHandlerBase.ERR_OK == authError)
                {
                    RenroRioDatapacketHandler packetHandler = m_RingBuffer.CreatePacketHandler(request.Request.SessionId,
                                                                                                 request.BrokerAddress,
                                                                                                 request.BrokerPort);
                    // The handler's start result is returned as the RPC's error code, with no
                    // message text.
                    uint internalError = packetHandler.StartListening();
                    error = new JalnotorError
                    {
                        Error = internalError
                    };
                }
                else
                {
                    RenroRioStateController.getInstance().Logger.add(new LogItem(String.Format("[DataFlowService][StartListening] Access denied with error code: {0} ({1})",
                                                                                                authError,
                                                                                                ErrorServiceHandlerBase.getErrorMessage(authError))));
                    // The denial code is returned without LastErrorMessage, unlike GetPackets,
                    // which fills it.
                    error = new JalnotorError
                    {
                        Error = authError
                    };
                }
            }
            catch (Exception ex)
            {
                RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][StartListening] Unknown exception: " + ex.Message));
                error = new JalnotorError
                {
                    Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION,
                    LastExceptionMessage = ex.Message
                };
            }
            RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][StartListening] Leave"));
            return Task.FromResult(error);
        }

        /// <summary>
        /// Returns packets from the session's handler in m_RingBuffer, so StartListening must run
        /// first for that session. The reply starts as ERR_OK, and only the failure paths replace
        /// its Error.
        /// </summary>
        public override Task<RenroRioDataPacketsList> GetPackets(RenroRioDataRequest request, ServerCallContext context)
        {
            RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][GetPackets] Enter"));
            RenroRioDataPacketsList packetsList = new RenroRioDataPacketsList
            {
                Error = new JalnotorError
                {
                    Error = ErrorServiceHandlerBase.ERR_OK
                }
            };
            try
            {
                uint error = AuthenticationController.getInstance().isSessionAllowed(request.Request.SessionId,
                                                                                    request.Request.ClientId);
                if (ErrorServiceHandlerBase.ERR_OK == error)
                {
                    RenroRioDatapacketHandler packetHandler = m_RingBuffer.GetPacketHandler(request.Request.SessionId);

                    if (null != packetHandler)
                    {
                        // A positive PacketsCount asks for that many, as in GetLast(10) for a
                        // count of 10. Any other value falls back to the parameterless GetLast().
                        if (request.PacketsCount > 0)
                        {
                            foreach (RenroRioDataPacket packet in packetHandler.GetLast(request.PacketsCount))
                            {
                                packetsList.PacketsList.Add(packet);
                            }
                        }
                        else
                        {
                            foreach (RenroRioDataPacket packet in packetHandler.GetLast())
                            {
                                packetsList.PacketsList.Add(packet);
                            }
                        }
                    }
                    else
                    {
                        // No handler means StartListening was never called for this session on
                        // this buffer, or StopListening already removed it.
                        RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][GetPackets] Could not find packet handler with sessionId " + request.Request.SessionId));
                        // The 48 in the message is a fixed literal. It is not read from any
                        // timeout value in this code.
                        packetsList.Error = new JalnotorError
                        {
                            Error = ErrorServiceHandlerBase.ERR_SYNOVIO_SERVICE_NOT_LISTENING,
                            LastErrorMessage = String.Format("Error: service not listening, or session timed out after {0} hours.", 48)
                        };
                    }
                }
                else
                {
                    RenroRioStateController.getInstance().Logger.add(new LogItem(String.Format("[DataFlowService][GetPackets] Access denied with error code: {0} ({1})",
                                                                                               error,
                                                                                               ErrorServiceHandlerBase.getErrorMessage(error))));
                    // The packet list stays empty on denial. Only the error carries the auth code
                    // and its message.
                    packetsList.Error = new JalnotorError
                    {
                        Error = error,
                        LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error)
                    };
                }
            }
            catch (Exception ex)
            {
                RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][GetPackets] Unknown exception: " + ex.Message));
                packetsList.Error = new JalnotorError
                {
                    Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION,
                    LastExceptionMessage = ex.Message
                };
            }
            RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][GetPackets] Leave"));
            return Task.FromResult(packetsList);
        }

        /// <summary>
        /// Stops the session's handler and then removes it from m_RingBuffer. Stopping first
        /// ensures a handler is never dropped from lookup while still listening.
        /// </summary>
        public override Task<JalnotorError> StopListening(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][StopListening] Enter"));
            JalnotorError error = new JalnotorError();
            try
            {
                uint authError = AuthenticationController.getInstance().isSessionAllowed(request.SessionId,
                                                                                        request.ClientId);
                if (ErrorServiceHandlerBase.ERR_OK == authError)
                {
                    RenroRioDatapacketHandler packetHandler = m_RingBuffer.GetPacketHandler(request.SessionId);

                    if (null != packetHandler)
                    {
                        packetHandler.StopListening();
                        m_RingBuffer.RemovePacketHandler(request.SessionId);
                        error.Error = ErrorServiceHandlerBase.ERR_OK;
                    }
                    else
                    {
                        RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][StopListening] Could not find packet handler with sessionId " + request.SessionId));
                        // The same not-listening code as GetPackets, so a repeated StopListening
                        // for one session returns this error the second time.
                        error.Error = ErrorServiceHandlerBase.ERR_SYNOVIO_SERVICE_NOT_LISTENING;
                        error.LastErrorMessage = String.Format("Error: service not listening, or session timed out after {0} hour.", 48);
                    }
                }
                else
                {
                    RenroRioStateController.getInstance().Logger.add(new LogItem(String.Format("[DataFlowService][StopListening] Access denied with error code: {0} ({1})",
                                                                                                authError,
                                                                                                ErrorServiceHandlerBase.getErrorMessage(authError))));
                    error.Error = authError;
                }
            }
            catch (Exception ex)
            {
                RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][StopListening] Unknown exception: " + ex.Message));
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                error.LastExceptionMessage = ex.Message;
            }
            RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService][StopListening] Leave"));
            return Task.FromResult(error);
        }

        /// <summary>
        /// Opens a fresh broker connection per command, sends the ASCII bytes of Command, and
        /// disconnects in the finally block. It returns ERR_OK, ERR_KO, ERR_INVALID_CREDENTIAL or
        /// ERR_UNHANDLED_EXCEPTION.
        /// </summary>
        public override Task<JalnotorError> SendRenroRioCommand(RenroRioSendCommandRequest sendCommandRequest, ServerCallContext context)
        {
            RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService] Entering SendRenroRioCommand"));
            JalnotorError status = new JalnotorError();
            SynovioMqttController wmc = null;

            try
            {
                uint authError = AuthenticationController.getInstance().isSessionAllowed(sendCommandRequest.Request.SessionId,
                                                                                         sendCommandRequest.Request.ClientId);

                if (ErrorServiceHandlerBase.ERR_OK == authError)
                {
                    // The controller is created only after the session check passes, so wmc stays
                    // null on denial and the finally block skips Disconnect.
                    wmc = new SynovioMqttController(sendCommandRequest.BrokerAddress,
                                                    sendCommandRequest.BrokerPort);
                    wmc.Connect();

                    // Encoding.ASCII replaces each non-ASCII character with '?', so a command such
                    // as "é" is sent as a single '?' byte.
                    if (Synovio.ErrorCode.Ok == wmc.SendData(sendCommandRequest.DestinationAddress,
                                                                        sendCommandRequest.NetworkId,
                                                                        sendCommandRequest.SourceEndpoint,
                                                                        sendCommandRequest.DestinationEndpoint,
                                                                        System.Text.Encoding.ASCII.GetBytes(sendCommandRequest.Command),
                                                                        sendCommandRequest.Qos,
                                                                        sendCommandRequest.RetainMessage))
                    {
                        // Any result other than Synovio.ErrorCode.Ok collapses to ERR_KO, so the
                        // specific send error is not returned to the client.
                        status.Error = ErrorServiceHandlerBase.ERR_OK;
                    }
                    else
                    {
                        status.Error = ErrorServiceHandlerBase.ERR_KO;
                    }
                }
                else
                {
                    // Any denial is reported as ERR_INVALID_CREDENTIAL, replacing the specific
                    // code from isSessionAllowed that other methods return as is.
                    status.Error = ErrorServiceHandlerBase.ERR_INVALID_CREDENTIAL;
                }
                RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService] Leaving SendRenroRioCommand"));
                // The finally block still runs after this return, so the broker connection is
                // closed after the status is built.
                return Task.FromResult(status);
            }
            catch (Exception ex)
            {
                status.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                status.LastExceptionMessage = ex.Message;
                RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService]	Leaving SendRenroRioCommand with exception : " + ex.Message));
                return Task.FromResult(status);
            }
            finally
            {
                if (null != wmc)
                {
                    // Disconnect also runs when SendData failed or threw, as long as the
                    // controller was constructed.
                    wmc.Disconnect();
                }
            }
        }

        /// <summary>
        /// On success only MicroserviceInfos is filled and LastError stays unset. On denial the
        /// reverse holds, and the request's ClientId and RequestId are echoed back in LastError.
        /// </summary>
        public override Task<RenroRioMicroserviceStatus> GetServiceStatus(JalnotorInputBaseRequest request,
                                                                            ServerCallContext context)
        {
            RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService]	Enter in GetServiceStatus"));
            RenroRioMicroserviceStatus status = new RenroRioMicroserviceStatus();
            try
            {
                uint error = AuthenticationController.getInstance().isSessionAllowed(request.SessionId,
                                                                                     request.ClientId);
                if (ErrorServiceHandlerBase.ERR_OK == error)
                {
                    // Version data comes from the service's Version helper and the shared gRPC
                    // constants. TargetOS is the runtime's OS description string.
                    status.MicroserviceInfos = new JalnotorMicroserviceInfos
                    {
                        ServiceVersion = Version.getVersion(),
                        ServiceName = JalnotorGrpcConstants.DEFAULT_SYNOVIO_BASE_NAME,
                        ProtoVersion = JalnotorGrpcConstants.GetVersion(),
                        TargetOS = RuntimeInformation.OSDescription,
                        ConnectorName = "Mqtt Broker Connection"
                    };
                }
                else
                {
                    RenroRioStateController.getInstance().Logger.add(new LogItem(String.Format("[DataFlowService]	Access denied with error code: {0}", error)));
                    status.LastError = new JalnotorError
                    {
                        Error = error,
                        LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error),
                        ClientId = request.ClientId,
                        RequestId = request.RequestId
                    };
                }
            }
            catch (Exception ex)
            {
                // The exception text is written to the console, not to the service logger used
                // everywhere else in this class. It is also returned to the client in
                // LastExceptionMessage.
                Console.WriteLine(ex.Message);
                status.LastError = new JalnotorError { Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION };
                status.LastError.LastExceptionMessage = ex.Message;
            }
            RenroRioStateController.getInstance().Logger.add(new LogItem("[DataFlowService]	Leaving GetServiceStatus"));
            return Task.FromResult(status);
        }
    }
}
