// Start of the data-flow stand-ins (see DataFlowBaseStandIn.cs, DataFlowMasterStandIn.cs,
// PositioningAnchorStandIn.cs), one a process:
//   DataFlowServers base   [--host 127.0.0.1] [--port 50052] [--users dataflow-users.txt] [--devices dataflow-devices.jsonl] [--technology Bluetooth] [--interval 100]
//   DataFlowServers master [--host 127.0.0.1] [--port 50053] [--users dataflow-users.txt]
//   DataFlowServers anchor [--host 127.0.0.1] [--port 50055] [--data anchor-data.txt] [--interval 100]
// It runs until Ctrl+C.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Grpc.Core;
using AuthenticationServer;
using jalnotorMicroservicesGrpc.Constant;

namespace DataFlowServers
{
    public static class Program
    {
        private const string USAGE = "usage: DataFlowServers base|master|anchor [--host HOST] [--port PORT] [--users FILE] [--devices FILE] [--technology NAME] [--data FILE] [--interval MS]";

        public static int Main(string[] args)
        {
            Dictionary<string, string> options = StandIn.ReadOptions(args, 1, new Dictionary<string, string>
            {
                ["--host"] = JalnotorGrpcConstants.DEFAULT_LOCALHOST,
                // null: the port of the stand-in started
                ["--port"] = null,
                ["--users"] = Path.Combine(AppContext.BaseDirectory, "dataflow-users.txt"),
                ["--devices"] = Path.Combine(AppContext.BaseDirectory, "dataflow-devices.jsonl"),
                ["--data"] = Path.Combine(AppContext.BaseDirectory, "anchor-data.txt"),
                ["--technology"] = JalnotorGrpcConstants.DEFAULT_BLUETOOTH_BASE_NAME,
                ["--interval"] = "100",
            });
            if (options == null)
            {
                Console.Error.WriteLine(USAGE);
                return 1;
            }
            string host = options["--host"];
            int interval = int.Parse(options["--interval"]);
            Server server;
            switch (args.Length > 0 ? args[0] : "")
            {
                case "base":
                    server = DataFlowBaseStandIn.Start(host, port(options, JalnotorGrpcConstants.PORT_DATAFLOW_BASE_REMOTE_API_DEFAULT), options["--users"], options["--devices"], options["--technology"], interval);
                    break;
                case "master":
                    server = DataFlowMasterStandIn.Start(host, port(options, JalnotorGrpcConstants.PORT_BLUETOOTH_MASTER_REMOTE_API), options["--users"]);
                    break;
                case "anchor":
                    server = PositioningAnchorStandIn.Start(host, port(options, JalnotorGrpcConstants.PORT_POSITIONING_ANCHOR_REMOTE_API), options["--data"], interval);
                    break;
                default:
                    Console.Error.WriteLine(USAGE);
                    return 1;
            }
            Console.WriteLine($"Data-flow stand-in ({args[0]}) listening on {host}:{server.Ports.First().BoundPort}");
            StandIn.RunUntilCancelled(server);
            return 0;
        }

        private static int port(Dictionary<string, string> options, int defaultPort)
        {
            return options["--port"] != null ? int.Parse(options["--port"]) : defaultPort;
        }
    }
}
