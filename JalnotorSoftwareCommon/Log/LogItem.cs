using System;

namespace JalnotorSoftwareCommon.Log
{
    /// <summary>
    /// One line of log: time, level and message.
    /// </summary>
    public class LogItem
    {
        public DateTime Date { get; }
        public string Message { get; }
        public EnuLogLevel Level { get; }

        public LogItem(string message) : this(message, EnuLogLevel.INFO) { }

        public LogItem(string message, EnuLogLevel level)
        {
            Date = DateTime.Now;
            Message = message;
            Level = level;
        }

        /// <summary>
        /// The origin is not kept: nothing reads it.
        /// </summary>
        public LogItem(string message, EnuLogLevel level, EnuLogOrigin origin) : this(message, level) { }

        public LogItem(Exception exp) : this(exp?.ToString(), EnuLogLevel.ERROR) { }

        public string getLine()
        {
            return $"{Date:yyyy-MM-dd HH:mm:ss.fff}\t{Level}\t{Message}";
        }
    }
}
