using System.Collections.Generic;
using System.Threading.Tasks;
using daldeTra.Core.DataFlow.DataFlowBase;
using lanlaZa.Configuration;
using ZalriTix.TorbeRa;

namespace daldeTra.Core.DataFlow.DataFlowMaster.Pool.Interfaces
{
    /// <summary>
    /// A pool of data-flow base clients, each connected and authenticated, keyed by id.
    /// </summary>
    public interface IDataflowBasePool
    {
        Task<uint> AddClientAsync(CfgDataflow config);

        Task<uint> RemoveClientAsync(string serviceId);

        JalnotorDataFlowBaseClient GetClient(string serviceId);

        CfgDataflow GetConfiguration(string serviceId);

        List<JalnotorDataFlowBaseClient> GetAllClients();

        List<CfgDataflow> GetAllConfigurations();

        List<JalnotorDataFlowBaseClient> GetMicroservicesByTechnology(JalnotorTagTechno technology);

        IDataflowBasePoolItem GetMicroserviceItem(string microserviceId);

        void ClearAllClients();
    }
}
