/*
 * Keeps a call count for each Bluetooth microservice function, plus the local times of its first
 * and most recent call, and renders both as text. Every read and write of the three dictionaries
 * happens under the single m_lock. A summary therefore never sees a count without its times, or a
 * function with a last time but no first time.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace lanlaZa.Model.Bluetooth
{
    /// <summary>
    /// Counts the calls of each Bluetooth microservice function and keeps the time of the first
    /// and last call; both are given as text to the microservice status.
    /// </summary>
    public class BleMicroserviceStats
    {
        public enum enuFunctionBleMicroservice
        {
            FUNC_BLE_START_SCAN,
            FUNC_BLE_STOP_SCAN,
            FUNC_BLE_GET_SCAN_LAST,
            FUNC_BLE_CONNECT_DEVICE,
            FUNC_BLE_DISCONNECT_DEVICE,
            FUNC_BLE_SEND_COMMAND
        }

        private readonly object m_lock = new object();
        private readonly Dictionary<enuFunctionBleMicroservice, ulong> m_calls = new Dictionary<enuFunctionBleMicroservice, ulong>();
        private readonly Dictionary<enuFunctionBleMicroservice, DateTime> m_firstCall = new Dictionary<enuFunctionBleMicroservice, DateTime>();
        private readonly Dictionary<enuFunctionBleMicroservice, DateTime> m_lastCall = new Dictionary<enuFunctionBleMicroservice, DateTime>();

        public void increment(enuFunctionBleMicroservice function)
        {
            lock (m_lock)
            {
                DateTime now = DateTime.Now;
                // For a function never seen, TryGetValue leaves count at 0, so the first call
                // stores 1. The first-call time is written only on that call, and every later call
                // moves only the last-call time.
                m_calls.TryGetValue(function, out ulong count);
                m_calls[function] = count + 1;
                if (!m_firstCall.ContainsKey(function))
                {
                    m_firstCall[function] = now;
                }
                m_lastCall[function] = now;
            }
        }

        /// <summary>
        /// "FUNCTION=count" per function, separated by ";".
        /// </summary>
        public string getStatisticsSummary()
        {
            StringBuilder sb = new StringBuilder();
            lock (m_lock)
            {
                // Walks the enum values rather than the dictionary, so functions never called
                // still appear, with count 0. After two send-command calls and nothing else, the
                // text reads FUNC_BLE_START_SCAN=0; and so on, ending in FUNC_BLE_SEND_COMMAND=2;.
                foreach (enuFunctionBleMicroservice function in Enum.GetValues(typeof(enuFunctionBleMicroservice)))
                {
                    m_calls.TryGetValue(function, out ulong count);
                    sb.AppendFormat("{0}={1};", function, count);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// "FUNCTION=first|last" per called function, separated by ";".
        /// </summary>
        public string getStatisticsTimingInformations()
        {
            StringBuilder sb = new StringBuilder();
            lock (m_lock)
            {
                // Lists only the functions present in m_lastCall, that is, those called at least
                // once. Because increment sets m_firstCall in the same locked step, the
                // m_firstCall lookup always finds its key.
                foreach (KeyValuePair<enuFunctionBleMicroservice, DateTime> last in m_lastCall)
                {
                    sb.AppendFormat("{0}={1:dd/MM/yyyy HH:mm:ss.fff}|{2:dd/MM/yyyy HH:mm:ss.fff};", last.Key, m_firstCall[last.Key], last.Value);
                }
            }
            return sb.ToString();
        }
    }
}
