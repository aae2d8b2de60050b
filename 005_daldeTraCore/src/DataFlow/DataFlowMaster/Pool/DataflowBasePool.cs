using lanlaZa.Configuration;
using daldeTra.Core.DataFlow.DataFlowBase;
using daldeTra.Core.DataFlow.DataFlowMaster.Pool.Interfaces;
using ZalriTix.TorbeRa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Threading;
using System.Threading.Tasks;

namespace daldeTra.Core.DataFlow.DataFlowMaster.Pool
{
    /// <summary>
    /// Contains the list of all dataflow base microservices to which this master is connected
    /// </summary>
    public class DataflowBasePool : IDataflowBasePool
    {
        #region Constants
        /// <summary>
        /// Holds the runtime type name, so a subclass reports its own name.
        /// </summary>
        private readonly string m_ClassName;
        #endregion

        #region Fields
        /// <summary>
        /// A single permit serialises every access to the dictionary, from both synchronous and
        /// asynchronous callers.
        /// </summary>
        private readonly SemaphoreSlim m_PoolClientsLock = new SemaphoreSlim(1, 1);
        private Dictionary<string, DataflowBasePoolItem> m_BaseClients = new Dictionary<string, DataflowBasePoolItem>();
        #endregion

        #region Constructor
        public DataflowBasePool() {
            this.m_ClassName = GetType().Name;
        }
        #endregion

        #region Add/remove Microservices clients
        /// <summary>
        /// Connects to the microservice with matching config parameters
        /// </summary>
        /// <param name="config">Configuration for the new microservice</param>
        /// <returns>An error code with the result of the operation, 0 if OK
        /// 2 for an unexpected exception
        /// Other error codes depend on the connection error</returns>
        public async Task<uint> AddClientAsync(CfgDataflow config) {
            // The lookup and the insert share one lock hold, so two callers with the same
            // configuration cannot both add a new item.
            await this.m_PoolClientsLock.WaitAsync();
            try {

                string microserviceId = await GetBaseMicroserviceIdAsync_MustBeUnderLock(config);
                // A new item is created only when no existing item matches and reconnects.
                // Otherwise the existing id is reused.
                if (string.IsNullOrEmpty(microserviceId)) {
                    DataflowBasePoolItem poolItem = new DataflowBasePoolItem(config);
                    uint errorCode = await poolItem.InitializeAsync();
                    if (errorCode != 0)
                        return errorCode;

                    // The pool key is the id reported by the connected client.
                    microserviceId = poolItem.BaseClient.Id;

                    this.m_BaseClients.Add(microserviceId, poolItem);
                }
                // The caller's configuration is updated with the resolved id, both for a new item
                // and for a reused one.
                config.id = microserviceId;
                return 0;
            } catch {
                // Any exception, including one from initialization or a duplicate key, is reported
                // as 2.
                return 2;
            } finally {
                this.m_PoolClientsLock.Release();
            }
        }

        /// <summary>
        /// Empties the current pool
        /// Used when virtual master changes connection server
        /// </summary>
        public void ClearAllClients() {
            this.m_PoolClientsLock.Wait();
            try {
                // Items are dropped without disconnecting or unauthenticating their clients.
                this.m_BaseClients.Clear();
            } finally {
                this.m_PoolClientsLock.Release();
            }
        }

        /// <summary>
        /// Gets all available base clients
        /// </summary>
        /// <returns>List of base clients, empty if none available</returns>
        public List<JalnotorDataFlowBaseClient> GetAllClients() {
            this.m_PoolClientsLock.Wait();
            try {
                return this.m_BaseClients.Values.Select(item => item.BaseClient).ToList();
            } finally {
                this.m_PoolClientsLock.Release();
            }
        }

        public List<CfgDataflow> GetAllConfigurations() {
            this.m_PoolClientsLock.Wait();
            try {
                return this.m_BaseClients.Values.Select(item => item.BaseConfig).ToList();
            } finally {
                this.m_PoolClientsLock.Release();
            }
        }


