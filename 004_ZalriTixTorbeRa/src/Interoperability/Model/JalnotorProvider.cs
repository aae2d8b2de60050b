/*
 * Holds the addressing of a provider: service infos, anchor node and network addresses, MAC
 * address, gateway name and endpoints, with a copy constructor.
 */
namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorProvider
    {
        public MicroserviceInfos baseServiceInfos { get; set; }
        public MicroserviceInfos mqttBrokerInfos { get; set; }
        public uint anchorNodeAddress { get; set; }
        public uint networkId { get; set; }
        public string macAddress { get; set; }
        public string gatewayName { get; set; }

        public uint sourceEndpoint { get; set; }
        public uint destinationEndpoint { get; set; }

        public JalnotorProvider() { }

        /// <summary>
        /// Copies the service infos when present. gatewayName is copied as well.
        /// </summary>
        public JalnotorProvider(JalnotorProvider other)
        {
            // Each MicroserviceInfos is rebuilt through its own copy constructor when present; a
            // null one stays null here. other itself is not null-checked.
            if(other.baseServiceInfos != null)
            {
                baseServiceInfos = new MicroserviceInfos(other.baseServiceInfos);
            }
            if (other.mqttBrokerInfos != null)
            {
                mqttBrokerInfos = new MicroserviceInfos(other.mqttBrokerInfos);
            }
            
            // The remaining members are numbers and strings and are assigned directly.
            anchorNodeAddress = other.anchorNodeAddress;
            networkId = other.networkId;
            macAddress = other.macAddress;
            gatewayName = other.gatewayName;
            sourceEndpoint = other.sourceEndpoint;
            destinationEndpoint = other.destinationEndpoint;
        }
    }
}
