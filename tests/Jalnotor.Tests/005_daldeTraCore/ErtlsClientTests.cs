using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ertls;
using Grpc.Core;
using daldeTra.Core.eRTLS.Client;
using JalnotorSoftwareCommon.Error;
using lanlaZa.Model.eRTLS;
using Xunit;

namespace Jalnotor.Tests.DaldeTraCore
{
    public class ErtlsClientTests : IDisposable
    {
        /// <summary>
        /// A new temporary subdirectory with the "ertls" prefix for each test instance.
        /// </summary>
        private readonly string m_folder = Directory.CreateTempSubdirectory("ertls").FullName;
        private readonly Server m_server;
        private readonly ErtlsClient m_client = new ErtlsClient();

        public ErtlsClientTests()
        {
            string positions = Path.Combine(m_folder, "positions.txt");
            // The first line is a comment. Node N1 has two positions and N2 one, and the streaming
            // test expects only N1's two.
            File.WriteAllLines(positions, new[] { "# nodeId;x;y;z", "N1;1.5;2;0", "N2;4;1;0", "N1;1.75;2.5;0.5" });
            // Port 0 lets the system choose a free port; the client reads the bound one from
            // `Ports.First()`.
            m_server = ErtlsEngine.ErtlsEngineStandIn.Start("127.0.0.1", 0, Path.Combine(m_folder, "engine"), positions);
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, m_client.connect("127.0.0.1", m_server.Ports.First().BoundPort));
        }

        public void Dispose()
        {
            // The client disconnects before the server shuts down, and the folder is deleted last.
            m_client.disconnect();
            m_server.ShutdownAsync().Wait();
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public async Task ProjectsAreUploadedListedAndRemoved()
        {
            Assert.False(string.IsNullOrEmpty(await m_client.GetVersionAsync()));
            ErtlsProject project = new ErtlsProject { Id = "p1", Name = "Hall", Technology = ErtlsTech.Synovio };
            project.Nodes.Add(new ErtlsNode { Id = "N1", FloorName = "F0" });
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, await m_client.UploadProjectAsync(project));

            // `Single` also checks that exactly one project is listed.
            ErtlsProject listed = (await m_client.GetProjectsAsync("alice")).Single();
            Assert.Equal(("p1", "Hall", ErtlsTech.Synovio, "F0"), (listed.Id, listed.Name, listed.Technology, listed.Nodes.Single().FloorName));

            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, await m_client.RemoveProjectAsync("p1"));
            Assert.Empty(await m_client.GetProjectsAsync("alice"));
            // Removing a project that is already gone gives the invalid-configuration code, not
            // OK.
            Assert.Equal(ErrorServiceHandlerClient.ERR_ERTLS_INVALID_PROJECT_CONFIGURATION, await m_client.RemoveProjectAsync("p1"));
        }

        [Fact]
        public async Task PlansAreUploadedDownloadedAndRemoved()
        {
            byte[] plan = new byte[150000];
            // A fixed seed gives the same 150000 bytes on every run. Comparing the whole copy
            // checks the transfer byte for byte.
            new Random(1).NextBytes(plan);
            string local = Path.Combine(m_folder, "floor0.png"), copy = Path.Combine(m_folder, "copy.png");
            File.WriteAllBytes(local, plan);

            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, await m_client.UploadPlanAsync(local));
            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, await m_client.DownloadPlanAsync("floor0.png", copy));
            Assert.Equal(plan, File.ReadAllBytes(copy));

            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, await m_client.RemovePlanAsync("floor0.png"));
            // The copy written by the earlier download existed before this call. It is gone
            // afterwards, so a download refused for a missing remote file leaves no local file.
            Assert.Equal(ErrorServiceHandlerClient.ERR_ERTLS_FILE_DOES_NOT_EXIST, await m_client.DownloadPlanAsync("floor0.png", copy));
            Assert.False(File.Exists(copy));
            // A download refused before it opens the local path leaves a file already there.
            File.WriteAllBytes(copy, plan);
            Assert.Equal(ErrorServiceHandlerClient.ERR_ERTLS_INVALID_FILE_PATH, await m_client.DownloadPlanAsync("", copy));
            Assert.True(File.Exists(copy));
            // Uploading a local file that does not exist returns the missing-file code.
            Assert.Equal(ErrorServiceHandlerClient.ERR_ERTLS_FILE_DOES_NOT_EXIST, await m_client.UploadPlanAsync(Path.Combine(m_folder, "missing.png")));
        }

        [Fact]
        public void LocalizationResultsOfTheProjectNodesAreStreamedUntilTheEngineCloses()
        {
            ErtlsProject project = new ErtlsProject { Id = "p1" };
            project.Nodes.Add(new ErtlsNode { Id = "N1" });
            List<ErtlsDataPacket> packets = new List<ErtlsDataPacket>();
            ManualResetEventSlim closed = new ManualResetEventSlim();
            // Packets arrive on the client's streaming thread, hence the lock. The event is set by
            // the packet that carries a close request.
            m_client.evErtlsPacketReceived += (sender, packet) =>
            {
                lock (packets) packets.Add(packet);
                if (packet.CloseStreamingRequest != null) closed.Set();
            };

            Assert.Equal(ErrorServiceHandlerBase.ERR_OK, m_client.StartLocalizationResultsStreaming(project));
            // Waits at most 10 seconds for the engine to close the stream.
            Assert.True(closed.Wait(TimeSpan.FromSeconds(10)));
            lock (packets)
            {
                // Only N1 is a project node, so N2's row never arrives. The first two packets
                // carry N1's two positions in file order.
                Assert.Equal(new[] { ("N1", 1.5, 2.0), ("N1", 1.75, 2.5) }, packets.Take(2).Select(p => (p.NodeId, p.PosX, p.PosY)));
                Assert.Equal(ErrorServiceHandlerBase.ERR_OK, packets.Last().CloseStreamingRequest.Error.Error);
                // The count is three: two positions plus the close packet.
                Assert.Equal(3, packets.Count);
            }
        }
    }
}
