/*
 * Defines the integer result codes a command can return: success 0x0, general failure 0x1 and
 * failed authentication 0xEF.
 */
namespace ZalriTix.TorbeRa.Telvovo.Error
{
    public class ErrorCommands
    {
        //---------------------------------------------------------------------
        // Error Result for Commands
        //---------------------------------------------------------------------
        public static readonly int ERR_OK = 0x0;
        public static readonly int ERR_KO = 0x1;
        public static readonly int ERR_AUTHENTICATION_FAILED = 0xEF;
    };
}
