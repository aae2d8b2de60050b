// Helpers of the stand-ins (this one, stubs/DataFlowServers, stubs/ErtlsEngine, stubs/NfcService):
// the error they answer with, the records of their input files, their start options and their run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Grpc.Core;
using JalnotorCommon;
using JalnotorSoftwareCommon.Error;

namespace AuthenticationServer
{
    public static class StandIn
    {
        /// <summary>
        /// The error a stand-in answers with: the code, its message unless one is given, and the
        /// request's client and request ids.
        /// </summary>
        public static JalnotorError Error(uint code, JalnotorInputBaseRequest request, string message = null)
        {
            return new JalnotorError
            {
                Error = code,
                LastErrorMessage = message ?? ErrorServiceHandlerBase.getErrorMessage(code),
                ClientId = request?.ClientId ?? "",
                RequestId = request?.RequestId ?? "",
            };
        }

        /// <summary>
        /// The lines of an input file, without the blank ones and those starting with #.
        /// </summary>
        public static string[] ReadRecords(string file)
        {
            return File.ReadAllLines(file).Where(l => l.Trim().Length > 0 && !l.TrimStart().StartsWith("#")).ToArray();
        }

        /// <summary>
        /// The options, with the "--name value" pairs of args (from index first) set over their
        /// defaults; null when a name is not one of them.
        /// </summary>
        public static Dictionary<string, string> ReadOptions(string[] args, int first, Dictionary<string, string> options)
        {
            for (int i = first; i + 1 < args.Length; i += 2)
            {
                if (!options.ContainsKey(args[i])) return null;
                options[args[i]] = args[i + 1];
            }
            return options;
        }

        /// <summary>
        /// Lets the started server run until Ctrl+C, then shuts it down.
        /// </summary>
        public static void RunUntilCancelled(Server server)
        {
            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.ShutdownAsync().Wait();
        }
    }
}
