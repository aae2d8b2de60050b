/*
 * Subscriber or publisher role on a topic; Unknown is default.
 */
namespace DmCommonClassLibrary.Model.Mqtt
{
    public enum EnuMqttTopicRole
    {
        Unknown,
        Subscriber,
        Publisher
    }
}
