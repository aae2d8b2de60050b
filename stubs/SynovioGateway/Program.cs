// Start of the Synovio gateway stand-in (see SynovioGatewayStandIn.cs):
//   SynovioGateway [--host 127.0.0.1] [--port 1883] [--messages synovio-gateway-messages.txt] [--every SECONDS]
// It publishes the file's messages (again every SECONDS when given), prints the send requests it
// receives, and runs until Ctrl+C.
using System;
using System.IO;
using System.Threading;
using jalnotorMicroservicesGrpc.Constant;

namespace SynovioGateway
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string host = JalnotorGrpcConstants.DEFAULT_LOCALHOST;
            int port = JalnotorGrpcConstants.PORT_MQTT_BROKER_REMOTE_API_UNSECURE;
            string messagesFile = Path.Combine(AppContext.BaseDirectory, "synovio-gateway-messages.txt");
            int every = 0;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--host": host = args[i + 1]; break;
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--messages": messagesFile = args[i + 1]; break;
                    case "--every": every = int.Parse(args[i + 1]); break;
                    default:
                        Console.Error.WriteLine("usage: SynovioGateway [--host HOST] [--port PORT] [--messages FILE] [--every SECONDS]");
                        return 1;
                }
            }

            using SynovioGatewayStandIn gateway = SynovioGatewayStandIn.Start(host, port).GetAwaiter().GetResult();
            gateway.evSendRequestReceived += (topic, req) =>
                Console.WriteLine($"send request on {topic}: destination {req.DestinationAddress}, endpoints {req.SourceEndpoint}->{req.DestinationEndpoint}, qos {req.Qos}, payload \"{req.Payload.ToStringUtf8()}\" ({Convert.ToHexString(req.Payload.ToByteArray())})");
            Console.WriteLine($"Synovio gateway stand-in on broker {host}:{port}");

            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            do
            {
                Console.WriteLine($"published {gateway.PublishFile(messagesFile).GetAwaiter().GetResult()} messages from {messagesFile}");
            }
            while (every > 0 && !stop.Wait(TimeSpan.FromSeconds(every)));
            stop.Wait();
            return 0;
        }
    }
}
