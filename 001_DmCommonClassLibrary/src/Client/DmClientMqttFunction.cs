using DmCommonClassLibrary.Model.Mqtt;
using JalnotorSoftwareCommon.Interfaces;
using JalnotorSoftwareCommon.Tools.Serialization;
using System.Linq;

namespace DmCommonClassLibrary.Client
{
    /// <summary>
    /// This object defines a client mqtt function. The idea is to create a generic mqtt request in order the Dm Mqtt client can 
    /// sollicitate the service to acheive a command defined in this generic mqtt function. This function implies both the requestor and 
    /// MqttService to operate it (the service may also contain some specific DM Application implementation(s)
    /// 
    /// </summary>
    public class DmClientMqttFunction : XmlSerializableObject, IXml
    {
        /// <summary>
        /// Defaults to Unknown until set or deserialized.
        /// </summary>
        private EnuMqttFunction m_eMqttFunction;

        private EnuMqttTopicRole m_eMqttRole;

        private MqttTopic m_topic;

        private MqttHostConfiguration m_hostConfiguration;

        /// <summary>
        /// Constructor
        /// </summary>
        public DmClientMqttFunction()
        {

        }

        /// <summary>
        /// Constructor by copy
        /// </summary>
        /// <param name="function"></param>
        public DmClientMqttFunction(DmClientMqttFunction function)
        {
            // Copies the host configuration is not done here, so a copy of a host command loses
            // its broker settings.
            this.m_eMqttFunction = function.EMqttFunction;
            this.m_eMqttRole = function.EMqttRole;
            if (function.Topic != null)
            {
                // Deep copy, so later edits to the source topic do not reach this copy.
                this.m_topic = new MqttTopic(function.Topic);
            }
        }

        /// <summary>
        /// The mqtt function to acheive
        /// </summary>
        public EnuMqttFunction EMqttFunction { get => m_eMqttFunction; set => m_eMqttFunction = value; }

        /// <summary>
        /// The mqtt role from the Dm Client
        /// </summary>
        public EnuMqttTopicRole EMqttRole { get => m_eMqttRole; set => m_eMqttRole = value; }

        /// <summary>
        /// The concerned topic
        /// </summary>
        public MqttTopic Topic { get => m_topic; set => m_topic = value; }
        public MqttHostConfiguration HostConfiguration { get => m_hostConfiguration; set => m_hostConfiguration = value; }

        /// <summary>
        /// Always returns true; a parse failure surfaces from deserialized rather than as false.
        /// </summary>
        public bool deserialize(string xml)
        {
            DmClientMqttFunction tmp = ((DmClientMqttFunction)this.deserialized(typeof(DmClientMqttFunction), xml));
            this.m_eMqttFunction = tmp.EMqttFunction;
            this.m_eMqttRole = tmp.EMqttRole;
            // A null topic or host in the XML keeps this instance's current value instead of
            // clearing it.
            if (tmp.Topic != null)
            {
                this.m_topic = new MqttTopic(tmp.Topic);
            }
            if (tmp.HostConfiguration != null)
            {
                this.m_hostConfiguration = new MqttHostConfiguration(tmp.HostConfiguration);
            }
            return true;
        }

        public string serialize()
        {
            // Passes the concrete type so the XML root is DmClientMqttFunction.
            return this.serialize(typeof(DmClientMqttFunction));
        }
    }
}
