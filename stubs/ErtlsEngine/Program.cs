// Start of the eRTLS engine stand-in (see ErtlsEngineStandIn.cs):
//   ErtlsEngine [--host 127.0.0.1] [--port 50056] [--folder ertls-data] [--positions positions.txt]
// It runs until Ctrl+C.
using System;
using System.Collections.Generic;
using System.IO;
using Grpc.Core;
using AuthenticationServer;
using jalnotorMicroservicesGrpc.Constant;

namespace ErtlsEngine
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Dictionary<string, string> options = StandIn.ReadOptions(args, 0, new Dictionary<string, string>
            {
                ["--host"] = JalnotorGrpcConstants.DEFAULT_LOCALHOST,
                ["--port"] = JalnotorGrpcConstants.PORT_ERTLS_REMOTE_API.ToString(),
                ["--folder"] = Path.Combine(Directory.GetCurrentDirectory(), "ertls-data"),
                ["--positions"] = Path.Combine(AppContext.BaseDirectory, "positions.txt"),
            });
            if (options == null)
            {
                Console.Error.WriteLine("usage: ErtlsEngine [--host HOST] [--port PORT] [--folder DIR] [--positions FILE]");
                return 1;
            }

            Server server = ErtlsEngineStandIn.Start(options["--host"], int.Parse(options["--port"]), options["--folder"], options["--positions"]);
            Console.WriteLine($"eRTLS engine stand-in listening on {options["--host"]}:{options["--port"]} (folder: {options["--folder"]}, positions: {options["--positions"]})");
            StandIn.RunUntilCancelled(server);
            return 0;
        }
    }
}
