/*
 * Callback signature taking a node address, a network id and a parsed payload object.
 */
namespace NorteVo.MQTT
{
    public delegate void SynovioDataReceivedEventHandler(uint nodeAddress, uint networkId, object parsedPayload);
}
