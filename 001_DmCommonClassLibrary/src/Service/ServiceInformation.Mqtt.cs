using DmCommonClassLibrary.Model.Mqtt;
using JalnotorSoftwareCommon.Tools.Serialization;
using System.Collections.Generic;

namespace DmCommonClassLibrary.Service
{
    public partial class ServiceInformation : XmlSerializableObject
    {
        private bool m_bEnrolled;

        private EnuServiceMonitoring m_e_DEPRECATED_Mode_Monitoring;

        private string m_strCfgMqttClientId = string.Empty;

        /// <summary>
        /// Permit to subscribe a topic in the mqtt broker from a mqtt request in the topic device-manager-client
        /// </summary>
        private string m_strCfgMqttSubscriptionTopic = string.Empty;

        /// <summary>
        /// Permit to subscribe to a topic of interest from the service function
        /// </summary>
        private List<string> m_listStrCfgMqttSubscribedTopic;
        /// <summary>
        /// When a service function publish something to the broker, it will publish 
        /// </summary>
        private string m_strCfgMqttPublicationTopic = string.Empty;

        /// <summary>
        /// Subscribers grouped per client as inner lists; not copied by the copy constructor or by
        /// deserialize.
        /// </summary>
        private List<List<string>> m_listDmClientSubscribers;

        private string m_strCfgMqttBrokerHost = string.Empty;
        private int m_iCfgMqttBrokerPort;
        private int m_iCfgMqttBrokerConnectRetries;
        /// <summary>
        /// Shared, not deep copied, by the copy constructor and by deserialize, so edits show
        /// through both instances.
        /// </summary>
        private List<MqttHostConfiguration> m_listMqttHosts;

        /// <summary>
        /// Copies the MQTT configuration half; called by the copy constructor and by deserialize
        /// </summary>
        /// <param name="infos"></param>
        private void copyMqttConfiguration(ServiceInformation infos)
        {
            // The publication topic, the subscribed topics and the subscriber lists are not copied
            // and stay null or empty.
            this.m_bEnrolled = infos.BEnrolled;
            this.m_e_DEPRECATED_Mode_Monitoring = infos.E_DEPRECATED_Mode_Monitoring;
            this.m_strCfgMqttClientId = infos.StrCfgMqttClientId;
            this.m_strCfgMqttSubscriptionTopic = infos.StrCfgMqttSubscriptionTopic;
            this.m_strCfgMqttBrokerHost = infos.StrCfgMqttBrokerHost;
            this.m_iCfgMqttBrokerPort = infos.ICfgMqttBrokerPort;
            this.m_iCfgMqttBrokerConnectRetries = infos.ICfgMqttBrokerConnectRetries;
            // The list reference is shared with the source object.
            this.m_listMqttHosts = infos.ListMqttHosts;
        }

        /// <summary>
        /// Before submitting a new configuration, the DM application has to be enrolled in the service application
        /// </summary>
        public bool BEnrolled
        {
            get { return m_bEnrolled; }
            set { m_bEnrolled = value; }
        }

        public EnuServiceMonitoring E_DEPRECATED_Mode_Monitoring
        {
            get { return m_e_DEPRECATED_Mode_Monitoring; }
            set { m_e_DEPRECATED_Mode_Monitoring = value; }
        }

        /// <summary>
        /// The client id used to connect Mqtt Service to the MQTT broker
        /// </summary>
        public string StrCfgMqttClientId
        {
            get { return m_strCfgMqttClientId; }
            set { m_strCfgMqttClientId = value; }
        }


        /// <summary>
        /// The base topic used to request the device-manager service
        /// </summary>
        public string StrCfgMqttSubscriptionTopic
        {
            get { return m_strCfgMqttSubscriptionTopic; }
            set { m_strCfgMqttSubscriptionTopic = value; }
        }

        /// <summary>
        /// The mqtt server is the current device manager computer network address
        /// </summary>
        public string StrCfgMqttBrokerHost
        {
            get { return m_strCfgMqttBrokerHost; }
            set { m_strCfgMqttBrokerHost = value; }
        }

        /// <summary>
        /// The mqtt broker port
        /// </summary>
        public int ICfgMqttBrokerPort
        {
            get { return m_iCfgMqttBrokerPort; }
            set { m_iCfgMqttBrokerPort = value; }
        }

        public int ICfgMqttBrokerConnectRetries
        {
            get { return m_iCfgMqttBrokerConnectRetries; }
            set { m_iCfgMqttBrokerConnectRetries = value; }
        }

        public List<MqttHostConfiguration> ListMqttHosts
        {
            get { return m_listMqttHosts; }
            set { m_listMqttHosts = value; }
        }

        public List<List<string>> ListDmClientSubscribers
        {
            get { return m_listDmClientSubscribers; }
            set { m_listDmClientSubscribers = value; }
        }

        public string StrCfgMqttPublicationTopic
        {
            get { return m_strCfgMqttPublicationTopic; }
            set { m_strCfgMqttPublicationTopic = value; }
        }

        public List<string> ListStrCfgMqttSubscribedTopic
        {
            get { return m_listStrCfgMqttSubscribedTopic; }
            set { m_listStrCfgMqttSubscribedTopic = value; }
        }
    }
}
