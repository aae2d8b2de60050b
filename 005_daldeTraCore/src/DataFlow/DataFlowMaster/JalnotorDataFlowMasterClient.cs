/*
 * Wraps the gRPC client of the data-flow master service so callers get plain response objects and
 * uint error codes instead of exceptions. Calls build a request that carries GetBaseRequest, send
 * it, copy any server error text into m_strLastErrorMessage and convert the reply; most thrown
 * exceptions go to HandleClientException, whose code becomes the result, or null is returned for
 * object results. The client keeps m_BaseMicroservicesIds, the ids the server returned when base
 * microservices were added. Several requests are checked against that list, and requests given no
 * id list target all of it. Streaming runs on separately started threads that raise evDataReceived
 * and evCommandResponseReceived for each message, and the long-term handler list decides which
 * subscribers the Unhook methods keep.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Grpc.Core;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using JalnotorSoftwareCommon.Error;
using JalnotorDataFlowMaster;
using JalnotorCommon;
using JalnotorDataFlowBase;
using ZalriTix.TorbeRa.Interoperability;
using daldeTra.Core.Common;
using daldeTra.Core.DataFlow.DataFlowBase.Models.ApiCallObjects;
using daldeTra.Core.DataFlow.Common;
using daldeTra.Core.DataFlow.DataFlowMaster.Models.ApiCallObjects;
using daldeTra.Core.DataFlow.DataFlowMaster.Models;



namespace daldeTra.Core.DataFlow.DataFlowMaster
{
    /// <summary>
    /// Members such as m_GrpcClient, m_Channel, m_strLastErrorMessage, CheckClientInitialization,
    /// GetBaseRequest and HandleClientException are not declared in this class, so they come from
    /// JalnotorGrpcClientBase.
    /// </summary>
    public class JalnotorDataFlowMasterClient : JalnotorGrpcClientBase, IJalnotorDataFlowMasterClient
    {

        /// <summary>
        /// Typed view of m_GrpcClient. The as cast yields null when m_GrpcClient is null, as it is
        /// after a failed channel test in CreateGrpcClient. A call through it then throws
        /// NullReferenceException, and the calling method's catch passes that to
        /// HandleClientException.
        /// </summary>
        protected JalnotorDataFlowMasterService.JalnotorDataFlowMasterServiceClient DataFlowMasterClient { get { return (m_GrpcClient as JalnotorDataFlowMasterService.JalnotorDataFlowMasterServiceClient); } }


        //! Ids of the Base microservices added to the Master
        private readonly List<string> m_BaseMicroservicesIds = new List<string>();
        /// <summary>
        /// Read-only wrapper over the live list, so callers see later additions and removals but
        /// cannot change the list themselves.
        /// </summary>
        public ReadOnlyCollection<string> BaseMicroservicesIds { get { return m_BaseMicroservicesIds.AsReadOnly(); } }

        //! Event used to notice that a buffer was acquired from a recorder and refactored
        public event DataReceivedEventHandler evDataReceived = null;

        //! Event used to notice that a command response was received
        public event CommandResponseReceivedEventHandler evCommandResponseReceived = null;

        /// <summary>
        /// Holds handlers marked as long-term for both the data event and the command-response
        /// event. Adding to this list does not subscribe a handler to either event; it only records
        /// which methods UnhookDataReceivedEventHandlers and
        /// UnhookCommandResponseReceivedEventHandlers must leave attached.
        /// </summary>
        private List<Delegate> m_LongTermEventHandlers = new List<Delegate>();



        public JalnotorDataFlowMasterClient() : base()
        {
        }

        public JalnotorDataFlowMasterClient(string clientId)
            : base(clientId)
        {
        }

        /// <summary>
        /// Receives the result of a channel test, and only ERR_OK creates the stub on m_Channel.
        /// Any other value leaves m_GrpcClient null, so later calls fail inside their own try
        /// blocks rather than here.
        /// </summary>
        protected override void CreateGrpcClient(uint channelTestResult)
        {
            if (channelTestResult == (uint)ErrorServiceHandlerBase.ERR_OK)
                m_GrpcClient = new JalnotorDataFlowMasterService.JalnotorDataFlowMasterServiceClient(m_Channel);
            else
                m_GrpcClient = null;
        }



        #region HANDLING EVENTS : for interfacing between this assembly and services using it

        /// <summary>
        /// Contains uses delegate equality (same method and same target), so registering the same
        /// handler twice keeps one entry. The handler is not attached to evDataReceived; attaching
        /// it is still a separate += on the event.
        /// </summary>
        public void AddLongTermDataReceivedEventHandler(Action<object, DataReceivedEventArgs> eventHandler)
        {
            if (!m_LongTermEventHandlers.Contains(eventHandler))
                m_LongTermEventHandlers.Add(eventHandler);
        }
        /// <summary>
        /// Removing an unknown handler does nothing. After removal, this handler's method is no
        /// longer kept by UnhookDataReceivedEventHandlers unless another entry in the list has the
        /// same method.
        /// </summary>
        public void RemoveLongTermDataReceivedEventHandler(Action<object, DataReceivedEventArgs> eventHandler)
        {
            if (m_LongTermEventHandlers.Contains(eventHandler))
                m_LongTermEventHandlers.Remove(eventHandler);
        }

        /// <summary>
        /// Follows the same rules as the data variant: duplicates are ignored, and the handler is
        /// only marked, not subscribed to evCommandResponseReceived. It is stored in the same list
        /// as the data handlers.
        /// </summary>
        public void AddLongTermCmdResponseReceivedEventHandler(Action<object, CommandResponseReceivedEventArgs> eventHandler)
        {
            if (!m_LongTermEventHandlers.Contains(eventHandler))
                m_LongTermEventHandlers.Add(eventHandler);
        }
        /// <summary>
        /// After removal, UnhookCommandResponseReceivedEventHandlers no longer keeps subscribers
        /// that use this handler's method.
        /// </summary>
        public void RemoveLongTermCmdResponseReceivedEventHandler(Action<object, CommandResponseReceivedEventArgs> eventHandler)
        {
            if (m_LongTermEventHandlers.Contains(eventHandler))
                m_LongTermEventHandlers.Remove(eventHandler);
        }


        #endregion
        














        //
        // ADDING & REMOVING BASE SERVICE INSTANCES TO BE HANDLED BY MASTER
        //
        #region MICROSERVICE BASE ADDING & REMOVING


        private JalnotorBaseMicroserviceAddRequest GenerateAddServiceRequest(string hostname, uint port, string login, string password, string microserviceName = "")
        {
            // check input parameters for exceptions
            if (string.IsNullOrEmpty(hostname))
                throw new JalnotorSoftwareCommonException(601u);

            // Checks run in the order hostname, port, login, password, and the first failure
            // throws its own error code, so no request is sent. The callers' catch blocks pass the
            // exception to HandleClientException. Port 0 is the only port value rejected, and
            // microserviceName may be empty.
            if (port == 0)
                throw new JalnotorSoftwareCommonException(4u);

            if (string.IsNullOrEmpty(login))
                throw new JalnotorSoftwareCommonException(7u);

            if (string.IsNullOrEmpty(password))
                throw new JalnotorSoftwareCommonException(15u);


            // build the grpc Request object
            JalnotorBaseMicroserviceAddRequest grpcRequest = new JalnotorBaseMicroserviceAddRequest() {
                BaseRequest = GetBaseRequest(),
                MicroserviceInfos = new JalnotorMicroserviceItem() { Hostname = hostname, Port = port, Login = login, Password = password, MicroserviceUsername = microserviceName }
            };

            return grpcRequest;
        }

        /// <summary>
        /// Unpacks the config object into the explicit-parameter overload. A null serviceInfos
        /// throws NullReferenceException here, outside any try block, so the exception reaches the
        /// caller instead of becoming an error code.
        /// </summary>
        public MasterApiResponse_AddMicroserviceBase AddBaseMicroservice(MasterApi_MicroserviceBaseConfig serviceInfos)
        {
            return AddBaseMicroservice(serviceInfos.Hostname, serviceInfos.Port, serviceInfos.Login, serviceInfos.Password, serviceInfos.Name);
        }
        /// <summary>
        /// Uses the same unpacking as the synchronous overload. A null serviceInfos throws before
        /// anything is awaited, so the returned task is faulted instead of holding an error
        /// response.
        /// </summary>
        public async Task<MasterApiResponse_AddMicroserviceBase> AddBaseMicroserviceAsync(MasterApi_MicroserviceBaseConfig serviceInfos)
        { 
            return await AddBaseMicroserviceAsync(serviceInfos.Hostname, serviceInfos.Port, serviceInfos.Login, serviceInfos.Password, serviceInfos.Name);
        }


        /// <summary>
        /// The steps run in order: the client is ensured first, then the parameters are validated,
        /// then the server is called. Only a successful reply with a non-empty id changes
        /// m_BaseMicroservicesIds. Example: if the server answers ERR_OK with id "b1" on two calls,
        /// the first call adds "b1" and the second finds it and adds nothing; both responses carry
        /// MicroserviceId "b1".
        /// </summary>
        public MasterApiResponse_AddMicroserviceBase AddBaseMicroservice(string hostname, uint port, string login, string password, string microserviceName = "")
        {
            MasterApiResponse_AddMicroserviceBase response;

            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();
               

                // Build the request to send
                JalnotorBaseMicroserviceAddRequest request = GenerateAddServiceRequest(hostname, port, login, password, microserviceName);


                //Make the gRPC call to the server.
                JalnotorBaseMicroserviceAddResponse grpcResponse = DataFlowMasterClient.AddBaseMicroservice(request);


                // manage errors
                string microserviceId = string.Empty;

                // On a server error only the message text is stored. The id list is left as it
                // was, and MicroserviceId stays empty while ErrorCode carries the server's code.
                if (grpcResponse.Error.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcResponse.Error.LastErrorMessage + " " + grpcResponse.Error.LastExceptionMessage;
                }
                else
                {
                    // An ERR_OK reply with an empty id gives a response with ErrorCode ERR_OK and
                    // an empty MicroserviceId, and nothing is recorded locally.
                    if (!string.IsNullOrEmpty(grpcResponse.MicroserviceInfos.MicroserviceId))
                    {
                        // Keeps the list free of duplicates, so RemoveAllBaseMicroservices sends
                        // only one removal per id.
                        if (!m_BaseMicroservicesIds.Contains(grpcResponse.MicroserviceInfos.MicroserviceId))
                            m_BaseMicroservicesIds.Add(grpcResponse.MicroserviceInfos.MicroserviceId);

                        microserviceId = grpcResponse.MicroserviceInfos.MicroserviceId;
                    }
                }


                // ErrorCode is copied from the server on both paths, so callers tell the outcome
                // apart by ErrorCode, not by whether MicroserviceId is empty.
                response = new MasterApiResponse_AddMicroserviceBase()
                {
                    ErrorCode = grpcResponse.Error.Error,
                    MicroserviceId = microserviceId
                };
            }
            catch (Exception ex)
            {
                // Any exception ends here, whether it comes from validation, client setup or the
                // call itself. The response then has only ErrorCode set; MicroserviceId is not
                // assigned.
                uint errorCode = HandleClientException(ex);
                response = new MasterApiResponse_AddMicroserviceBase()
                {
                    ErrorCode = errorCode
                };
            }


            return response;
        }

        /// <summary>
        /// Mirrors AddBaseMicroservice step for step, with the gRPC call awaited.
        /// </summary>
        public async Task<MasterApiResponse_AddMicroserviceBase> AddBaseMicroserviceAsync(string hostname, uint port, string login, string password, string microserviceName = "")
        {
            MasterApiResponse_AddMicroserviceBase response;

            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                // Build the request to send
                JalnotorBaseMicroserviceAddRequest request = GenerateAddServiceRequest(hostname, port, login, password, microserviceName);


                //Make the gRPC call to the server.
                JalnotorBaseMicroserviceAddResponse grpcResponse = await DataFlowMasterClient.AddBaseMicroserviceAsync(request);


                // manage errors
                string microserviceId = string.Empty;

                if (grpcResponse.Error.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcResponse.Error.LastErrorMessage + " " + grpcResponse.Error.LastExceptionMessage;
                }
                else
                {
                    if (!string.IsNullOrEmpty(grpcResponse.MicroserviceInfos.MicroserviceId))
                    {
                        if (!m_BaseMicroservicesIds.Contains(grpcResponse.MicroserviceInfos.MicroserviceId))
                            m_BaseMicroservicesIds.Add(grpcResponse.MicroserviceInfos.MicroserviceId);

                        microserviceId = grpcResponse.MicroserviceInfos.MicroserviceId;
                    }
                }


                response = new MasterApiResponse_AddMicroserviceBase()
                {
                    ErrorCode = grpcResponse.Error.Error,
                    MicroserviceId = microserviceId
                };
            }
            catch (Exception ex)
            {
                // Exceptions thrown before the await, such as validation or client-setup failures,
                // are also caught here because they occur inside the try block.
                uint errorCode = HandleClientException(ex);
                response = new MasterApiResponse_AddMicroserviceBase()
                {
                    ErrorCode = errorCode
                };
            }


            return response;
        }








        /// <summary>
        /// Shared by the info requests and the log requests. The id must be non-empty and must be
        /// one this instance recorded in AddBaseMicroservice. An id added by another client, or one
        /// already removed here, is rejected before any server call.
        /// </summary>
        private JalnotorBaseMicroserviceGetInfosRequest GenerateGetInfosRequest(string microserviceId)
        {
            // check input parameters for exceptions
            if (string.IsNullOrEmpty(microserviceId))
                throw new JalnotorSoftwareCommonException(1209u);

            if (!m_BaseMicroservicesIds.Contains(microserviceId))
                throw new JalnotorSoftwareCommonException(1200u);


            // build the grpc Request object
            JalnotorBaseMicroserviceGetInfosRequest grpcRequest = new JalnotorBaseMicroserviceGetInfosRequest
            {
                BaseRequest = GetBaseRequest(),
                MicroserviceId = microserviceId
            };

            return grpcRequest;
        }

        /// <summary>
        /// Makes no CheckClientInitialization call of its own before using DataFlowMasterClient,
        /// unlike the add methods.
        /// </summary>
        public MasterApiResponse_GetBaseMicroservicesInfos GetBaseMicroservicesInfos(string microserviceId)
        {
            MasterApiResponse_GetBaseMicroservicesInfos response;

            try
            { 
                // Build and generate the request to send
                JalnotorBaseMicroserviceGetInfosRequest request = GenerateGetInfosRequest(microserviceId);

                //Make the gRPC call to the server.
                JalnotorBaseMicroserviceGetInfosResponse grpcResponse = DataFlowMasterClient.GetBaseMicroservicesInfos(request);


                // manage errors
                if (grpcResponse.Error.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcResponse.Error.LastErrorMessage + " " + grpcResponse.Error.LastExceptionMessage;
                }

                // The reply is converted whatever its error code. The error details reach the
                // caller only through what FromGrpc copies and through m_strLastErrorMessage.
                response = MasterApiResponse_GetBaseMicroservicesInfos.FromGrpc(grpcResponse);
            }
            catch (Exception ex)
            {
                // Covers both a locally rejected id and a transport failure. The response then
                // carries only HandleClientException's code.
                uint errorCode = HandleClientException(ex);
                response = new MasterApiResponse_GetBaseMicroservicesInfos()
                {
                    ErrorCode = errorCode
                };
            }

            return response;
        }

        /// <summary>
        /// Awaited twin of GetBaseMicroservicesInfos, with the same id checks and the same
        /// conversion.
        /// </summary>
        public async Task<MasterApiResponse_GetBaseMicroservicesInfos> GetBaseMicroservicesInfosAsync(string microserviceId)
        {
            MasterApiResponse_GetBaseMicroservicesInfos response;

            try
            {
                // Build and generate the request to send
                JalnotorBaseMicroserviceGetInfosRequest request = GenerateGetInfosRequest(microserviceId);

                //Make the gRPC call to the server.
                JalnotorBaseMicroserviceGetInfosResponse grpcResponse = await DataFlowMasterClient.GetBaseMicroservicesInfosAsync(request);


                // manage errors
                if (grpcResponse.Error.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcResponse.Error.LastErrorMessage + " " + grpcResponse.Error.LastExceptionMessage;
                }

                response = MasterApiResponse_GetBaseMicroservicesInfos.FromGrpc(grpcResponse);
            }
            catch (Exception ex)
            {
                uint errorCode = HandleClientException(ex);
                response = new MasterApiResponse_GetBaseMicroservicesInfos()
                {
                    ErrorCode = errorCode
                };
            }

            return response;
        }





        /// <summary>
        /// Only checks that the id is non-empty. Unlike the info and configure requests, it does
        /// not require the id to be in m_BaseMicroservicesIds, so an id unknown locally is still
        /// sent to the server.
        /// </summary>
        private JalnotorBaseMicroserviceRemoveRequest GenerateRemoveServiceRequest(string microserviceId)
        {
            // check input parameters for exceptions
            if (string.IsNullOrEmpty(microserviceId))
                throw new JalnotorSoftwareCommonException(1209u);


            // build the grpc Request object
            JalnotorBaseMicroserviceRemoveRequest grpcRequest = new JalnotorBaseMicroserviceRemoveRequest
            {
                BaseRequest = GetBaseRequest(),
                MicroserviceId = microserviceId
            };

            return grpcRequest;
        }


        /// <summary>
        /// Returns the server's code directly. The local id is dropped only on ERR_OK, so after a
        /// failed removal the id stays listed and RemoveAllBaseMicroservices will try it again on
        /// its next run. Removing an id the list does not hold has no effect, because List.Remove
        /// just returns false.
        /// </summary>
        public uint RemoveMicroserviceBase(string microserviceId)
        {
            try
            {
                // Build the grpc call to run
                JalnotorBaseMicroserviceRemoveRequest request = GenerateRemoveServiceRequest(microserviceId);


                //Make the gRPC call to the server.
                JalnotorError grpcReponse = DataFlowMasterClient.RemoveBaseMicroservice(request);


                // manage errors
                if (grpcReponse.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcReponse.LastErrorMessage + " " + grpcReponse.LastExceptionMessage;
                }
                else
                {
                    m_BaseMicroservicesIds.Remove(microserviceId);
                }


                return grpcReponse.Error;
            }
            catch (Exception ex)
            {
                // Both an empty id and a failed call end here and return HandleClientException's
                // code, with the id list unchanged.
                return HandleClientException(ex);
            }
        }

        /// <summary>
        /// Awaited twin of RemoveMicroserviceBase. It follows the same rule: the id leaves the
        /// local list only when the server answers ERR_OK.
        /// </summary>
        public async Task<uint> RemoveMicroserviceBaseAsync(string microserviceId)
        {
            try
            {
                // Build the grpc call to run
                JalnotorBaseMicroserviceRemoveRequest request = GenerateRemoveServiceRequest(microserviceId);


                //Make the gRPC call to the server.
                JalnotorError grpcReponse = await DataFlowMasterClient.RemoveBaseMicroserviceAsync(request);


                // manage errors
                if (grpcReponse.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcReponse.LastErrorMessage + " " + grpcReponse.LastExceptionMessage;
                }
                else
                {
                    m_BaseMicroservicesIds.Remove(microserviceId);
                }


                return grpcReponse.Error;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }



        /// <summary>
        /// Iterates over a ToArray copy because each successful RemoveMicroserviceBase removes from
        /// m_BaseMicroservicesIds, and changing a List during foreach would throw
        /// InvalidOperationException. Return codes are ignored, so one failure does not stop the
        /// rest. Example: with ids a, b and c where b fails, a and c are removed and only b remains
        /// listed.
        /// </summary>
        public void RemoveAllBaseMicroservices()
        {
            foreach (string microserviceId in m_BaseMicroservicesIds.ToArray())
            {
                RemoveMicroserviceBase(microserviceId);
            }
        }

        /// <summary>
        /// Awaits each removal in turn, so the ids are removed one at a time in list order rather
        /// than in parallel. The same copy rule and the same ignoring of error codes apply.
        /// </summary>
        public async Task RemoveAllBaseMicroservicesAsync()
        {
            foreach (string microserviceId in m_BaseMicroservicesIds.ToArray())
            {
                await RemoveMicroserviceBaseAsync(microserviceId);
            }
        }


        #endregion





        //
        //IMPLEMENTING REQUESTS OF THE MASTER SERVICE
        //

        #region MICROSERVICE BASE REQUESTS IMPLEMENTATION
        ////////////////////////////////////////////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////////
        //
        // THESE ARE METHODS USED TO OPERATE THE MASTER DATAFLOW
        //
        //
        #region INFOS AND CONFIGURATION

        private JalnotorBaseMicroserviceConfigureRequest GenerateConfigureRequest(string microserviceId, bool debugMode)
        {
            // check input parameters for exceptions
            if (string.IsNullOrEmpty(microserviceId))
                throw new JalnotorSoftwareCommonException(1209u);

            // As with the info request, configuration is refused for ids this instance did not
            // record. The debugMode flag is passed on as given.
            if (!m_BaseMicroservicesIds.Contains(microserviceId))
                throw new JalnotorSoftwareCommonException(1200u);


            // Build the grpc Request
            JalnotorBaseMicroserviceConfigureRequest grpcRequest = new JalnotorBaseMicroserviceConfigureRequest
            {
                BaseRequest = GetBaseRequest(),
                MicroserviceId = microserviceId,
                DebugMode = debugMode
            };

            return grpcRequest;
        }


        /// <summary>
        /// Returns the converted MicroserviceInfos even when the server reports an error, so a
        /// non-null result does not by itself mean success. Null means an exception was handled;
        /// the code HandleClientException returns is discarded.
        /// </summary>
        public BaseApiResponse_ServiceStatus ConfigureBaseMicroservices(string microserviceId, bool debugMode)
        {
            try
            {
                // Build the grpc call to run
                JalnotorBaseMicroserviceConfigureRequest request = GenerateConfigureRequest(microserviceId, debugMode);


                //Make the gRPC call to the server.
                JalnotorBaseMicroserviceConfigureResponse grpcReponse = DataFlowMasterClient.ConfigureBaseMicroservice(request);


                // manage errors
                if (grpcReponse.Error.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcReponse.Error.LastErrorMessage + " " + grpcReponse.Error.LastExceptionMessage;
                }


                return BaseApiResponse_ServiceStatus.FromGrpc(grpcReponse.MicroserviceInfos);
            }
            catch (Exception ex)
            {
                 HandleClientException(ex);
                return null;
            }
        }

        /// <summary>
        /// Awaited twin of ConfigureBaseMicroservices, with the same rule: a result even on a
        /// server error, and null only after a handled exception.
        /// </summary>
        public async Task<BaseApiResponse_ServiceStatus> ConfigureBaseMicroservicesAsync(string microserviceId, bool debugMode)
        {
            try
            {
                // Build the grpc call to run
                JalnotorBaseMicroserviceConfigureRequest request = GenerateConfigureRequest(microserviceId, debugMode);


                //Make the gRPC call to the server.
                JalnotorBaseMicroserviceConfigureResponse grpcReponse = await DataFlowMasterClient.ConfigureBaseMicroserviceAsync(request);


                // manage errors
                if (grpcReponse.Error.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcReponse.Error.LastErrorMessage + " " + grpcReponse.Error.LastExceptionMessage;
                }


                return BaseApiResponse_ServiceStatus.FromGrpc(grpcReponse.MicroserviceInfos);
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return null;
            }
        }


        #endregion INFOS AND CONFIGURATION



        #region STREAM DATA

        /// <summary>
        /// BuildMaster produces the request from the builder, and BaseRequest is then overwritten,
        /// so any value the builder placed there is replaced by this client's own. A null builder
        /// throws NullReferenceException inside the try and comes back as an error response.
        /// </summary>
        public MasterApiResponse_MasterDataAcquisition StartDataAcquisition(StartDataAcquisitionBuilder acquisitionRequestBuilder)
        {
            MasterApiResponse_MasterDataAcquisition response;

            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                // Build the grpc Request object
                JalnotorMasterStartAcquisitionRequest masterAcquisitionRequest = acquisitionRequestBuilder.BuildMaster();
                masterAcquisitionRequest.BaseRequest = GetBaseRequest();

                JalnotorMasterAcquisitionResponse grpcResponse = DataFlowMasterClient.StartDataAcquisition(masterAcquisitionRequest);



                // manage errors
                if (grpcResponse.GeneralError.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    // Only GeneralError is inspected here; everything else the reply holds is left
                    // to FromGrpc.
                    m_strLastErrorMessage = grpcResponse.GeneralError.LastErrorMessage + " " + grpcResponse.GeneralError.LastExceptionMessage;
                }



                response = MasterApiResponse_MasterDataAcquisition.FromGrpc(grpcResponse);
            }
            catch (Exception ex)
            {
                uint errorCode = HandleClientException(ex);
                response = new MasterApiResponse_MasterDataAcquisition()
                {
                    ErrorCode = errorCode
                };
            }



            return response;
        }

        /// <summary>
        /// Awaited twin of the builder overload, with the same build-then-stamp order.
        /// </summary>
        public async Task<MasterApiResponse_MasterDataAcquisition> StartDataAcquisitionAsync(StartDataAcquisitionBuilder acquisitionRequestBuilder)
        {
            MasterApiResponse_MasterDataAcquisition response;

            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                // Build the grpc Request object
                JalnotorMasterStartAcquisitionRequest masterAcquisitionRequest = acquisitionRequestBuilder.BuildMaster();
                masterAcquisitionRequest.BaseRequest = GetBaseRequest();

                JalnotorMasterAcquisitionResponse grpcResponse = await DataFlowMasterClient.StartDataAcquisitionAsync(masterAcquisitionRequest);



                // manage errors
                if (grpcResponse.GeneralError.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcResponse.GeneralError.LastErrorMessage + " " + grpcResponse.GeneralError.LastExceptionMessage;
                }



                response = MasterApiResponse_MasterDataAcquisition.FromGrpc(grpcResponse);
            }
            catch (Exception ex)
            {
                uint errorCode = HandleClientException(ex);
                response = new MasterApiResponse_MasterDataAcquisition()
                {
                    ErrorCode = errorCode
                };
            }



            return response;
        }







        /// <summary>
        /// Takes a ready request and writes this client's BaseRequest into it, so the caller's
        /// object is modified. If the same object is reused later, it still carries that
        /// BaseRequest until it is overwritten again.
        /// </summary>
        public MasterApiResponse_MasterDataAcquisition StartDataAcquisition(JalnotorMasterStartAcquisitionRequest masterAcquisitionRequest)
        {
            MasterApiResponse_MasterDataAcquisition response;

            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                // Build the grpc Request object
                masterAcquisitionRequest.BaseRequest = GetBaseRequest();

                JalnotorMasterAcquisitionResponse grpcResponse = DataFlowMasterClient.StartDataAcquisition(masterAcquisitionRequest);



                // manage errors
                if (grpcResponse.GeneralError.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcResponse.GeneralError.LastErrorMessage + " " + grpcResponse.GeneralError.LastExceptionMessage;
                }



                response = MasterApiResponse_MasterDataAcquisition.FromGrpc(grpcResponse);
            }
            catch (Exception ex)
            {
                uint errorCode = HandleClientException(ex);
                response = new MasterApiResponse_MasterDataAcquisition()
                {
                    ErrorCode = errorCode
                };
            }



            return response;
        }

        /// <summary>
        /// Awaited twin of the request-object overload; it also changes the caller's request before
        /// sending it.
        /// </summary>
        public async Task<MasterApiResponse_MasterDataAcquisition> StartDataAcquisitionAsync(JalnotorMasterStartAcquisitionRequest masterAcquisitionRequest)
        {
            MasterApiResponse_MasterDataAcquisition response;

            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                // Build the grpc Request object
                masterAcquisitionRequest.BaseRequest = GetBaseRequest();

                JalnotorMasterAcquisitionResponse grpcResponse = await DataFlowMasterClient.StartDataAcquisitionAsync(masterAcquisitionRequest);



                // manage errors
                if (grpcResponse.GeneralError.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcResponse.GeneralError.LastErrorMessage + " " + grpcResponse.GeneralError.LastExceptionMessage;
                }



                response = MasterApiResponse_MasterDataAcquisition.FromGrpc(grpcResponse);
            }
            catch (Exception ex)
            {
                uint errorCode = HandleClientException(ex);
                response = new MasterApiResponse_MasterDataAcquisition()
                {
                    ErrorCode = errorCode
                };
            }



            return response;
        }






        /// <summary>
        /// A null list means every id recorded locally, while an empty list stays empty, so the
        /// request then names no microservice at all. Example: with recorded ids a and b, null
        /// sends [a, b], an empty list sends [], and [c] sends [c] even though c was never
        /// recorded.
        /// </summary>
        private JalnotorMasterStopAcquisitionRequest GenerateStopAcquisitionRequest(List<string> microserviceIds = null)
        {
            // build the grpc Request object
            JalnotorMasterStopAcquisitionRequest grpcRequest = new JalnotorMasterStopAcquisitionRequest()
            {
                BaseRequest = GetBaseRequest(),
            };

            if (microserviceIds != null)
                grpcRequest.MicroserviceIds.AddRange(microserviceIds);
            else
                grpcRequest.MicroserviceIds.AddRange(m_BaseMicroservicesIds);

            return grpcRequest;
        }

        /// <summary>
        /// The target list is built from the current m_BaseMicroservicesIds at call time, and this
        /// method makes no CheckClientInitialization call.
        /// </summary>
        public MasterApiResponse_MasterDataAcquisition StopDataAcquisition(List<string> microserviceIds = null)
        {
            MasterApiResponse_MasterDataAcquisition response;

            try
            {
                // Build and generate the request to send
                JalnotorMasterStopAcquisitionRequest request = GenerateStopAcquisitionRequest(microserviceIds);


                //Make the gRPC call to the server.
                JalnotorMasterAcquisitionResponse grpcResponse = DataFlowMasterClient.StopDataAcquisition(request);

                // manage errors
                if (grpcResponse.GeneralError.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcResponse.GeneralError.LastErrorMessage + " " + grpcResponse.GeneralError.LastExceptionMessage;
                }


                response = MasterApiResponse_MasterDataAcquisition.FromGrpc(grpcResponse);
            }
            catch (Exception ex)
            {
                uint errorCode = HandleClientException(ex);
                response = new MasterApiResponse_MasterDataAcquisition()
                {
                    ErrorCode = errorCode
                };
            }


            return response;
        }

        /// <summary>
        /// Awaited twin of StopDataAcquisition, with the same null-versus-empty target rule.
        /// </summary>
        public async Task<MasterApiResponse_MasterDataAcquisition> StopDataAcquisitionAsync(List<string> microserviceIds = null)
        {
            MasterApiResponse_MasterDataAcquisition response;

            try
            {
                // Build and generate the request to send
                JalnotorMasterStopAcquisitionRequest request = GenerateStopAcquisitionRequest(microserviceIds);


                //Make the gRPC call to the server.
                JalnotorMasterAcquisitionResponse grpcResponse = await DataFlowMasterClient.StopDataAcquisitionAsync(request);

                // manage errors
                if (grpcResponse.GeneralError.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcResponse.GeneralError.LastErrorMessage + " " + grpcResponse.GeneralError.LastExceptionMessage;
                }


                response = MasterApiResponse_MasterDataAcquisition.FromGrpc(grpcResponse);
            }
            catch (Exception ex)
            {
                uint errorCode = HandleClientException(ex);
                response = new MasterApiResponse_MasterDataAcquisition()
                {
                    ErrorCode = errorCode
                };
            }


            return response;
        }








        /// <summary>
        /// Follows the same null-versus-empty rule as the stop request. GetLastDevices and
        /// GetAllDetectedDevices both use it.
        /// </summary>
        private JalnotorMasterGetAcquisitionRequest GenerateGetAcquisitionRequest(List<string> microserviceIds = null)
        {
            // build the grpc Request object
            JalnotorMasterGetAcquisitionRequest grpcRequest = new JalnotorMasterGetAcquisitionRequest()
            {
                BaseRequest = GetBaseRequest(),
            };

            if (microserviceIds != null)
                grpcRequest.MicroserviceIds.AddRange(microserviceIds);
            else
                grpcRequest.MicroserviceIds.AddRange(m_BaseMicroservicesIds);


            return grpcRequest;
        }


        /// <summary>
        /// Each JSON string becomes a JalnotorBaseData through fromJson, and entries for which
        /// fromJson returns false are skipped, so the list can be shorter than AcquiredDevicesJson.
        /// A server error still yields a list, possibly empty; null is returned only after a
        /// handled exception.
        /// </summary>
        public List<JalnotorBaseData> GetLastDevices(List<string> microserviceIds = null)
        {
            try
            {
                // Build the grpc Request
                JalnotorMasterGetAcquisitionRequest request = GenerateGetAcquisitionRequest(microserviceIds);


                //Make the gRPC call to the server.
                JalnotorAcquiredDevices deviceResponse = DataFlowMasterClient.GetLastDevices(request);


                // manage errors
                if (deviceResponse.Error.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = deviceResponse.Error.LastErrorMessage + " " + deviceResponse.Error.LastExceptionMessage;
                }


                // Handle result
                List<JalnotorBaseData> devices = new List<JalnotorBaseData>();
                foreach (string deviceJson in deviceResponse.AcquiredDevicesJson)
                {
                    JalnotorBaseData device = new JalnotorBaseData();
                    if (device.fromJson(deviceJson))
                        devices.Add(device);
                }


                return devices;
            }
            catch (Exception ex)
            {
                 HandleClientException(ex);
                return null;
            }
        }

        /// <summary>
        /// Unlike the synchronous version, each string goes through the JalnotorBaseData
        /// constructor with no check per entry. If the constructor throws for any entry, the whole
        /// call returns null instead of a partial list.
        /// </summary>
        public async Task<List<JalnotorBaseData>> GetLastDevicesAsync(List<string> microserviceIds = null)
        {          
            try
            {
                // Build the grpc Request
                JalnotorMasterGetAcquisitionRequest request = GenerateGetAcquisitionRequest(microserviceIds);


                //Make the gRPC call to the server.
                JalnotorAcquiredDevices deviceResponse = await DataFlowMasterClient.GetLastDevicesAsync(request);


                // manage errors
                if (deviceResponse.Error.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = deviceResponse.Error.LastErrorMessage + " " + deviceResponse.Error.LastExceptionMessage;
                }


                // Handle result
                List<JalnotorBaseData> devices = new List<JalnotorBaseData>();
                foreach (string deviceJson in deviceResponse.AcquiredDevicesJson)
                {
                    devices.Add(new JalnotorBaseData(deviceJson));
                }


                return devices;
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return null;
            }
        }








        /// <summary>
        /// Building the request and stamping it happen on the caller's thread before the new thread
        /// starts. A builder failure or a client-setup failure therefore returns
        /// HandleClientException's code at once. Each call starts its own thread and its own
        /// stream.
        /// </summary>
        public uint StartDataStreaming(StartDataAcquisitionBuilder acquisitionRequestBuilder)
        {
            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                // Build the grpc Request object
                JalnotorMasterStartAcquisitionRequest masterAcquisitionRequest = acquisitionRequestBuilder.BuildMaster();
                masterAcquisitionRequest.BaseRequest = GetBaseRequest();


                // Run the streaming on a thread
                Thread threadStream = new Thread(new ParameterizedThreadStart(StreamData));
                // The stream's success or failure is not in the return value. ERR_OK here only
                // means the thread was started, and later stream errors arrive only as
                // evDataReceived events or through HandleClientException.
                threadStream.Start(masterAcquisitionRequest);


                return (uint)ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        /// <summary>
        /// Writes BaseRequest into the caller's request object and hands that same object to the
        /// streaming thread. The thread reads the object when it opens the stream, which may happen
        /// after this method has returned.
        /// </summary>
        public uint StartDataStreaming(JalnotorMasterStartAcquisitionRequest masterAcquisitionRequest)
        {
            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                // Build the grpc Request object
                masterAcquisitionRequest.BaseRequest = GetBaseRequest();


                // Run the streaming on a thread
                Thread threadStream = new Thread(new ParameterizedThreadStart(StreamData));
                threadStream.Start(masterAcquisitionRequest);


                return (uint)ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }


        //! Streaming method running on a thread
        private async void StreamData(object request)
        {
            try
            {
                // The thread passes its argument as object. Anything other than a
                // JalnotorMasterStartAcquisitionRequest, null included, makes the method return
                // without opening a stream or reporting anything.
                if (request is JalnotorMasterStartAcquisitionRequest masterAcquisitionRequest)
                {

                    // The token source is local and never cancelled, so MoveNext ends only when
                    // the server completes the stream or the call fails; a failure goes to the
                    // outer catch. Because the method is async void, the thread started for it
                    // finishes at the first await that does not complete at once, and the loop
                    // then continues on thread-pool continuations.
                    CancellationTokenSource tokenSource = new CancellationTokenSource();


                    // Leaving the using block disposes the call, which releases the server stream
                    // whether the loop ended normally or through an exception.
                    using (var serverStream = DataFlowMasterClient.StartDataStreaming(masterAcquisitionRequest))
                    {
                        // While the client doesn't reject the stream and the server doesn't send the end, keep the stream opened
                        while (await serverStream.ResponseStream.MoveNext(tokenSource.Token))
                        {
                            JalnotorAcquiredDevice acquiredDevice = serverStream.ResponseStream.Current;

                            // Manage errors
                            if (acquiredDevice.Error == null)
                                acquiredDevice.Error = new JalnotorError() { Error = (uint)ErrorServiceHandlerBase.ERR_OK };


                            // A reply with no Error was treated as ERR_OK just above. An OK reply
                            // with empty JSON raises no event at all. A reply that is not OK
                            // raises evDataReceived with null data, so subscribers see the error
                            // code and message.
                            if (acquiredDevice.Error.Error == (uint)ErrorServiceHandlerBase.ERR_OK)
                            {
                                if (!string.IsNullOrEmpty(acquiredDevice.AcquiredDeviceJson))
                                {

                                    // Convert the tag Json to the corresponding Tag
                                    try
                                    {
                                        // If the constructor cannot handle the JSON, it throws
                                        // here and the inner catch swallows the exception, so that
                                        // one item is dropped and the loop goes on. An exception
                                        // thrown by a subscriber of evDataReceived is swallowed
                                        // the same way.
                                        JalnotorBaseData data = new JalnotorBaseData(acquiredDevice.AcquiredDeviceJson);

                                        // Send the event to listening services
                                        evDataReceived?.Invoke(this, new DataReceivedEventArgs(data, acquiredDevice.Error.Error, acquiredDevice.Error.LastErrorMessage));
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                            else
                            {
                                // Send the event to listening services
                                evDataReceived?.Invoke(this, new DataReceivedEventArgs(null, acquiredDevice.Error.Error, acquiredDevice.Error.LastErrorMessage));
                            }


                            // Attendre avant la prochaine réception.
                            Thread.Sleep(10);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors that end the stream, such as a failed call or a broken connection, are
                // reported only through HandleClientException. No event tells subscribers that
                // streaming stopped.
                HandleClientException(ex);
            }

            return;
        }







        /// <summary>
        /// Sends only a stop request to the server. It does not touch the local streaming thread,
        /// whose loop ends when the server completes the stream or the call fails.
        /// </summary>
        public MasterApiResponse_MasterDataAcquisition StopDataStreaming()
        {
            MasterApiResponse_MasterDataAcquisition response;

            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();

                //Make the gRPC call to the server.
                JalnotorMasterAcquisitionResponse grpcResponse = DataFlowMasterClient.StopDataStreaming(GetBaseRequest());

                // manage errors
                if (grpcResponse.GeneralError.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcResponse.GeneralError.LastErrorMessage + " " + grpcResponse.GeneralError.LastExceptionMessage;
                }

                response = MasterApiResponse_MasterDataAcquisition.FromGrpc(grpcResponse);
            }
            catch (Exception ex)
            {
                uint errorCode = HandleClientException(ex);
                response = new MasterApiResponse_MasterDataAcquisition()
                {
                    ErrorCode = errorCode
                };
            }

            return response;
        }

        /// <summary>
        /// Awaited twin of StopDataStreaming. It likewise sends no signal to the local streaming
        /// thread.
        /// </summary>
        public async Task<MasterApiResponse_MasterDataAcquisition> StopDataStreamingAsync()
        {
            MasterApiResponse_MasterDataAcquisition response;

            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();

                //Make the gRPC call to the server.
                JalnotorMasterAcquisitionResponse grpcResponse = await DataFlowMasterClient.StopDataStreamingAsync(GetBaseRequest());

                // manage errors
                if (grpcResponse.GeneralError.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcResponse.GeneralError.LastErrorMessage + " " + grpcResponse.GeneralError.LastExceptionMessage;
                }

                response = MasterApiResponse_MasterDataAcquisition.FromGrpc(grpcResponse);
            }
            catch (Exception ex)
            {
                uint errorCode = HandleClientException(ex);
                response = new MasterApiResponse_MasterDataAcquisition()
                {
                    ErrorCode = errorCode
                };
            }

            return response;
        }


        #endregion STREAM DATA


        #region ACQUISITION COMMANDS

        /// <summary>
        /// Starts a thread that opens the command-response stream, and returns ERR_OK without
        /// waiting for it. A failure to open the stream is reported only through
        /// HandleClientException on that thread.
        /// </summary>
        public uint StartListeningToCommandResponses()
        {
            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                // Run the streaming on a thread
                Thread threadStream = new Thread(StreamCommandsReponses);
                threadStream.Start();

                return (uint)ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }


        //! Streaming method running on a thread
        private async void StreamCommandsReponses()
        {
            try
            {
                // As in StreamData, the local token source is never cancelled, so the loop runs
                // until the server ends the stream or an error occurs.
                CancellationTokenSource tokenSource = new CancellationTokenSource();


                // Each message is wrapped unchanged in CommandResponseReceivedEventArgs. Unlike
                // the data stream, there is no try block per item, so an exception thrown by a
                // subscriber ends the loop through the outer catch and closes the stream.
                using (var serverStream = DataFlowMasterClient.StartListeningToCommandResponses(GetBaseRequest()))
                {
                    // While the client doesn't reject the stream and the server doesn't send the end, keep the stream opened
                    while (await serverStream.ResponseStream.MoveNext(tokenSource.Token))
                    {
                        // Send the event to listening services
                        evCommandResponseReceived?.Invoke(this, new CommandResponseReceivedEventArgs(serverStream.ResponseStream.Current));
                    }
                }
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
            }

            return;
        }





        /// <summary>
        /// Only sends the stop request. The listening thread has no local stop signal and leaves
        /// its loop only when the stream completes or fails.
        /// </summary>
        public uint StopListeningToCommandResponses()
        {
            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();

                //Make the gRPC call to the server.
                JalnotorError grpcReponse = DataFlowMasterClient.StopListeningToCommandResponses(GetBaseRequest());

                // manage errors
                if (grpcReponse.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                    m_strLastErrorMessage = grpcReponse.LastErrorMessage + " " + grpcReponse.LastExceptionMessage;

                return grpcReponse.Error;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        /// <summary>
        /// Awaited twin of StopListeningToCommandResponses, returning the server's code or
        /// HandleClientException's code.
        /// </summary>
        public async Task<uint> StopListeningToCommandResponsesAsync()
        {
            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();

                //Make the gRPC call to the server.
                JalnotorError grpcReponse = await DataFlowMasterClient.StopListeningToCommandResponsesAsync(GetBaseRequest());

                // manage errors
                if (grpcReponse.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                    m_strLastErrorMessage = grpcReponse.LastErrorMessage + " " + grpcReponse.LastExceptionMessage;

                return grpcReponse.Error;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }






        /// <summary>
        /// BuildMaster supplies the commands, then BaseRequest is overwritten and the targets are
        /// appended. A null list targets every recorded id and an empty list targets none. AddRange
        /// appends to any targets the builder already placed in TargetMicroserviceIds rather than
        /// replacing them.
        /// </summary>
        private JalnotorMasterCommandsRequest GenerateSendCommandsRequest(DataflowCommandsBuilder requestBuilder, List<string> microserviceIds = null)
        {
            JalnotorMasterCommandsRequest grpcRequest = requestBuilder.BuildMaster();
            grpcRequest.BaseRequest = GetBaseRequest();

            if (microserviceIds != null)
                grpcRequest.TargetMicroserviceIds.AddRange(microserviceIds);
            else
                grpcRequest.TargetMicroserviceIds.AddRange(m_BaseMicroservicesIds);

            return grpcRequest;
        }

        /// <summary>
        /// The request is built inside the try, so a null builder or a failed BuildMaster returns
        /// HandleClientException's code instead of throwing.
        /// </summary>
        public uint SendCommands(DataflowCommandsBuilder requestBuilder, List<string> microserviceIds = null)
        {
            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                // Build the gRPC Request object
                JalnotorMasterCommandsRequest grpcRequest = GenerateSendCommandsRequest(requestBuilder, microserviceIds);


                //Make the gRPC call to the server.
                JalnotorError grpcReponse = DataFlowMasterClient.SendCommands(grpcRequest);


                // manage errors
                if (grpcReponse.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                    m_strLastErrorMessage = grpcReponse.LastErrorMessage + " " + grpcReponse.LastExceptionMessage;

                return grpcReponse.Error;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        /// <summary>
        /// Awaited twin of SendCommands, with the same target rules and the same return codes.
        /// </summary>
        public async Task<uint> SendCommandsAsync(DataflowCommandsBuilder requestBuilder, List<string> microserviceIds = null)
        {
            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                // Build the gRPC Request object
                JalnotorMasterCommandsRequest grpcRequest = GenerateSendCommandsRequest(requestBuilder, microserviceIds);


                //Make the gRPC call to the server.
                JalnotorError grpcReponse = await DataFlowMasterClient.SendCommandsAsync(grpcRequest);


                // manage errors
                if (grpcReponse.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                    m_strLastErrorMessage = grpcReponse.LastErrorMessage + " " + grpcReponse.LastExceptionMessage;

                return grpcReponse.Error;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }


        /// <summary>
        /// Uses the same target rules as GetLastDevices. Null is returned only after a handled
        /// exception, while a server error still returns the converted reply.
        /// </summary>
        public MasterApiResponse_GetAllDetectedDevices GetAllDetectedDevices(List<string> microserviceIds = null)
        {
            try
            {
                // Build the grpc Request object
                JalnotorMasterGetAcquisitionRequest request = GenerateGetAcquisitionRequest(microserviceIds);


                //Make the gRPC call to the server.
                JalnotorMasterDetectedDevicesResponse grpcResponse = DataFlowMasterClient.GetAllDetectedDevices(request);


                // manage errors
                if (grpcResponse.Error.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcResponse.Error.LastErrorMessage + " " + grpcResponse.Error.LastExceptionMessage;
                }


                return MasterApiResponse_GetAllDetectedDevices.FromGrpc(grpcResponse);
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return null;
            }
        }

        /// <summary>
        /// Awaited twin of GetAllDetectedDevices.
        /// </summary>
        public async Task<MasterApiResponse_GetAllDetectedDevices> GetAllDetectedDevicesAsync(List<string> microserviceIds = null)
        {
            try
            {
                // Build the grpc Request object
                JalnotorMasterGetAcquisitionRequest request = GenerateGetAcquisitionRequest(microserviceIds);


                //Make the gRPC call to the server.
                JalnotorMasterDetectedDevicesResponse grpcResponse = await DataFlowMasterClient.GetAllDetectedDevicesAsync(request);


                // manage errors
                if (grpcResponse.Error.Error != (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = grpcResponse.Error.LastErrorMessage + " " + grpcResponse.Error.LastExceptionMessage;
                }


                return MasterApiResponse_GetAllDetectedDevices.FromGrpc(grpcResponse);
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return null;
            }
        }


        #endregion ACQUISITION COMMANDS


        #region LOGS

        /// <summary>
        /// No error code is inspected and m_strLastErrorMessage is not set; the status is converted
        /// as received. Null means an exception was handled.
        /// </summary>
        public BaseApiResponse_ServiceStatus GetMasterStatus()
        {
            try
            {
                //Make the gRPC call to the server.
                JalnotorMicroserviceInfos status = DataFlowMasterClient.GetMasterStatus(GetBaseRequest());

                return BaseApiResponse_ServiceStatus.FromGrpc(status);
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return null;
            }
        }

        /// <summary>
        /// Awaited twin of GetMasterStatus, with no error-code check either.
        /// </summary>
        public async Task<BaseApiResponse_ServiceStatus> GetMasterStatusAsync()
        {
            try
            {
                //Make the gRPC call to the server.
                JalnotorMicroserviceInfos status = await DataFlowMasterClient.GetMasterStatusAsync(GetBaseRequest());

                return BaseApiResponse_ServiceStatus.FromGrpc(status);
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return null;
            }
        }




        /// <summary>
        /// Validation goes through GenerateGetInfosRequest, so only locally recorded ids are
        /// accepted. Logs are converted only on ERR_OK. On a server error the method returns null
        /// and stores the text getErrorMessage gives for the code, not the server's own message
        /// strings as the other calls do.
        /// </summary>
        public BaseApiResponse_GetLogs GetBaseLogs(string microserviceId)
        {
            BaseApiResponse_GetLogs logs = null;

            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                // Build the grpc Request object
                JalnotorBaseMicroserviceGetInfosRequest grpcRequest = GenerateGetInfosRequest(microserviceId);


                //Make the gRPC call to the server.
                JalnotorGetLogsResponse logsResponse = DataFlowMasterClient.GetBaseLogs(grpcRequest);

                if (logsResponse.Error.Error == (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    logs = BaseApiResponse_GetLogs.FromGrpc(logsResponse);
                }
                else
                {
                    m_strLastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(logsResponse.Error.Error);
                }
            }
            catch (Exception ex)
            {
                 HandleClientException(ex);
                return null;
            }

            return logs;
        }

        /// <summary>
        /// Awaited twin of GetBaseLogs, with the same id check and the same null result on a server
        /// error.
        /// </summary>
        public async Task<BaseApiResponse_GetLogs> GetBaseLogsAsync(string microserviceId)
        {
            BaseApiResponse_GetLogs logs = null;

            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                // Build the grpc Request object
                JalnotorBaseMicroserviceGetInfosRequest grpcRequest = GenerateGetInfosRequest(microserviceId);


                //Make the gRPC call to the server.
                JalnotorGetLogsResponse logsResponse = await DataFlowMasterClient.GetBaseLogsAsync(grpcRequest);

                if (logsResponse.Error.Error == (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    logs = BaseApiResponse_GetLogs.FromGrpc(logsResponse);
                }
                else
                {
                    m_strLastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(logsResponse.Error.Error);
                }
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return null;
            }

            return logs;
        }







        /// <summary>
        /// Follows the same conversion and error rules as GetBaseLogs, but with no id check,
        /// because the request is just the base request.
        /// </summary>
        public BaseApiResponse_GetLogs GetMasterLogs()
        {
            BaseApiResponse_GetLogs logs = null;

            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                //Make the gRPC call to the server.
                JalnotorGetLogsResponse logsResponse = DataFlowMasterClient.GetMasterLogs(GetBaseRequest());

                if (logsResponse.Error.Error == (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    logs = BaseApiResponse_GetLogs.FromGrpc(logsResponse);
                }
                else
                {
                    m_strLastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(logsResponse.Error.Error);
                }
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return null;
            }

            return logs;
        }

        /// <summary>
        /// Awaited twin of GetMasterLogs.
        /// </summary>
        public async Task<BaseApiResponse_GetLogs> GetMasterLogsAsync()
        {
            BaseApiResponse_GetLogs logs = null;

            try
            {
                // Check if grcp Client is instantiated, or else instantiate it.
                CheckClientInitialization();


                //Make the gRPC call to the server.
                JalnotorGetLogsResponse logsResponse = await DataFlowMasterClient.GetMasterLogsAsync(GetBaseRequest());

                if (logsResponse.Error.Error == (uint)ErrorServiceHandlerBase.ERR_OK)
                {
                    logs = BaseApiResponse_GetLogs.FromGrpc(logsResponse);
                }
                else
                {
                    m_strLastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(logsResponse.Error.Error);
                }
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return null;
            }

            return logs;
        }



        /// <summary>
        /// Removes from evDataReceived every subscriber whose method is not among the long-term
        /// handlers, and keeps the rest. The invocation list is a snapshot taken before the loop,
        /// so unsubscribing while looping does not change the array being walked.
        /// </summary>
        public void UnhookDataReceivedEventHandlers()
        {
            // With no subscribers there is nothing to do, and calling GetInvocationList on a null
            // delegate would throw.
            if (evDataReceived == null)
                return;

            Delegate[] invokedList = evDataReceived.GetInvocationList();

            for (int i = 0; i < invokedList.Length; i++)
            {
                Delegate eventHandler = invokedList[i];
                // Matching uses Method alone and ignores the target. Example: with subscribers
                // A.OnData, B.OnData and C.OnLog, where A.OnData is long-term, A.OnData and
                // B.OnData stay attached and C.OnLog is removed.
                if (!m_LongTermEventHandlers.Any(handler => handler.Method == eventHandler.Method))
                    evDataReceived -= (DataReceivedEventHandler)eventHandler;
            }
        }

        /// <summary>
        /// Applies the same rule to evCommandResponseReceived, checking against the same shared
        /// long-term list and comparing only the Method.
        /// </summary>
        public void UnhookCommandResponseReceivedEventHandlers()
        {
            if (evCommandResponseReceived == null)
                return;

            Delegate[] invokedList = evCommandResponseReceived.GetInvocationList();

            for (int i = 0; i < invokedList.Length; i++)
            {
                Delegate eventHandler = invokedList[i];
                if (!m_LongTermEventHandlers.Any(handler => handler.Method == eventHandler.Method))
                    evCommandResponseReceived -= (CommandResponseReceivedEventHandler)eventHandler;
            }
        }

        #endregion LOGS


        #endregion MICROSERVICE BASE REQUESTS IMPLEMENTATION
    }
}
