// Start of the NFC microservice stand-in (see NfcServiceStandIn.cs):
//   NfcService [--host 127.0.0.1] [--port 50057] [--reader NAME] [--tag FILE]
// --reader and --tag set the PC/SC reader stand-in (PCSC_READER_NAME, PCSC_TAG_FILE: the reader's
// name and the file holding its tag's memory). It runs until Ctrl+C.
using System;
using System.Collections.Generic;
using Grpc.Core;
using AuthenticationServer;
using jalnotorMicroservicesGrpc.Constant;

namespace NfcService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Dictionary<string, string> options = StandIn.ReadOptions(args, 0, new Dictionary<string, string>
            {
                ["--host"] = JalnotorGrpcConstants.DEFAULT_LOCALHOST,
                ["--port"] = JalnotorGrpcConstants.PORT_NFC_REMOTE_API.ToString(),
                ["--reader"] = Environment.GetEnvironmentVariable("PCSC_READER_NAME"),
                ["--tag"] = Environment.GetEnvironmentVariable("PCSC_TAG_FILE"),
            });
            if (options == null)
            {
                Console.Error.WriteLine("usage: NfcService [--host HOST] [--port PORT] [--reader NAME] [--tag FILE]");
                return 1;
            }
            Environment.SetEnvironmentVariable("PCSC_READER_NAME", options["--reader"]);
            Environment.SetEnvironmentVariable("PCSC_TAG_FILE", options["--tag"]);

            Server server = NfcServiceStandIn.Start(options["--host"], int.Parse(options["--port"]));
            Console.WriteLine($"NFC service stand-in listening on {options["--host"]}:{options["--port"]} (reader: {options["--reader"]}, tag: {options["--tag"]})");
            StandIn.RunUntilCancelled(server);
            return 0;
        }
    }
}
