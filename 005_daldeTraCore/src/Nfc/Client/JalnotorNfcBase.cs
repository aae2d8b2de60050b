/*
 * Wraps the NFC gRPC service so callers can connect and disconnect a reader, read and write tag
 * data as JSON, lock a tag, and fetch the service's status and log. CreateGrpcClient builds the
 * typed client over the inherited channel once the channel test has passed. Every other method
 * first checks that client through NfcClient, so CreateGrpcClient must have succeeded before any
 * call reaches the service. Each call builds its request around GetBaseRequest and sends it
 * synchronously. The reply's error then becomes a uint code, a returned value or a text in
 * m_strLastErrorMessage, and the way failures surface differs per method, as noted on each.
 */
using System;

using Grpc.Core;

using JalnotorSoftwareCommon.Error;
using daldeTra.Core.Nfc.Interfaces;

// GRPC Proto
using JalnotorCommon;
using JalnotorNfc;
using System.Collections.Generic;

namespace daldeTra.Core.Nfc.Client
{
    public class JalnotorNfcBase : JalnotorGrpcClientBase, INfcBaseClient
    {
        #region Properties
        /// <summary>
        /// Yields null both when no client was created and when m_GrpcClient holds some other
        /// client type, because the cast uses as. Every method treats null as not connected.
        /// </summary>
        private JalnotorNfcService.JalnotorNfcServiceClient NfcClient
        {
            get { return m_GrpcClient as JalnotorNfcService.JalnotorNfcServiceClient; }
        }
        public event NfcDataReceivedEventHandler eNfcDataReceived = null;
        #endregion

        #region Abstract class's implementation
        protected override void CreateGrpcClient(uint channelTestResult)
        {
            // On a failed channel test the message for that code is kept and the client cleared,
            // so each later call stops at its null check instead of using a client over a bad
            // channel.
            if (channelTestResult == ErrorServiceHandlerBase.ERR_OK)
                m_GrpcClient = new JalnotorNfcService.JalnotorNfcServiceClient(m_Channel);
            else
            {
                m_strLastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(channelTestResult);
                m_GrpcClient = null;
            }
        }
        #endregion

