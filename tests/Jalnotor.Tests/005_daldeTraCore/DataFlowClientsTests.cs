/*
 * Exercises the data-flow base and master clients, the base pool, the expirable client wrappers
 * and the positioning-anchor client against local servers started on free ports. The constructor
 * writes a users file and a devices file of three JSON device lines that each base server reads;
 * every server started through port() is kept in m_servers and shut down in Dispose. Tests
 * authenticate first, start acquisition or streaming with filters, collect events into concurrent
 * queues, and poll with waitFor because devices and responses arrive from background streams.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Grpc.Core;
using daldeTra.Core.DataFlow;
using daldeTra.Core.DataFlow.Common;
using daldeTra.Core.DataFlow.DataFlowBase;
using daldeTra.Core.DataFlow.DataFlowMaster;
using daldeTra.Core.DataFlow.DataFlowMaster.Pool;
using daldeTra.Core.PositioningAnchor.Single.Client;
using JalnotorDataFlowBase;
using JalnotorSoftwareCommon.Error;
using lanlaZa.Configuration;
using PositioningAnchor;
using ZalriTix.TorbeRa;
using Xunit;

namespace Jalnotor.Tests.DaldeTraCore
{
    /// <summary>
    /// 005's data-flow and anchor clients against the stand-ins of their servers (stubs/DataFlowServers).
    /// </summary>
    public class DataFlowClientsTests : IDisposable
    {
        /// <summary>
        /// Three device ids that differ only in the last byte, which the ContainsString filter "03"
        /// tells apart.
        /// </summary>
        private const string A = "C0:FF:EE:00:00:01", B = "C0:FF:EE:00:00:02", C = "C0:FF:EE:00:00:03";
        private readonly string m_users = Path.GetTempFileName(), m_devices = Path.GetTempFileName();
        private readonly List<Server> m_servers = new List<Server>();

        public DataFlowClientsTests()
        {
            File.WriteAllLines(m_users, new[] { "alice;pw1;ADMINISTRATOR;2099-12-31" });
            // Line i is a JSON device with techno 1 and rssi -60 - 10·i: A -60, B -70, C -80.
            File.WriteAllLines(m_devices, new[] { A, B, C }.Select((id, i) => $"{{\"id\":\"{id}\",\"techno\":1,\"rssi\":{-60 - 10 * i}}}"));
        }

        public void Dispose()
        {
            m_servers.ForEach(s => s.ShutdownAsync().Wait());
            File.Delete(m_users);
            File.Delete(m_devices);
        }

        /// <summary>
        /// Every base server reads the same users and devices files and is registered for shutdown.
        /// </summary>
        private int startBase() => port(DataFlowServers.DataFlowBaseStandIn.Start("127.0.0.1", 0, m_users, m_devices, intervalMs: 10));

        private int port(Server server)
        {
            // Listed before returning so Dispose stops it even if the test fails after this point.
            m_servers.Add(server);
            return server.Ports.First().BoundPort;
        }

        private static bool waitFor(Func<bool> condition)
        {
            // Returns false after ten seconds instead of hanging, so Assert.True reports the
            // timeout.
            return SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Filters is filled by a collection initializer, which adds to the list the object already
        /// holds.
        /// </summary>
        private static JalnotorDeviceFilters filter(JalnotorDataAcquisitionFilter f) => new JalnotorDeviceFilters { Filters = { f } };

        [Fact]
        public void BaseClientAcquiresStreamsAndSendsCommands()
        {
            int basePort = startBase();
            JalnotorDataFlowBaseClient client = new JalnotorDataFlowBaseClient();
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.connect("127.0.0.1", basePort));
            // There is no session before authenticate, so acquisition is refused.
            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID, client.StartDataAcquisition());
            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_CREDENTIAL, client.authenticate("alice", "wrong"));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.authenticate("alice", "pw1"));

            // Devices below -75 dBm are filtered out.
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.StartDataAcquisition(null, new List<DeviceFilter> { new DeviceFilter { FilterType = DeviceFilterType.MinimumRssi, MinimumRssi = -75 } }));
            // The MinimumRssi -75 filter keeps A (-60) and B (-70) in the last devices and drops C
            // (-80), while all three still count as detected.
            Assert.True(waitFor(() => client.GetAllDetectedDevices()?.Count == 3));
            Assert.Equal(new[] { A, B }, client.GetLastDevices().devices.Select(d => d.id).OrderBy(id => id));
            Assert.Equal(JalnotorCommon.ConnectorStatus.ConnectorScanning, client.GetServiceStatus().Status);
            Assert.Equal("Bluetooth", client.GetServiceStatus().ServiceName);
            // ConfigureService returns the new configuration, here with debug mode on.
            Assert.True(client.ConfigureService(true).DebugMode);

            ConcurrentQueue<string> streamed = new ConcurrentQueue<string>();
            client.evDataReceived += (s, e) => streamed.Enqueue(e.Data.id);
            // Only C's id contains "03", so every streamed event must be C; waiting for at least
            // two events shows the stream repeats.
            StartDataAcquisitionBuilder streaming = new StartDataAcquisitionBuilder { DeviceFilters = filter(new JalnotorDataAcquisitionFilter { FilterType = JalnotorDeviceFilterType.ContainsString, ContainsString = "03" }) };
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.StartDataStreaming(streaming));
            Assert.True(waitFor(() => streamed.Count >= 2));
            Assert.All(streamed, id => Assert.Equal(C, id));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.StopDataStreaming());

            ConcurrentQueue<JalnotorBaseCommandResponse> responses = new ConcurrentQueue<JalnotorBaseCommandResponse>();
            client.evCommandResponseReceived += (s, e) => responses.Enqueue(e.Response);
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.StartListeningToCommandResponses());
            DataflowCommandsBuilder commands = new DataflowCommandsBuilder();
            string sent = commands.AddBluetoothCommand(A, Encoding.UTF8.GetBytes("led_on"));
            // The second command targets an address missing from the devices file, so its response
            // carries an error instead of a reply.
            string lost = commands.AddBluetoothCommand("00:00:00:00:00:09", Encoding.UTF8.GetBytes("led_on"));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.SendCommands(commands));
            Assert.True(waitFor(() => responses.Count == 2));
            // Responses are matched to commands by the request id that AddBluetoothCommand
            // returned; the known device answers with the command text.
            Assert.Equal("led_on", responses.Single(r => r.CommandRequestId == sent).CommandResponse);
            Assert.NotEqual(ErrorServiceHandlerBase.ERR_OK, responses.Single(r => r.CommandRequestId == lost).Error.Error);
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.StopListeningToCommandResponses());

            // The client logs record the sent request id.
            Assert.Contains(client.GetLogs().ClientLogs, l => l.Contains(sent));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.StopDataAcquisition());
            // Stopping acquisition takes the service back from ConnectorScanning to Pending.
            Assert.Equal(JalnotorCommon.ConnectorStatus.Pending, client.GetServiceStatus().Status);
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.unauthenticate());
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.disconnect());
        }

        [Fact]
        public void PoolCountsAcquisitionUsersAndListenersBeforeRemovingABase()
        {
            int basePort = startBase();
            DataflowBasePool pool = new DataflowBasePool();
            CfgDataflow config = new CfgDataflow { port = basePort, login = "alice", password = "pw1" };
            // AddClientAsync returns 0 on success, and the pool learns the base's technology from
            // the server.
            Assert.Equal(0u, pool.AddClientAsync(config).Result);
            Assert.Equal(JalnotorTagTechno.Bluetooth, pool.GetMicroserviceItem(config.id).Technology);
            Assert.Single(pool.GetMicroservicesByTechnology(JalnotorTagTechno.Bluetooth));
            // A second config for the same port and login also returns 0 but leaves a single
            // client.
            Assert.Equal(0u, pool.AddClientAsync(new CfgDataflow { port = basePort, login = "alice", password = "pw1" }).Result);
            Assert.Single(pool.GetAllClients());

            var item = pool.GetMicroserviceItem(config.id);
            Assert.Equal(0u, item.StartDataAcquisitionAsync().Result);
            // Each StartDataAcquisitionAsync counts one more user; two starts and one listener
            // give (2, 1).
            Assert.Equal(0u, item.StartDataAcquisitionAsync().Result);
            CommandResponseReceivedEventHandler handler = (s, e) => { };
            Assert.Equal(0u, item.StartListeningToResponsesAsync(handler).Result);
            Assert.Equal((2u, 1u), (item.ActiveDataAcquiringUsers, item.ActiveResponsesListeners));

            // A base still in use stays in the pool.
            Assert.Equal(0u, pool.RemoveClientAsync(config.id).Result);
            // RemoveClientAsync returns 0 yet keeps a base that still has active users or
            // listeners.
            Assert.NotNull(pool.GetClient(config.id));
            item.StopDataAcquisitionAsync().Wait();
            // The first stop leaves one user, so scanning goes on; only the second returns the
            // base to Pending.
            Assert.Equal(JalnotorCommon.ConnectorStatus.ConnectorScanning, pool.GetClient(config.id).GetServiceStatus().Status);
            item.StopDataAcquisitionAsync().Wait();
            Assert.Equal(JalnotorCommon.ConnectorStatus.Pending, pool.GetClient(config.id).GetServiceStatus().Status);
            Assert.Equal(0u, item.StopListeningToResponsesAsync(handler).Result);
            // With no users and no listeners left the base is removed; removing it again returns
            // 1200.
            Assert.Equal(0u, pool.RemoveClientAsync(config.id).Result);
            Assert.Null(pool.GetClient(config.id));
            Assert.Equal(1200u, pool.RemoveClientAsync(config.id).Result);
        }

        [Fact]
        public void MasterHandsAcquisitionAndCommandsToItsBases()
        {
            int basePort = startBase();
            int masterPort = port(DataFlowServers.DataFlowMasterStandIn.Start("127.0.0.1", 0, m_users));
            JalnotorDataFlowMasterClient master = new JalnotorDataFlowMasterClient();
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, master.connect("127.0.0.1", masterPort));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, master.authenticate("alice", "pw1"));
            // A wrong password for the base comes back as a non-OK error code in the result.
            Assert.NotEqual(ErrorServiceHandlerBase.ERR_OK, master.AddBaseMicroservice("127.0.0.1", (uint)basePort, "alice", "wrong").ErrorCode);
            // The returned MicroserviceId is the only entry in BaseMicroservicesIds and the key
            // for every later call.
            string id = master.AddBaseMicroservice("127.0.0.1", (uint)basePort, "alice", "pw1", "base-1").MicroserviceId;
            Assert.Equal(new[] { id }, master.BaseMicroservicesIds);
            Assert.Equal(0u, master.GetBaseMicroservicesInfos(id).ErrorCode);
            Assert.True(master.ConfigureBaseMicroservices(id, true).DebugMode);

            // The white list holds only B, so the master's last devices settle on B alone.
            StartDataAcquisitionBuilder acquisition = new StartDataAcquisitionBuilder { MicroserviceIds = { id }, DeviceFilters = filter(new JalnotorDataAcquisitionFilter { FilterType = JalnotorDeviceFilterType.WhiteList, WhiteList = { B } }) };
            Assert.Equal(0u, master.StartDataAcquisition(acquisition).serviceResponses.Single(r => r.microserviceId == id).ErrorCode);
            Assert.True(waitFor(() => master.GetLastDevices()?.Count == 1));
            Assert.Equal(B, master.GetLastDevices().Single().id);
            Assert.Equal("AcquiringData", master.GetMasterStatus().Status.ToString());

            ConcurrentQueue<string> streamed = new ConcurrentQueue<string>();
            master.evDataReceived += (s, e) => streamed.Enqueue(e.Data.id);
            Assert.Equal(0u, master.StartDataStreaming(acquisition));
            Assert.True(waitFor(() => streamed.Count >= 2));
            Assert.All(streamed, d => Assert.Equal(B, d));
            Assert.Equal(0u, master.StopDataStreaming().ErrorCode);

            ConcurrentQueue<JalnotorBaseCommandResponse> responses = new ConcurrentQueue<JalnotorBaseCommandResponse>();
            master.evCommandResponseReceived += (s, e) => responses.Enqueue(e.Response);
            DataflowCommandsBuilder commands = new DataflowCommandsBuilder();
            // Bytes 0A FF come back as the response text "0AFF".
            string sent = commands.AddBluetoothCommand(B, new byte[] { 0x0A, 0xFF }, true);
            Assert.Equal(0u, master.SendCommands(commands));
            Assert.Equal(0u, master.StartListeningToCommandResponses());
            Assert.True(waitFor(() => responses.Any(r => r.CommandRequestId == sent && r.CommandResponse == "0AFF")));

            // The white list limits last devices only: the single base still reports all three
            // detected devices.
            Assert.Equal(3, master.GetAllDetectedDevices().detected_devices_base.Single().detected_devices.Count);
            Assert.Contains(master.GetBaseLogs(id).ClientLogs, l => l.Contains(sent));
            Assert.Contains(master.GetMasterLogs().ServiceLogs, l => l.Contains(id));
            Assert.Equal(0u, master.StopListeningToCommandResponses());
            Assert.Equal(0u, master.StopDataAcquisition().serviceResponses.Single().ErrorCode);
            // Once removed, the base id is gone from the list and its logs query returns null.
            Assert.Equal(0u, master.RemoveMicroserviceBase(id));
            Assert.Empty(master.BaseMicroservicesIds);
            Assert.Null(master.GetBaseLogs(id));
        }

        [Fact]
        public void ExpirableClientsCloseTheirSessionsWhenIdle()
        {
            int basePort = startBase();
            int masterPort = port(DataFlowServers.DataFlowMasterStandIn.Start("127.0.0.1", 0, m_users));
            // Both wrappers get a one-second idle timeout; the test then makes no further calls
            // through them.
            ExpirableBaseClient expirableBase = new ExpirableBaseClient(TimeSpan.FromSeconds(1));
            JalnotorDataFlowBaseClient baseClient = expirableBase.Client;
            baseClient.connect("127.0.0.1", basePort);
            baseClient.authenticate("alice", "pw1");
            Assert.Equal(0u, baseClient.StartDataAcquisition());
            ExpirableMasterClient expirableMaster = new ExpirableMasterClient("master-user", TimeSpan.FromSeconds(1));
            JalnotorDataFlowMasterClient master = expirableMaster.Client;
            master.connect("127.0.0.1", masterPort);
            master.authenticate("alice", "pw1");
            Assert.NotEmpty(master.AddBaseMicroservice("127.0.0.1", (uint)basePort, "alice", "pw1").MicroserviceId);

            // Left idle, both clients go offline within the ten-second wait, and the master has
            // dropped its base.
            Assert.True(waitFor(() => !baseClient.isMicroserviceOnline() && !master.isMicroserviceOnline()));
            Assert.Empty(master.BaseMicroservicesIds);
            // The base stopped acquiring for the expired client.
            JalnotorDataFlowBaseClient observer = new JalnotorDataFlowBaseClient();
            observer.connect("127.0.0.1", basePort);
            observer.authenticate("alice", "pw1");
            // A fresh client sees Pending, so the base also ended the acquisition the expired
            // client had started.
            Assert.Equal(JalnotorCommon.ConnectorStatus.Pending, observer.GetServiceStatus().Status);
        }

        [Fact]
        public void AnchorStreamsItsDataUntilStopped()
        {
            string data = Path.GetTempFileName();
            // Two anchor lines, each sent as one packet's AnchorData.
            File.WriteAllLines(data, new[] { "tag-1;-58", "tag-2;-81" });
            int anchorPort = port(DataFlowServers.PositioningAnchorStandIn.Start("127.0.0.1", 0, data, 10));
            JalnotorPositioningAnchorBase anchor = new JalnotorPositioningAnchorBase();
            ConcurrentQueue<AnchorDataPacket> packets = new ConcurrentQueue<AnchorDataPacket>();
            anchor.evAnchorDataReceived += (s, p) => packets.Enqueue(p);
            // Starting the flow before connect is refused.
            Assert.NotEqual(ErrorServiceHandlerBase.ERR_OK, anchor.StartAnchorDataFlow());
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, anchor.connect("127.0.0.1", anchorPort));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, anchor.StartAnchorDataFlow());
            Assert.True(waitFor(() => packets.Count >= 3));
            // The lines are sent in file order and start over after the last, so the third packet
            // repeats the first.
            Assert.Equal(new[] { "tag-1;-58", "tag-2;-81", "tag-1;-58" }, packets.Take(3).Select(p => p.AnchorData));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, anchor.StopAnchorDataFlow());
            // The first pause lets packets already in flight arrive; an unchanged count after the
            // second shows the flow stopped.
            Thread.Sleep(200);
            int count = packets.Count;
            Thread.Sleep(200);
            Assert.Equal(count, packets.Count);
            File.Delete(data);
        }
    }
}
