namespace DmCommonClassLibrary.Configuration
{
    /// <summary>
    /// classe décrivant l'ensemble des constantes utilisées dans ce projet
    /// </summary>
    public class DmCommonConstants
    {
        public DmCommonConstants()
        {

        }
        /// <summary>
        /// Buffer size in bytes for TCP reads; XML messages larger than this need more than one
        /// read.
        /// </summary>
        public static readonly int MAX_BUFFER_TCP_SIZE = 8096;
    }
}
