/*
 * Pairs an MQTT function value with a host configuration and moves both to and from XML through
 * XmlSerializableObject. The copy constructor and deserialize both build a new
 * MqttHostConfiguration from the source, so no two instances share a topic list.
 */
using JalnotorSoftwareCommon.Tools.Serialization;

namespace DmCommonClassLibrary.Model.Mqtt
{
    public class MqttConfigurationObject : XmlSerializableObject
    {
        #region members
        private EnuMqttFunction m_eMqttFunction;
        private MqttHostConfiguration m_hostConfiguration;
        #endregion

        #region constructor
        public MqttConfigurationObject()
        {

        }

        /// <summary>
        /// config.HostConfiguration must not be null here, because the MqttHostConfiguration copy
        /// constructor reads its fields.
        /// </summary>
        public MqttConfigurationObject(MqttConfigurationObject config)
        {
            this.EMqttFunction = config.EMqttFunction;
            this.HostConfiguration = new MqttHostConfiguration(config.HostConfiguration);
        }
        #endregion

        #region get and set
        public EnuMqttFunction EMqttFunction { get => m_eMqttFunction; set => m_eMqttFunction = value; }

        public MqttHostConfiguration HostConfiguration { get => m_hostConfiguration; set => m_hostConfiguration = value; }
        #endregion

        #region methods
        public string serialize()
        {
            return base.serialize(typeof(MqttConfigurationObject));
        }

        public void deserialize(string xml)
        {
            // Whatever the base deserializer throws passes out uncaught, before either field
            // changes.
            MqttConfigurationObject objModelReturn = (MqttConfigurationObject)base.deserialized(typeof(MqttConfigurationObject), xml);
            this.EMqttFunction = objModelReturn.EMqttFunction;
            // The parsed host configuration is copied rather than kept, so this instance owns its
            // own topic list; an XML without one leaves it null.
            this.HostConfiguration = objModelReturn.HostConfiguration == null ? null : new MqttHostConfiguration(objModelReturn.HostConfiguration);

        }
        #endregion
    }
}
