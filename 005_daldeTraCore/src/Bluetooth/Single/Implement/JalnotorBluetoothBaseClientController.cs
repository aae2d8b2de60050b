/*
 * Wraps one Bluetooth client connector and forwards connection, login, scanning, command and
 * data-flow calls to it, turning a missing connector or a thrown exception into a fixed return
 * value instead of an error. The connector is held in one field, and each delegating method checks
 * it for null before forwarding. setConnector fills that field and marks the mode as external,
 * while the protected updateAdapter fills it with a mock only while the mode is still the default.
 * Methods that return uint treat 0 as success and return 102 when no connector is set, and the
 * guarded ones return 2 when the connector throws. Queries that return lists or status objects
 * fall back to empty or default-constructed values.
 */
using daldeTra.Core.Bluetooth.Single.Base;
using System;
using System.Collections.Generic;

namespace daldeTra.Core.Bluetooth.Single.Implement
{
    /// <summary>
    /// A connector can be supplied through the constructor or later through setConnector. A null
    /// passed to the constructor leaves the controller with no connector, so every call falls back
    /// to its no-connector result.
    /// </summary>
    public class JalnotorBluetoothBaseClientController
    {

        /// <summary>
        /// Single delegate for all calls; it stays null until a non-null connector is set or
        /// updateAdapter runs in the default mode.
        /// </summary>
        private JalnotorBluetoothClientBase m_internalConnector = null;

        /// <summary>
        /// Starts as bluetoothYesMan and is switched to the external value by setConnector;
        /// updateAdapter reads it to decide whether to install the mock.
        /// </summary>
        private enuBluetoothClientInterface  eBluetoothClientTypeInterface = enuBluetoothClientInterface.bluetoothYesMan;
        
        public enum enuBluetoothClientInterface
        { 
            bluetoothYesMan,
            bluetooth_external_implementation,
        };

        public JalnotorBluetoothBaseClientController(JalnotorBluetoothClientBase connector)
        {            
            setConnector(connector);
        }
               
        public void UpdateConfiguration(object config)
        {
            // A config of any other type, or a missing connector, is dropped silently with no log
            // entry, so the caller gets no sign the update was ignored.
            if(m_internalConnector != null && config is lanlaZa.Configuration.CfgBluetooth cfg)
            { 
               m_internalConnector.UpdateConfiguration(cfg);
            }
        }
            
        public bool IsMicroserviceOnline()
        {
            // Reports the connector's own IsConnected flag; with no connector the service is
            // always reported offline.
            if (m_internalConnector != null)
                return m_internalConnector.IsConnected;
            else
                return false;
        }     
        
        public uint Connect(string hostname, int port)
        { 
            if (m_internalConnector != null)
            {
                // Host and port are pushed into the connector's configuration, with enable set
                // true, before the connect call, so the stored configuration matches the endpoint
                // being connected to. For example, Connect("host", 5000) first updates the
                // configuration to that host and port 5000, then connects.
                lanlaZa.Configuration.CfgBluetooth cfg = new lanlaZa.Configuration.CfgBluetooth
                { 
                    enable = true,
                    host = hostname,
                    port = port
               };
                m_internalConnector.UpdateConfiguration( cfg );
                return m_internalConnector.Connect(hostname, port);
            }
            // 102 is the shared no-connector code used by every uint-returning method here.
            return 102u;
        }

        public uint Reconnect()
        {
            if (m_internalConnector != null)
            {
                return m_internalConnector.Reconnect();
            }
            return 102u;
        }

        public uint Disconnect()
        {
            if (m_internalConnector != null)
            {
                return m_internalConnector.Disconnect();
            }
            return 102u;
        }

        public uint login(string login, string certificate)
        {
            if (m_internalConnector != null)
            {
                // The login and certificate strings are forwarded unchanged to the connector's
                // Authenticate.
                return m_internalConnector.Authenticate(login, certificate);
            }
            return 102u;
        }

        public uint logout()
        {
            if (m_internalConnector != null)
            {
                return m_internalConnector.Unauthenticate();
            }
            return 102u;
        }
                     

