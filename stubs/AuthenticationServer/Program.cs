// Start of the authentication stand-in (see AuthenticationStandIn.cs):
//   AuthenticationServer [--host 127.0.0.1] [--port 50050] [--users users.txt]
// It runs until Ctrl+C.
using System;
using System.IO;
using System.Threading;
using Grpc.Core;
using jalnotorMicroservicesGrpc.Constant;

namespace AuthenticationServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string host = JalnotorGrpcConstants.DEFAULT_LOCALHOST;
            int port = JalnotorGrpcConstants.PORT_AUTHENTICATION_REMOTE_API;
            string usersFile = Path.Combine(AppContext.BaseDirectory, "users.txt");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--host": host = args[i + 1]; break;
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--users": usersFile = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("usage: AuthenticationServer [--host HOST] [--port PORT] [--users FILE]");
                        return 1;
                }
            }

            Server server = AuthenticationStandIn.Start(host, port, usersFile);
            Console.WriteLine($"Authentication stand-in listening on {host}:{port} (users: {usersFile})");

            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.ShutdownAsync().Wait();
            return 0;
        }
    }
}
