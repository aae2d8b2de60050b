using Google.Protobuf;
using MQTTnet;
using MQTTnet.Protocol;
using NorteVo.Model.Synovio.Payload;
using System;
using System.Buffers;
using System.Threading;
using System.Threading.Tasks;

namespace NorteVo.MQTT
{
    /// <summary>
    /// MQTT client of the Synovio gateway API on one broker. Every message on these topics is a
    /// protobuf Synovio.GenericMessage:
    /// - received data, published by a gateway: TOPIC_RECEIVED_DATA
    ///   "gw-event/received_data/&lt;gw id&gt;/&lt;sink id&gt;/&lt;network id&gt;/&lt;source endpoint&gt;/&lt;destination endpoint&gt;",
    ///   holding SynovioMessage.PacketReceivedEvent (source address = node address);
    /// - send data, published here: TOPIC_SEND_DATA "gw-request/send_data/&lt;network id&gt;", holding
    ///   SynovioMessage.SendPacketReq. The caller names a network, not a gateway or sink, so the
    ///   network id takes their place: a gateway with a sink on that network takes the request.
    /// </summary>
    public class SynovioMqttController
    {
        public const string TOPIC_RECEIVED_DATA = "gw-event/received_data/{0}/{1}/{2}/{3}/{4}";
        public const string TOPIC_RECEIVED_DATA_ALL = "gw-event/received_data/#";
        public const string TOPIC_SEND_DATA = "gw-request/send_data/{0}";
        // Index of the network id among the '/'-separated levels of a received-data topic.
        private const int TOPIC_RECEIVED_DATA_NETWORK_LEVEL = 4;

        private static long s_RequestId;
        private readonly IMqttClient m_MqttClient;
        private readonly MqttClientOptions m_Options;

        /// <summary>
        /// Raised with the decoded payload (SynovioLocation, SynovioSensorData, SynovioBatteryVoltage
        /// or SynovioDiagnostics) of each received packet that decodes.
        /// </summary>
        public event SynovioDataReceivedEventHandler evSynovioDataReceived;

        public SynovioMqttController(string host, int port)
        {
            m_MqttClient = new MqttClientFactory().CreateMqttClient();
            m_Options = new MqttClientOptionsBuilder().WithTcpServer(host, port).Build();
            m_MqttClient.ApplicationMessageReceivedAsync += OnMessageReceived;
        }

        public void Connect()
        {
            Run(() => m_MqttClient.ConnectAsync(m_Options, CancellationToken.None));
        }

        public void Disconnect()
        {
            if (m_MqttClient.IsConnected)
                Run(() => m_MqttClient.DisconnectAsync());
        }

        /// <summary>
        /// Subscribes to the received-data topics of all gateways.
        /// </summary>
        public void StartListeningToNodeData()
        {
            Run(() => m_MqttClient.SubscribeAsync(new MqttClientSubscribeOptionsBuilder()
                .WithTopicFilter(TOPIC_RECEIVED_DATA_ALL, MqttQualityOfServiceLevel.AtLeastOnce)
                .Build()));
        }

        /// <summary>
        /// Publishes a send request for one node. qos is the packet's mesh QoS (SendPacketReq.Qos);
        /// retain is the MQTT retain flag of the request.
        /// </summary>
        public Synovio.ErrorCode SendData(uint destinationAddress, uint networkId, uint sourceEndpoint, uint destinationEndpoint,
                                          byte[] payload, uint qos, bool retain)
        {
            var request = new Synovio.GenericMessage
            {
                Synovio = new Synovio.SynovioMessage
                {
                    SendPacketReq = new Synovio.SendPacketReq
                    {
                        Header = new Synovio.RequestHeader { ReqId = (ulong)Interlocked.Increment(ref s_RequestId) },
                        DestinationAddress = destinationAddress,
                        SourceEndpoint = sourceEndpoint,
                        DestinationEndpoint = destinationEndpoint,
                        Qos = qos,
                        Payload = ByteString.CopyFrom(payload)
                    }
                }
            };
            var message = new MqttApplicationMessageBuilder()
                .WithTopic(String.Format(TOPIC_SEND_DATA, networkId))
                .WithPayload(request.ToByteArray())
                .WithQualityOfServiceLevel(MqttQualityOfServiceLevel.AtLeastOnce)
                .WithRetainFlag(retain)
                .Build();
            var result = Run(() => m_MqttClient.PublishAsync(message, CancellationToken.None));
            return result.IsSuccess ? Synovio.ErrorCode.Ok : Synovio.ErrorCode.InternalError;
        }

        // The callers are synchronous: the MQTT calls run on the thread pool, away from any
        // synchronisation context of the caller, and are waited for there.
        private static T Run<T>(Func<Task<T>> call)
        {
            return Task.Run(call).GetAwaiter().GetResult();
        }

        private static void Run(Func<Task> call)
        {
            Task.Run(call).GetAwaiter().GetResult();
        }

        private Task OnMessageReceived(MqttApplicationMessageReceivedEventArgs e)
        {
            try
            {
                var levels = e.ApplicationMessage.Topic.Split('/');
                uint networkId = 0;
                if (levels.Length > TOPIC_RECEIVED_DATA_NETWORK_LEVEL)
                    UInt32.TryParse(levels[TOPIC_RECEIVED_DATA_NETWORK_LEVEL], out networkId);

                var packet = new SynovioReceivedMessage(e.ApplicationMessage.Payload.ToArray()).SynovioRxDataObject;
                var parsedPayload = SynovioPayloadFactory.GetInstance().Get(packet);
                if (null != parsedPayload)
                    evSynovioDataReceived?.Invoke(packet.SourceAddress, networkId, parsedPayload);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Decoding gateway message failed: " + ex.Message);
            }
            return Task.CompletedTask;
        }
    }
}
