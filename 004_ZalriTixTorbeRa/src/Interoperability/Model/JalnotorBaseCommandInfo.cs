/*
 * Pairs a command request (timestamp, address, command, password, arguments) with its response
 * (timestamp, result); only the pair class overrides equality and hashing.
 */
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorBaseCommandInfo
    {
        public JalnotorBaseCommandRequest request { get; set; }
        public JalnotorBaseCommandResponse response { get; set; }

        public override bool Equals(object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // The request and response classes do not override GetHashCode, so each adds its
            // reference hash, and a null part adds 0.
            return System.HashCode.Combine(request, response);
        }
    }

    public class JalnotorBaseCommandRequest
    {
        public string timestamp { get; set; }
        public string address { get; set; }
        public string command { get; set; }
        public string password { get; set; }
        public string[] arguments { get; set; }
    }

    public class JalnotorBaseCommandResponse
    {
        public string timestamp { get; set; }
        public string result { get; set; }
    }
}
