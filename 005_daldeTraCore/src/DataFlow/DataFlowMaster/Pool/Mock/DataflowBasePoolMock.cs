/*
 * Holds mock pool items in an in-memory dictionary keyed by freshly generated GUID strings, so
 * adding the same configuration twice creates two entries. Configuration and item lookups read
 * that dictionary. The client-returning methods have no real clients and give an empty list or
 * null. No lock guards the dictionary, and each async method completes synchronously with 0.
 */
using lanlaZa.Configuration;
using daldeTra.Core.DataFlow.DataFlowBase;
using daldeTra.Core.DataFlow.DataFlowMaster.Pool.Interfaces;
using ZalriTix.TorbeRa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace daldeTra.Core.DataFlow.DataFlowMaster.Pool.Mock
{
    public class DataflowBasePoolMock : IDataflowBasePool
    {
        #region Fields
        private Dictionary<string, DataflowBasePoolItemMock> m_BaseClients = new Dictionary<string, DataflowBasePoolItemMock>();
        #endregion

        #region Add/remove Microservices clients
        public Task<uint> AddClientAsync(CfgDataflow config) {
            // The generated key is neither returned nor written into config.id, so the caller does
            // not learn it from this call.
            string microserviceId = System.Guid.NewGuid().ToString();
            m_BaseClients.Add(
                microserviceId,
                new DataflowBasePoolItemMock(config));
            return Task.FromResult(0u);
        }

        public void ClearAllClients() {
            m_BaseClients.Clear();
        }

        public List<daldeTra.Core.DataFlow.DataFlowBase.JalnotorDataFlowBaseClient> GetAllClients() {
            return new List<JalnotorDataFlowBaseClient>();
        }

        public List<CfgDataflow> GetAllConfigurations() {
            return m_BaseClients.Values.Select(item => item.BaseConfig).ToList();
        }

        public JalnotorDataFlowBaseClient GetClient(string id) {
            return null;
        }

        public CfgDataflow GetConfiguration(string id)
        {

            // An unknown id yields null instead of throwing.
            if (m_BaseClients.ContainsKey(id))
                return m_BaseClients[id].BaseConfig;
            else
                return null;
        }

        public List<JalnotorDataFlowBaseClient> GetMicroservicesByTechnology(JalnotorTagTechno technology) {
            return new List<JalnotorDataFlowBaseClient>();
        }

        public IDataflowBasePoolItem GetMicroserviceItem(string microserviceId) {
            if (m_BaseClients.ContainsKey(microserviceId))
                return m_BaseClients[microserviceId];
            return null;
        }

        /// <summary>
        /// Returns 0 whether or not the id was present, and removes the item whatever its counters
        /// are.
        /// </summary>
        public Task<uint> RemoveClientAsync(string serviceId) {
            if (m_BaseClients.ContainsKey(serviceId))
                m_BaseClients.Remove(serviceId);
            return Task.FromResult(0u);
        }
        #endregion
    }
}