        /// <summary>
        /// Gets all microservice clients matching the given technology
        /// </summary>
        /// <param name="technology">The technology we are looking for microservice instances</param>
        /// <returns>A list of microservice instances matching the given technology</returns>
        public List<JalnotorDataFlowBaseClient> GetMicroservicesByTechnology(JalnotorTagTechno technology) {
            this.m_PoolClientsLock.Wait();
            try {
                // Items whose technology stayed Unknown after initialization never match Bluetooth or
                // Synovio.
                return new List<JalnotorDataFlowBaseClient>(this.m_BaseClients.Values.Where(item => item.Technology == technology).Select(item => item.BaseClient));
            } finally {
                this.m_PoolClientsLock.Release();
            }
        }

        /// <summary>
        /// Gets the base microservice id matching the given configuration
        /// </summary>
        /// <returns>The microservice id, if any, null otherwise</returns>
        private async Task<string> GetBaseMicroserviceIdAsync_MustBeUnderLock(CfgDataflow config) {
            // The caller must already hold the pool lock. This method neither takes nor releases
            // it.
            try
            {
                foreach (string microserviceId in this.m_BaseClients.Keys)
                {
                    DataflowBasePoolItem poolItem = this.m_BaseClients[microserviceId];
                    // A match needs equal host, port, login and password, and a successful
                    // reconnect. The connect is attempted only when all four fields match.
                    if (config.host == poolItem.BaseConfig.host
                        && config.port == poolItem.BaseConfig.port
                        && config.login == poolItem.BaseConfig.login
                        && config.password == poolItem.BaseConfig.password
                        && 0 == await poolItem.BaseClient.ConnectAsync(config.host, config.port))
                        return microserviceId;
                }
                return null;
            }
            catch
            {
                // Any exception during the search is treated as "no match", so the caller creates
                // a new item.
                return null;
            }
        }

        /// <summary>
        /// Gets the base microservice matching the given service id
        /// </summary>
        public JalnotorDataFlowBaseClient GetClient(string serviceId) {
            this.m_PoolClientsLock.Wait();
            try {
                if (!this.m_BaseClients.ContainsKey(serviceId))
                    return null;
                return this.m_BaseClients[serviceId].BaseClient;
            } catch {
                return null;
            } finally {
                this.m_PoolClientsLock.Release();
            }
        }

        /// <summary>
        /// Gets the secure configuration matching the given service id
        /// </summary>
        public CfgDataflow GetConfiguration(string serviceId) {
            this.m_PoolClientsLock.Wait();
            try {
                if (!this.m_BaseClients.ContainsKey(serviceId))
                    return null;
                return this.m_BaseClients[serviceId].BaseConfig;
            } catch {
                return null;
            } finally {
                this.m_PoolClientsLock.Release();
            }
        }

        /// <summary>
        /// Removes the base microservice matching the given service id
        /// </summary>
        /// <param name="serviceId">The id of the service</param>
        /// <returns>An error code with the result of the operation, 0 if ok, 2 if an exception occured</returns>
        public async Task<uint> RemoveClientAsync(string serviceId) {
            await this.m_PoolClientsLock.WaitAsync();
            try {
                if (!this.m_BaseClients.ContainsKey(serviceId))
                    return 1200;

                DataflowBasePoolItem poolItem = this.m_BaseClients[serviceId];

                // An item that still has acquiring users or response listeners stays in the pool,
                // yet 0 is still returned.
                if (poolItem.ActiveDataAcquiringUsers == 0 && poolItem.ActiveResponsesListeners == 0) {
                    try {
                        await poolItem.BaseClient.UnauthenticateAsync();
                        await poolItem.BaseClient.DisconnectAsync();
                    } catch { }

                    this.m_BaseClients.Remove(serviceId);
                }
                return 0;
            } catch {
                return 2;
            } finally {
                this.m_PoolClientsLock.Release();
            }
        }

        public IDataflowBasePoolItem GetMicroserviceItem(string microserviceId) {
            this.m_PoolClientsLock.Wait();
            try {
                if (!this.m_BaseClients.ContainsKey(microserviceId))
                    return null;
                return this.m_BaseClients[microserviceId];
            } catch {
                return null;
            } finally {
                this.m_PoolClientsLock.Release();
            }
        }
        #endregion
    }
}
