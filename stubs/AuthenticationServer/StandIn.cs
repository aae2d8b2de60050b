// Helpers of the stand-ins (this one, stubs/DataFlowServers, stubs/ErtlsEngine, stubs/NfcService):
// the error they answer with and the records of their input files.
using System.IO;
using System.Linq;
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
    }
}
