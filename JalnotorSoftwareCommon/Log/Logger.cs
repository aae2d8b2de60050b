using System;
using System.Collections.Generic;
using System.IO;

namespace JalnotorSoftwareCommon.Log
{
    public delegate void NewLogItemAddedEventHandler(object sender, LogItem item);

    /// <summary>
    /// Keeps the log items in memory, raises an event for each new one and, once auto flush is set,
    /// appends each to a file.
    /// </summary>
    public class Logger
    {
        private readonly List<LogItem> m_items = new List<LogItem>();
        private string m_flushPath;

        public event NewLogItemAddedEventHandler evNewLogItemAdded;

        /// <summary>
        /// A copy of the items, oldest first.
        /// </summary>
        public IReadOnlyList<LogItem> Items
        {
            get { lock (m_items) { return m_items.ToArray(); } }
        }

        public void add(LogItem item)
        {
            string path;
            lock (m_items)
            {
                m_items.Add(item);
                path = m_flushPath;
                if (path != null)
                {
                    File.AppendAllText(path, item.getLine() + Environment.NewLine);
                }
            }
            evNewLogItemAdded?.Invoke(this, item);
        }

        public void add(Exception exp)
        {
            add(new LogItem(exp));
        }

        public void setAutoFlush(bool enable, string path)
        {
            lock (m_items)
            {
                m_flushPath = enable ? path : null;
            }
        }
    }
}
