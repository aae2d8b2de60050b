/*
 * Models a command for a tag: its technology, timestamp, text and request id. It also carries a
 * route, addressed either by Synovio network fields or by a Bluetooth MAC, and configuration
 * flags. GetFormattedRoute picks the route text according to techno.
 */
namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorCommand
    {
        public JalnotorTagTechno techno { get; set; }
        public string? timestamp { get; set; }
        public string? command { get; set; }
        public string? requestId { get; set; }
        public JalnotorBaseCommandRoute? route { get; set; } = null;
        public JalnotorBaseCommandConfiguration? configuration { get; set; } = null;

        /// <summary>
        /// Without a route it returns null. For Bluetooth it returns the MAC address, which may
        /// itself be null. For Synovio and every other technology it returns an empty string.
        /// </summary>
        public string? GetFormattedRoute()
        {
            if (route == null)
            {
                return null;
            }
            switch (techno)
            {
                case JalnotorTagTechno.Bluetooth:
                    return route.macaddress;
                case JalnotorTagTechno.Synovio:
                    return "";
                default:
                    return string.Empty;
            }
        }
    }

    public class JalnotorBaseCommandConfiguration
    {
        public bool isTelvovo { get; set; } = false;
        public bool multipleResponses { get; set; } = false;
        public bool isAppConfigData { get; set; } = false;
    }

    /// <summary>
    /// Addressing for a command. The Synovio fields and the Bluetooth MAC are used by different
    /// technologies.
    /// </summary>
    public class JalnotorBaseCommandRoute
    {
        public MqttBrokerConfiguration? mqttBrokerConfiguration { get; set; } = null;
        //synovio
        public uint networkId { get; set; }
        public uint destinationAddress { get; set; }
        public uint sourceEndpoint { get; set; } = 0;
        public uint destinationEndpoint { get; set; } = 0;

        //bluetooth
        public string? macaddress { get; set; } = null;
    }

    public class MqttBrokerConfiguration
    {
        /// <summary>
        /// hostname has no initializer and is not marked nullable, so a default-constructed
        /// instance holds null there until it is set.
        /// </summary>
        public string hostname { get; set; }
        public int port { get; set; }
        public string? username { get; set; }
        public string? password { get; set; }
        public byte[]? certificate { get; set; }
        public bool useTls { get; set; }
    }
}
