using System;
using System.Buffers;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet;
using NorteVo.Model.Synovio;
using NorteVo.Model.Synovio.Payload;
using NorteVo.MQTT;
using Synovio;
using Xunit;

namespace Jalnotor.Tests.NorteVoTests
{
    // Needs an MQTT broker (mosquitto) on 127.0.0.1:1883.
    public class SynovioMqttControllerTests
    {
        private const string BrokerHost = "127.0.0.1";
        private const int BrokerPort = 1883;

        private static async Task<IMqttClient> GatewayClient()
        {
            var client = new MqttClientFactory().CreateMqttClient();
            await client.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer(BrokerHost, BrokerPort).Build());
            return client;
        }

        [Fact]
        public async Task ReceivedData_RaisesEventWithDecodedPayload()
        {
            var controller = new SynovioMqttController(BrokerHost, BrokerPort);
            var received = new TaskCompletionSource<(uint, uint, object)>(TaskCreationOptions.RunContinuationsAsynchronously);
            controller.evSynovioDataReceived += (node, net, payload) => received.TrySetResult((node, net, payload));
            controller.Connect();
            controller.StartListeningToNodeData();

            var gateway = await GatewayClient();
            var topic = String.Format(SynovioMqttController.TOPIC_RECEIVED_DATA, "gw1", "sink1", 7, 0, NorteVoConstant.DESTINATION_ENDPOINT_LOCATION);
            await gateway.PublishBinaryAsync(topic, SynovioPayloadTests.GatewayMessage(1234, 0, NorteVoConstant.DESTINATION_ENDPOINT_LOCATION, "0A000050"));

            var (nodeAddress, networkId, parsed) = await received.Task.WaitAsync(TimeSpan.FromSeconds(5));
            Assert.Equal((1234u, 7u), (nodeAddress, networkId));
            Assert.Equal(10u, Assert.IsType<SynovioLocation>(parsed).LocationResults[0].node_address);
            controller.Disconnect();
            await gateway.DisconnectAsync();
        }

        [Fact]
        public async Task SendData_PublishesSendRequest()
        {
            var gateway = await GatewayClient();
            var request = new TaskCompletionSource<(string, SendPacketReq)>(TaskCreationOptions.RunContinuationsAsynchronously);
            gateway.ApplicationMessageReceivedAsync += e =>
            {
                request.TrySetResult((e.ApplicationMessage.Topic, GenericMessage.Parser.ParseFrom(e.ApplicationMessage.Payload.ToArray()).Synovio.SendPacketReq));
                return Task.CompletedTask;
            };
            await gateway.SubscribeAsync("gw-request/send_data/#");

            var controller = new SynovioMqttController(BrokerHost, BrokerPort);
            controller.Connect();
            Assert.Equal(ErrorCode.Ok, controller.SendData(1234, 7, 10, 20, new byte[] { 1, 2 }, 1, false));

            var (topic, req) = await request.Task.WaitAsync(TimeSpan.FromSeconds(5));
            Assert.Equal("gw-request/send_data/7", topic);
            Assert.Equal((1234u, 10u, 20u, 1u), (req.DestinationAddress, req.SourceEndpoint, req.DestinationEndpoint, req.Qos));
            Assert.Equal(new byte[] { 1, 2 }, req.Payload.ToByteArray());
            controller.Disconnect();
            await gateway.DisconnectAsync();
        }
    }
}
