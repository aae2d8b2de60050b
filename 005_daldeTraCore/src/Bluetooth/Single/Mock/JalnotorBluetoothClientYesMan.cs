using JalnotorBluetooth;
using lanlaZa.Controller.Bluetooth;
using daldeTra.Core.Bluetooth.Single.Base;
using System.Collections.Generic;

namespace daldeTra.Core.Bluetooth.Single.Mock
{
    /// <summary>
    /// A mock Bluetooth client class that returns positive at each function
    /// It derives from the <c>JalnotorBluetoothClientBase</c> class
    /// </summary>
    public class JalnotorBluetoothClientYesMan : JalnotorBluetoothClientBase
    {
        #region abstracts

        /// <summary>
        /// Returns an empty log list
        /// </summary>
        /// <param name="num_last_values_desired"></param>
        /// <returns></returns>
        public override List<string> getLog(int num_last_values_desired = -1)
        {
            // The requested count is ignored; the list is always empty.
            return new List<string>();
        }

        /// <summary>
        /// Returns a empty list of detected devices
        /// </summary>
        /// <returns></returns>
        public override List<JalnotorBluetoothScanResultItem> GetScannedDevices()
        {
            return new List<JalnotorBluetoothScanResultItem>();
        }

        /// <summary>
        /// Returns an empty object of JalnotorBluetoothMicroserviceStatus
        /// </summary>
        /// <returns></returns>
        public override JalnotorBluetoothMicroserviceStatus GetStatusService()
        {
            return new JalnotorBluetoothMicroserviceStatus();
        }

        /// <summary>
        /// Returns a 0 response to every command sent to any mac address
        /// </summary>
        /// <param name="macAddress"></param>
        /// <param name="command"></param>
        /// <param name="password"></param>
        /// <param name="arguments"></param>
        /// <param name="isLongWaitCommand"></param>
        /// <returns></returns>
        public override BluetoothResults SendCommand(string macAddress, string command, string password = "", string arguments = "", bool isLongWaitCommand = false)
        {
            // Result code 0 with an empty message marks success for any address, command or
            // password.
            return new BluetoothResults(0, string.Empty);
        }

        /// <summary>
        /// Nothing else happens, just return success
        /// </summary>
        /// <param name="description"></param>
        /// <param name="informations"></param>
        /// <param name="username"></param>
        /// <param name="gpscoordinate"></param>
        /// <returns></returns>
        public override uint SetUserInformation(string description, string informations, string username, string gpscoordinate)
        {
            // Nothing is stored; the arguments are ignored.
            return 0;
        }
        /// <summary>
        /// Simulate a success
        /// </summary>
        /// <param name="bleFilter"></param>
        /// <returns></returns>
        public override uint StartBluetoothDataFlow(JalnotorBluetoothFilter bleFilter)
        {
            // No data flow is started; the filter is ignored.
            return 0;
        }

        /// <summary>
        /// Simulate a success
        /// </summary>
        /// <param name="bleFilter"></param>
        /// <returns></returns>
        public override uint StartListening(JalnotorBluetoothFilter bleFilter)
        {
            return 0;
        }

        /// <summary>
        /// The definition of the <c>StopBluetoothDataFlow</c> signature as needed by the caller
        /// </summary>
        /// <returns></returns>
        public override uint StopBluetoothDataFlow()
        {
            return 0;
        }

        /// <summary>
        /// The definition of the <c>StopListening</c> signature as needed by the caller
        /// </summary>
        /// <returns></returns>
        public override uint StopListening()
        {
            return 0;
        }

        #endregion
        /// <summary>
        /// Does nothing
        /// </summary>
        /// <param name="channelTestResult"></param>
        protected override void CreateGrpcClient(uint channelTestResult)
        {
        }
    }
}
