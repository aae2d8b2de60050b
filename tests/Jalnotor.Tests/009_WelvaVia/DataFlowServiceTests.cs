/*
 * Starts the authentication server, the 009 Synovio service and the gateway on the MQTT broker in
 * WelvaViaFixture. The tests cover the service's session handling, status, streamed and polled
 * data flow, and command sending through a RenroRioBase client. The fixture is created once per
 * test class that uses it and connects the AuthenticationController singleton to the
 * authentication server, so those classes share the AuthenticationController collection. Both
 * servers bind port 0 and their real ports are read back, while the broker port is a fixed
 * constant. Packet tests publish the sample file repeatedly, since a subscription can open after a
 * publish, and key packets by node address, keeping the latest per node.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using daldeTra.Core.Synovio.Single.Client;
using Grpc.Core;
using jalnotorMicroservicesGrpc.Constant;
using JalnotorSoftwareCommon.Error;
using lanlaZa.Controller.Authentication;
using RenroRio;
using SynovioGateway;
using WelvaVia;
using Xunit;

namespace Jalnotor.Tests.WelvaViaTests
{
    // The authentication stand-in, the 009 service (its own start) and the Synovio gateway stand-in
    // on the MQTT broker (mosquitto) at 127.0.0.1:1883.
    public class WelvaViaFixture : IDisposable
    {
        public const string Host = "127.0.0.1";
        public const int BrokerPort = JalnotorGrpcConstants.PORT_MQTT_BROKER_REMOTE_API_UNSECURE;
        /// <summary>
        /// Looked up beside the test binaries, as is users.txt below.
        /// </summary>
        public static readonly string MessagesFile = Path.Combine(AppContext.BaseDirectory, "synovio-gateway-messages.txt");
        public readonly SynovioGatewayStandIn Gateway;
        public readonly int ServicePort;
        private readonly Server m_auth, m_service;

        public WelvaViaFixture()
        {
            m_auth = AuthenticationServer.AuthenticationStandIn.Start(Host, 0, Path.Combine(AppContext.BaseDirectory, "users.txt"));
            m_service = JalnotorSynovioMicroservice.Start(Host, 0);
            ServicePort = m_service.Ports.First().BoundPort;
            // configuration.ini names the standard port; the stand-in here took a free one.
            AuthenticationController.getInstance().connect(Host, m_auth.Ports.First().BoundPort);
            // The constructor cannot await, so the asynchronous gateway start is waited on
            // synchronously.
            Gateway = SynovioGatewayStandIn.Start(Host, BrokerPort).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Returns a client connected and authenticated as the users.txt user; a failed step fails
        /// the calling test at once.
        /// </summary>
        public Client SignedIn()
        {
            Client client = new Client();
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Connect(Host, ServicePort));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Authenticate("user", "fake-user-password"));
            return client;
        }

        /// <summary>
        /// Shuts down in reverse order of starting.
        /// </summary>
        public void Dispose()
        {
            Gateway.Dispose();
            m_service.ShutdownAsync().Wait();
            m_auth.ShutdownAsync().Wait();
        }
    }

    // RenroRioBase has no StartListening/GetPackets/StopListening: those go through its channel.
    public class Client : RenroRioBase
    {
        /// <summary>
        /// A new generated client is built over the base class's channel on each access.
        /// </summary>
        public RenroRioPublicService.RenroRioPublicServiceClient Raw => new RenroRioPublicService.RenroRioPublicServiceClient(m_Channel);
    }

    [Collection("AuthenticationController")]
    public class DataFlowServiceTests : IClassFixture<WelvaViaFixture>
    {
        private static readonly uint[] Nodes = { 1001, 1002, 1003 };
        private readonly WelvaViaFixture m_fx;

        public DataFlowServiceTests(WelvaViaFixture fx)
        {
            m_fx = fx;
        }

        [Fact]
        public void Connect_GivesSessionToKnownUserOnly()
        {
            Client client = new Client();
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Connect(WelvaViaFixture.Host, m_fx.ServicePort));
            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_CREDENTIAL, client.Authenticate("user", "wrong"));
            // A refused login leaves the session id empty.
            Assert.Equal("", client.GetBaseRequest().SessionId);
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Authenticate("user", "fake-user-password"));
            Assert.NotEqual("", client.GetBaseRequest().SessionId);
        }

        [Fact]
        public void Disconnect_EndsSession()
        {
            Client client = m_fx.SignedIn();
            // Captured before Unauthenticate, so the raw call below still carries the session that
            // was just ended.
            var request = client.GetBaseRequest();
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Unauthenticate());
            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID, client.Raw.GetServiceStatus(request).LastError.Error);
        }

        [Fact]
        public void GetServiceStatus_GivesNameAndVersion()
        {
            RenroRioMicroserviceStatus status = m_fx.SignedIn().GetServiceStatus();
            Assert.Equal((JalnotorGrpcConstants.DEFAULT_SYNOVIO_BASE_NAME, WelvaVia.Version.getVersion()),
                         (status.MicroserviceInfos.ServiceName, status.MicroserviceInfos.ServiceVersion));
        }

        // Location, sensor and battery packets of the gateway stand-in's sample file, by node.
        private static void AssertSamplePackets(IDictionary<uint, RenroRioDataPacket> packets)
        {
            Assert.Equal(10u, packets[1001].SynovioLocData.WpLocNodeData[0].NodeAddress);
            Assert.Equal(-2.0, packets[1002].SynovioSensorData.T.Temp);
            Assert.Equal(3.3, packets[1003].VBat);
            // The LastUpdatedDataType of each node matches the field checked for it above, in
            // Nodes order 1001, 1002, 1003.
            Assert.Equal(new[] { "Location", "Sensor", "BatteryVoltage" }, Nodes.Select(n => packets[n].LastUpdatedDataType));
        }

        [Fact]
        public async Task StartSynovioDataFlow_StreamsGatewayPackets()
        {
            Client client = m_fx.SignedIn();
            var packets = new ConcurrentDictionary<uint, RenroRioDataPacket>();
            // A later packet for the same node replaces the earlier one, so the map ends with each
            // node's latest packet.
            client.evSynovioDataReceived += (sender, broker, packet) => packets[packet.WpNodeItem.NodeAddress] = packet;
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.StartSynovioDataFlow(WelvaViaFixture.Host, WelvaViaFixture.BrokerPort));
            // The service subscribes after the call opened: publish until the stream has them all.
            for (int i = 0; i < 40 && !Nodes.All(packets.ContainsKey); i++)
            {
                await m_fx.Gateway.PublishFile(WelvaViaFixture.MessagesFile);
                await Task.Delay(250);
            }
            client.StopSynovioDataFlow();
            AssertSamplePackets(packets);
        }

        [Fact]
        public async Task Listening_QueuesPacketsUntilStopped()
        {
            Client client = m_fx.SignedIn();
            // PacketsCount = 1 caps each GetPackets reply at one packet, which the loop below
            // asserts.
            var request = new RenroRioDataRequest { Request = client.GetBaseRequest(), BrokerAddress = WelvaViaFixture.Host, BrokerPort = WelvaViaFixture.BrokerPort, PacketsCount = 1 };
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Raw.StartListening(request).Error);
            await m_fx.Gateway.PublishFile(WelvaViaFixture.MessagesFile);
            await Task.Delay(500);
            var packets = new Dictionary<uint, RenroRioDataPacket>();
            // Up to 50 polls at 100 ms; queued packets come out one per call until every node has
            // been seen.
            for (int i = 0; i < 50 && !Nodes.All(packets.ContainsKey); i++)
            {
                RenroRioDataPacketsList list = client.Raw.GetPackets(request);
                Assert.True(list.PacketsList.Count <= 1);
                foreach (RenroRioDataPacket packet in list.PacketsList)
                    packets[packet.WpNodeItem.NodeAddress] = packet;
                await Task.Delay(100);
            }
            AssertSamplePackets(packets);

            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Raw.StopListening(request.Request).Error);
            // After StopListening, GetPackets reports the service as not listening rather than
            // returning an empty list.
            Assert.Equal(ErrorServiceHandlerBase.ERR_SYNOVIO_SERVICE_NOT_LISTENING, client.Raw.GetPackets(request).Error.Error);
        }

        [Fact]
        public async Task SendRenroRioCommand_ReachesGateway()
        {
            var received = new TaskCompletionSource<(string, Synovio.SendPacketReq)>();
            m_fx.Gateway.evSendRequestReceived += (topic, req) =>
            {
                // Only the request for node 1002 completes the task; other requests reaching the
                // shared gateway are ignored.
                if (req.DestinationAddress == 1002)
                    received.TrySetResult((topic, req));
            };
            Tuple<uint, string> result = m_fx.SignedIn().SendRenroRioCommand(WelvaViaFixture.Host, (uint)WelvaViaFixture.BrokerPort, 7, 1002, 1, 2, "LED ON");
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, result.Item1);
            var (topic, request) = await received.Task.WaitAsync(TimeSpan.FromSeconds(5));
            // The topic suffix 7 and the endpoints 1 and 2 are the third, fifth and sixth
            // arguments passed above, and 1002, the fourth, is the destination address filtered
            // on.
            Assert.Equal(("gw-request/send_data/7", 1u, 2u, "LED ON"), (topic, request.SourceEndpoint, request.DestinationEndpoint, Encoding.ASCII.GetString(request.Payload.ToByteArray())));
        }
    }
}
