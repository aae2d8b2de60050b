/*
 * Builds gRPC start-acquisition requests from four settable properties that are read only when
 * BuildBase or BuildMaster runs, so they must be set first. Both build methods go through
 * buildParameters, which makes a new parameters object on each call. BuildMaster therefore gives
 * every listed microservice its own copy of identical parameters.
 */
using System.Collections.Generic;
using daldeTra.Core.DataFlow.Common.Tools;
using JalnotorDataFlowBase;
using JalnotorDataFlowMaster;

namespace daldeTra.Core.DataFlow.Common
{
    /// <summary>
    /// Builds the start-acquisition request of a data-flow base, or of a master for each of
    /// MicroserviceIds, from an MQTT broker (Synovio) and device filters. The client sets BaseRequest.
    /// </summary>
    public class StartDataAcquisitionBuilder
    {
        public string MqttBrokerHostname { get; set; }
        public int MqttBrokerPort { get; set; }
        public JalnotorDeviceFilters DeviceFilters { get; set; } = new JalnotorDeviceFilters();
        public List<string> MicroserviceIds { get; set; } = new List<string>();

        public JalnotorBaseAcquisitionRequest BuildBase()
        {
            return new JalnotorBaseAcquisitionRequest { AcquisitionParameters = buildParameters() };
        }

        public JalnotorMasterStartAcquisitionRequest BuildMaster()
        {
            JalnotorMasterStartAcquisitionRequest request = new JalnotorMasterStartAcquisitionRequest();
            // With an empty MicroserviceIds the request carries no acquisition request; ids "a"
            // and "b" give two entries with equal but distinct parameters.
            foreach (string microserviceId in MicroserviceIds)
            {
                request.AcquisitionRequests.Add(new JalnotorMasterAcquisitionRequest { MicroserviceId = microserviceId, AcquisitionParameters = buildParameters() });
            }
            return request;
        }

        private JalnotorAcquisitionParameters buildParameters()
        {
            JalnotorAcquisitionParameters parameters = new JalnotorAcquisitionParameters();
            // Without a hostname no configuration is set at all, and MqttBrokerPort is ignored
            // even when it is set.
            if (!string.IsNullOrEmpty(MqttBrokerHostname))
            {
                parameters.Configuration = new DataFlowConfiguration
                {
                    SynovioConfiguration = new SynovioDataFlowConfiguration
                    {
                        MqttBrokerConfiguration = new MqttBrokerConfiguration { Hostname = MqttBrokerHostname, Port = MqttBrokerPort }
                    }
                };
            }
            // A null DeviceFilters leaves the parameters without device filters; otherwise
            // ToGrpcFilters converts them in place of the list.
            if (DeviceFilters != null)
            {
                parameters.DeviceFilters.AddRange(DeviceFilters.ToGrpcFilters());
            }
            return parameters;
        }
    }
}
