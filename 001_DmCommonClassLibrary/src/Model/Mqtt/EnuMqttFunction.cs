/*
 * Operations a DmClientMqttFunction can request on MQTT hosts and topics; Unknown is the zero
 * default.
 */
namespace DmCommonClassLibrary.Model.Mqtt
{
    public enum EnuMqttFunction
    {
        Unknown,
        AddHost,
        UpdateHost,
        RemoveHost,
        ClearHost,
        AddTopic,
        RemoveTopic,
        UpdateTopic,
        ClearTopic,
        GetConfiguration,
        Publish
    }
}
