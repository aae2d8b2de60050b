/*
 * Numeric status codes: 0 for success, 1 for failure, 2 for an exception.
 */
namespace ZalriTix.TorbeRa.Telvovo
{
	public class TelvovoErrors
	{
		public static readonly uint ERR_TELVOVO_OK = 0;
		public static readonly uint ERR_TELVOVO_KO = 1;
		public static readonly uint ERR_TELVOVO_EXCEPTION = 2;
	}
}
