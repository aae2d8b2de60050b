/*
 * Each Bluetooth call follows the same path. CheckClientInitialization makes sure a generated
 * client exists, a request is sent with the base header, and the JalnotorError reply is turned
 * into a code by getResult, which also keeps the last error message. Exceptions become codes
 * through HandleClientException. The data flow opens a server-streaming call whose items a
 * background task raises as events. StopBluetoothDataFlow asks the service to stop and then
 * cancels the shared token source, and that cancellation keeps the reading task from logging its
 * expected exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Grpc.Core;
using JalnotorBluetooth;
using JalnotorCommon;
using JalnotorSoftwareCommon.Error;
using daldeTra.Core.Bluetooth.Single.Base;
using lanlaZa.Controller.Bluetooth;

namespace daldeTra.Core.Bluetooth.Single.Implement
{
    /// <summary>
    /// Raised with each scan result of the Bluetooth data flow.
    /// </summary>
    public delegate void BluetoothDataReceivedEventHandler(object sender, JalnotorBluetoothScanResultItem item);

    /// <summary>
    /// gRPC client of the Bluetooth microservice (JalnotorBluetoothPublicService).
    /// </summary>
    public class JalnotorBluetoothClient : JalnotorBluetoothClientBase
    {
        /// <summary>
        /// This is null when m_GrpcClient is null, so every call runs CheckClientInitialization
        /// before using it.
        /// </summary>
        private JalnotorBluetoothPublicService.JalnotorBluetoothPublicServiceClient BluetoothClient => m_GrpcClient as JalnotorBluetoothPublicService.JalnotorBluetoothPublicServiceClient;

        /// <summary>
        /// Holds the token source of the running data flow; Start replaces it, and Stop cancels it
        /// and sets it back to null.
        /// </summary>
        private CancellationTokenSource m_DataFlowCancellation = null;

        /// <summary>
        /// Handlers run on the background reading task, not on the thread that called
        /// StartBluetoothDataFlow.
        /// </summary>
        public event BluetoothDataReceivedEventHandler evBluetoothDataReceived;

        protected override void CreateGrpcClient(uint channelTestResult)
        {
            // A failed channel test leaves no client, so the next call's CheckClientInitialization
            // tests the channel again.
            if (channelTestResult == ErrorServiceHandlerBase.ERR_OK)
                m_GrpcClient = new JalnotorBluetoothPublicService.JalnotorBluetoothPublicServiceClient(m_Channel);
            else
                m_GrpcClient = null;
        }

        private uint getResult(JalnotorError error)
        {
            // The message is stored only on failure, so a later success leaves the earlier
            // failure's message in place.
            if (error.Error != ErrorServiceHandlerBase.ERR_OK)
                m_strLastErrorMessage = error.LastErrorMessage;
            return error.Error;
        }

        private JalnotorBluetoothScanningRequest getScanningRequest(JalnotorBluetoothFilter bleFilter)
        {
            // A null filter is sent as an empty filter.
            return new JalnotorBluetoothScanningRequest { Request = GetBaseRequest(), Filter = bleFilter ?? new JalnotorBluetoothFilter() };
        }

        public override uint StartListening(JalnotorBluetoothFilter bleFilter)
        {
            try
            {
                // Throws ERR_CLIENT_NOT_CONNECTED when no client can be made; the catch below
                // turns that into the returned code.
                CheckClientInitialization();
                return getResult(BluetoothClient.StartBluetoothListening(getScanningRequest(bleFilter)));
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        public override uint StopListening()
        {
            try
            {
                CheckClientInitialization();
                return getResult(BluetoothClient.StopBluetoothListening(GetBaseRequest()));
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        /// <summary>
        /// The devices scanned since listening started; empty on an error.
        /// </summary>
        public override List<JalnotorBluetoothScanResultItem> GetScannedDevices()
        {
            try
            {
                CheckClientInitialization();
                JalnotorBluetoothScanResults results = BluetoothClient.GetScannedDevices(GetBaseRequest());
                // A reply with no Error counts as success; on failure the caller gets an empty
                // list, and the message is kept in m_strLastErrorMessage.
                if (results.Error != null && getResult(results.Error) != ErrorServiceHandlerBase.ERR_OK)
                    return new List<JalnotorBluetoothScanResultItem>();
                // A reply without Scanned also gives an empty list, so callers never get null.
                return results.Scanned?.Results.ToList() ?? new List<JalnotorBluetoothScanResultItem>();
            }
            catch (Exception ex)
            {
                // The error code is dropped here, and the caller sees only the empty list.
                HandleClientException(ex);
                return new List<JalnotorBluetoothScanResultItem>();
            }
        }

        public override BluetoothResults SendCommand(string macAddress, string command, string password = "", string arguments = "", bool isLongWaitCommand = false)
        {
            try
            {
                CheckClientInitialization();
                // Null strings are replaced by empty ones because protobuf string fields reject
                // null.
                JalnotorBluetoothConnectResult result = BluetoothClient.SendJalnotorBluetoothCommand(new JalnotorBluetoothConnectRequest
                {
                    Request = GetBaseRequest(),
                    TargetMacAddress = macAddress ?? string.Empty,
                    JalnotorCommand = command ?? string.Empty,
                    JalnotorCommandPassword = password ?? string.Empty,
                    JalnotorCommandArguments = arguments ?? string.Empty,
                    IsLongWaitCommand = isLongWaitCommand
                });
                // A reply without Error is taken as ERR_OK, and the service's Result text is
                // passed back either way.
                uint error = result.Error != null ? getResult(result.Error) : ErrorServiceHandlerBase.ERR_OK;
                return new BluetoothResults(error, result.Result);
            }
            catch (Exception ex)
            {
                // On an exception, the result text is the exception message.
                return new BluetoothResults(HandleClientException(ex), ex.Message);
            }
        }

        public override JalnotorBluetoothMicroserviceStatus GetStatusService()
        {
            try
            {
                CheckClientInitialization();
                return BluetoothClient.GetServiceStatus(GetBaseRequest());
            }
            catch (Exception ex)
            {
                uint error = HandleClientException(ex);
                // Builds a status that holds only the error: for example, an unreachable service
                // gives ERR_CLIENT_NOT_CONNECTED with its message and the exception text.
                return new JalnotorBluetoothMicroserviceStatus { LastError = new JalnotorError { Error = error, LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error), LastExceptionMessage = ex.Message } };
            }
        }

        public override uint SetUserInformation(string description, string informations, string username, string gpscoordinate)
        {
            try
            {
                CheckClientInitialization();
                // This request names its header BaseRequest, not Request as the scanning and
                // connect requests do.
                return getResult(BluetoothClient.SetUserInformations(new JalnotorUserInformationsRequest
                {
                    BaseRequest = GetBaseRequest(),
                    UserInformation = new ServiceInformations
                    {
                        UserSpecificDescription = description ?? string.Empty,
                        UserSpecificInformations = informations ?? string.Empty,
                        UserSpecificName = username ?? string.Empty,
                        UserSpecificGpsCoordinate = gpscoordinate ?? string.Empty
                    }
                }));
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        /// <summary>
        /// The service's last log lines (all of them for a negative count); empty on an error.
        /// </summary>
        public override List<string> getLog(int num_last_values_desired = -1)
        {
            try
            {
                CheckClientInitialization();
                // Example: -1 sends AllValuesRequired true and MaxLogValues 0, while 20 sends
                // false and 20; a count of 0 sends false and 0.
                JalnotorLogResponse response = BluetoothClient.GetLogInformations(new JalnotorLogRequest
                {
                    BaseRequest = GetBaseRequest(),
                    AllValuesRequired = (num_last_values_desired < 0),
                    MaxLogValues = (uint)(num_last_values_desired < 0 ? 0 : num_last_values_desired)
                });
                if (response.Error != null && getResult(response.Error) != ErrorServiceHandlerBase.ERR_OK)
                    return new List<string>();
                return response.LogValues.ToList();
            }
            catch (Exception ex)
            {
                HandleClientException(ex);
                return new List<string>();
            }
        }

        /// <summary>
        /// Opens the data flow; each scan result it brings is raised as evBluetoothDataReceived until
        /// StopBluetoothDataFlow.
        /// </summary>
        public override uint StartBluetoothDataFlow(JalnotorBluetoothFilter bleFilter)
        {
            try
            {
                CheckClientInitialization();
                // A local copy is given to the reading task, so it keeps its own token after the
                // field is replaced or cleared.
                CancellationTokenSource cancellation = new CancellationTokenSource();
                m_DataFlowCancellation = cancellation;
                AsyncServerStreamingCall<JalnotorBluetoothScanResultItem> call = BluetoothClient.StartBluetoothDataFlow(getScanningRequest(bleFilter), cancellationToken: cancellation.Token);
                // This is not awaited: ERR_OK means only that the call was opened, and later
                // stream errors never reach this caller.
                Task.Run(() => readDataFlow(call, cancellation.Token));
                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }

        private async Task readDataFlow(AsyncServerStreamingCall<JalnotorBluetoothScanResultItem> call, CancellationToken token)
        {
            try
            {
                // Disposing the call ends the stream whether the loop finishes or throws.
                using (call)
                {
                    // With the token cancelled, MoveNext throws instead of returning false.
                    while (await call.ResponseStream.MoveNext(token))
                    {
                        evBluetoothDataReceived?.Invoke(this, call.ResponseStream.Current);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions caused by StopBluetoothDataFlow's cancellation are expected and not
                // logged; others are logged and their message stored, but no caller receives the
                // code.
                if (!token.IsCancellationRequested)
                    HandleClientException(ex);
            }
        }

        public override uint StopBluetoothDataFlow()
        {
            try
            {
                CheckClientInitialization();
                // The service is told to stop before the local token is cancelled; if that call
                // throws, the catch returns without cancelling, and the token source is kept.
                uint result = getResult(BluetoothClient.StopBluetoothDataFlow(GetBaseRequest()));
                m_DataFlowCancellation?.Cancel();
                m_DataFlowCancellation = null;
                return result;
            }
            catch (Exception ex)
            {
                return HandleClientException(ex);
            }
        }
    }
}
