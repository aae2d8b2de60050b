/*
 * Exposes Bluetooth scanning, result streaming, one-shot device commands, status, log export and
 * settings as gRPC calls. All handlers of one service object act on the single BluetoothController
 * it holds. Most handlers run the same guarded sequence: validate the request with ErrorHandler,
 * check the session with AuthenticationController, act on the controller, then fill
 * LastErrorMessage from the final code just before returning. Any exception is turned into
 * ERR_UNHANDLED_EXCEPTION instead of faulting the call. The scanner state read from
 * BluetoothMicroserviceState decides which scan, stream and command calls are accepted, and
 * Connect is where a session id is issued and the controller initialized.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using JalnotorAuthentication;
using JalnotorBluetooth;
using JalnotorCommon;
using melvoFen.Core.Configuration;
using melvoFen.Core.Controller;
using lanlaZa.Error;
using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Log;
using Grpc.Core;
using Grpc.Core.Utils;
using lanlaZa.Model.Bluetooth;
using lanlaZa.Configuration;
using lanlaZa.Controller.Authentication;
using melvoFen.Core.Wrapper;
using lanlaZa.Tools.Wrapper.Bluetooth;
using lanlaZa.Controller.Bluetooth;

namespace melvoFen.Core.Grpc.Services
{
    /// <summary>
    /// All handlers of one instance share m_bleController, so a scan or stream started by one call
    /// is what a later stop, fetch or status call sees through the same controller state.
    /// </summary>
    public class JalnotorBleServiceImplement : JalnotorBluetoothPublicService.JalnotorBluetoothPublicServiceBase
    {
        #region Class private Member             
        /// <summary>
        /// Sent as the command result of SendJalnotorBluetoothCommand unless sendCommandAsync
        /// reports ERR_OK, so a client also sees it after a validation, session, connect or
        /// disconnect-path failure, or when an exception is caught.
        /// </summary>
        const string KEY_COMMAND_FAILED = "ACK_COMMAND_FAILED";
        /// <summary>
        /// Created with the service object and initialized only in Connect; every other handler
        /// reads its state or drives scanning, streaming and device connections through it.
        /// </summary>
        BluetoothController m_bleController = new BluetoothController();
        #endregion

                
        #region Public From Base
        public override Task<JalnotorAuthenticationResponse> Connect(JalnotorAuthenticationRequest authRequest, ServerCallContext context)
        {
            // Each handler logs an ENTER line first and a LEAVE line with the final error code, so
            // a failing call can be traced from the log even when the client only sees the code.
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem("[ENTER][Connect] Try to connect to the authenticate with service"));
            
            // The entry check covers the request object as a whole; the authentication request
            // check below replaces this error object, so its result decides the rest of the flow.
            JalnotorCommon.JalnotorError error = ErrorHandler.checkEntryParameters(authRequest);
            JalnotorAuthenticationResponse RetValue = new JalnotorAuthenticationResponse();
            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    error = ErrorHandler.checkAuthenticationRequest(authRequest);
                    if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                    {
                        // Login, certificate and client id go to the authentication controller;
                        // the session id it returns is what later handlers check with
                        // isSessionAllowed together with the client id.
                        AuthenticationResult authResults = AuthenticationController.getInstance().connectUser(authRequest.Login, authRequest.Certificate, authRequest.BaseRequest.ClientId);
                        if (ErrorServiceHandlerBase.ERR_OK == authResults.ErrorCode)
                        {
                            // The session id is set before Bluetooth initialization, so a client
                            // can receive a usable session id together with
                            // ERR_BLUETOOTH_INITIALIZATION_FAILED.
                            RetValue.SessionId = authResults.SessionId;
                            // initialize is called with null here on every successful login; any
                            // non-OK code becomes one initialization error for the client, and the
                            // raw controller code only reaches the log.
                            uint errTmp = m_bleController.initialize(null);
                            if (ErrorServiceHandlerBase.ERR_OK != errTmp)
                            {
                                error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_INITIALIZATION_FAILED;
                                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][Connect] bluetooth initialization error code : {errTmp}"));
                            }
                        }
                        else
                        {
                            // The authentication controller's own code is passed through
                            // unchanged, unlike the two validation failures, which both collapse
                            // to ERR_INVALID_REQUEST_OBJECT.
                            error.Error = authResults.ErrorCode;
                        }
                    }
                    else
                    {
                        error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                    }
                }
                else
                {
                    error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception exc)
            {
                // Any exception in the steps above lands here: its message goes to
                // LastExceptionMessage, the full exception to the log, and the method still
                // returns a normal response.
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                error.LastExceptionMessage = exc.Message;
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(exc));
            }
            // The message is derived from the final code, so it matches whichever branch or the
            // exception handler set it last; the response then carries a clone of the error
            // object.
            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            RetValue.Error = error.Clone();
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][Connect] Error code : {RetValue.Error.Error}"));
            return Task.FromResult(RetValue);
        }

        /// <summary>
        /// Ends the session through the authentication controller only; the Bluetooth controller
        /// and any running scan or stream are left as they are.
        /// </summary>
        public override Task<JalnotorError> Disconnect(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem("[ENTER][Disconnect] Try to connect to the authentication module"));
            JalnotorCommon.JalnotorError error = ErrorHandler.checkEntryParameters(request);

            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    // Any failure code from disconnectUser is replaced by ERR_INVALID_SESSION_ID,
                    // so the client cannot tell different disconnect failures apart.
                    error.Error = AuthenticationController.getInstance().disconnectUser(request.SessionId);
                    if (ErrorServiceHandlerBase.ERR_OK != error.Error)
                    {
                        error.Error = ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID;
                    }
                }
                else
                {
                    error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception exc)
            {
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                error.LastExceptionMessage = exc.Message;

                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(exc));
            }

            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][Disconnect] Error code : {error.Error}"));

            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            return Task.FromResult(error);
        }

        /// <summary>
        /// Starts a scan whose results are fetched later with GetScannedDevices; unlike
        /// StartBluetoothDataFlow it returns as soon as the scanner has started.
        /// </summary>
        public override async Task<JalnotorError> StartBluetoothListening(JalnotorBluetoothScanningRequest ScanRequest, ServerCallContext context)
        {
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem("[ENTER][StartBluetoothListening] Try to connect to the authentication module"));
            JalnotorCommon.JalnotorError error = ErrorHandler.checkEntryParameters(ScanRequest);

            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    // The scan request check replaces the entry result; a failure here is reported
                    // as ERR_INVALID_REQUEST_OBJECT rather than the check's own code.
                    error = ErrorHandler.checkBluetoothScanRequest(ScanRequest);
                    if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                    {
                        // The session check's own code is passed through on failure, so the client
                        // learns why the session was refused rather than getting a generic error.
                        uint sessionIsAllowed = AuthenticationController.getInstance().isSessionAllowed(ScanRequest.Request.SessionId, ScanRequest.Request.ClientId);

                        if (ErrorServiceHandlerBase.ERR_OK == sessionIsAllowed)
                        {
                            // The state is read once; connecting, connected, streaming and unknown
                            // states are rejected, and any other state is free to start, with
                            // Scanning stopped first so the scan restarts under the new filter.
                            JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus state = m_bleController.BluetoothMicroserviceState.getCurrentState();
                            if (state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Connecting) || state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Connected))
                            {
                                error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_START_SCANNER_FAILED_WHILE_CONNECTING;
                            }
                            else if (state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Streaming))
                            {
                                error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_START_SCANNER_FAILED_WHILE_STREAMING;
                            }
                            else if (state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Unknown))
                            {
                                error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_UNKNOWN_SERVICE_STATE;
                            }
                            else
                            {
                                // tmpErr stays ERR_OK unless a stop was attempted and failed,
                                // which lets the start steps below run both from an idle state and
                                // after a restart stop.
                                uint tmpErr = ErrorServiceHandlerBase.ERR_OK;

                                if (state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Scanning))
                                {
                                    // A failed stop leaves tmpErr non-OK, so the filter is not
                                    // changed and the scanner is not restarted.
                                    tmpErr = await m_bleController.stopBluetoothScannerAsync();
                                    if (ErrorServiceHandlerBase.ERR_OK != tmpErr)
                                    {
                                        error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_STOP_SCANNER_DURING_START_FAILED;
                                        error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
                                        BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][StartBluetoothListening] cannot stop the scanner before restarting it : {tmpErr}", EnuLogLevel.ERROR));
                                    }
                                }

                                if (tmpErr == ErrorServiceHandlerBase.ERR_OK)
                                {
                                    // The filter is converted and applied before clearBuffer and
                                    // startBluetoothScannerAsync; if clearBuffer returns a non-OK
                                    // code the scanner is not started and ERR_UNHANDLED_EXCEPTION
                                    // is reported although no exception occurred.
                                    lanlaZa.Model.Bluetooth.BleScanFilter filter = WrapBluetoothFilter.getFromGrpcObject(ScanRequest.Filter);
                                    m_bleController.setScannerFilter(filter);

                                    if (ErrorServiceHandlerBase.ERR_OK == m_bleController.clearBuffer())
                                    {
                                        // The controller's start code is only logged; the client
                                        // sees ERR_BLUETOOTH_START_SCANNER_FAILED for any non-OK
                                        // value.
                                        uint sc = await m_bleController.startBluetoothScannerAsync();
                                        if (ErrorServiceHandlerBase.ERR_OK != sc)
                                        {
                                            error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_START_SCANNER_FAILED;
                                            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
                                            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][StartBluetoothListening] Internal Scanner Error code : {sc}", EnuLogLevel.ERROR));
                                        }
                                    }
                                    else
                                    {
                                        error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                                        BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][StartBluetoothListening] Internal Scanner Error: could not clear internal buffer)", EnuLogLevel.ERROR));
                                    }
                                }
                            }
                        }
                        else
                        {
                            error.Error = sessionIsAllowed;
                        }
                    }
                    else
                    {
                        error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                    }
                }
                else
                {
                   error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception exc)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(exc));
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                error.LastExceptionMessage = exc.Message;
            }

            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][StartBluetoothListening] Error code : {error.Error}"));
            // The LastErrorMessage assigned inside the failure branches is recomputed here from
            // the final code, so the two always agree.
            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            // In an async method the error object is returned directly and the task completes with
            // it.
            return error;
        }


        /// <summary>
        /// Returns the devices the controller currently holds as gRPC items; accepted only while
        /// the state is Scanning, so it pairs with StartBluetoothListening and is refused during
        /// streaming.
        /// </summary>
        public override Task<JalnotorBluetoothScanResults> GetScannedDevices(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem("[ENTER][GetScannedDevices] Try to connect to the authentication module"));
            JalnotorCommon.JalnotorError error = ErrorHandler.checkEntryParameters(request);
            JalnotorBluetoothScanResults RetVal = new JalnotorBluetoothScanResults();

            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    uint sessionAllowed = AuthenticationController.getInstance().isSessionAllowed(request.SessionId, request.ClientId);
                    if (ErrorServiceHandlerBase.ERR_OK == sessionAllowed)
                    {
                        // Any state other than Scanning, including Streaming, is refused with
                        // ERR_BLUETOOTH_GET_DEVICES_ONLY_IN_START_STATE.
                        if (JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Scanning != m_bleController.BluetoothMicroserviceState.getCurrentState())
                        {
                            error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_GET_DEVICES_ONLY_IN_START_STATE;
                        }
                        else
                        {
                            List<BleScannedDevice> devices = m_bleController.getLastScannedDevices();
                            // With an empty list Scanned stays null and the error stays ERR_OK, so
                            // a missing Scanned means no devices; the final log line guards
                            // against that null.
                            if (devices.Count > 0)
                            {
                                RetVal.Scanned = new JalnotorBluetoothScanResultList();
                                // ClientId is copied from the request into the result list.
                                RetVal.Scanned.ClientId = request.ClientId;

                                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][GetScannedDevices] Updating the scanned devices.", EnuLogLevel.DEBUG));
                                // This try wraps the whole loop, so the first conversion failure
                                // ends it: devices converted before it are returned and the rest
                                // are dropped while the call still reports ERR_OK. Example: five
                                // devices with the third failing give two results.
                                try
                                {
                                    foreach (BleScannedDevice dev in devices)
                                    {
                                        RetVal.Scanned.Results.Add(WrapScanDevicesBase.getScanDeviceGrpc(dev));
                                    }
                                }
                                catch (Exception exc)
                                {
                                    BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(exc));
                                }
                                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][GetScannedDevices] Number of scan results : {RetVal.Scanned.Results.Count}", EnuLogLevel.DEBUG));
                            }
                        }
                    }
                    else
                    {
                        error.Error = sessionAllowed;
                    }
                }
                else
                {
                    error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception exc)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(exc));
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                error.LastExceptionMessage = exc.Message;
            }

            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][GetScannedDevices] Error code : {error.Error} / Scanned devices : {(null == RetVal.Scanned ? 0 : RetVal.Scanned.Results.Count)}"));

            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            RetVal.Error = error.Clone();
            return Task.FromResult(RetVal);
        }

        /// <summary>
        /// Stops only a scan started by StartBluetoothListening; any state other than Scanning,
        /// Streaming included, gets ERR_BLUETOOTH_CANNOT_STOP_SCANNING_IF_NOT_SCANNING_ALREADY, and
        /// StopBluetoothDataFlow covers the streaming case.
        /// </summary>
        public override async Task<JalnotorError> StopBluetoothListening(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem("[ENTER][StopBluetoothListening] Try to connect to the authentication module"));
            JalnotorCommon.JalnotorError error = ErrorHandler.checkEntryParameters(request);

            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    uint sessionAllowed = AuthenticationController.getInstance().isSessionAllowed(request.SessionId, request.ClientId);

                    if (ErrorServiceHandlerBase.ERR_OK == sessionAllowed)
                    {
                        if (JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Scanning != m_bleController.BluetoothMicroserviceState.getCurrentState())
                        {
                            error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_CANNOT_STOP_SCANNING_IF_NOT_SCANNING_ALREADY;
                        }
                        else
                        {
                            // The controller's stop code is logged; the client gets
                            // ERR_BLUETOOTH_STOP_SCANNER_FAILED for any non-OK value.
                            uint scannerStopped = await m_bleController.stopBluetoothScannerAsync();
                            if (ErrorServiceHandlerBase.ERR_OK != scannerStopped)
                            {
                                error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_STOP_SCANNER_FAILED;
                                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][StopBluetoothListening] Internal Scanner Error code : {scannerStopped}", EnuLogLevel.ERROR));
                            }
                        }
                    }
                    else
                    {
                        error.Error = sessionAllowed;
                    }
                }
                else
                {
                    error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception exc)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(exc));
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                error.LastExceptionMessage = exc.Message;
            }

            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][StopBluetoothListening] Error code : {error.Error}"));
            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            return await Task.FromResult(error);
        }

        /// <summary>
        /// Server-streaming call that starts the scanner and keeps writing the controller's current
        /// device list to the response stream until the client cancels or an optional time limit
        /// passes. Errors are never written to the stream and the returned task carries no value,
        /// so the final error code reaches only the log.
        /// </summary>
        public async override Task StartBluetoothDataFlow(JalnotorBluetoothScanningRequest ScanRequest, IServerStreamWriter<JalnotorBluetoothScanResultItem> responseStream, ServerCallContext context)
        {
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem("[ENTER][StartBluetoothDataFlow] Try to connect to the authentication module"));
            JalnotorCommon.JalnotorError error = ErrorHandler.checkEntryParameters(ScanRequest);

            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    // As in StartBluetoothListening, the scan request check replaces the entry
                    // result, and its failure is reported as ERR_INVALID_REQUEST_OBJECT.
                    error = ErrorHandler.checkBluetoothScanRequest(ScanRequest);

                    if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                    {
                        uint sessionAllowed = AuthenticationController.getInstance().isSessionAllowed(ScanRequest.Request.SessionId, ScanRequest.Request.ClientId);

                        if (ErrorServiceHandlerBase.ERR_OK == sessionAllowed)
                        {
                            // State handling mirrors StartBluetoothListening with Scanning and
                            // Streaming swapped: a running scan blocks streaming, while an
                            // existing stream is stopped and restarted under the new filter.
                            JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus state = m_bleController.BluetoothMicroserviceState.getCurrentState();

                            if (state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Connecting) || state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Connected))
                            {
                                error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_START_STREAMING_FAILED_WHILE_CONNECTING;
                            }
                            else if (state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Scanning))
                            {
                                error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_START_STREAMING_FAILED_WHILE_SCANNING;
                            }
                            else if (state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Unknown))
                            {
                                error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_UNKNOWN_SERVICE_STATE;
                            }
                            else
                            {
                                uint tmpErr = ErrorServiceHandlerBase.ERR_OK;

                                if (state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Streaming))
                                {
                                    // A failed stop keeps tmpErr non-OK, so neither the filter nor
                                    // the scanner is touched and no stream is opened.
                                    tmpErr = await m_bleController.stopBluetoothScannerAsync();
                                    if (ErrorServiceHandlerBase.ERR_OK != tmpErr)
                                    {
                                        error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_STOP_SCANNER_DURING_START_FAILED;
                                        error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
                                        BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][StartBluetoothDataFlow] cannot stop the scanner before restarting it : {tmpErr}", EnuLogLevel.ERROR));
                                    }
                                }

                                if (tmpErr == ErrorServiceHandlerBase.ERR_OK)
                                {
                                    lanlaZa.Model.Bluetooth.BleScanFilter filter = WrapBluetoothFilter.getFromGrpcObject(ScanRequest.Filter);
                                    m_bleController.setScannerFilter(filter);

                                    // A non-OK clearBuffer result skips the scanner start and
                                    // reports ERR_UNHANDLED_EXCEPTION, as in
                                    // StartBluetoothListening.
                                    if (ErrorServiceHandlerBase.ERR_OK == m_bleController.clearBuffer())
                                    {
                                        uint sc = await m_bleController.startBluetoothScannerAsync();
                                        if (ErrorServiceHandlerBase.ERR_OK != sc)
                                        {
                                            error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_START_SCANNER_FAILED;
                                            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
                                            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][StartBluetoothDataFlow] Internal Scanner Error code : {sc}", EnuLogLevel.ERROR));
                                        }
                                        else
                                        {
                                            Stopwatch scanChrono = null;

                                            // The stopwatch exists only when a limit is requested
                                            // and positive; with DefineScanTime true but
                                            // ScanTimeSeconds zero, scanChrono stays null, the
                                            // null-conditional comparison below is false, and the
                                            // stream runs until cancellation.
                                            if (ScanRequest.DefineScanTime && ScanRequest.ScanTimeSeconds > 0)
                                            {
                                                scanChrono = new Stopwatch();
                                                scanChrono.Start();
                                            }

                                            // Setting Streaming marks the scanner as owned by this
                                            // stream: StopBluetoothDataFlow accepts only this
                                            // state, and StartBluetoothListening and
                                            // GetScannedDevices refuse to work while it holds.
                                            m_bleController.BluetoothMicroserviceState.setCurrentState(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Streaming);

                                            // The loop ends on cancellation through the call's
                                            // token or on the time limit below; each pass reads
                                            // the whole list from getLastScannedDevices again and
                                            // sends every entry that converts.
                                            while (!context.CancellationToken.IsCancellationRequested)
                                            {
                                                List<BleScannedDevice> devices = m_bleController.getLastScannedDevices();
                                                List<JalnotorBluetoothScanResultItem> scannedResults = new List<JalnotorBluetoothScanResultItem>();

                                                if (devices.Count > 0)
                                                {
                                                    foreach (BleScannedDevice dev in devices)
                                                    {
                                                        // A device that fails conversion is skipped
                                                        // silently, so one bad entry does not end the stream
                                                        // or the pass.
                                                        try
                                                        {
                                                            scannedResults.Add(WrapScanDevicesBase.getScanDeviceGrpc(dev));
                                                        }
                                                        catch
                                                        {

                                                        }
                                                    }
                                                    // WriteAllAsync from Grpc.Core.Utils writes the
                                                    // items one after another and waits for each; if
                                                    // every conversion failed the list is empty and
                                                    // nothing is written.
                                                    await responseStream.WriteAllAsync(scannedResults);
                                                }

                                                // The 10 ms pause keeps the loop from spinning
                                                // between reads. Example: ScanTimeSeconds 5 gives a
                                                // limit of 5000 ms, so the first time check after
                                                // the stopwatch passes 5000 stops the scanner and
                                                // leaves the loop.
                                                await Task.Delay(10);
                                                if (ScanRequest.DefineScanTime && scanChrono?.ElapsedMilliseconds > ScanRequest.ScanTimeSeconds * 1000)
                                                {
                                                    await m_bleController.stopBluetoothScannerAsync();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                                        BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][StartBluetoothDataFlow] Internal Scanner Error: could not clear internal buffer)", EnuLogLevel.ERROR));
                                    }
                                }
                            }
                        }
                        else
                        {
                            error.Error = sessionAllowed;
                        }
                    }
                    else
                    {
                        error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                    }
                }
                else
                {
                    error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception exc)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(exc));
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                error.LastExceptionMessage = exc.Message;
            }

            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][StartBluetoothDataFlow] Error code : {error.Error}"));
            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
        }


        /// <summary>
        /// Stops the scanner on behalf of a running stream; accepted only in Streaming, the state
        /// StartBluetoothDataFlow sets just before its write loop.
        /// </summary>
        public override async Task<JalnotorError> StopBluetoothDataFlow(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem("[ENTER][StopBluetoothDataFlow] Try to connect to the authentication module"));
            JalnotorCommon.JalnotorError error = ErrorHandler.checkEntryParameters(request);

            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    // A refused session passes its own code to the client, as in the other
                    // handlers.
                    uint sessionAllowed = AuthenticationController.getInstance().isSessionAllowed(request.SessionId, request.ClientId);

                    if (ErrorServiceHandlerBase.ERR_OK == sessionAllowed)
                    {
                        // Any state other than Streaming, Scanning included, gets
                        // ERR_BLUETOOTH_STREAMING_NOT_STARTED; StopBluetoothListening covers a
                        // plain scan.
                        if (JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Streaming != m_bleController.BluetoothMicroserviceState.getCurrentState())
                        {
                            error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_STREAMING_NOT_STARTED;
                        }
                        else
                        {
                            // The controller's stop code is logged; the client gets
                            // ERR_BLUETOOTH_STOP_SCANNER_FAILED for any non-OK value.
                            uint scannerStopped = await m_bleController.stopBluetoothScannerAsync();
                            if (ErrorServiceHandlerBase.ERR_OK != scannerStopped)
                            {
                                error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_STOP_SCANNER_FAILED;
                                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][StopBluetoothDataFlow] Internal Scanner Error code : {scannerStopped}", EnuLogLevel.ERROR));
                            }
                        }
                    }
                    else
                    {
                        error.Error = sessionAllowed;
                    }
                }
                else
                {
                   error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception exc)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(exc));
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                error.LastExceptionMessage = exc.Message;
            }

            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][StopBluetoothDataFlow] Error code : {error.Error}"));
            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            return await Task.FromResult(error);
        }

        /// <summary>
        /// Connects to one device by MAC address, sends a single command and disconnects again, all
        /// within one call; a running scan or stream is stopped first and is not restarted here
        /// afterwards.
        /// </summary>
        public override async Task<JalnotorBluetoothConnectResult> SendJalnotorBluetoothCommand(JalnotorBluetoothConnectRequest request, ServerCallContext context)
        {
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem("[ENTER][SendJalnotorBluetoothCommand] Try to connect to the authentication module"));
            JalnotorBluetoothConnectResult conectionError = new JalnotorBluetoothConnectResult();
            JalnotorError error = ErrorHandler.checkEntryParameters(request);
            string commandResult = KEY_COMMAND_FAILED;

            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    // This check receives the current error object, and on failure its result is
                    // kept as is: there is no else branch, so the client sees the code
                    // checkBluetoothConnectRequest set rather than ERR_INVALID_REQUEST_OBJECT.
                    error = ErrorHandler.checkBluetoothConnectRequest(request, error);

                    if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                    {
                        // Session id and client id come from the nested Request message, not from
                        // top-level fields.
                        uint sessionAllowed = AuthenticationController.getInstance().isSessionAllowed(request.Request.SessionId, request.Request.ClientId);

                        if (ErrorServiceHandlerBase.ERR_OK == sessionAllowed)
                        {
                            JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus state = m_bleController.BluetoothMicroserviceState.getCurrentState();

                            // A device connection already in progress blocks the command; the code
                            // reported is the start-scanner one used by StartBluetoothListening
                            // for the same states.
                            if (state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Connecting) || state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Connected))
                            {
                                error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_START_SCANNER_FAILED_WHILE_CONNECTING;
                            }
                            else
                            {
                                uint tmpErr = ErrorServiceHandlerBase.ERR_OK;

                                // Scanning and Streaming are both stopped before connecting; if
                                // the stop fails tmpErr stays non-OK and no connection is
                                // attempted. Unknown and any other state go straight to the
                                // connect step.
                                if (state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Scanning) || state.Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Streaming))
                                {
                                    tmpErr = await m_bleController.stopBluetoothScannerAsync();
                                    if (ErrorServiceHandlerBase.ERR_OK != tmpErr)
                                    {
                                        error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_STOP_SCANNER_DURING_START_FAILED;
                                        BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][SendJalnotorBluetoothCommand] cannot stop the scanner before restarting it : {tmpErr}", EnuLogLevel.ERROR));
                                    }
                                }

                                if (tmpErr == ErrorServiceHandlerBase.ERR_OK)
                                {
                                    // connectDeviceAsync gets the MAC address exactly as sent; any
                                    // failure becomes ERR_BLUETOOTH_CONNECT_DEVICE_FAILED and no
                                    // disconnect is attempted.
                                    uint connectedDevice = await m_bleController.connectDeviceAsync(request.TargetMacAddress);

                                    if (ErrorServiceHandlerBase.ERR_OK == connectedDevice)
                                    {
                                        BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][SendJalnotorBluetoothCommand] Connect Device Async SUCCESS, Next Step trying to send command", EnuLogLevel.TRACE));
                                        // Command, password, arguments and the long-wait flag are
                                        // copied from the request into a BleConnectedCommand for
                                        // the controller.
                                        BleConnectedCommand command = new BleConnectedCommand();
                                        command.command = request.JalnotorCommand;
                                        command.password = request.JalnotorCommandPassword;
                                        command.arguments = request.JalnotorCommandArguments;
                                        command.isLongWaitCommand = request.IsLongWaitCommand;
                                        // Only an ERR_OK send replaces the default result with the
                                        // device's message; otherwise the send code is logged and
                                        // the client sees ERR_BLUETOOTH_SEND_CMD_DEVICE_FAILED.
                                        BluetoothResults cmdRes = await m_bleController.sendCommandAsync(command);
                                        if (ErrorServiceHandlerBase.ERR_OK == cmdRes.ErrorCode)
                                        {
                                            commandResult = cmdRes.Message;
                                            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][SendJalnotorBluetoothCommand] Send command successfully.", EnuLogLevel.TRACE));
                                        }
                                        else
                                        {
                                            error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_SEND_CMD_DEVICE_FAILED;
                                            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"Additionnal information send error : {cmdRes.ErrorCode} / {ErrorServiceHandlerBase.getErrorMessage(cmdRes.ErrorCode)}", EnuLogLevel.ERROR));
                                            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][SendJalnotorBluetoothCommand] Internal Device Send Command Failed : {error.Error}", EnuLogLevel.ERROR));
                                        }

                                        BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][SendJalnotorBluetoothCommand] Trying to disconnect with sendCommandStep error value : {cmdRes.ErrorCode}", EnuLogLevel.TRACE));
                                        // Disconnect runs after every completed send, successful
                                        // or not; a disconnect failure overwrites the error code,
                                        // so ERR_BLUETOOTH_DISCONNECT_DEVICE_FAILED can replace
                                        // ERR_BLUETOOTH_SEND_CMD_DEVICE_FAILED.
                                        uint deviceDisconnect = await m_bleController.disconnectDeviceAsync();
                                        if (ErrorServiceHandlerBase.ERR_OK != deviceDisconnect)
                                        {
                                            error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_DISCONNECT_DEVICE_FAILED;
                                            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][SendJalnotorBluetoothCommand] Internal Device Disconnection Failed : {error.Error}", EnuLogLevel.ERROR));
                                        }
                                    }
                                    else
                                    {
                                        error.Error = ErrorServiceHandlerBase.ERR_BLUETOOTH_CONNECT_DEVICE_FAILED;
                                    }
                                }
                            }
                        }
                        else
                        {
                            error.Error = sessionAllowed;
                        }
                    }
                }
                else
                {

                    error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception exc)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(exc));
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                error.LastExceptionMessage = exc.Message;
            }

            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][SendJalnotorBluetoothCommand] Error code : {error.Error}"));
            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            // The response carries clones of the final error and of the incoming request, plus the
            // command result, so the answer can be matched to its request.
            conectionError.Error = error.Clone();
            conectionError.Result = commandResult;
            conectionError.InputRequest = request.Clone();
            return await Task.FromResult(conectionError);
        }

        /// <summary>
        /// Reports the controller's status after a session check.
        /// </summary>
        public override Task<JalnotorBluetoothMicroserviceStatus> GetServiceStatus(JalnotorInputBaseRequest request, ServerCallContext context)
        {
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem("[ENTER][GetServiceStatus] Try to connect to the authentication module"));
            JalnotorCommon.JalnotorError error = ErrorHandler.checkEntryParameters(request);
            JalnotorBluetoothMicroserviceStatus RetVal = new JalnotorBluetoothMicroserviceStatus();

            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    // Unlike the scan handlers, status is available in every scanner state once
                    // the session is allowed.
                    uint sessionAllowed = AuthenticationController.getInstance().isSessionAllowed(request.SessionId, request.ClientId);

                    if (ErrorServiceHandlerBase.ERR_OK == sessionAllowed)
                    {
                        // On success the response object is replaced by the controller's status;
                        // on any failure it stays a new, empty status. LastError is then set on
                        // whichever object is returned.
                        RetVal = m_bleController.getCurrentStatus();
                    }
                    else
                    {
                        error.Error = sessionAllowed;
                    }
                }
                else
                {
                    error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception exc)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(exc));
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                error.LastExceptionMessage = exc.Message;
            }
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][GetServiceStatus] Error code : {error.Error}"));
            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            RetVal.LastError = error.Clone();
            return Task.FromResult(RetVal);
        }

        /// <summary>
        /// Returns lines from LoggerHandler's logger, newest first; this is a different accessor
        /// from the BleMicroServiceConfiguration logger the handlers write their trace lines to.
        /// </summary>
        public override async Task<JalnotorLogResponse> GetLogInformations(JalnotorLogRequest request, ServerCallContext context)
        {
            JalnotorCommon.JalnotorError error = ErrorHandler.checkEntryParameters(request);
            JalnotorLogResponse response = new JalnotorLogResponse();
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[ENTER][GetLogInformations] Error code : {error.Error}"));

            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    uint sessionAllowed = AuthenticationController.getInstance().isSessionAllowed(request.BaseRequest.SessionId, request.BaseRequest.ClientId);

                    if (ErrorServiceHandlerBase.ERR_OK == sessionAllowed)
                    {
                        uint num;
                        // AllValuesRequired returns every item; otherwise MaxLogValues is capped
                        // at the current number of items.
                        if (request.AllValuesRequired)
                        {
                            num = (uint)LoggerHandler.getInstance().Logger.Items.Count;
                        }
                        else
                        {
                            num = (uint)Math.Min(request.MaxLogValues, LoggerHandler.getInstance().Logger.Items.Count);
                        }

                        BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][GetLogInformations] User request to export {num} lines of log", EnuLogLevel.TRACE));

                        for (int i = 0; i < (int)num; i++)
                        {
                            // The index counts back from the last item. Example: 10 items and
                            // MaxLogValues 3 give num 3 and indices 9, 8, 7. Count is read again
                            // on each pass, and the index >= 0 check skips positions that would
                            // fall before the first item.
                            int index = LoggerHandler.getInstance().Logger.Items.Count - 1 - i;
                            if (index >= 0)
                            {
                                response.LogValues.Add(LoggerHandler.getInstance().Logger.Items[index].getLine());
                            }
                        }

                    }
                    else
                    {
                        error.Error = sessionAllowed;
                    }
                }
                else
                {
                    error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception exc)
            {
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                error.LastExceptionMessage = exc.Message;
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(exc));
            }

            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][GetLogInformations] Error code : {error.Error}"));
            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            response.Error = error.Clone();
            return await Task.FromResult(response);
        }

        /// <summary>
        /// Stores the request's user information in the configuration singleton after the session
        /// check; no other state changes.
        /// </summary>
        public override async Task<JalnotorError> SetUserInformations(JalnotorUserInformationsRequest request, ServerCallContext context)
        {
            JalnotorCommon.JalnotorError error = ErrorHandler.checkEntryParameters(request);
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][SetUserInformations] Error code : {error.Error}"));
            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    uint sessionAllowed = AuthenticationController.getInstance().isSessionAllowed(request.BaseRequest.SessionId, request.BaseRequest.ClientId);

                    if (ErrorServiceHandlerBase.ERR_OK == sessionAllowed)
                    {
                        // The user information message is handed over as received, with no checks
                        // of its own here.
                        BleMicroServiceConfiguration.getInstance().ConfigUserInfos.setUserInformations(request.UserInformation);
                    }
                    else
                    {
                        error.Error = sessionAllowed;
                    }
                }
                else
                {
                    error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception exc)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(exc));
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                error.LastExceptionMessage = exc.Message;
            }
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][SetUserInformations] Error code : {error.Error}"));
            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            return await Task.FromResult(error);
        }

        /// <summary>
        /// Points the authentication controller at a new host and port, keeping the previous ones
        /// to reconnect to if the new connection fails.
        /// </summary>
        public override async Task<JalnotorError> SetConfiguration(JalnotorConfigurationRequest request, ServerCallContext context)
        {
            JalnotorCommon.JalnotorError error = ErrorHandler.checkEntryParameters(request);
            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][SetConfiguration] Error code : {error.Error}"));
            try
            {
                if (ErrorServiceHandlerBase.ERR_OK == error.Error)
                {
                    uint sessionAllowed = AuthenticationController.getInstance().isSessionAllowed(request.Request.SessionId, request.Request.ClientId);

                    if (ErrorServiceHandlerBase.ERR_OK == sessionAllowed)
                    {
                        // Host and port are read out before connecting, because the configuration
                        // object is written only after a successful connect.
                        CfgAuthentication lastGoodHost = BleMicroServiceConfiguration.getInstance().ConfigAuthentication;
                        string rollBackHostname = lastGoodHost.host;
                        uint rollBackPort = (uint)lastGoodHost.port;

                        // The port is cast to int for connect; on failure the previous host and
                        // port are reconnected and ERR_INVALID_HOST_ADDRESS is returned whatever
                        // code connect gave.
                        uint cnxRes = AuthenticationController.getInstance().connect(request.Hostname, (int)request.Port);

                        if (ErrorServiceHandlerBase.ERR_OK != cnxRes)
                        {
                            AuthenticationController.getInstance().connect(rollBackHostname, (int)rollBackPort);
                            error.Error = ErrorServiceHandlerBase.ERR_INVALID_HOST_ADDRESS;
                        }
                        else
                        {
                            // The new host and port are written into the object read from
                            // ConfigAuthentication only when the connect returned ERR_OK.
                            lastGoodHost.host = request.Hostname;
                            lastGoodHost.port = (int)request.Port;
                        }
                    }
                    else
                    {
                        error.Error = sessionAllowed;
                    }
                }
                else
                {
                    error.Error = ErrorServiceHandlerBase.ERR_INVALID_REQUEST_OBJECT;
                }
            }
            catch (Exception exc)
            {
                BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem(exc));
                error.Error = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
                error.LastExceptionMessage = exc.Message;
            }

            BleMicroServiceConfiguration.getInstance().Logger.add(new LogItem($"[LEAVE][SetConfiguration] Error code : {error.Error}"));
            error.LastErrorMessage = ErrorServiceHandlerBase.getErrorMessage(error.Error);
            return await Task.FromResult(error);
        }

        #endregion
    }
}
