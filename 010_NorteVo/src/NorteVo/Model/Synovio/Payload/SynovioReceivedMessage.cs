using Synovio;

namespace NorteVo.Model.Synovio.Payload
{
    /// <summary>
    /// One MQTT message of the gateway (a GenericMessage) and the received packet it carries.
    /// </summary>
    public class SynovioReceivedMessage
    {
        /// <summary>
        /// Null when the message carries no received packet.
        /// </summary>
        public PacketReceivedEvent SynovioRxDataObject { get; }

        public SynovioReceivedMessage(byte[] rawPayloadBuffer)
        {
            SynovioRxDataObject = GenericMessage.Parser.ParseFrom(rawPayloadBuffer).Synovio?.PacketReceivedEvent;
        }
    }
}
