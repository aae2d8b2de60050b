// Stand-in for a positioning anchor (PositioningAnchor.AnchorDataService), a device this repository
// does not hold; 005's JalnotorPositioningAnchorBase calls it. It streams what the anchor receives
// from an anchor data file given at start: one record a line (lines starting with # and blank lines
// are skipped), one every interval, round and round, each as an AnchorDataPacket, until the client
// cancels the call (the client's StopAnchorDataFlow).
using System;
using System.Threading.Tasks;
using Grpc.Core;
using AuthenticationServer;
using JalnotorCommon;
using PositioningAnchor;

namespace DataFlowServers
{
    public class PositioningAnchorStandIn : AnchorDataService.AnchorDataServiceBase
    {
        private readonly string[] m_records;
        private readonly TimeSpan m_interval;

        public PositioningAnchorStandIn(string dataFile, TimeSpan interval)
        {
            m_records = StandIn.ReadRecords(dataFile);
            m_interval = interval;
        }

        /// <summary>
        /// Starts the stand-in on host:port with the records of dataFile, one sent every intervalMs,
        /// and returns the running server.
        /// </summary>
        public static Server Start(string host, int port, string dataFile, int intervalMs = 100)
        {
            Server server = new Server
            {
                Services = { AnchorDataService.BindService(new PositioningAnchorStandIn(dataFile, TimeSpan.FromMilliseconds(intervalMs))) },
                Ports = { new ServerPort(host, port, ServerCredentials.Insecure) },
            };
            server.Start();
            return server;
        }

        public override async Task StartAnchorDataFlow(JalnotorInputBaseRequest request, IServerStreamWriter<AnchorDataPacket> responseStream, ServerCallContext context)
        {
            try
            {
                for (int i = 0; m_records.Length > 0 && !context.CancellationToken.IsCancellationRequested; i = (i + 1) % m_records.Length)
                {
                    await responseStream.WriteAsync(new AnchorDataPacket { AnchorData = m_records[i] });
                    await Task.Delay(m_interval, context.CancellationToken);
                }
            }
            catch (Exception) when (context.CancellationToken.IsCancellationRequested)
            {
            }
        }
    }
}
