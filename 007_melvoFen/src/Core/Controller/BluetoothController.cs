/*
 * Wraps one Bluetooth back end behind a single controller that forwards lifecycle, scan, connect
 * and command calls to it, while keeping its own scanner state, call statistics and a ring buffer
 * of scanned devices. The back end is chosen once in the constructor from eBleCommunication, whose
 * initial value is Windows. Scanned devices reach the controller through the shared
 * BluetoothDeviceHandler event, are tested by matchFilter against a mutex-guarded copy of the
 * current filter, and only matches are stored for getLastScannedDevices. The expected order is
 * construct, initialize, scan or connect, then sendCommandAsync, which needs the Connected state.
 * After release the connector is null and is never recreated, so every forwarding call then
 * returns ERR_BLUETOOTH_INTERFACE_NON_INIT.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

using JalnotorBluetooth;
using JalnotorCommon;

using lanlaZa.Controller.Bluetooth;
using lanlaZa.Interfaces.Bluetooth;
using lanlaZa.Model.Bluetooth;
using lanlaZa.Tools.Mock.Bluetooth;

using melvoFen.Core.Configuration;
using melvoFen.Core.Controller.Bluetooth;
using melvoFen.Core.Wrapper;

using jalnotorMicroservicesGrpc.Constant;

using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Log;


namespace melvoFen.Core.Controller
{
    /// <summary>
    /// Every forwarding method checks m_internalConnector for null first and returns
    /// ERR_BLUETOOTH_INTERFACE_NON_INIT without touching the statistics when it is missing.
    /// </summary>
    public class BluetoothController
    {
        /// <summary>
        /// Sent as the message text of the BluetoothResults that sendCommandAsync returns when no
        /// connector exists, in place of a message from the error table.
        /// </summary>
        private const string KEY_CONNECTOR_COMMAND_FAILED = "COMMAND_NO_INTERFACE_PLUGGED";

        //! Bluetooth microservice current status
        public BleMicroserviceState BluetoothMicroserviceState
        {
            get { return this.bluetoothMicroserviceState; }
        }

        //! Bluetooth handler object
        public BluetoothDeviceHandler BluetoothHandler
        {
            // The same handler instance is passed to the RPi and Windows connectors in
            // setCommunication, so the events those connectors raise on it reach this controller's
            // subscription.
            get { return m_bluetoothHandler; }
        }

        //! Bluetooth current statistics
        public BleMicroserviceStats BluetoothStatistics
        {
            get { return m_bluetoothStatistics; }
        }

        //! Bluetooth microservice current status
        private BleMicroserviceState bluetoothMicroserviceState = new BleMicroserviceState();

        //! Bluetooth current operating PC system
        private eBluetoothCommunication eBleCommunication = eBluetoothCommunication.Windows;
  
        //! Bluetooth internal connector
        private IBluetoothCommunication m_internalConnector = null;

        //! Bluetooth handler object
        private BluetoothDeviceHandler m_bluetoothHandler = new BluetoothDeviceHandler();

        //! Bluetooth ring buffer object
        private BluetoothRingBuffer m_ringBufferBle = new BluetoothRingBuffer();

        //! Bluetooth statistics object
        private BleMicroserviceStats m_bluetoothStatistics = new BleMicroserviceStats();

        //! Current filter
        private BleScanFilter m_currentFilter = new BleScanFilter();

        //! Mutex use to set filtering configuration
        private Mutex m_mutex = new Mutex();

        /// <summary>
        /// Field initializers have already run here, so m_bluetoothHandler exists before
        /// setCommunication passes it to a connector.
        /// </summary>
        public BluetoothController()
        {
            setCommunication();
            // Once subscribed, each device raised by the handler goes through matchFilter and, if
            // accepted, into the ring buffer; release removes this subscription.
            BluetoothHandler.evNewValueAvailable += BluetoothHandler_evNewValueAvailable;
        }

        /// <summary>
        /// With the field's initial value Windows, the Windows branch runs; the values none,
        /// GenericMocked, Unix, Android and iOs reach the final else and leave the connector null.
        /// </summary>
        private void setCommunication()
        {
            if (eBleCommunication.Equals(eBluetoothCommunication.YesMan))
            {
                // The YesMan connector is built without the shared handler, unlike the RPi and
                // Windows connectors.
                m_internalConnector = new MockedBluetoothCommunicationYESMAN();

                BleMicroServiceConfiguration.getInstance().Logger.add(
                    new LogItem("[DEBUG][updateAdapters] YESMAN Mocked adpater define.", EnuLogLevel.LEVEL_DEBUG));
            }
            else if (eBleCommunication.Equals(eBluetoothCommunication.RPi))
            {
                m_internalConnector = new BluetoothRPi(m_bluetoothHandler);

                BleMicroServiceConfiguration.getInstance().Logger.add(
                    new LogItem("[DEBUG][updateAdapters] R-Pi adpater define.", EnuLogLevel.LEVEL_DEBUG));
            }
            else if (eBleCommunication.Equals(eBluetoothCommunication.Windows))
            {
                m_internalConnector = new BluetoothWindows(m_bluetoothHandler);

                BleMicroServiceConfiguration.getInstance().Logger.add(
                    new LogItem("[DEBUG][updateAdapters] Windows adpater define.", EnuLogLevel.LEVEL_DEBUG));
            }
            else
            {
                // Only a log entry is written here, so m_internalConnector stays null and later
                // calls report the interface as not initialized.
                BleMicroServiceConfiguration.getInstance().Logger.add(
                    new LogItem("[DEBUG][updateAdapters] no adpater define.", EnuLogLevel.LEVEL_DEBUG));
            }
        }

        /// <summary>
        /// Returns the connector's own result code unchanged; it must succeed before scanning or
        /// connecting is expected to work.
        /// </summary>
        public UInt32 initialize(Object obj)
        {
            if (null != m_internalConnector)
            {
                return m_internalConnector.initialize(obj);
            }

            return ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT;
        }

        /// <summary>
        /// Runs on whatever thread raises the handler event; devices that fail the filter are
        /// dropped and never stored.
        /// </summary>
        private void BluetoothHandler_evNewValueAvailable(object sender, BleScannedDevice device)
        {

            if (matchFilter(device))
            {
                m_ringBufferBle.add(device);
            }

        }

        /// <summary>
        /// Any exception thrown while clearing is swallowed and reported as ERR_UNHANDLED_EXCEPTION
        /// instead of propagating.
        /// </summary>
        public UInt32 clearBuffer()
        {
            try
            {
                m_ringBufferBle.clear();
                return ErrorServiceHandlerBase.ERR_OK;
            }
            catch
            {
                //error UNHANDLE
            }

            return ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
        }

        public UInt32 release(Object obj)
        {
            if (null != m_internalConnector)
            {
                // The connector is released before the reference is dropped, and its code is what
                // the caller receives even though the local cleanup below always runs.
                UInt32 rtCode = m_internalConnector.release(obj);

                // The constructor is the only place that creates a connector, so once this is null
                // the instance cannot be reinitialized and every forwarding call fails.
                m_internalConnector = null;

                // delete the handler & associated event
                BluetoothHandler.clear();
                // Unsubscribing stops new devices from reaching the ring buffer, which is cleared
                // next.
                BluetoothHandler.evNewValueAvailable -= BluetoothHandler_evNewValueAvailable;
                BluetoothHandler.bHandlerEventAssociated = false;

                //clear the ring buffer
                m_ringBufferBle.clear();

                return rtCode;
            }

            return ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT;
        }

        /// <summary>
        /// Returns the enum name, for example "Windows", which getCurrentStatus reports as
        /// ConnectorName.
        /// </summary>
        public string getConnectorName()
        {
            return eBleCommunication.ToString();
        }

        //! Start Async bluetooth scanner in BLE.
        public async Task<UInt32> startBluetoothScannerAsync(Object obj = null)
        {
            if (null != m_internalConnector)
            {
                // The call is counted before the connector runs, so failed start attempts also
                // appear in the statistics.
                m_bluetoothStatistics.increment(BleMicroserviceStats.enuFunctionBleMicroservice.FUNC_BLE_START_SCAN);

                UInt32 rtCode = await m_internalConnector.startBluetoothScannerAsync(obj);

                if (ErrorServiceHandlerBase.ERR_OK == rtCode)
                {
                    // The state changes only on ERR_OK; on failure the previous state is kept. A
                    // successful start also replaces Connected, which then blocks
                    // sendCommandAsync.
                    this.bluetoothMicroserviceState.setCurrentState(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.ScanStarted);
                }

                return rtCode;
            }

            return ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT;
        }

        //! Start bluetooth scanner in BLE.
        public UInt32 startBluetoothScanner(Object obj)
        {
            if (null != m_internalConnector)
            {
                // The synchronous variant counts under the same statistic as the async one, so
                // both calls add to one FUNC_BLE_START_SCAN total.
                m_bluetoothStatistics.increment(BleMicroserviceStats.enuFunctionBleMicroservice.FUNC_BLE_START_SCAN);

                UInt32 rtCode = m_internalConnector.startBluetoothScanner(obj);

                if (ErrorServiceHandlerBase.ERR_OK == rtCode)
                {
                    this.bluetoothMicroserviceState.setCurrentState(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.ScanStarted);
                }

                return rtCode;
            }

            return ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT;
        }

        /// <summary>
        /// Has no connector check, so it still answers after release, returning whatever the ring
        /// buffer holds, which release has cleared.
        /// </summary>
        public List<BleScannedDevice> getLastScannedDevices()
        {
            m_bluetoothStatistics.increment(BleMicroserviceStats.enuFunctionBleMicroservice.FUNC_BLE_GET_SCAN_LAST);

            return m_ringBufferBle.getLastValues();
        }

        //! Stop bluetooth scanner in BLE.
        public UInt32 stopBluetoothScanner(Object obj)
        {
            if (null != m_internalConnector)
            {
                // Counted before the call, as with start; on success the state becomes
                // ScanStopped, otherwise it stays as it was.
                m_bluetoothStatistics.increment(BleMicroserviceStats.enuFunctionBleMicroservice.FUNC_BLE_STOP_SCAN);

                UInt32 rtCode = m_internalConnector.stopBluetoothScanner(obj);

                if (ErrorServiceHandlerBase.ERR_OK == rtCode)
                {
                    this.bluetoothMicroserviceState.setCurrentState(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.ScanStopped);
                }

                return rtCode;
            }

            return ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT;
        }

        //! Stop bluetooth scanner in BLE.
        public async Task<UInt32> stopBluetoothScannerAsync(Object obj = null)
        {
            if (null != m_internalConnector)
            {
                // Same flow as the synchronous stop, with the connector awaited.
                m_bluetoothStatistics.increment(BleMicroserviceStats.enuFunctionBleMicroservice.FUNC_BLE_STOP_SCAN);

                UInt32 rtCode = await m_internalConnector.stopBluetoothScannerAsync(obj);

                if (ErrorServiceHandlerBase.ERR_OK == rtCode)
                {
                    this.bluetoothMicroserviceState.setCurrentState(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.ScanStopped);
                }

                return rtCode;
            }

            return ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT;
        }

        /// <summary>
        /// Stores a new BleScanFilter built from the argument while holding the mutex, so the event
        /// handler never reads a filter that is half replaced; it reports ERR_OK whatever the
        /// filter contains.
        /// </summary>
        public UInt32 setScannerFilter(BleScanFilter filter)
        {
            if (m_mutex.WaitOne())
            {
                m_currentFilter = new BleScanFilter(filter);

                m_mutex.ReleaseMutex();
            }

            return ErrorServiceHandlerBase.ERR_OK;
        }

        public BleScanFilter getScannerFilter()
        {
            // This default is replaced by a copy of the current filter taken under the mutex, so
            // callers get their own object rather than the stored one.
            BleScanFilter filter = new BleScanFilter();

            if (m_mutex.WaitOne())
            {
                filter = new BleScanFilter(m_currentFilter);

                m_mutex.ReleaseMutex();
            }

            return filter;
        }

        /// <summary>
        /// Decides whether a device is kept. Examples: contain_string with "Sens" keeps localname
        /// "TempSensor1" and drops a null name; match_white_list needs the exact name as a
        /// dictionary key; maximum_rssi of -80 keeps rssi -75 and drops -80 and -90, because equal
        /// values fail.
        /// </summary>
        public Boolean matchFilter(BleScannedDevice device)
        {
            BleScanFilter currentFilter = getScannerFilter();

            if (currentFilter != null)
            {
                //none filter = true
                if (currentFilter.filter_type.Equals(BleScanFilter.enuScanFilterType.no_filter))
                {
                    return true;
                }
                //local name filter
                else if (currentFilter.filter_type.Equals(BleScanFilter.enuScanFilterType.contain_string))
                {
                    //check the same name
                    if ((currentFilter.filter_local != null) && (!currentFilter.filter_local.Equals(String.Empty)))
                    {
                        if ((device.localname == null) || (!device.localname.Contains(currentFilter.filter_local)))
                        {
                            return false;
                        }
                    }

                    return true;
                }
                //white list filter
                else if (currentFilter.filter_type.Equals(BleScanFilter.enuScanFilterType.match_white_list))
                {
                    //check if local name found in dic
                    if (currentFilter.filters_white_list_accepted != null)
                    {
                        if ((device.localname == null) || (!currentFilter.filters_white_list_accepted.ContainsKey(device.localname)))
                        {
                            return false;
                        }
                    }

                    return true;
                }
                //minimum rssi filter
                else if (currentFilter.filter_type.Equals(BleScanFilter.enuScanFilterType.maximum_rssi))
                {
                    // The threshold is exclusive, so only values strictly above maximum_rssi pass.
                    if (device.rssi <= currentFilter.maximum_rssi)
                    {
                        return false;
                    }

                    return true;
                }
                //manufacturer filter
                else if (currentFilter.filter_type.Equals(BleScanFilter.enuScanFilterType.manufacturer_data_only))
                {
                    if (!device.hasManufacturerData)
                    {
                        return false;
                    }

                    return true;
                }
                // A filter type with no branch above rejects every device.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Connecting is set before the await, so a status query during the attempt reports it; a
        /// failed attempt ends in ScanStopped even if a scan was running.
        /// </summary>
        public async Task<UInt32> connectDeviceAsync(String macAddress)
        {
            if (null != m_internalConnector)
            {
                //count function call
                m_bluetoothStatistics.increment(BleMicroserviceStats.enuFunctionBleMicroservice.FUNC_BLE_CONNECT_DEVICE);

                //begin connection procedure
                this.bluetoothMicroserviceState.setCurrentState(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Connecting);
                
                UInt32 rtCode = await m_internalConnector.connectDeviceAsync(macAddress);
                
                if (ErrorServiceHandlerBase.ERR_OK == rtCode)
                {
                    this.bluetoothMicroserviceState.setCurrentState(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Connected);
                }
                else
                {
                    this.bluetoothMicroserviceState.setCurrentState(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.ScanStopped);
                }

                return rtCode;
            }

            // Without a connector the state is still forced to ScanStopped before the error is
            // returned.
            this.bluetoothMicroserviceState.setCurrentState(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.ScanStopped);
            return ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT;
        }

        public async Task<UInt32> disconnectDeviceAsync(Object obj = null)
        {
            if (null != m_internalConnector)
            {
                //count function call
                m_bluetoothStatistics.increment(BleMicroserviceStats.enuFunctionBleMicroservice.FUNC_BLE_DISCONNECT_DEVICE);

                // On failure the state is left unchanged, so a failed disconnect can leave the
                // controller reporting Connected.
                UInt32 rtCode = await m_internalConnector.disconnectDeviceAsync(obj);

                if (ErrorServiceHandlerBase.ERR_OK == rtCode)
                {
                    this.bluetoothMicroserviceState.setCurrentState(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.ScanStopped);
                }

                return rtCode;
            }

            this.bluetoothMicroserviceState.setCurrentState(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.ScanStopped);
            return ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT;
        }

        /// <summary>
        /// Checks run in a fixed order: null command, empty command text, missing connector, then
        /// connection state; only the last two count as a send call in the statistics.
        /// </summary>
        public async Task<BluetoothResults> sendCommandAsync(BleConnectedCommand command)
        {
            //check paramaters
            if (command == null)
            {
                return new BluetoothResults(ErrorServiceHandlerBase.ERR_BLUETOOTH_INVALID_COMMAND_OBJECT, ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerBase.ERR_BLUETOOTH_INVALID_COMMAND_OBJECT));
            }
            if (command.command.Equals(String.Empty))
            {
                return new BluetoothResults(ErrorServiceHandlerBase.ERR_BLUETOOTH_COMMAND_EMPTY, ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerBase.ERR_BLUETOOTH_COMMAND_EMPTY));
            }

            if (null != m_internalConnector)
            {
                //count function call
                m_bluetoothStatistics.increment(BleMicroserviceStats.enuFunctionBleMicroservice.FUNC_BLE_SEND_COMMAND);

                // Only a successful connectDeviceAsync sets Connected, and any later scan start or
                // stop, disconnect or failed connect replaces it.
                if (this.bluetoothMicroserviceState.getCurrentState().Equals(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Connected))
                {
                    return await m_internalConnector.sendCommandAsync(command);
                }

                return new BluetoothResults(ErrorServiceHandlerBase.ERR_BLUETOOTH_NO_CONNECTION_ESTABLISHED, ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerBase.ERR_BLUETOOTH_NO_CONNECTION_ESTABLISHED));
            }

            return new BluetoothResults(ErrorServiceHandlerBase.ERR_BLUETOOTH_INTERFACE_NON_INIT, KEY_CONNECTOR_COMMAND_FAILED);
        }

        /// <summary>
        /// Builds a fresh status message on each call from the scanner state, version data,
        /// statistics, current filter and the user details in the configuration singleton.
        /// </summary>
        public JalnotorBluetoothMicroserviceStatus getCurrentStatus()
        {
            JalnotorBluetoothMicroserviceStatus status = new JalnotorBluetoothMicroserviceStatus();

            status.ScannerStatus = this.bluetoothMicroserviceState.getCurrentState();

            status.MicroserviceInfos = new JalnotorMicroserviceInfos();
            status.MicroserviceInfos.ServiceVersion = Version.getVersion();
            status.MicroserviceInfos.ServiceName = JalnotorGrpcConstants.DEFAULT_BLUETOOTH_BASE_NAME;
            status.MicroserviceInfos.ProtoVersion = JalnotorGrpcConstants.GetVersion();
            // Takes the OS description from the .NET runtime, not from the chosen connector.
            status.MicroserviceInfos.TargetOS = RuntimeInformation.OSDescription;
            status.MicroserviceInfos.ConnectorName = getConnectorName();

            status.StatisticsSummary = new JalnotorMicroserviceStatistics();
            status.StatisticsSummary.StatsFunctionCall = m_bluetoothStatistics.getStatisticsSummary();
            status.StatisticsSummary.StatsTiming = m_bluetoothStatistics.getStatisticsTimingInformations();

            // The stored filter is converted to the gRPC form through the wrapper.
            status.CurrentFilter = WrapBluetoothFilter.getFromCoreObject(this.m_currentFilter);

            status.UserInformations = new ServiceInformations();
            status.UserInformations.UserSpecificDescription = BleMicroServiceConfiguration.getInstance().ConfigUserInfos.Description;
            status.UserInformations.UserSpecificGpsCoordinate = BleMicroServiceConfiguration.getInstance().ConfigUserInfos.Gps;
            status.UserInformations.UserSpecificInformations = BleMicroServiceConfiguration.getInstance().ConfigUserInfos.Informations;
            status.UserInformations.UserSpecificName = BleMicroServiceConfiguration.getInstance().ConfigUserInfos.Name;

            return status;
        }

        /// <summary>
        /// Only YesMan, RPi and Windows have branches in setCommunication; every other value leaves
        /// the controller without a connector.
        /// </summary>
        public enum eBluetoothCommunication
        {
            //! No communication defined
            none,
            //! "YES MAN" type
            YesMan,
            //! "Generic and mocked" type
            GenericMocked,
            //! "Rpi" type
            RPi,

            //! "Unix" type
            Unix,

            //! "Windows" type
            Windows,

            //! "Android" type
            Android,

            //! "iOs" type
            iOs
        };
    }
}
