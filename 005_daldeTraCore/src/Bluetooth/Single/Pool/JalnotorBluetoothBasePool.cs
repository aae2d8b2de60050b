using daldeTra.Core.Bluetooth.Interfaces;
using daldeTra.Core.Bluetooth.Single.Implement;
using JalnotorSoftwareCommon.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using Configuration = lanlaZa.Configuration;

namespace daldeTra.Core.Bluetooth.Single.Pool
{
    /// <summary>
    /// Pool of authenticated Bluetooth base clients keyed by a generated id; all dictionary changes
    /// go through m_poolClientsLock.
    /// </summary>
    public class JalnotorBluetoothBasePool : IBluetoothBasePool
    {
        private readonly Object m_poolClientsLock = new Object();
        private Dictionary<string, JalnotorBluetoothBasePoolItem> m_Pool = new Dictionary<string, JalnotorBluetoothBasePoolItem>();

        /// <summary>
        /// Creates the object responsible for encapsulating the client
        /// controller including the configuration and connection handling.
        /// </summary>
        /// <param name="config">Configuration data for the Bluetooth microservice connection.</param>
        /// <returns>
        /// A 32-bit unsigned integer indicating the creation status.
        /// Returns zero upon successful creation of the client connection pool item.
        /// Other values denote specific error conditions encountered.
        /// </returns>
        public UInt32 AddBleBase(Configuration.CfgBluetooth config)
        {
            try
            {
                // Connecting and logging in run inside the lock, so concurrent additions are
                // serialised for the whole handshake.
                lock (m_poolClientsLock)
                {
                    JalnotorBluetoothBasePoolItem item = new JalnotorBluetoothBasePoolItem(config);
                    UInt32 authenticateClient = item.AuthenticateClient();
                    if (authenticateClient == 0)
                    {
                        // A new id is assigned only after authentication succeeds, so failed items
                        // never enter the pool and the caller's config is not changed.
                        config.id = Guid.NewGuid().ToString();
                        m_Pool.Add(config.id, item);
                    }
                    return authenticateClient;
                }
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                // Any exception is reported as code 2.
                return 2;
            }
        }

        /// <summary>
        /// Finds the id (key) of the pool item whose configuration has the same
        /// host, port, login and password as the given one
        /// </summary>
        /// <param name="config"></param>
        /// <returns>
        /// The id of the matching item, or null when none matches
        /// </returns>
        public string FindBleBaseId(Configuration.CfgBluetooth config)
        {
            lock (m_poolClientsLock)
            {
                foreach (string key in m_Pool.Keys)
                {
                    JalnotorBluetoothBasePoolItem item = m_Pool[key];
                    // Matching is on host, port, login and password only; the first matching item
                    // is returned.
                    if (config.host == item.BleBaseConfig.host && config.port == item.BleBaseConfig.port && config.login == item.BleBaseConfig.login && config.password == item.BleBaseConfig.password)
                    {
                        return key;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the client from pool using the id (key)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public JalnotorBluetoothBaseClientController FindServiceClient(string id)
        {
            lock (m_poolClientsLock)
            {
                if (m_Pool.ContainsKey(id))
                    return m_Pool[id].BleClient;
                else
                    return null;
            }
        }

        /// <summary>
        /// Remove the a active grpc connection with Bluetooth base Microservice using the id (key element)
        /// </summary>
        /// <param name="msId"></param>
        public UInt32 RemoveClient(string msId)
        {
            // Stays 0 on a clean disconnect; 0x202 means the disconnect failed and 0x203 means the
            // id is unknown.
            UInt32 returnValue = 0;

            try
            {
                lock (m_poolClientsLock)
                {
                    if (m_Pool.ContainsKey(msId))
                    {
                        var disconnectionResult = m_Pool[msId].BleClient.Disconnect();
                        if (disconnectionResult != 0)// el cliente avisará de un error grpc o UInt32.MaxValue
                        {
                            LoggerHandler.getInstance().Logger.add(new LogItem($"[BluetoothBasePool]\t[disconnectClient]\tDisconnection to the bluetooth base microservice failed on host={m_Pool[msId].BleBaseConfig.host} and port={m_Pool[msId].BleBaseConfig.port} with error code : {disconnectionResult}.", EnuLogLevel.LOG_WARN));
                            returnValue = 0x202;
                        }
                        // The item is removed even when the disconnect failed, so a failed client
                        // cannot stay in the pool.
                        m_Pool.Remove(msId); // removerlo independientemente de su porcionamiento
                    }
                    else
                        returnValue = 0x203;
                }
                return returnValue;
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                return 2;
            }
        }

        /// <summary>
        /// Deleted all items in the pool
        /// </summary>
        public void ClearAllClients()
        {
            try
            {
                lock (m_poolClientsLock)
                {
                    // Disconnect results are ignored here; every item is cleared whatever they
                    // return.
                    foreach (var item in m_Pool.Values)
                        item.BleClient.Disconnect();
                    m_Pool.Clear();
                }
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }
        }

        /// <summary>
        /// Just a separator between client usage and a peculiar method for disconnect it that may vary
        /// along each client in the pool. This method uses a standard disconnect but other implementations
        /// could require similarities or not with the main ClearAllClients() and RemoveClient() methods.
        /// </summary>
        /// <param name="msId"></param>
        /// <returns></returns>
        public UInt32 DisconnectClient(string msId)
        {
            // Unlike RemoveClient, the item stays in the pool after disconnecting.
            lock (m_poolClientsLock)
            {
                if (!m_Pool.ContainsKey(msId))
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem("[BluetoothBasePool]\t[disconnectClient]\tCannot find the target id=" + msId + " to authenticate !", EnuLogLevel.LOG_WARN));
                    return 0x203;
                }

                JalnotorBluetoothBaseClientController bluetoothClient = m_Pool[msId].BleClient;

                //Logout action
                UInt32 disconnectionResult = bluetoothClient.Disconnect();
                if (disconnectionResult != 0)// el cliente avisará de un error grpc o UInt32.MaxValue
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem($"[BluetoothBasePool]\t[disconnectClient]\tDisconnection to the bluetooth base microservice failed on host={m_Pool[msId].BleBaseConfig.host} and port={m_Pool[msId].BleBaseConfig.port} with error code : {disconnectionResult}.", EnuLogLevel.LOG_WARN));
                    return 0x202;
                }
                return 0;
            }
        }
        /// <summary>
        /// Simple method to retrieve all configured clients
        /// </summary>
        /// <returns></returns>
        public List<Configuration.CfgBluetooth> getAllConfigurations()
        {
            // Read without taking m_poolClientsLock.
            return m_Pool.Values.Select(item => item.BleBaseConfig).ToList();
        }
        /// <summary>
        /// Simple method to return all available clients
        /// </summary>
        /// <returns></returns>
        public List<JalnotorBluetoothBaseClientController> getAllClients()
        {
            return m_Pool.Values.Select(item => item.BleClient).ToList();
        }
    }
}
