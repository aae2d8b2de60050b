// Stand-in for the Synovio gateway: the device that forwards its sink's mesh packets to an MQTT
// broker and takes send requests from it (the API 010_NorteVo's SynovioMqttController speaks).
// It publishes received-data messages built from a file (see synovio-gateway-messages.txt) and
// reports the send requests it receives.
using System;
using System.Buffers;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using MQTTnet;
using MQTTnet.Protocol;
using NorteVo.MQTT;
using Synovio;

namespace SynovioGateway
{
    public class SynovioGatewayStandIn : IDisposable
    {
        public const string GATEWAY_ID = "gw-standin";
        public const string SINK_ID = "sink1";

        private readonly IMqttClient m_client;

        /// <summary>
        /// Raised with the topic and the request of each send request received.
        /// </summary>
        public event Action<string, SendPacketReq> evSendRequestReceived;

        private SynovioGatewayStandIn(IMqttClient client)
        {
            m_client = client;
        }

        /// <summary>
        /// Connects to the broker on host:port and listens to the send requests.
        /// </summary>
        public static async Task<SynovioGatewayStandIn> Start(string host, int port)
        {
            IMqttClient client = new MqttClientFactory().CreateMqttClient();
            SynovioGatewayStandIn gateway = new SynovioGatewayStandIn(client);
            client.ApplicationMessageReceivedAsync += e =>
            {
                GenericMessage message = GenericMessage.Parser.ParseFrom(e.ApplicationMessage.Payload.ToArray());
                if (null != message.Synovio?.SendPacketReq)
                    gateway.evSendRequestReceived?.Invoke(e.ApplicationMessage.Topic, message.Synovio.SendPacketReq);
                return Task.CompletedTask;
            };
            await client.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer(host, port).Build(), CancellationToken.None);
            await client.SubscribeAsync(String.Format(SynovioMqttController.TOPIC_SEND_DATA, "#"), MqttQualityOfServiceLevel.AtLeastOnce);
            return gateway;
        }

        /// <summary>
        /// Publishes one received-data message per line of messagesFile
        /// (nodeAddress;networkId;srcEp;dstEp;payload hex) and returns how many it published.
        /// </summary>
        public async Task<int> PublishFile(string messagesFile)
        {
            int count = 0;
            foreach (string raw in File.ReadAllLines(messagesFile))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split(';');
                uint node = uint.Parse(f[0]), network = uint.Parse(f[1]), srcEp = uint.Parse(f[2]), dstEp = uint.Parse(f[3]);
                GenericMessage message = new GenericMessage
                {
                    Synovio = new SynovioMessage
                    {
                        PacketReceivedEvent = new PacketReceivedEvent
                        {
                            SourceAddress = node,
                            SourceEndpoint = srcEp,
                            DestinationEndpoint = dstEp,
                            Payload = ByteString.CopyFrom(Convert.FromHexString(f[4].Trim()))
                        }
                    }
                };
                string topic = String.Format(SynovioMqttController.TOPIC_RECEIVED_DATA, GATEWAY_ID, SINK_ID, network, srcEp, dstEp);
                await m_client.PublishBinaryAsync(topic, message.ToByteArray(), MqttQualityOfServiceLevel.AtLeastOnce);
                count++;
            }
            return count;
        }

        public void Dispose()
        {
            if (m_client.IsConnected)
                m_client.DisconnectAsync().GetAwaiter().GetResult();
            m_client.Dispose();
        }
    }
}
