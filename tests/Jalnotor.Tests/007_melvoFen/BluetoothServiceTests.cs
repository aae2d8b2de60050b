using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using daldeTra.Core.Bluetooth.Single.Implement;
using Grpc.Core;
using JalnotorBluetooth;
using JalnotorSoftwareCommon.Error;
using lanlaZa.Controller.Bluetooth;
using melvoFen;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Jalnotor.Tests.MelvoFen
{
    // The authentication stand-in on the configured 127.0.0.1:50050 and the 007 service (its hosted service,
    // configuration from BluetoothMicroService/configuration.ini) on 127.0.0.1:50051, the BLE stand-in
    // replaying the device file the tests write.
    public class BluetoothServiceFixture : IDisposable
    {
        // H1 starts with 00: its address comes back with its six pairs.
        public const string T1 = "D4:3A:2C:10:00:01", H1 = "00:1B:DC:0F:AB:03", OTHER = "E8:11:22:33:44:55";
        /// <summary>
        /// A unique name for each fixture, so separate runs never share a device file.
        /// </summary>
        public readonly string DeviceFile = Path.Combine(Path.GetTempPath(), $"melvo-devices-{Guid.NewGuid()}.txt");
        private readonly Server m_auth;
        private readonly JalnotorBluetoothMicroservice m_service;
        private int m_rssiShift;

        public BluetoothServiceFixture()
        {
            Environment.SetEnvironmentVariable("JALNOTOR_BLE_DEVICE_FILE", DeviceFile);
            writeDevices();
            m_auth = AuthenticationServer.AuthenticationStandIn.Start("127.0.0.1", 50050, Path.Combine(AppContext.BaseDirectory, "users.txt"));
            m_service = new JalnotorBluetoothMicroservice(NullLogger<JalnotorBluetoothMicroservice>.Instance);
            // Blocks until the hosted service has finished starting.
            m_service.StartAsync(CancellationToken.None).Wait();
        }

        // The devices again, each at a new RSSI (the service passes on a device only when its reading changed).
        public void writeDevices()
        {
            // The first call gives shift 1: T1 at -61, H1 at -76 and OTHER at -81. The next call
            // gives -62, -77 and -82.
            int shift = Interlocked.Increment(ref m_rssiShift);
            // Each advertisement line holds kind, address, RSSI and payload. The reply line gives
            // T1's answer to `GET_VERSION`.
            File.WriteAllLines(DeviceFile, new[]
            {
                $"adv;{T1};{-60 - shift};02010605166e2a340807094a414c5f5431",
                $"adv;{H1};{-75 - shift};02010604166f2a2d07094a414c5f4831",
                $"adv;{OTHER};{-80 - shift};02010606ff590001020306094f54484552",
                $"reply;{T1};GET_VERSION;VERSION=1.0.3",
            });
        }

        public JalnotorBluetoothClient signIn(string login = "user", string password = "fake-user-password")
        {
            JalnotorBluetoothClient client = new JalnotorBluetoothClient();
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Connect("127.0.0.1", 50051));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Authenticate(login, password));
            return client;
        }

        public void Dispose()
        {
            // The service stops before its authentication server, and the device file is deleted
            // last.
            m_service.StopAsync(CancellationToken.None).Wait();
            m_auth.ShutdownAsync().Wait();
            File.Delete(DeviceFile);
        }
    }

    [Collection("AuthenticationController")]
    public class BluetoothServiceTests : IClassFixture<BluetoothServiceFixture>
    {
        private readonly BluetoothServiceFixture m_fixture;
        /// <summary>
        /// A static raw client on an insecure channel, used to send chosen requests such as a
        /// session that has already ended.
        /// </summary>
        private static readonly JalnotorBluetoothPublicService.JalnotorBluetoothPublicServiceClient Raw =
            new JalnotorBluetoothPublicService.JalnotorBluetoothPublicServiceClient(new Channel("127.0.0.1", 50051, ChannelCredentials.Insecure));

        public BluetoothServiceTests(BluetoothServiceFixture fixture)
        {
            m_fixture = fixture;
        }

        // Drains GetScannedDevices until the expected count is reached (or 5 s), then once more.
        private static Dictionary<string, JalnotorBluetoothScanResultItem> scanned(JalnotorBluetoothClient client, int expected)
        {
            Dictionary<string, JalnotorBluetoothScanResultItem> devices = new Dictionary<string, JalnotorBluetoothScanResultItem>();
            // At most 50 rounds of 100 ms, about 5 seconds. Results are keyed by address, so a
            // later reading replaces an earlier one.
            for (int i = 0; i < 50 && devices.Count < expected; i++)
            {
                Thread.Sleep(100);
                client.GetScannedDevices().ForEach(d => devices[d.MacAddress] = d);
            }
            // One more read after the expected count is reached lets an unexpected extra device
            // show up in the comparison.
            Thread.Sleep(200);
            client.GetScannedDevices().ForEach(d => devices[d.MacAddress] = d);
            return devices;
        }

        [Fact]
        public void ConnectGivesASessionRefusesAWrongPasswordAndDisconnectEndsIt()
        {
            JalnotorBluetoothClient client = new JalnotorBluetoothClient();
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Connect("127.0.0.1", 50051));
            Assert.NotEqual(ErrorServiceHandlerBase.ERR_OK, client.Authenticate("user", "wrong"));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Authenticate("user", "fake-user-password"));
            // The session is captured before signing out, so it can be replayed afterwards.
            JalnotorCommon.JalnotorInputBaseRequest session = client.GetBaseRequest();
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.GetStatusService().LastError.Error);

            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.Unauthenticate());
            // Replaying the ended session through the raw client must give the invalid-session
            // code.
            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_SESSION_ID, Raw.GetServiceStatus(session).LastError.Error);
        }

        [Theory]
        [InlineData(JalnotorBluetoothFilter.Types.FilterType.ContainString, "JAL_", "", 0, new[] { BluetoothServiceFixture.T1, BluetoothServiceFixture.H1 })]
        [InlineData(JalnotorBluetoothFilter.Types.FilterType.MatchWhiteList, "", "JAL_H1", 0, new[] { BluetoothServiceFixture.H1 })]
        [InlineData(JalnotorBluetoothFilter.Types.FilterType.MaximumRssi, "", "", -70, new[] { BluetoothServiceFixture.T1 })]
        public void ListeningWithAFilterGivesTheMatchingDevicesDecoded(JalnotorBluetoothFilter.Types.FilterType type, string match, string white, int rssi, string[] expected)
        {
            JalnotorBluetoothClient client = m_fixture.signIn();
            // New RSSI values make the service pass the devices on again.
            m_fixture.writeDevices();
            JalnotorBluetoothFilter filter = new JalnotorBluetoothFilter { FilterType = type, FilterMatchString = match, FilterMaximumRssi = rssi };
            if (white != "") filter.FilterWhiteList.Add(white);

            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.StartListening(filter));
            Dictionary<string, JalnotorBluetoothScanResultItem> devices = scanned(client, expected.Length);
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.StopListening());

            Assert.Equal(expected.OrderBy(m => m), devices.Keys.OrderBy(m => m));
            if (devices.TryGetValue(BluetoothServiceFixture.T1, out JalnotorBluetoothScanResultItem t1))
            {
                Assert.Equal("JAL_T1", t1.LocalName);
                // T1's advertisement decodes to JSON holding a temperature value of 21.
                Assert.Contains("\"temperature\":{\"value\":21,", t1.JalnotorBaseDataJson);
            }
            // A second stop, after scanning has ended, returns the not-scanning code.
            Assert.Equal(ErrorServiceHandlerBase.ERR_BLUETOOTH_CANNOT_STOP_SCANNING_IF_NOT_SCANNING_ALREADY, client.StopListening());
        }

        [Fact]
        public async Task DataFlowStreamsTheDevicesUntilStoppedOrUntilItsScanTime()
        {
            // With a scan time the stream ends by itself.
            JalnotorBluetoothClient client = m_fixture.signIn();
            m_fixture.writeDevices();
            // A one-second scan time ends the stream from the service side. The ten-second
            // deadline bounds the wait.
            using (AsyncServerStreamingCall<JalnotorBluetoothScanResultItem> call = Raw.StartBluetoothDataFlow(
                new JalnotorBluetoothScanningRequest { Request = client.GetBaseRequest(), Filter = new JalnotorBluetoothFilter(), DefineScanTime = true, ScanTimeSeconds = 1 },
                deadline: DateTime.UtcNow.AddSeconds(10)))
            {
                List<string> timed = new List<string>();
                while (await call.ResponseStream.MoveNext())
                {
                    timed.Add(call.ResponseStream.Current.MacAddress);
                }
                // Counts distinct addresses, since the same device may arrive more than once.
                Assert.Equal(3, timed.Distinct().Count());
            }
            Assert.Equal(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.ScanStopped, client.GetStatusService().ScannerStatus);

            m_fixture.writeDevices();
            ConcurrentDictionary<string, bool> streamed = new ConcurrentDictionary<string, bool>();
            client.evBluetoothDataReceived += (sender, item) => streamed[item.MacAddress] = true;
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.StartBluetoothDataFlow(new JalnotorBluetoothFilter()));
            // Waits at most 5 seconds for all three devices through the event.
            for (int i = 0; i < 50 && streamed.Count < 3; i++) await Task.Delay(100);
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.StopBluetoothDataFlow());
            Assert.Equal(3, streamed.Count);
            // The service leaves the stream's loop when the client's cancel reaches it.
            await Task.Delay(200);
        }

        [Fact]
        public void SendCommandReturnsTheDeviceReply()
        {
            JalnotorBluetoothClient client = m_fixture.signIn();
            BluetoothResults result = client.SendCommand(BluetoothServiceFixture.T1, "GET_VERSION");
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, result.ErrorCode);
            Assert.Equal("VERSION=1.0.3", result.Message);
        }

        [Fact]
        public void StatusLogsAndUserInformations()
        {
            JalnotorBluetoothClient client = m_fixture.signIn();
            JalnotorBluetoothMicroserviceStatus status = client.GetStatusService();
            // These status values are the ones the test expects the service's configuration to
            // report.
            Assert.Equal("2.1.0", status.MicroserviceInfos.ServiceVersion);
            Assert.NotEqual(JalnotorBluetoothMicroserviceStatus.Types.ScannerStatus.Unknown, status.ScannerStatus);
            Assert.Equal("melvoFen", status.UserInformations.UserSpecificName);

            // The fourth argument is stored as the GPS coordinate, as the next read shows.
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, client.SetUserInformation("desc", "info", "name", "45.1,5.7"));
            Assert.Equal("45.1,5.7", client.GetStatusService().UserInformations.UserSpecificGpsCoordinate);

            List<string> log = client.getLog(3);
            Assert.Equal(3, log.Count);
            // The first of the three returned lines names the export of three lines.
            Assert.Contains("export 3 lines", log[0]);
        }

        [Fact]
        public async Task SetConfigurationRepointsToAnotherAuthenticationService()
        {
            string users = Path.GetTempFileName();
            File.WriteAllLines(users, new[] { "<SERVICE_LOGIN>;<SERVICE_CERTIFICATE>;sUser;2099-12-31", "other;other-password;sUser;2099-12-31" });
            Server other = AuthenticationServer.AuthenticationStandIn.Start("127.0.0.1", 0, users);
            try
            {
                JalnotorBluetoothClient client = m_fixture.signIn();
                JalnotorConfigurationRequest request = new JalnotorConfigurationRequest { Request = client.GetBaseRequest(), Hostname = "127.0.0.1", Port = (uint)other.Ports.First().BoundPort };
                Assert.Equal(ErrorServiceHandlerBase.ERR_OK, Raw.SetConfiguration(request).Error);
                m_fixture.signIn("other", "other-password");

                // A host where nothing listens is refused, and the service stays on the last good one.
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                request.Port = (uint)((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_HOST_ADDRESS, Raw.SetConfiguration(request).Error);
                m_fixture.signIn("other", "other-password");

                request.Port = 50050;
                Assert.Equal(ErrorServiceHandlerBase.ERR_OK, Raw.SetConfiguration(request).Error);
            }
            finally
            {
                await other.ShutdownAsync();
                File.Delete(users);
            }
        }
    }

    // A start whose gRPC server cannot listen fails, instead of leaving the host running without a server.
    [Collection("AuthenticationController")]
    public class BluetoothServiceStartTests
    {
        [Fact]
        public void StartFailsWhenThePortIsTaken()
        {
            // Binds port 50051 so the service cannot listen on it.
            TcpListener taken = new TcpListener(IPAddress.Any, 50051);
            // The service of the other tests may still be releasing the port.
            for (int i = 0; ; i++) { try { taken.Start(); break; } catch (SocketException) when (i < 50) { Thread.Sleep(100); } }
            try
            {
                JalnotorBluetoothMicroservice service = new JalnotorBluetoothMicroservice(NullLogger<JalnotorBluetoothMicroservice>.Instance);
                // `StartAsync` must return a faulted task.
                Assert.True(service.StartAsync(CancellationToken.None).IsFaulted);
            }
            finally
            {
                // The port is released even when the assertion fails.
                taken.Stop();
            }
        }
    }
}
