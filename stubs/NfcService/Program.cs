// Start of the NFC microservice stand-in (see NfcServiceStandIn.cs):
//   NfcService [--host 127.0.0.1] [--port 50057] [--reader NAME] [--tag FILE]
// --reader and --tag set the PC/SC reader stand-in (PCSC_READER_NAME, PCSC_TAG_FILE: the reader's
// name and the file holding its tag's memory). It runs until Ctrl+C.
using System;
using System.Threading;
using Grpc.Core;
using jalnotorMicroservicesGrpc.Constant;

namespace NfcService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string host = JalnotorGrpcConstants.DEFAULT_LOCALHOST;
            int port = JalnotorGrpcConstants.PORT_NFC_REMOTE_API;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--host": host = args[i + 1]; break;
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--reader": Environment.SetEnvironmentVariable("PCSC_READER_NAME", args[i + 1]); break;
                    case "--tag": Environment.SetEnvironmentVariable("PCSC_TAG_FILE", args[i + 1]); break;
                    default:
                        Console.Error.WriteLine("usage: NfcService [--host HOST] [--port PORT] [--reader NAME] [--tag FILE]");
                        return 1;
                }
            }

            Server server = NfcServiceStandIn.Start(host, port);
            Console.WriteLine($"NFC service stand-in listening on {host}:{port} (reader: {Environment.GetEnvironmentVariable("PCSC_READER_NAME")}, tag: {Environment.GetEnvironmentVariable("PCSC_TAG_FILE")})");

            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.ShutdownAsync().Wait();
            return 0;
        }
    }
}