        #region Other methods
        #region Connect and disconnect
        /// <summary>
        /// Returns the error code from the service's reply, ERR_CLIENT_NOT_CONNECTED without a
        /// client, or the code HandleClientException gives for a thrown exception. DisconnectReader
        /// follows the same pattern.
        /// </summary>
        public uint ConnectReader()
        {
            // Check for Microservice connection
            if (NfcClient == null)
                return (ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

            uint communicationResult = ErrorServiceHandlerBase.ERR_OK;
            try
            {
                JalnotorInputBaseRequest baseRequest = GetBaseRequest();
                JalnotorError reply = NfcClient.ConnectReader(baseRequest);
                communicationResult = reply.Error;
            }
            catch (Exception ex)
            {
                communicationResult = HandleClientException(ex);
            }

            return communicationResult;
        }

        public uint DisconnectReader()
        {
            // Check for Microservice connection
            if (NfcClient == null)
                return (ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

            uint communicationResult = ErrorServiceHandlerBase.ERR_OK;
            try
            {
                JalnotorInputBaseRequest baseRequest = GetBaseRequest();
                JalnotorError reply = NfcClient.DisconnectReader(baseRequest);
                communicationResult = reply.Error;
            }
            catch (Exception ex)
            {
                communicationResult = HandleClientException(ex);
            }

            return communicationResult;
        }
        #endregion

        #region Microservice methods
        /// <summary>
        /// Return the current microservice status
        /// </summary>
        public JalnotorNfcMicroserviceStatus GetStatusService()
        {
            // Never throws. A missing client yields a status whose LastError carries
            // ERR_CLIENT_NOT_CONNECTED and its message, and any exception yields a status built
            // from that exception.
            try
            {
                JalnotorNfcMicroserviceStatus serviceStatus = new JalnotorNfcMicroserviceStatus();
                // Check for Microservice connection
                if (NfcClient == null)
                {
                    serviceStatus.LastError = new JalnotorError();
                    serviceStatus.LastError.Error = (uint)(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
                    serviceStatus.LastError.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(serviceStatus.LastError.Error);
                    return serviceStatus;
                }

                JalnotorInputBaseRequest baseRequest = GetBaseRequest();
                serviceStatus = NfcClient.GetServiceStatus(baseRequest);

                return serviceStatus;
            }
            catch (Exception ex)
            {
                uint communicationResult = HandleClientException(ex);
                // LastExceptionMessage falls back to an empty string when there is no inner
                // exception. Error holds the code HandleClientException returns.
                return new JalnotorNfcMicroserviceStatus { LastError = new JalnotorError { LastErrorMessage = ex.Message, LastExceptionMessage = (ex.InnerException == null ? string.Empty : ex.InnerException.Message), Error = communicationResult } };
            }
        }

        /// <summary>
        /// Read a tag
        /// </summary>
        public string ReadTag()
        {
            // Check for Microservice connection
            if (NfcClient == null)
                throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

            // Unlike the other calls, a missing client throws instead of returning a code. Every
            // failure after that returns null, so callers must read m_strLastErrorMessage to learn
            // why, and exceptions here bypass HandleClientException.
            uint communicationResult = ErrorServiceHandlerBase.ERR_OK;
            try
            {
                JalnotorInputBaseRequest baseRequest = GetBaseRequest();
                JalnotorNfcDataResult reply = NfcClient.ReadData(baseRequest);
                if (reply.Error.Error == ErrorServiceHandlerBase.ERR_OK)
                {
                    return reply.Json;
                }
                else
                {
                    // The service's LastErrorMessage is preferred. Only when it is null or empty
                    // is LastExceptionMessage stored, and that may itself be empty.
                    m_strLastErrorMessage = (string.IsNullOrEmpty(reply.Error.LastErrorMessage) ? reply.Error.LastExceptionMessage : reply.Error.LastErrorMessage);
                    return null;
                }
            }
            catch (Exception ex)
            {
                m_strLastErrorMessage = "Unknown exception: " + ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Write a tag
        /// </summary>
        public uint WriteTag(string configuration)
        {
            // Check for Microservice connection
            if (NfcClient == null)
                return (ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

            try
            {
                JalnotorNfcData nfcData = new JalnotorNfcData();
                nfcData.Request = GetBaseRequest();
                // The configuration string is sent unchanged as JsonRaw. The returned code is the
                // service's own, and its message is stored only when that code is not ERR_OK.
                nfcData.JsonRaw = configuration;

                JalnotorError reply = NfcClient.WriteData(nfcData);
                if (reply.Error != ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = (string.IsNullOrEmpty(reply.LastErrorMessage) ? reply.LastExceptionMessage : reply.LastErrorMessage);
                }
                return (reply.Error);
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }
        /// <summary>
        /// Lock an Nfc
        /// </summary>
        public uint LockNfc(bool lockNfc, string password, string pack)
        {
            // Check for Microservice connection
            if (NfcClient == null)
                return (ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);
            
            try
            {
                JalnotorLockRequest nfcLockData = new JalnotorLockRequest();
                nfcLockData.Request = GetBaseRequest();
                nfcLockData.LockNfc = lockNfc;
                nfcLockData.Pass = password;
                nfcLockData.Pack = pack;
                // The lock flag, password and pack are passed through as given. Failure reporting
                // matches WriteTag.
                JalnotorError reply = NfcClient.LockNfc(nfcLockData);
                if (reply.Error != ErrorServiceHandlerBase.ERR_OK)
                {
                    m_strLastErrorMessage = (string.IsNullOrEmpty(reply.LastErrorMessage) ? reply.LastExceptionMessage : reply.LastErrorMessage);
                }
                return (reply.Error);
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }
        #endregion

        #region Debug
        /// <summary>
        /// Functions to get log informations from Microservice
        /// </summary>
        /// <param name="num_last_values_desired">Number of last values required (negative value = all log informations)</param>
        /// <returns>List strings of log descriptions</returns>
        public List<string> GetLogInformations(int num_last_values_desired = -1)
        {
            List<string> log = new List<string>();
            // The not-connected throw sits inside this try, so it is caught below and the method
            // returns an empty list rather than throwing.
            try
            {
                // Check for Microservice connection
                if (NfcClient == null)
                    throw new JalnotorSoftwareCommonException(ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED);

                JalnotorLogRequest request = new JalnotorLogRequest();
                request.BaseRequest = GetBaseRequest();
                // A negative count asks for all entries with MaxLogValues 0. Otherwise the count
                // is sent as the cap: 5 gives AllValuesRequired false and MaxLogValues 5, and 0
                // gives false and 0.
                request.AllValuesRequired = (num_last_values_desired < 0);
                request.MaxLogValues = (uint) (num_last_values_desired < 0 ? 0 : num_last_values_desired);

                JalnotorLogResponse reply = NfcClient.GetLogInformations(request);
                if (reply.Error.Error == 0u)
                {
                    foreach (string entry in reply.LogValues)
                    {
                        log.Add(entry);
                    }
                }
                else
                {
                    // A service error is reported as a single log line holding the numeric code,
                    // so the caller receives that line in place of log entries.
                    log.Add(string.Format("[JalnotorNfcClient][GetLogInformations]\tCalling the function GetLog from Nfc Server return with error code : {0}", reply.Error.Error));

                }
                return log;
            }
            catch (Exception ex)
            {
                // The code from HandleClientException is dropped. The list returned is whatever
                // was built before the exception, normally empty.
                HandleClientException(ex);
                return log;
            }
        }
        #endregion
        #endregion
    }
}
