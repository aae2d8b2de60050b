/*
 * Supplies the allowed QoS levels and topic roles as a new object list on each call, so callers
 * may change the lists freely.
 */
using System.Collections.Generic;

namespace DmCommonClassLibrary.Model.Mqtt
{
    public class MqttTopicRules
    {
        #region QOS
        public static readonly int QOS_0 = 0;
        public static readonly int QOS_1 = 1;
        public static readonly int QOS_2 = 2;

        public static List<object> getQos()
        {
            return new List<object>() { QOS_0, QOS_1, QOS_2 };
        }
        #endregion

        #region get mqtt
        public static List<object> getRoles()
        {
            return new List<object>() { 
                EnuMqttTopicRole.Publisher,
                EnuMqttTopicRole.Subscriber
            };
        }
        #endregion
    }
}
