/*
 * Validates incoming service requests and turns exceptions into numeric error codes. Some checks
 * return a bare uint. Others return a JalnotorError, which also carries the message from
 * ErrorServiceHandlerBase.getErrorMessage and the request's ClientId and RequestId. Most checks
 * call CheckBaseRequest first and return its nonzero code at once, so base codes 18, 19 and 20
 * come before request-specific ones. Zero means the request passed. Some checks are built from
 * others; for example, checkBluetoothMasterScanRequest runs checkEntryParameters, then
 * checkBluetoothScanRequest, then its own check on the target list.
 */
using JalnotorCommon;
using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Log;

using System;

namespace lanlaZa.Error
{
    /// <summary>
    /// Holds only static methods and no state, so the checks can be called in any order.
    /// </summary>
    public class ErrorHandler
    {
        public static uint HandleException(Exception ex)
        {
            // The exception is logged through LoggerHandler's singleton before a code is chosen.
            // The other checks in this class map exceptions without logging them.
            LoggerHandler.getInstance().Logger.add(new LogItem(ex));

            // Exact type match only: a subclass of JalnotorSoftwareCommonException falls to the
            // unhandled code and loses its own ErrorCode.
            if (ex.GetType() == typeof(JalnotorSoftwareCommonException))
            {
                return ((JalnotorSoftwareCommonException)ex).ErrorCode;
            }
            else
            {
                return ErrorServiceHandlerClient.ERR_UNHANDLED_EXCEPTION;
            }
        }

        /// <summary>
        /// Checks the shared base request in a fixed order and returns the first failure: null
        /// gives 18, an empty ClientId gives 19, an empty RequestId gives 20, and otherwise 0. For
        /// example, ClientId "a" with an empty RequestId returns 20.
        /// </summary>
        public static uint CheckBaseRequest(JalnotorInputBaseRequest baseRequest)
        {
            if (baseRequest is null)
            {
                return 18;
            }
            if (string.IsNullOrEmpty(baseRequest.ClientId))
            {
                return 19;
            }
            if (string.IsNullOrEmpty(baseRequest.RequestId))
            {
                return 20;
            }
            return 0;
        }

