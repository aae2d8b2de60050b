// Start of the authentication stand-in (see AuthenticationStandIn.cs):
//   AuthenticationServer [--host 127.0.0.1] [--port 50050] [--users users.txt]
// It runs until Ctrl+C.
using System;
using System.Collections.Generic;
using System.IO;
using Grpc.Core;
using jalnotorMicroservicesGrpc.Constant;

namespace AuthenticationServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Dictionary<string, string> options = StandIn.ReadOptions(args, 0, new Dictionary<string, string>
            {
                ["--host"] = JalnotorGrpcConstants.DEFAULT_LOCALHOST,
                ["--port"] = JalnotorGrpcConstants.PORT_AUTHENTICATION_REMOTE_API.ToString(),
                ["--users"] = Path.Combine(AppContext.BaseDirectory, "users.txt"),
            });
            if (options == null)
            {
                Console.Error.WriteLine("usage: AuthenticationServer [--host HOST] [--port PORT] [--users FILE]");
                return 1;
            }

            Server server = AuthenticationStandIn.Start(options["--host"], int.Parse(options["--port"]), options["--users"]);
            Console.WriteLine($"Authentication stand-in listening on {options["--host"]}:{options["--port"]} (users: {options["--users"]})");
            StandIn.RunUntilCancelled(server);
            return 0;
        }
    }
}
