/*
 * Gives the base's connection and session calls public names: Connect, Reconnect, Disconnect,
 * Authenticate and Unauthenticate. It leaves every Bluetooth call abstract for the concrete client
 * to implement. Connect must succeed before Authenticate, and the session id got there goes into
 * the header of each Bluetooth request. It also holds the Bluetooth configuration.
 */
using System.Collections.Generic;
using JalnotorBluetooth;
using JalnotorCommon;
using lanlaZa.Configuration;
using lanlaZa.Controller.Bluetooth;

namespace daldeTra.Core.Bluetooth.Single.Base
{
    /// <summary>
    /// Base of the Bluetooth microservice clients: connection and session (shared by every
    /// microservice client) and the Bluetooth calls, which each client implements.
    /// </summary>
    public abstract class JalnotorBluetoothClientBase : JalnotorGrpcClientBase
    {
        /// <summary>
        /// Starts with a default configuration, so it is not null before UpdateConfiguration is
        /// called.
        /// </summary>
        protected CfgBluetooth m_ServiceConfig = new CfgBluetooth();

        public bool IsConnected
        {
            // Reads only the local channel state and makes no call to the service; the channel
            // must exist with its generated client and be Ready or Idle.
            get { return isMicroserviceOnline(); }
        }

        public void UpdateConfiguration(CfgBluetooth config)
        {
            // Stores a new object built from the one given rather than the caller's instance.
            m_ServiceConfig = new CfgBluetooth(config);
        }

        public uint Connect(string hostname, int port)
        {
            // Closes any earlier channel first, then tests the new one; the result is ERR_OK or
            // the test's error code.
            return connect(hostname, port);
        }

        public uint Reconnect()
        {
            // Gives ERR_CLIENT_NOT_CONNECTED when no host has been stored by an earlier Connect.
            return reconnect();
        }

        public uint Disconnect()
        {
            return disconnect();
        }

        public uint Authenticate(string login, string certificate)
        {
            return authenticate(login, certificate);
        }

        public uint Unauthenticate()
        {
            return unauthenticate();
        }

        public abstract uint StartListening(JalnotorBluetoothFilter bleFilter);

        public abstract uint StopListening();

        public abstract List<JalnotorBluetoothScanResultItem> GetScannedDevices();

        public abstract BluetoothResults SendCommand(string macAddress, string command, string password = "", string arguments = "", bool isLongWaitCommand = false);

        public abstract JalnotorBluetoothMicroserviceStatus GetStatusService();

        public abstract uint SetUserInformation(string description, string informations, string username, string gpscoordinate);

        /// <summary>
        /// The default of -1, like any negative count, asks for every log line.
        /// </summary>
        public abstract List<string> getLog(int num_last_values_desired = -1);

        public abstract uint StartBluetoothDataFlow(JalnotorBluetoothFilter bleFilter);

        public abstract uint StopBluetoothDataFlow();
    }
}
