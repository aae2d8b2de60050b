using System;

namespace JalnotorSoftwareCommon.Log
{
    /// <summary>
    /// One line of log: time, level, origin and message.
    /// </summary>
    public class LogItem
    {
        public DateTime Date { get; }
        public string Message { get; }
        public EnuLogLevel Level { get; }
        public EnuLogOrigin Origin { get; }

        public LogItem(string message) : this(message, EnuLogLevel.INFO) { }

        public LogItem(string message, EnuLogLevel level) : this(message, level, EnuLogOrigin.Unknown) { }

        public LogItem(string message, EnuLogLevel level, EnuLogOrigin origin)
        {
            Date = DateTime.Now;
            Message = message;
            Level = level;
            Origin = origin;
        }

        public LogItem(Exception exp) : this(exp?.ToString(), EnuLogLevel.ERROR) { }

        public string getLine()
        {
            return $"{Date:yyyy-MM-dd HH:mm:ss.fff}\t{Level}\t{Message}";
        }
    }
}
