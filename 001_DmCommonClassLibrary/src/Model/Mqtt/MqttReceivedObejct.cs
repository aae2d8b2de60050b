/*
 * Carries a received MQTT message, its topic and its raw payload bytes, to and from XML through
 * XmlSerializableObject. Both serialize and deserialize log failures instead of throwing:
 * serialize returns an empty string, and deserialize resets the fields and returns false.
 */
using JalnotorSoftwareCommon.Interfaces;
using JalnotorSoftwareCommon.Log;
using JalnotorSoftwareCommon.Tools.Serialization;
using System;

namespace DmCommonClassLibrary.Model.Mqtt
{
    public class MqttReceivedObejct : XmlSerializableObject, IXml
    {
        public static String STR_KEY_KEEP_ALIVE = "";
        private String m_topic = String.Empty;
        private byte[] m_message = null;

        public MqttReceivedObejct()
        {

        }

        public String Topic { get => m_topic; set => m_topic = value; }

        public byte[] Message { get => m_message; set => m_message = value; }

        public bool deserialize(string xml)
        {
            try
            {
                MqttReceivedObejct newObject = (MqttReceivedObejct)this.deserialized(typeof(MqttReceivedObejct), xml);
                this.m_topic = newObject.Topic;
                this.m_message = newObject.Message;
                return true;
            }
            catch (Exception ex)
            {
                LoggerHandler logger = LoggerHandler.getInstance();
                String strMessage = String.Format("Excption in {0} : {1}", typeof(MqttReceivedObejct), ex.Message);

                logger.Logger.add(new LogItem(strMessage, EnuLogLevel.Error, EnuLogOrigin.Library));

                // After a failed parse the object holds an empty topic and a zero-length message,
                // never its previous values or null.
                m_topic = string.Empty;
                m_message = new byte[0];
                return false;
            }
        }
        public string serialize()
        {
            try
            {
                return this.serialize(typeof(MqttReceivedObejct));
            }
            catch (Exception ex)
            {
                LoggerHandler logger = LoggerHandler.getInstance();
                String strMessage = String.Format("Excption in {0} : {1}", typeof(MqttReceivedObejct), ex.Message);

                logger.Logger.add(new LogItem(strMessage, EnuLogLevel.Error, EnuLogOrigin.Library));
                return String.Empty;
            }
        }

        public void clone(MqttReceivedObejct wro)
        {
            this.m_topic = wro.Topic;
            // The message array is shared rather than copied, so a change to its bytes through
            // either object shows in both.
            this.m_message = wro.Message;
        }
    }
}
