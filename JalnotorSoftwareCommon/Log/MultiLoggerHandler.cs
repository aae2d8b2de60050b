/*
 * Keeps a separate Logger for each client id in a shared concurrent map.
 */
using System.Collections.Concurrent;

namespace JalnotorSoftwareCommon.Log
{
    /// <summary>
    /// One logger per client id.
    /// </summary>
    public class MultiLoggerHandler
    {
        public static MultiLoggerHandler Instance { get; } = new MultiLoggerHandler();

        private readonly ConcurrentDictionary<string, Logger> m_loggers = new ConcurrentDictionary<string, Logger>();

        public void AddLog(string clientId, LogItem item)
        {
            // A null id uses the empty-string logger. Under a race, GetOrAdd may build a spare
            // Logger but stores only one.
            m_loggers.GetOrAdd(clientId ?? string.Empty, _ => new Logger()).add(item);
        }
    }
}
