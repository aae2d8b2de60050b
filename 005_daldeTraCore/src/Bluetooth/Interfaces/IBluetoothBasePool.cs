using System.Collections.Generic;
using daldeTra.Core.Bluetooth.Single.Implement;
using Configuration = lanlaZa.Configuration;

namespace daldeTra.Core.Bluetooth.Interfaces
{
    /// <summary>
    /// A pool of connected and authenticated Bluetooth base clients, keyed by id.
    /// </summary>
    public interface IBluetoothBasePool
    {
        uint AddBleBase(Configuration.CfgBluetooth config);

        string FindBleBaseId(Configuration.CfgBluetooth config);

        JalnotorBluetoothBaseClientController FindServiceClient(string id);

        uint RemoveClient(string msId);

        uint DisconnectClient(string msId);

        void ClearAllClients();

        List<Configuration.CfgBluetooth> getAllConfigurations();

        List<JalnotorBluetoothBaseClientController> getAllClients();
    }
}
