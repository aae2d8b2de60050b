/*
 * Drives the Synovio microservice client classes against the 009 service, the authentication
 * server and the gateway from WelvaViaFixture, which xUnit creates once for this class and shares
 * among its tests. One test covers login, version and logout on MsSynovioBase. The other logs a
 * user in, uses SynovioMicroservice under the same name to receive gateway packets through
 * evReportdata, stops the flow, and sends a command that the gateway reports back.
 */
using System.Collections.Concurrent;
using System.Text;
using System.Threading.Tasks;
using DraveNex.Microservices.Communication;
using Jalnotor.Tests.WelvaViaTests;
using JalnotorSoftwareCommon.Error;
using RenroRio;
using Xunit;

namespace Jalnotor.Tests.DraveNex
{
    /// <summary>
    /// The Synovio microservice client of 006 against the started 009 service, the authentication
    /// stand-in and the Synovio gateway stand-in (WelvaViaFixture).
    /// </summary>
    [Collection("AuthenticationController")]
    public class SynovioMicroserviceTests : IClassFixture<WelvaViaFixture>
    {
        private readonly WelvaViaFixture m_fx;

        public SynovioMicroserviceTests(WelvaViaFixture fx)
        {
            m_fx = fx;
        }

        /// <summary>
        /// Each call opens its own connection under the given user name; the caller still has to
        /// log in.
        /// </summary>
        private MsSynovioBase Connected(string name)
        {
            MsSynovioBase ms = new MsSynovioBase(new MicroServiceConfig { Username = name });
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, ms.connect(WelvaViaFixture.Host, m_fx.ServicePort));
            return ms;
        }

        [Fact]
        public void LogsInGivesTheVersionAndLogsOut()
        {
            MsSynovioBase ms = Connected("synovio-session");
            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_CREDENTIAL, ms.login("user", "wrong"));
            // Before a successful login the version reads as unknown rather than failing.
            Assert.Equal(MicroserviceBase.DM_UNKNOWN_MS_VERSION, ms.getVersion());
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, ms.login());
            // After login the reported version is the one of the 009 assembly the fixture started.
            Assert.Equal(WelvaVia.Version.getVersion(), ms.getVersion());
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, ms.logout());
        }

        [Fact]
        public async Task StreamsGatewayPacketsUntilStoppedAndSendsCommands()
        {
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, Connected("synovio-flow").login());
            // Built with the same name the session was logged in under just above.
            SynovioMicroservice synovio = new SynovioMicroservice("synovio-flow");
            ConcurrentQueue<RenroRioDataPacket> packets = new ConcurrentQueue<RenroRioDataPacket>();
            synovio.evReportdata += (sender, packet) => packets.Enqueue(packet);

            Assert.True(synovio.startDataFlow(WelvaViaFixture.Host, WelvaViaFixture.BrokerPort));
            // At most 40 rounds of 250 ms, about 10 s, publishing the sample file again each round
            // until a first packet arrives.
            for (int i = 0; i < 40 && packets.IsEmpty; i++)
            {
                await m_fx.Gateway.PublishFile(WelvaViaFixture.MessagesFile);
                await Task.Delay(250);
            }
            Assert.NotEmpty(packets);
            synovio.stopDataFlow();
            // The pause lets packets already in flight land before the count is taken; a further
            // publish must then add none.
            await Task.Delay(250);
            int count = packets.Count;
            await m_fx.Gateway.PublishFile(WelvaViaFixture.MessagesFile);
            await Task.Delay(500);
            Assert.Equal(count, packets.Count);

            TaskCompletionSource<string> received = new TaskCompletionSource<string>();
            m_fx.Gateway.evSendRequestReceived += (topic, request) =>
            {
                // TrySetResult, since the gateway may report more than one matching request and a
                // second SetResult would throw.
                if (request.DestinationAddress == 1002) received.TrySetResult(topic + " " + Encoding.ASCII.GetString(request.Payload.ToByteArray()));
            };
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, synovio.sendCommand(WelvaViaFixture.Host, (uint)WelvaViaFixture.BrokerPort, 7, 1002, 1, 2, "LED ON").Item1);
            // The topic ends in 7, the first number passed to sendCommand; the 5 s timeout fails
            // the test instead of hanging it.
            Assert.Equal("gw-request/send_data/7 LED ON", await received.Task.WaitAsync(System.TimeSpan.FromSeconds(5)));
        }
    }
}
