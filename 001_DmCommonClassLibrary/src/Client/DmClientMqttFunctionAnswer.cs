/*
 * Carries the service's reply to a DmClientMqttFunction request: an error code and message, a copy
 * of the originating function and, optionally, a list of MQTT broker host configurations. The
 * reply travels as XML. serialize hands this type to XmlSerializableObject. deserialize parses
 * into a temporary instance and then copies its members into this one, so an existing object can
 * be reused as the receiver.
 */
using DmCommonClassLibrary.Model.Mqtt;
using JalnotorSoftwareCommon.Interfaces;
using JalnotorSoftwareCommon.Tools.Serialization;
using System.Collections.Generic;

namespace DmCommonClassLibrary.Client
{
    public class DmClientMqttFunctionAnswer : XmlSerializableObject, IXml
    {
        private int m_iErrorCode;
        private string m_strErrorMessage = string.Empty;
        private DmClientMqttFunction m_mqttOriginFunction;
        private List<MqttHostConfiguration> m_mqttBrokerConfiguration;

        /// <summary>
        /// Constructor
        /// </summary>
        public DmClientMqttFunctionAnswer()
        {

        }

        /// <summary>
        /// Contructor with the origin request
        /// </summary>
        /// <param name="function"></param>
        public DmClientMqttFunctionAnswer(DmClientMqttFunction function)
        {
            // The request is copied so later changes to the caller's object do not reach the
            // answer. The copy constructor carries function, role and topic but not
            // HostConfiguration, so the stored origin has none. A null function throws inside that
            // constructor.
            this.m_mqttOriginFunction = new DmClientMqttFunction(function);
        }

        /// <summary>
        /// The error message
        /// </summary>
        public string StrErrorMessage { get => m_strErrorMessage; set => m_strErrorMessage = value; }

        /// <summary>
        /// A copy of the message sended to the server
        /// </summary>
        public DmClientMqttFunction MqttOriginFunction { get => m_mqttOriginFunction; set => m_mqttOriginFunction = value; }

        /// <summary>
        /// The error code
        /// </summary>
        public int IErrorCode { get => m_iErrorCode; set => m_iErrorCode = value; }

        public List<MqttHostConfiguration> MqttBrokerConfiguration { get => m_mqttBrokerConfiguration; set => m_mqttBrokerConfiguration = value; }

        public bool deserialize(string xml)
        {
            DmClientMqttFunctionAnswer tmp = (DmClientMqttFunctionAnswer)this.deserialized(typeof(DmClientMqttFunctionAnswer), xml);
            // An XML without origin function leaves the answer without one.
            this.m_mqttOriginFunction = tmp.MqttOriginFunction != null ? new DmClientMqttFunction(tmp.MqttOriginFunction) : null;
            this.StrErrorMessage = tmp.StrErrorMessage;
            this.IErrorCode = tmp.IErrorCode;
            // A null list in the XML leaves the current list as it was, without clearing it;
            // otherwise each host configuration is copied into a new list.
            if(tmp.MqttBrokerConfiguration != null)
            {
                this.m_mqttBrokerConfiguration = new List<MqttHostConfiguration>();
                foreach(MqttHostConfiguration conf in tmp.MqttBrokerConfiguration)
                {
                    this.m_mqttBrokerConfiguration.Add(new MqttHostConfiguration(conf));
                }
            }
            // Returns true on every path that reaches this line.
            return true;
        }

        public string serialize()
        {
            return this.serialize(typeof(DmClientMqttFunctionAnswer));
        }
    }
}
