/*
 * Holds the COM port setting for the nrfutils section; it defaults to COM1 with no argument and is
 * copied from another instance otherwise.
 */
namespace lanlaZa.Configuration
{
    public class CfgNrfUtils
    {
        private const string    DEFAULT_COM_PORT        = "COM1";

        public static readonly string KEY_SECTION_NRF_UTILS = "nrfutils";
        public static readonly string KEY_PORT_COM          = "comPort";

        public string portCom { get; set; }

        public CfgNrfUtils()
        {
            this.portCom = CfgNrfUtils.DEFAULT_COM_PORT;
        }

        /// <summary>
        /// A null config throws NullReferenceException.
        /// </summary>
        public CfgNrfUtils(CfgNrfUtils config)
        {
            this.portCom = config.portCom;
        }
    }
}
