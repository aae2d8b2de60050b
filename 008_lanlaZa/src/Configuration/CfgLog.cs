/*
 * Holds logging settings, an enable flag and a numeric level, with static key strings for the log
 * section and its entries.
 */
namespace lanlaZa.Configuration
{
    public class CfgLog
    {
        public static readonly string KEY_SECTION_LOG   = "log";
        public static readonly string KEY_LOG_ENABLE    = "enable";
        public static readonly string KEY_LOG_LEVEL     = "level";

        public bool enable;
        public int level;

        public CfgLog()
        {
        }

        /// <summary>
        /// Copies both fields, so a null log throws NullReferenceException.
        /// </summary>
        public CfgLog(CfgLog log)
        {
            this.enable = log.enable;
            this.level  = log.level;
        }
    }
}
