using daldeTra.Core.Bluetooth.Interfaces;
using daldeTra.Core.Bluetooth.Single.Implement;
using System;
using System.Collections.Generic;
using Configuration = lanlaZa.Configuration;

namespace daldeTra.Core.Bluetooth.Single.Mock
{
    public class JalnotorBluetoothBasePoolYesMan : IBluetoothBasePool
    {
        /// <summary>
        /// The definition of <c>AddBleBase</c> function signature
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public uint AddBleBase(Configuration.CfgBluetooth config)
        {
            return 0;
        }

        public void ClearAllClients()
        {
        }

        /// <summary>
        /// The definition of <c>disconnectClient</c> function signature
        /// </summary>
        /// <param name="msId"></param>
        /// <returns></returns>
        public uint DisconnectClient(string msId)
        {
            return 0;
        }

        /// <summary>
        /// The definition of <c>FindBleBaseId</c> function signature
        /// </summary>
        /// <param name="config">Config that contain a CfgService with host, port, login and password</param>
        /// <returns></returns>
        public string FindBleBaseId(Configuration.CfgBluetooth config)
        {
            // Always null, so callers see that no matching item exists.
            return null;
        }

        /// <summary>
        /// The definition of <c>FindServiceClient</c> function signature
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public JalnotorBluetoothBaseClientController FindServiceClient(string id)
        {
            // Always null even after AddBleBase returned 0, so callers that look up a client get
            // none.
            return null;
        }

        /// <summary>
        /// An implementation of the <c>getAllClients</c> function signature
        /// </summary>
        /// <returns></returns>
        public List<JalnotorBluetoothBaseClientController> getAllClients()
        {
            return new List<JalnotorBluetoothBaseClientController>();
        }

        /// <summary>
        /// An implementation of the <c>getAllConfigurations</c> function signature
        /// </summary>
        /// <returns></returns>
        public List<Configuration.CfgBluetooth> getAllConfigurations()
        {
            return new List<Configuration.CfgBluetooth>();
        }

        /// <summary>
        /// The definition of <c>RemoveClient</c> function signature
        /// </summary>
        /// <param name="msId"></param>
        /// <returns></returns>
        public uint RemoveClient(string msId)
        {
            // Reports success even for ids that were never added, unlike the real pool's 0x203.
            return 0;
        }
    }
}
