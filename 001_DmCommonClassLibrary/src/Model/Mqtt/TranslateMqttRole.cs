/*
 * Maps role keywords to EnuMqttTopicRole values and maps roles to default ports.
 */
using System;

namespace DmCommonClassLibrary.Model.Mqtt
{
    public class TranslateMqttRole
    {
        public static readonly String KEY_PUBLISH = "publish";
        public static readonly String KEY_PUBLISHER = "publisher";
        public static readonly String KEY_SUBSCRIBE = "subscribe";
        public static readonly String KEY_SUBSCRIBER = "subscriber";

        public static readonly int DEFAULT_SUBSCRIBER_PORT = 1883;
        public static readonly int DEFAULT_PUBLISHER_PORT = 1884;

        public static readonly String KEY_GENERIC_TOPIC = "#";

        public static EnuMqttTopicRole getMqttRole(String key)
        {
            // Matching ignores case, so "Publisher" and "PUBLISH" both give Publisher; any other
            // text gives Unknown, and a null key throws.
            if (key.ToLower().Equals(KEY_PUBLISH) ||
                key.ToLower().Equals(KEY_PUBLISHER))
            {
                return EnuMqttTopicRole.Publisher;
            }
            else if (key.ToLower().Equals(KEY_SUBSCRIBE) ||
                     key.ToLower().Equals(KEY_SUBSCRIBER))
            {
                return EnuMqttTopicRole.Subscriber;
            }

            return EnuMqttTopicRole.Unknown;
        }

        /// <summary>
        /// Subscriber gives 1883 and Publisher gives 1884; any other role, Unknown included, gives
        /// 0.
        /// </summary>
        public static int getDefaultPort(EnuMqttTopicRole role)
        {
            if (role.Equals(EnuMqttTopicRole.Subscriber))
            {
                return DEFAULT_SUBSCRIBER_PORT;
            }
            else if (role.Equals(EnuMqttTopicRole.Publisher))
            {
                return DEFAULT_PUBLISHER_PORT;
            }
            else
            {
                return 0;
            }
        }
    }
}
