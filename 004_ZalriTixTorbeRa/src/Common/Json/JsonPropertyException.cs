/*
 * Exception that wraps failures from the JSON field code. Both constructors try to record
 * Version.getVersion() and fall back to a fixed unknown-version text if that call throws.
 */
using ZalriTix.TorbeRa.Common.Json;
using System;

namespace ZalriTix.TorbeRa.Common.Json
{
    public class JsonPropertyException : Exception
    {
        private const string MSG_EXCEPTION = "An uncaught exception has been caught by Jalnotor Class Tag Library";
        private const string MSG_UNKNOWN_VERSION = "unknown_version.0.0.0.0";
        private string m_version = MSG_UNKNOWN_VERSION;

        public JsonPropertyException() : base() 
        {
            try
            {
                m_version = Version.getVersion();
            }
            catch 
            {
                m_version = MSG_UNKNOWN_VERSION;
            }
        }

        /// <summary>
        /// Uses a fixed message and keeps the caught exception as InnerException.
        /// </summary>
        public JsonPropertyException(Exception ex) : base(MSG_EXCEPTION, ex) 
        {
            try
            {
                m_version = Version.getVersion();
            }
            catch
            {
                m_version = MSG_UNKNOWN_VERSION;
            }
        }
    }
}
