/*
 * Holds one Logger for the whole process, created with the class and reached through getInstance.
 */
namespace JalnotorSoftwareCommon.Log
{
    /// <summary>
    /// The process-wide logger.
    /// </summary>
    public class LoggerHandler
    {
        private static readonly LoggerHandler instance = new LoggerHandler();

        public static LoggerHandler getInstance()
        {
            return instance;
        }

        public Logger Logger { get; } = new Logger();
    }
}