        /// <summary>
        /// Accepts any object, matches it against the known request types and reads ClientId and
        /// RequestId from whatever wrapper that type carries. Each matching block overwrites the
        /// ids, so if an object matched several types, the last matching block would decide them. A
        /// missing wrapper sets 18. The id check after the blocks also sets 18 when either id is
        /// empty, so an entry of any type not listed here ends with 18.
        /// </summary>
        public static JalnotorError checkEntryParameters(Object entry)
        {
            uint errCode = 0;
            // Filled only for an exception entry or in the catch; it becomes LastExceptionMessage.
            string lastErrorMessage = string.Empty;
            string clientId = string.Empty;
            string requestId = string.Empty;

            try
            {
                if (entry is null)
                {

                    errCode = 6;
                }
                else
                {
                    // The exception's Message is kept for LastExceptionMessage in the result.
                    if (entry is System.Exception ex)
                    {
                        errCode = 2;
                        lastErrorMessage = ex.Message;
                    }
                    // For this type the ids sit on the entry itself rather than in a nested
                    // wrapper.
                    if (entry is JalnotorInputBaseRequest jalnotorBaseRequest)
                    {
                        clientId = jalnotorBaseRequest.ClientId;
                        requestId = jalnotorBaseRequest.RequestId;
                    }
                    // From here on, each block reads the ids from the type's BaseRequest or
                    // Request property and sets 18 when that property is null.
                    if (entry is JalnotorAuthentication.JalnotorAuthenticationRequest jalnotorAuthenticationRequest)
                    {
                        if (jalnotorAuthenticationRequest.BaseRequest is not null)
                        {
                            clientId = jalnotorAuthenticationRequest.BaseRequest.ClientId;
                            requestId = jalnotorAuthenticationRequest.BaseRequest.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    if (entry is JalnotorBluetooth.JalnotorBluetoothConnectRequest jalnotorBluetoothConnectRequest)
                    {
                        if (jalnotorBluetoothConnectRequest.Request is not null)
                        {
                            clientId = jalnotorBluetoothConnectRequest.Request.ClientId;
                            requestId = jalnotorBluetoothConnectRequest.Request.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    if (entry is JalnotorBluetooth.JalnotorConfigurationRequest jalnotorConfigurationRequest)
                    {
                        if (jalnotorConfigurationRequest.Request is not null)
                        {
                            clientId = jalnotorConfigurationRequest.Request.ClientId;
                            requestId = jalnotorConfigurationRequest.Request.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    if (entry is JalnotorBluetooth.JalnotorBluetoothScanningRequest jalnotorBluetoothScanningRequest)
                    {
                        if (jalnotorBluetoothScanningRequest.Request is not null)
                        {
                            clientId = jalnotorBluetoothScanningRequest.Request.ClientId;
                            requestId = jalnotorBluetoothScanningRequest.Request.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    if (entry is JalnotorManageMicroserviceRequest jalnotorManageMicroserviceRequest)
                    {
                        if (jalnotorManageMicroserviceRequest.BaseRequest is not null)
                        {
                            clientId = jalnotorManageMicroserviceRequest.BaseRequest.ClientId;
                            requestId = jalnotorManageMicroserviceRequest.BaseRequest.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    if (entry is JalnotorBluetooth.JalnotorBluetoothMasterScanRequest jalnotorBluetoothMasterScanRequest)
                    {
                        // The ids are nested two levels down. The null-conditional sends a missing
                        // ScanRequest into the 18 branch instead of throwing.
                        if (jalnotorBluetoothMasterScanRequest.ScanRequest?.Request is not null)
                        {
                            clientId = jalnotorBluetoothMasterScanRequest.ScanRequest.Request.ClientId;
                            requestId = jalnotorBluetoothMasterScanRequest.ScanRequest.Request.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    if (entry is JalnotorLogRequest jalnotorLogRequest)
                    {
                        if (jalnotorLogRequest.BaseRequest is not null)
                        {
                            clientId = jalnotorLogRequest.BaseRequest.ClientId;
                            requestId = jalnotorLogRequest.BaseRequest.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    if (entry is JalnotorUserInformationsRequest jalnotorUserInformationRequest)
                    {
                        if (jalnotorUserInformationRequest.BaseRequest is not null)
                        {
                            clientId = jalnotorUserInformationRequest.BaseRequest.ClientId;
                            requestId = jalnotorUserInformationRequest.BaseRequest.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    if (entry is JalnotorAuthentication.JalnotorManagerUserRequest jalnotorManagerUserRequest)
                    {
                        if (jalnotorManagerUserRequest.BaseRequest is not null)
                        {
                            clientId = jalnotorManagerUserRequest.BaseRequest.ClientId;
                            requestId = jalnotorManagerUserRequest.BaseRequest.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    // The Ertls request types reuse the "jalnotor" prefix in their variable names,
                    // but they are matched on the Ertls namespace.
                    if (entry is Ertls.ErtlsLocalizationRequest jalnotorErtlsLocalizationRequest)
                    {
                        // The Ertls types hold their ids in Request, not BaseRequest.
                        if (jalnotorErtlsLocalizationRequest.Request is not null)
                        {
                            clientId = jalnotorErtlsLocalizationRequest.Request.ClientId;
                            requestId = jalnotorErtlsLocalizationRequest.Request.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    if (entry is Ertls.ErtlsProjectUploadRequest jalnotorErtlsProjectUploadRequest)
                    {
                        if (jalnotorErtlsProjectUploadRequest.Request is not null)
                        {
                            clientId = jalnotorErtlsProjectUploadRequest.Request.ClientId;
                            requestId = jalnotorErtlsProjectUploadRequest.Request.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    if (entry is Ertls.ErtlsPlanRequest jalnotorErtlsPlanRequest)
                    {
                        if (jalnotorErtlsPlanRequest.Request is not null)
                        {
                            clientId = jalnotorErtlsPlanRequest.Request.ClientId;
                            requestId = jalnotorErtlsPlanRequest.Request.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    if (entry is JalnotorAuthentication.JalnotorLicenceRequest jalnotorLicenceRequest)
                    {
                        if (jalnotorLicenceRequest.BaseRequest is not null)
                        {
                            clientId = jalnotorLicenceRequest.BaseRequest.ClientId;
                            requestId = jalnotorLicenceRequest.BaseRequest.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    if (entry is JalnotorAuthentication.JalnotorUserRightsRequest jalnotorUserRightsRequest)
                    {
                        if (jalnotorUserRightsRequest.BaseRequest is not null)
                        {
                            clientId = jalnotorUserRightsRequest.BaseRequest.ClientId;
                            requestId = jalnotorUserRightsRequest.BaseRequest.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                    if (entry is Ertls.ErtlsProjectRemoveRequest jalnotorErtlsProjectRemoveRequest)
                    {
                        if (jalnotorErtlsProjectRemoveRequest.Request is not null)
                        {
                            clientId = jalnotorErtlsProjectRemoveRequest.Request.ClientId;
                            requestId = jalnotorErtlsProjectRemoveRequest.Request.RequestId;
                        }
                        else
                        {
                            errCode = 18;
                        }
                    }
                }

                // This runs after every type block. A wrapper that is present but has an empty id
                // also ends here with 18. Example: a JalnotorLogRequest whose BaseRequest has
                // ClientId "c" and RequestId "" passes its own block and then gets 18 here.
                if (string.IsNullOrEmpty(clientId) || string.IsNullOrEmpty(requestId))
                {
                    errCode = 18;
                }

                // The message is looked up from the final code, so it matches Error even when
                // several steps changed errCode.
                return new JalnotorError
                {
                    Error = errCode,
                    LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(errCode),
                    LastExceptionMessage = lastErrorMessage,
                    ClientId = clientId,
                    RequestId = requestId
                };
            }
            catch (Exception ex)
            {
                // Only this catch path keeps a JalnotorSoftwareCommonException's own code; any
                // other exception becomes 2 with empty ids.
                uint errorCode = ex is JalnotorSoftwareCommonException ? ((JalnotorSoftwareCommonException)ex).ErrorCode : 2;
                return new JalnotorError
                {
                    Error = errorCode,
                    LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(errorCode),
                    LastExceptionMessage = ex.Message,
                    ClientId = string.Empty,
                    RequestId = string.Empty
                };
            }
        }

        /// <summary>
        /// Returns a base-request failure unchanged, then checks Login (7) before Certificate (15),
        /// so only the first missing field is reported. A null authRequest throws on the
        /// BaseRequest access and the catch returns 2. CheckAddBaseServiceRequest also reuses this
        /// method.
        /// </summary>
        public static uint CheckAuthenticationRequest(JalnotorAuthentication.JalnotorAuthenticationRequest authRequest)
        {
            uint errCode;
            try
            {
                errCode = CheckBaseRequest(authRequest.BaseRequest);
                if (errCode != 0)
                {
                    return errCode;
                }
                // The else links the two checks: when Login is empty, the certificate is not
                // looked at.
                if (string.IsNullOrEmpty(authRequest.Login))
                {
                    errCode = 7;
                }
                else
                if (string.IsNullOrEmpty(authRequest.Certificate))
                {
                    errCode = 15;
                }
                return errCode;
            }
            catch (Exception ex)
            {
                errCode = ex is JalnotorSoftwareCommonException ? ((JalnotorSoftwareCommonException)ex).ErrorCode : 2;
                return errCode;
            }
        }

        /// <summary>
        /// The same check in the JalnotorError form the services use.
        /// </summary>
        public static JalnotorError checkAuthenticationRequest(JalnotorAuthentication.JalnotorAuthenticationRequest authRequest)
        {
            // The ids are read through null-conditionals, so a null request still gets a result
            // with empty ids and code 2.
            uint errCode = CheckAuthenticationRequest(authRequest);
            return new JalnotorError
            {
                Error = errCode,
                LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(errCode),
                LastExceptionMessage = string.Empty,
                ClientId = authRequest?.BaseRequest?.ClientId ?? string.Empty,
                RequestId = authRequest?.BaseRequest?.RequestId ?? string.Empty
            };
        }

        /// <summary>
        /// Unlike CheckAuthenticationRequest, all three checks run and each failure overwrites
        /// errCode, so the last one wins. A request with an empty Login, an empty Certificate and a
        /// null BaseRequest returns 9. Here a missing certificate gives 8, not 15.
        /// </summary>
        public static JalnotorError matchLoginRequest(JalnotorAuthentication.JalnotorAuthenticationRequest request)
        {
            uint errCode = 0;
            string lastErrorMessage = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(request.Login))
                {
                    errCode = 7;
                }
                if (string.IsNullOrEmpty(request.Certificate))
                {
                    errCode = 8;
                }
                if (request.BaseRequest is null)
                {
                    errCode = 9;
                }
            }
            catch (Exception ex)
            {
                // A null request throws on the Login access; the ids below then fall back to empty
                // through the null-conditionals.
                errCode = 2;
                lastErrorMessage = ex.Message;
            }
            return new JalnotorError
            {
                Error = errCode,
                LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(errCode),
                LastExceptionMessage = lastErrorMessage,
                ClientId = request?.BaseRequest?.ClientId ?? string.Empty,
                RequestId = request?.BaseRequest?.RequestId ?? string.Empty
            };
        }

        /// <summary>
        /// Returns the base-request code as soon as it is nonzero. Otherwise an empty hostname
        /// gives 601, and, only when the hostname is set, a port of 0 gives 602. LastErrorMessage
        /// is filled only for these last two codes.
        /// </summary>
        public static JalnotorError CheckAddMsRequest(JalnotorManageMicroserviceRequest msRequest)
        {
            JalnotorError error = new JalnotorError();

            try
            {
                error.Error = CheckBaseRequest(msRequest.BaseRequest);
                if (error.Error != 0)
                {
                    return error;
                }
                // A null MicroserviceInfos throws here, and the catch returns 2 with the
                // exception's message.
                if (string.IsNullOrEmpty(msRequest.MicroserviceInfos.Hostname))
                {
                    error.Error = 601;
                }
                else
                if (msRequest.MicroserviceInfos.Port == 0)
                {
                    error.Error = 602;
                }
                if (error.Error != 0)
                {
                    error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
                }
                return error;
            }
            catch (Exception ex)
            {
                return new JalnotorError
                {
                    Error = 2,
                    LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(2),
                    LastExceptionMessage = ex.Message,
                    ClientId = string.Empty,
                    RequestId = string.Empty
                };
            }
        }

        /// <summary>
        /// Same pattern as CheckAddMsRequest, but removal needs only a MicroserviceId; an empty one
        /// gives 505.
        /// </summary>
        public static JalnotorError CheckRemoveMsRequest(JalnotorManageMicroserviceRequest msRequest)
        {
            JalnotorError error = new JalnotorError();

            try
            {
                error.Error = CheckBaseRequest(msRequest.BaseRequest);
                if (error.Error != 0)
                {
                    return error;
                }
                if (string.IsNullOrEmpty(msRequest.MicroserviceInfos.MicroserviceId))
                {
                    error.Error = 505;
                }
                
                if (error.Error != 0)
                {
                    error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
                }
                return error;
            }
            catch (Exception ex)
            {
                return new JalnotorError
                {
                    Error = 2,
                    LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(2),
                    LastExceptionMessage = ex.Message,
                    ClientId = string.Empty,
                    RequestId = string.Empty
                };
            }
        }

        /// <summary>
        /// Validates a batch of commands in order: the base request, then 1204 when both the
        /// Synovio and Bluetooth lists are null, then every command in each list. It returns the
        /// first nonzero code.
        /// </summary>
        public static uint CheckBaseSendCommandsRequest(JalnotorDataFlowBase.JalnotorBaseCommandsRequest commandsRequest)
        {
            try
            {
                uint errCode = CheckBaseRequest(commandsRequest.BaseRequest);
                if (errCode != 0)
                {
                    return errCode;
                }
                // Only the case where both lists are null gets its own code here.
                if (commandsRequest.BluetoothRequests is null && commandsRequest.SynovioRequests is null)
                {
                    return 1204;
                }
                // Synovio commands are checked before Bluetooth ones, so when both have errors the
                // Synovio code wins.
                foreach (JalnotorDataFlowBase.SynovioCommandRequest synovioRequest in commandsRequest.SynovioRequests)
                {
                    errCode = CheckSynovioCommandRequest(synovioRequest);
                    if (errCode != 0)
                    {
                        return errCode;
                    }
                }
                foreach (JalnotorDataFlowBase.BluetoothCommandsRequest bluetoothRequest in commandsRequest.BluetoothRequests)
                {
                    errCode = CheckBluetoothCommandRequest(bluetoothRequest);
                    if (errCode != 0)
                    {
                        return errCode;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                // A JalnotorSoftwareCommonException keeps its ErrorCode here. Since "is" also
                // matches derived types, a subclass keeps its code too. Any other exception
                // becomes 2.
                return ex is JalnotorSoftwareCommonException ? ((JalnotorSoftwareCommonException)ex).ErrorCode : 2;
            }
        }

        /// <summary>
        /// The master version first requires a target id list that exists and holds no null or
        /// empty id (1209 either way). It then checks the commands in the same
        /// Synovio-then-Bluetooth order as the base version. It has no 1204 check.
        /// </summary>
        public static uint CheckMasterSendCommandsRequest(JalnotorDataFlowMaster.JalnotorMasterCommandsRequest commandsRequest)
        {
            try
            {
                uint errCode = CheckBaseRequest(commandsRequest.BaseRequest);
                if (errCode != 0)
                {
                    return errCode;
                }
                if (commandsRequest.TargetMicroserviceIds is null)
                {
                    return 1209;
                }
                // The first null or empty id stops the scan; an empty list passes this step.
                foreach (string microserviceId in commandsRequest.TargetMicroserviceIds)
                {
                    if (string.IsNullOrEmpty(microserviceId))
                    {
                        return 1209;
                    }
                }
                foreach (JalnotorDataFlowBase.SynovioCommandRequest synovioRequest in commandsRequest.SynovioRequests)
                {
                    errCode = CheckSynovioCommandRequest(synovioRequest);
                    if (errCode != 0)
                    {
                        return errCode;
                    }
                }
                foreach (JalnotorDataFlowBase.BluetoothCommandsRequest bluetoothRequest in commandsRequest.BluetoothRequests)
                {
                    errCode = CheckBluetoothCommandRequest(bluetoothRequest);
                    if (errCode != 0)
                    {
                        return errCode;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                return ex is JalnotorSoftwareCommonException ? ((JalnotorSoftwareCommonException)ex).ErrorCode : 2;
            }
        }

        /// <summary>
        /// Checks the MQTT broker hostname (1102), port (1103), command request id (1206) and
        /// command (1207) in that order, returning at the first failure. Any exception, such as one
        /// from a null MqttBrokerConfiguration, becomes 2 without logging.
        /// </summary>
        public static uint CheckSynovioCommandRequest(JalnotorDataFlowBase.SynovioCommandRequest synovioRequest)
        {
            try
            {
                if (string.IsNullOrEmpty(synovioRequest.MqttBrokerConfiguration.Hostname))
                {
                    return 1102;
                }
                // A port of zero or less fails with 1103.
                if (synovioRequest.MqttBrokerConfiguration.Port <= 0)
                {
                    return 1103;
                }
                if (string.IsNullOrEmpty(synovioRequest.CommandRequestId))
                {
                    return 1206;
                }
                // Command is tested for null before IsEmpty, so the property access cannot throw.
                if (synovioRequest.Command is null || synovioRequest.Command.IsEmpty)
                {
                    return 1207;
                }
                return 0;
            }
            catch
            {
                return 2;
            }
        }

        /// <summary>
        /// The target MAC address must be set (1205). Then each command is checked for its request
        /// id (1206) and its content (1207), and the first bad command ends the loop. An empty
        /// Commands list passes with 0.
        /// </summary>
        public static uint CheckBluetoothCommandRequest(JalnotorDataFlowBase.BluetoothCommandsRequest bluetoothRequest)
        {
            try
            {
                if (string.IsNullOrEmpty(bluetoothRequest.TargetMacAddress))
                {
                    return 1205;
                }
                foreach (JalnotorDataFlowBase.BluetoothCommandArguments command in bluetoothRequest.Commands)
                {
                    if (string.IsNullOrEmpty(command.CommandRequestId))
                    {
                        return 1206;
                    }
                    if (command.Command is null || command.Command.IsEmpty)
                    {
                        return 1207;
                    }
                }
                return 0;
            }
            catch
            {
                return 2;
            }
        }

        /// <summary>
        /// Unlike CheckBaseRequest, this also needs a SessionId, which is checked (21) before
        /// ClientId (19) and RequestId (20). Each id is copied into the result once it passes, so a
        /// RequestId failure still reports the ClientId.
        /// </summary>
        public static JalnotorError checkBluetoothScanRequest(JalnotorBluetooth.JalnotorBluetoothScanningRequest scanRequest)
        {
            try
            {
                uint errCode = 0;
                string lastMessage = string.Empty;
                string clientId = string.Empty;
                string requestId = string.Empty;

                if (scanRequest is null)
                {
                    errCode = 6;
                }
                else
                {
                    // Filter is checked apart from the Request chain, so its 6 remains only when
                    // every Request check passes. In that case the result carries 6 with both ids
                    // filled; a Request failure replaces the 6.
                    if (scanRequest.Filter is null)//Filter parameter
                    {
                        errCode = 6;
                    }
                    if (scanRequest.Request is null)//Request parameter
                    {
                        errCode = 6;
                    }
                    else if (string.IsNullOrEmpty(scanRequest.Request.SessionId))//SessionId parameter
                    {
                        errCode = 21;
                    }
                    else if (string.IsNullOrEmpty(scanRequest.Request.ClientId))//ClientId parameter
                    {
                        errCode = 19;
                    }
                    else
                    {
                        clientId = scanRequest.Request.ClientId;
                        if (string.IsNullOrEmpty(scanRequest.Request.RequestId))//RequestId parameter
                        {
                            errCode = 20;
                        }
                        else
                        {
                            requestId = scanRequest.Request.RequestId;
                        }
                    }
                }

                // The message is looked up from the final errCode, so it always matches Error.
                return new JalnotorError
                {
                    Error = errCode,
                    LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(errCode),
                    LastExceptionMessage = lastMessage,
                    ClientId = clientId,
                    RequestId = requestId
                };
            }
            catch (Exception ex)
            {
                // An exception becomes 2 with empty ids and the exception's message.
                return new JalnotorError
                {
                    Error = 2,
                    LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(2),
                    LastExceptionMessage = ex.Message,
                    ClientId = string.Empty,
                    RequestId = string.Empty
                };
            }
        }

        /// <summary>
        /// Starts from the incoming error, if one is given, so with a valid request its code,
        /// ClientId and RequestId pass through. The else-if chain replaces the code with the first
        /// failure: null request 6, null Request 18, empty TargetMacAddress 114, empty
        /// JalnotorCommand 113, empty SessionId 21, empty ClientId 19, empty RequestId 20.
        /// </summary>
        public static JalnotorError checkBluetoothConnectRequest(JalnotorBluetooth.JalnotorBluetoothConnectRequest connectRequest, JalnotorError error)
        {
            uint errCode = 0;
            string lastMessage = string.Empty;
            string clientId = string.Empty;
            string requestId = string.Empty;
            if (error is not null)
            {
                errCode = error.Error;
                // The incoming LastErrorMessage goes into the result's LastExceptionMessage;
                // LastErrorMessage is looked up again from the final code.
                lastMessage = error.LastErrorMessage;
                clientId = error.ClientId;
                requestId = error.RequestId;
            }

            if (connectRequest is null)//Request parameter
            {
                errCode = 6;
            }
            else
            if (connectRequest.Request is null)//Request parameter
            {
                errCode = 18;
            }
            else
            if (string.IsNullOrEmpty(connectRequest.TargetMacAddress))//Request parameter
            {
                errCode = 114;
            }
            else
            if (string.IsNullOrEmpty(connectRequest.JalnotorCommand))//Request parameter
            {
                errCode = 113;
            }
            else
            if (string.IsNullOrEmpty(connectRequest.Request?.SessionId))//Request parameter
            {
                errCode = 21;
            }
            else
            if (string.IsNullOrEmpty(connectRequest.Request?.ClientId))//Request parameter
            {
                errCode = 19;
            }
            else
            {
                // The ClientId is set as soon as it passes, so a later RequestId failure still
                // reports it.
                clientId = connectRequest.Request.ClientId;
                if (string.IsNullOrEmpty(connectRequest.Request?.RequestId))//Request parameter
                {
                    errCode = 20;
                }
                else
                {
                    requestId = connectRequest.Request.RequestId;
                }
            }


            return new JalnotorError
            {
                Error = errCode,
                LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(errCode),
                LastExceptionMessage = lastMessage,
                ClientId = clientId,
                RequestId = requestId
            };
        }

        /// <summary>
        /// Every check runs and each failure overwrites errCode, so the last one listed wins. For
        /// example, an empty password together with a null Request gives 6, not 15. ClientId and
        /// RequestId are never filled, so the result always carries empty ids.
        /// </summary>
        public static JalnotorError checkBluetoothOtapConfigureTagRequest(JalnotorBluetoothOtap.JalnotorConfigurationTagRequest request)
        {
            uint errCode = 0;
            string lastMessage = string.Empty;
            string clientId = string.Empty;
            string requestId = string.Empty;

            if (request is null)//Request parameter
            {
                errCode = 6;
            }
            else
            {
                if (string.IsNullOrEmpty(request.TagConfigurationBuffer))//Request parameter
                {
                    errCode = 301;
                }
                if (string.IsNullOrEmpty(request.TagPassword))//Request parameter
                {
                    errCode = 15;
                }
                if (string.IsNullOrEmpty(request.TargetMacAddress))//Request parameter
                {
                    errCode = 302;
                }
                if (request.Request is null)//Request parameter
                {
                    errCode = 6;
                }
            }

            return new JalnotorError
            {
                Error = errCode,
                LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(errCode),
                LastExceptionMessage = lastMessage,
                ClientId = clientId,
                RequestId = requestId
            };
        }

        /// <summary>
        /// Uses the same rule that the last failure wins. A port fails only when negative, so a
        /// port of 0 passes. A null Request overrides every earlier code with 6.
        /// </summary>
        public static JalnotorError checkBluetoothOtapConfigureServiceRequest(JalnotorBluetoothOtap.JalnotorConfigurationServiceRequest request)
        {
            uint errCode = 0;
            string lastMessage = string.Empty;
            string clientId = string.Empty;
            string requestId = string.Empty;

            if (request is null)//Request parameter
            {
                errCode = 6;
            }
            else
            {
                if (string.IsNullOrEmpty(request.BleBaseMicroserviceHostname))//Request parameter
                {
                    errCode = 304;
                }
                if (string.IsNullOrEmpty(request.AuthenticationMicroserviceHostname))//Request parameter
                {
                    errCode = 305;
                }
                if (string.IsNullOrEmpty(request.NordicDevicePortCom))//Request parameter
                {
                    errCode = 308;
                }
                // The port checks come after the hostname checks, so a negative port's code
                // replaces an empty hostname's code.
                if (request.BleBaseMicroservicePort < 0)//Request parameter
                {
                    errCode = 306;
                }
                if (request.AuthenticationMicroservicePort < 0)//Request parameter
                {
                    errCode = 307;
                }
                if (request.Request is null)//Request parameter
                {
                    errCode = 6;
                }
            }

            return new JalnotorError
            {
                Error = errCode,
                LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(errCode),
                LastExceptionMessage = lastMessage,
                ClientId = clientId,
                RequestId = requestId
            };
        }

        /// <summary>
        /// The last failure wins here too. A request missing only OtapFilePath and TagMacAddress
        /// returns 302, because the MAC check runs after the file path check. The code for a
        /// missing password here is 317, whereas the tag configuration check uses 15.
        /// </summary>
        public static JalnotorError checkBluetoothOtapRequest(JalnotorBluetoothOtap.JalnotorOtapRequest request)
        {
            uint errCode = 0;
            string lastMessage = string.Empty;
            string clientId = string.Empty;
            string requestId = string.Empty;

            if (request is null)//Request parameter
            {
                errCode = 6;
            }
            else
            {
                if (string.IsNullOrEmpty(request.OtapFilePath))//Request parameter
                {
                    errCode = 311;
                }
                if (string.IsNullOrEmpty(request.TagMacAddress))//Request parameter
                {
                    errCode = 302;
                }
                if (string.IsNullOrEmpty(request.TagPassword))//Request parameter
                {
                    errCode = 317;
                }
                if (request.Request is null)//Request parameter
                {
                    errCode = 6;
                }
            }

            return new JalnotorError
            {
                Error = errCode,
                LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(errCode),
                LastExceptionMessage = lastMessage,
                ClientId = clientId,
                RequestId = requestId
            };
        }

        /// <summary>
        /// Has no try block, so an exception such as one from a null addRequest goes to the caller
        /// instead of becoming 2. After the base request it needs MicroserviceInfos (603), a
        /// hostname (601) and a nonzero port (602), each returning at once.
        /// </summary>
        public static uint CheckAddBaseServiceRequest(JalnotorDataFlowMaster.JalnotorBaseMicroserviceAddRequest addRequest)
        {
            uint errCode = CheckBaseRequest(addRequest.BaseRequest);
            if (errCode != 0)
            {
                return errCode;
            }
            if(addRequest.MicroserviceInfos is null)
            {
                return 603;

            }
            if (string.IsNullOrEmpty(addRequest.MicroserviceInfos.Hostname))
            {
                return 601;
            }
            if (addRequest.MicroserviceInfos.Port == 0)
            {
                return 602;
            }

            // Reuses the authentication check by mapping Login and Password onto a temporary
            // request, so an empty login gives 7 and an empty password 15. The base request is
            // checked again there, but it has already passed above, so that step returns 0.
            return CheckAuthenticationRequest(new JalnotorAuthentication.JalnotorAuthenticationRequest
            {
                Login = addRequest.MicroserviceInfos.Login,
                Certificate = addRequest.MicroserviceInfos.Password,
                BaseRequest = addRequest.BaseRequest
            });

        }

        /// <summary>
        /// Needs only a valid base request and a non-empty MicroserviceId (505). Like the info and
        /// configure checks below, it has no try block.
        /// </summary>
        public static uint CheckRemoveBaseServiceRequest(JalnotorDataFlowMaster.JalnotorBaseMicroserviceRemoveRequest removeRequest)
        {
            uint errCode = CheckBaseRequest(removeRequest.BaseRequest);
            if (errCode != 0)
            {
                return errCode;
            }
            if (string.IsNullOrEmpty(removeRequest.MicroserviceId))
            {
                return 505;
            }

            return 0;

        }

        /// <summary>
        /// Same rule as the remove check: a valid base request, then 505 for an empty
        /// MicroserviceId.
        /// </summary>
        public static uint CheckMicroserviceInfoRequest(JalnotorDataFlowMaster.JalnotorBaseMicroserviceGetInfosRequest infoRequest)
        {
            uint errCode = CheckBaseRequest(infoRequest.BaseRequest);
            if (errCode != 0)
            {
                return errCode;
            }
            if (string.IsNullOrEmpty(infoRequest.MicroserviceId))
            {
                return 505;
            }

            return 0;

        }

        /// <summary>
        /// Same rule again for configuration: base request first, then 505 for an empty
        /// MicroserviceId.
        /// </summary>
        public static uint CheckMicroserviceConfigureRequest(JalnotorDataFlowMaster.JalnotorBaseMicroserviceConfigureRequest configureRequest)
        {
            uint errCode = CheckBaseRequest(configureRequest.BaseRequest);
            if (errCode != 0)
            {
                return errCode;
            }
            if (string.IsNullOrEmpty(configureRequest.MicroserviceId))
            {
                return 505;
            }

            return 0;
        }

        /// <summary>
        /// Returns the first failure of three steps: checkEntryParameters for the wrapper and ids,
        /// then checkBluetoothScanRequest on the inner scan request, then a non-empty
        /// TargetServicesId (503).
        /// </summary>
        public static JalnotorError checkBluetoothMasterScanRequest(JalnotorBluetooth.JalnotorBluetoothMasterScanRequest masterScanRequest)
        {
            JalnotorError error = checkEntryParameters(masterScanRequest);
            if (error.Error != 0)
            {
                return error;
            }

            // From here on, the error object comes from the scan check, so it already holds
            // ClientId and RequestId when 503 is set.
            error = checkBluetoothScanRequest(masterScanRequest.ScanRequest);
            if (error.Error != 0)
            {
                return error;
            }

            if (masterScanRequest.TargetServicesId is null || masterScanRequest.TargetServicesId.Count<=0)
            {
                error.Error = 503;
            }

            if (error.Error != 0)
            {
                // Refreshes the message, because the scan check looked it up for code 0 before 503
                // was set.
                error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            }
            return error;
        }

        /// <summary>
        /// Same three steps as checkBluetoothMasterScanRequest, with the null and empty target-list
        /// checks written as separate steps.
        /// </summary>
        public static JalnotorError checkBluetoothMasterScanResult(JalnotorBluetooth.JalnotorBluetoothMasterScanRequest masterScanRequest)
        {
            JalnotorError error = checkEntryParameters(masterScanRequest);
            if (error.Error != 0)
            {
                return error;
            }

            error = checkBluetoothScanRequest(masterScanRequest.ScanRequest);
            if (error.Error != 0)
            {
                return error;
            }

            if(masterScanRequest.TargetServicesId is null)
            {
                error.Error = 503;
            }

            if (masterScanRequest.TargetServicesId.Count <= 0)
            {
                error.Error = 503;
            }

            if (error.Error != 0)
            {
                error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            }
            return error;
        }

        /// <summary>
        /// Validates a localization request. An empty LocalizationProjectJson gives 700, which the
        /// Request chain below can replace. The chain checks Request (6), SessionId (21), ClientId
        /// (19), RequestId (20) and finally ClientIpAddress (26), filling in each id as it passes.
        /// Example: an empty project JSON with a complete Request returns 700 with both ids set.
        /// </summary>
        public static JalnotorError checkErtlsBaseRequest(Ertls.ErtlsLocalizationRequest ertlsRequest)
        {
            try
            {
                uint errCode = 0;
                string lastMessage = string.Empty;
                string clientId = string.Empty;
                string requestId = string.Empty;

                if (ertlsRequest is null)
                {
                    errCode = 6;
                }
                else
                {
                    if (string.IsNullOrEmpty(ertlsRequest.LocalizationProjectJson))
                    {
                        errCode = 700;
                    }
                    if (ertlsRequest.Request is null)//Request parameter
                    {
                        errCode = 6;
                    }
                    else
                    if (string.IsNullOrEmpty(ertlsRequest.Request.SessionId))//SessionId parameter
                    {
                        errCode = 21;
                    }
                    else
                    if (string.IsNullOrEmpty(ertlsRequest.Request.ClientId))//ClientId parameter
                    {
                        errCode = 19;
                    }
                    else
                    {
                        clientId = ertlsRequest.Request.ClientId;
                        if (string.IsNullOrEmpty(ertlsRequest.Request.RequestId))//RequestId parameter
                        {
                            errCode = 20;
                        }
                        else
                        {
                            requestId = ertlsRequest.Request.RequestId;
                            // Checked last, so a missing client IP address is reported only when
                            // every other Request field is present, and both ids are already
                            // filled.
                            if (string.IsNullOrEmpty(ertlsRequest.Request.ClientIpAddress))//ClientIpAddress parameter
                            {
                                errCode = 26;
                            }
                        }
                    }
                }

                return new JalnotorError
                {
                    Error = errCode,
                    LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(errCode),
                    LastExceptionMessage = lastMessage,
                    ClientId = clientId,
                    RequestId = requestId
                };
            }
            catch (Exception ex)
            {
                // An exception becomes 2 with empty ids, as in the other JalnotorError checks.
                return new JalnotorError
                {
                    Error = 2,
                    LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(2),
                    LastExceptionMessage = ex.Message,
                    ClientId = string.Empty,
                    RequestId = string.Empty
                };
            }
        }

        /// <summary>
        /// After a valid base request, missing AcquisitionParameters is reported as 2, the same
        /// code the catch gives for a plain exception.
        /// </summary>
        public static uint CheckStartAcquisitionRequest(JalnotorDataFlowBase.JalnotorBaseAcquisitionRequest acquisitionRequest)
        {
            uint errCode;
            try
            {
                errCode = CheckBaseRequest(acquisitionRequest.BaseRequest);
                if (errCode != 0)
                {
                    return errCode;
                }
                if (acquisitionRequest.AcquisitionParameters is null)
                {
                    errCode = 2;
                }
                return errCode;
            }
            catch (Exception ex)
            {
                errCode = ex is JalnotorSoftwareCommonException ? ((JalnotorSoftwareCommonException)ex).ErrorCode : 2;
                return errCode;
            }
        }

        /// <summary>
        /// Each acquisition must name a microservice; the first null or empty MicroserviceId
        /// returns 1201. A null AcquisitionRequests list throws in the loop and the catch maps it.
        /// </summary>
        public static uint CheckMasterStartAcquisitionRequest(JalnotorDataFlowMaster.JalnotorMasterStartAcquisitionRequest acquisitionRequest)
        {
            uint errCode;
            try
            {
                errCode = CheckBaseRequest(acquisitionRequest.BaseRequest);
                if (errCode != 0)
                {
                    return errCode;
                }
                foreach (JalnotorDataFlowMaster.JalnotorMasterAcquisitionRequest acquisition in acquisitionRequest.AcquisitionRequests)
                {
                    if (string.IsNullOrEmpty(acquisition.MicroserviceId))
                    {
                        return 1201;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                errCode = ex is JalnotorSoftwareCommonException ? ((JalnotorSoftwareCommonException)ex).ErrorCode : 2;
                return errCode;
            }
        }

        /// <summary>
        /// Applies the same rule to a plain id list: the first null or empty id returns 1201, and
        /// an empty list passes with 0.
        /// </summary>
        public static uint CheckMasterGetAcquisitionRequest(JalnotorDataFlowMaster.JalnotorMasterGetAcquisitionRequest getRequest)
        {
            uint errCode;
            try
            {
                errCode = CheckBaseRequest(getRequest.BaseRequest);
                if (errCode != 0)
                {
                    return errCode;
                }
                foreach (string microserviceId in getRequest.MicroserviceIds)
                {
                    if (string.IsNullOrEmpty(microserviceId))
                    {
                        return 1201;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                errCode = ex is JalnotorSoftwareCommonException ? ((JalnotorSoftwareCommonException)ex).ErrorCode : 2;
                return errCode;
            }
        }

        /// <summary>
        /// Same rules as the get check, applied to the ids whose acquisition is to stop.
        /// </summary>
        public static uint CheckMasterStopAcquisitionRequest(JalnotorDataFlowMaster.JalnotorMasterStopAcquisitionRequest stopRequest)
        {
            uint errCode;
            try
            {
                errCode = CheckBaseRequest(stopRequest.BaseRequest);
                if (errCode != 0)
                {
                    return errCode;
                }
                foreach (string microserviceId in stopRequest.MicroserviceIds)
                {
                    if (string.IsNullOrEmpty(microserviceId))
                    {
                        return 1201;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                errCode = ex is JalnotorSoftwareCommonException ? ((JalnotorSoftwareCommonException)ex).ErrorCode : 2;
                return errCode;
            }
        }
    }
}
