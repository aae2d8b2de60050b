/*
 * Plain data object for one MQTT topic entry: broker address and port, topic string, QoS byte,
 * role, payload and a subscription number. The copy constructor copies all seven fields, and since
 * strings are immutable and the rest are value types, the copy is fully separate from the source.
 */
using System;

namespace DmCommonClassLibrary.Model.Mqtt
{
    public class MqttTopic
    {
        #region members
        private String m_strBrokerAdress = String.Empty;
        private int m_iPort = 0;
        private String m_strTopic = String.Empty;
        private byte m_bQos = 0;
        private EnuMqttTopicRole m_role;
        private String m_strPayload = String.Empty;
        private ushort m_uiNumSubscribtionTopic = 0;
        #endregion

        #region constructor
        /// <summary>
        /// Role keeps the enum's zero value until it is set.
        /// </summary>
        public MqttTopic()
        {

        }

        public MqttTopic(MqttTopic topic)
        {
            this.m_strBrokerAdress = topic.StrBrokerAdress;
            this.m_iPort = topic.IPort;
            this.m_strTopic = topic.StrTopic;
            this.m_bQos = topic.BQos;
            this.m_role = topic.Role;
            this.m_strPayload = topic.StrPayload;
            this.m_uiNumSubscribtionTopic = topic.UiNumSubscribtionTopic;
        }

        /// <summary>
        /// Leaves the payload empty and the subscription number at zero.
        /// </summary>
        public MqttTopic(string brokerAdress, int port, string topic, byte qos, EnuMqttTopicRole role)
        {
            this.m_strBrokerAdress = brokerAdress;
            this.m_iPort = port;
            this.m_strTopic = topic;
            this.m_bQos = qos;
            this.m_role = role;
        }

        /// <summary>
        /// Same as the five-argument form plus a payload; the subscription number stays at zero.
        /// </summary>
        public MqttTopic(string brokerAdress, int port, string topic, byte qos, EnuMqttTopicRole role, String payload)
        {
            this.m_strBrokerAdress = brokerAdress;
            this.m_iPort = port;
            this.m_strTopic = topic;
            this.m_bQos = qos;
            this.m_role = role;
            this.m_strPayload = payload;
        }
        #endregion

        #region get and set
        public string StrBrokerAdress { get => m_strBrokerAdress; set => m_strBrokerAdress = value; }

        public int IPort { get => m_iPort; set => m_iPort = value; }

        public string StrTopic { get => m_strTopic; set => m_strTopic = value; }

        public byte BQos { get => m_bQos; set => m_bQos = value; }

        public EnuMqttTopicRole Role { get => m_role; set => m_role = value; }

        public string StrPayload { get => m_strPayload; set => m_strPayload = value; }
        public ushort UiNumSubscribtionTopic { get => m_uiNumSubscribtionTopic; set => m_uiNumSubscribtionTopic = value; }
        #endregion
    }
}
