// Start of the eRTLS engine stand-in (see ErtlsEngineStandIn.cs):
//   ErtlsEngine [--host 127.0.0.1] [--port 50056] [--folder ertls-data] [--positions positions.txt]
// It runs until Ctrl+C.
using System;
using System.IO;
using System.Threading;
using Grpc.Core;
using jalnotorMicroservicesGrpc.Constant;

namespace ErtlsEngine
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string host = JalnotorGrpcConstants.DEFAULT_LOCALHOST;
            int port = JalnotorGrpcConstants.PORT_ERTLS_REMOTE_API;
            string folder = Path.Combine(Directory.GetCurrentDirectory(), "ertls-data");
            string positionsFile = Path.Combine(AppContext.BaseDirectory, "positions.txt");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--host": host = args[i + 1]; break;
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--folder": folder = args[i + 1]; break;
                    case "--positions": positionsFile = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("usage: ErtlsEngine [--host HOST] [--port PORT] [--folder DIR] [--positions FILE]");
                        return 1;
                }
            }

            Server server = ErtlsEngineStandIn.Start(host, port, folder, positionsFile);
            Console.WriteLine($"eRTLS engine stand-in listening on {host}:{port} (folder: {folder}, positions: {positionsFile})");

            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.ShutdownAsync().Wait();
            return 0;
        }
    }
}