        /// <summary>
        /// Installs the YesMan mock only while the mode is still the default. Once setConnector has
        /// stored a real connector the mode is external, and this method only logs, so an injected
        /// connector is not replaced here. Being virtual, a subclass may override the selection.
        /// </summary>
        protected virtual void updateAdapter()
        {
            if (eBluetoothClientTypeInterface == enuBluetoothClientInterface.bluetoothYesMan)
            {
                m_internalConnector = new Core.Bluetooth.Single.Mock.JalnotorBluetoothClientYesMan();
                JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem("[DEBUG][updateAdapters] YESMAN Mocked adpater define.", JalnotorSoftwareCommon.Log.EnuLogLevel.DEBUG));
            }
            else
            {
                JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem("[DEBUG][updateAdapters] no adpater define.", JalnotorSoftwareCommon.Log.EnuLogLevel.DEBUG));
            }
        }

        public void setConnector(JalnotorBluetoothClientBase connector)
        {
            // A null argument is ignored, keeping any connector and mode already set.
            if (connector == null) return;
            m_internalConnector = connector;
            eBluetoothClientTypeInterface = enuBluetoothClientInterface.bluetooth_external_implementation;
            JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem("[DEBUG][setConnector] A implemented connector has been associated.", JalnotorSoftwareCommon.Log.EnuLogLevel.DEBUG));

         }
     

        public uint StartListening(JalnotorBluetooth.JalnotorBluetoothFilter bleFilter)
        {
            try
            {
                if (m_internalConnector != null)
                {
                    var retOper = m_internalConnector.StartListening(bleFilter);
                    // Non-zero results are logged as errors but still returned unchanged to the
                    // caller.
                    if (retOper != 0u)
                    {
                        JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem($"[ERROR][BluetoothBaseClientController] StartListening return with error : {retOper}", JalnotorSoftwareCommon.Log.EnuLogLevel.ERROR));
                    }
                    return retOper;
                }
                return 102u;
            }
            catch (Exception ex)
            {
                JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem(ex));
                // A thrown exception is logged and mapped to 2, distinct from the 102 no-connector
                // code.
                return 2u;
            }
        }

        public List<JalnotorBluetooth.JalnotorBluetoothScanResultItem> GetScannedDevices()
        {
            try
            {
                if (m_internalConnector != null)
                {
                    return m_internalConnector.GetScannedDevices();
                }
                JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem("[ERROR][GetScannedDevices] GetDevices Scanned interface non initialized.", JalnotorSoftwareCommon.Log.EnuLogLevel.ERROR));
                // Callers receive an empty list both here and after an exception, so an empty
                // result does not by itself mean the scan found nothing; only the log shows which
                // case happened.
                return new List<JalnotorBluetooth.JalnotorBluetoothScanResultItem>();
            }
            catch (Exception ex)
            {
                JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem(ex));
                return new List<JalnotorBluetooth.JalnotorBluetoothScanResultItem>();
            }
        }

        /// <summary>
        /// Same pattern as StartListening: 0 passes through silently, other codes are logged and
        /// returned, 102 comes back without a connector and 2 on an exception.
        /// </summary>
        public uint StopListening()
        {
            try
            {
                if (m_internalConnector != null)
                {
                    var retOper = m_internalConnector.StopListening();
                    if (retOper != 0u)
                    {
                        JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem($"[ERROR][BluetoothBaseClientController] StopListening return with error : {retOper}", JalnotorSoftwareCommon.Log.EnuLogLevel.ERROR));
                    }
                    return retOper;
                }
                return 102u;
            }
            catch (Exception ex)
            {
                JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem(ex));
                return 2u;
            }
        }

        /// <summary>
        /// Password and arguments default to empty strings and are passed through as given,
        /// together with the long-wait flag, to the connector.
        /// </summary>
        public lanlaZa.Controller.Bluetooth.BluetoothResults SendCommand( string macAddress, 
                                                                                        string command,  
                                                                                        string password = "", 
                                                                                        string arguments = "",  
                                                                                        bool isLongWaitCommand = false)
        {
            try
            {
                if (m_internalConnector != null)
                { 
                    return m_internalConnector.SendCommand(macAddress, command, password, arguments, isLongWaitCommand);
                }
                JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem("[ERROR][GetScannedDevices] GetDevices Scanned interface non initialized.", JalnotorSoftwareCommon.Log.EnuLogLevel.ERROR));
                // The no-connector result pairs code 102 with the message the error service
                // returns for that code, while the exception path below carries code 2 with the
                // exception's own message.
                return new lanlaZa.Controller.Bluetooth.BluetoothResults(102u, JalnotorSoftwareCommon.Error.ErrorServiceHandlerBase.getErrorMessage(102u));
            }
            catch (Exception ex)
            {
                JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem(ex));
                return new lanlaZa.Controller.Bluetooth.BluetoothResults(2u, ex.Message);
            }
        }


        public JalnotorBluetooth.JalnotorBluetoothMicroserviceStatus GetStatusService( )
        {
            try
            {
                if (m_internalConnector != null)
                {
                    return m_internalConnector.GetStatusService();
                 }
                JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem("[ERROR][GetScannedDevices] GetDevices Scanned interface non initialized.", JalnotorSoftwareCommon.Log.EnuLogLevel.ERROR));
                // A default-constructed status is returned on both failure paths, so callers
                // cannot tell a missing connector from a thrown exception by the value alone.
                return new JalnotorBluetooth.JalnotorBluetoothMicroserviceStatus();
            }
            catch (Exception ex)
            {
                JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem(ex));
                return new JalnotorBluetooth.JalnotorBluetoothMicroserviceStatus();
            }
        }

        /// <summary>
        /// Unlike the listening and data-flow methods, this has no try block, so an exception from
        /// the connector reaches the caller.
        /// </summary>
        public uint SetUserInformation(string description, string informations, string username, string gpscoordinate)
        {
            if (m_internalConnector != null)
            {
                return m_internalConnector.SetUserInformation(description, informations, username, gpscoordinate);
            }
            return 102u;
        }

        /// <summary>
        /// The default of -1 is forwarded unchanged, and the connector decides what it means. There
        /// is no try block here either; without a connector an empty list is returned.
        /// </summary>
        public List<string>getLog(int num_last_values_desired = -1)
        { 
          if (m_internalConnector != null)
          {
              return m_internalConnector.getLog(num_last_values_desired); ;
          }
          return new List<string>();
        }

        /// <summary>
        /// Starts the data flow with the given filter, using the same logging and code mapping as
        /// StartListening.
        /// </summary>
        public uint StartBluetoothDataFlow(JalnotorBluetooth.JalnotorBluetoothFilter bleFilter)
        {
            try
            {
                if (m_internalConnector != null)
                {
                    var retOper = m_internalConnector.StartBluetoothDataFlow(bleFilter);
                    if (retOper != 0u)
                    {
                        JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem($"[ERROR][BluetoothBaseClientController] StartBluetoothDataFlow return with error : {retOper}", JalnotorSoftwareCommon.Log.EnuLogLevel.ERROR));
                    }
                    return retOper;
                }
                return 102u;
            }
            catch (Exception ex)
            {
                JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem(ex));
                return 2u;
            }
        }

        /// <summary>
        /// Mirrors StartBluetoothDataFlow: non-zero connector codes are logged and returned, 102
        /// comes back without a connector and 2 on an exception.
        /// </summary>
        public uint StopBluetoothDataFlow()
        {
            try
            {
                if (m_internalConnector != null)
                {
                    var retOper = m_internalConnector.StopBluetoothDataFlow();
                    if (retOper != 0u)
                    {
                        JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem($"[ERROR][BluetoothBaseClientController] StopBluetoothDataFlow return with error : {retOper}", JalnotorSoftwareCommon.Log.EnuLogLevel.ERROR));
                    }
                    return retOper;
                }
                return 102u;
            }
            catch (Exception ex)
            {
                JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem(ex));
                return 2u;
            }
        }



    }
}
