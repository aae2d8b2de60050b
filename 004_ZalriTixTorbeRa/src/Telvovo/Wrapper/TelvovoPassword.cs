/*
 * Holds a password string and an enum of three password levels. getTelvovoTlv returns a TelvovoTlv
 * carrying only a newly constructed Tag, with nothing taken from password.
 */
using ZalriTix.TorbeRa.Telvovo.Wrapper;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Telvovo.Configuration;
using ZalriTix.TorbeRa.Telvovo.Syntax;

namespace ZalriTix.TorbeRa.Telvovo.Wrapper
{
    public class TelvovoPassword
    {
        public enum EnuAvailablePassword
        {
            bluettoth_level_01,
            bluetooth_level_02,
            bluetooth_level_03
        }

        public string password { get; set; }

        public TelvovoTlv getTelvovoTlv()
        {
            return new TelvovoTlv() { tag = new Tag() };
        }
    }
}
