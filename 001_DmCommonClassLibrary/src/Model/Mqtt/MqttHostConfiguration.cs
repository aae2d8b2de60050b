/*
 * Holds the broker and proxy settings for MQTT together with the topics to use. The copy
 * constructor makes a deep copy by building a new MqttTopic for each topic, so edits to the copy's
 * topics leave the source alone. Equality and hashing look only at the proxy address, the proxy
 * port and the broker host; user names, password and topics play no part.
 */
using System;
using System.Collections.Generic;

namespace DmCommonClassLibrary.Model.Mqtt
{
    public class MqttHostConfiguration
    {
        #region members
        private String m_strUserName = String.Empty;
        private String m_strProxyAddress = String.Empty;
        private int m_iProxyPort = 0;
        private string m_strBrokerHost = String.Empty;
        private String m_strBrokerUser = String.Empty;
        private String m_strBrokerPassword = String.Empty;


        /// <summary>
        /// Starts as an empty list so that a default instance can be copied; a null assigned
        /// through MqttTopics would make the copy constructor throw.
        /// </summary>
        private List<MqttTopic> m_MqttTopics = new List<MqttTopic>();
        #endregion

        #region constructor
        public MqttHostConfiguration()
        {

        }

        public MqttHostConfiguration(MqttHostConfiguration broker)
        {
            this.m_strUserName = broker.m_strUserName;
            this.m_strProxyAddress = broker.m_strProxyAddress;
            this.m_iProxyPort = broker.m_iProxyPort;
            this.m_strBrokerHost = broker.StrBrokerHost;
            this.m_strBrokerUser = broker.StrBrokerUser;
            this.m_strBrokerPassword = broker.StrBrokerPassword;

            foreach (MqttTopic topic in broker.MqttTopics)
            {
                this.m_MqttTopics.Add(new MqttTopic(topic));
            }
        }
        #endregion

        #region get and set
        public string StrBrokerHost { get => m_strBrokerHost; set => m_strBrokerHost = value; }

        public string StrBrokerUser { get => m_strBrokerUser; set => m_strBrokerUser = value; }

        public string StrBrokerPassword { get => m_strBrokerPassword; set => m_strBrokerPassword = value; }

        public List<MqttTopic> MqttTopics { get => m_MqttTopics; set => m_MqttTopics = value; }

        public string StrProxyAddress { get => m_strProxyAddress; set => m_strProxyAddress = value; }

        public int IProxyPort { get => m_iProxyPort; set => m_iProxyPort = value; }
        public String StrUserName { get => m_strUserName; set => m_strUserName = value; }
        #endregion
        #region override
        public override bool Equals(object o)
        {
            if (o == null)
                return false;

            // The check uses is, so an instance of a derived class can compare equal.
            if (!(o is MqttHostConfiguration))
                return false;

            MqttHostConfiguration config = o as MqttHostConfiguration;

            // A null proxy address or broker host on the other object makes these calls throw
            // NullReferenceException.
            if (!config.StrProxyAddress.Equals(this.m_strProxyAddress))
                return false;

            if (!config.StrBrokerHost.Equals(this.m_strBrokerHost))
                return false;

            if (this.m_iProxyPort != config.IProxyPort)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // The multiplications wrap on overflow in C#'s default unchecked context. Only the
            // fields that Equals compares are hashed, so equal configurations hash alike.
            // EqualityComparer gives 0 for null strings.
            var hashCode = 1524664206;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(m_strProxyAddress);
            hashCode = hashCode * -1521134295 + m_iProxyPort.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(m_strBrokerHost);
            return hashCode;
        }
        #endregion
    }
}
