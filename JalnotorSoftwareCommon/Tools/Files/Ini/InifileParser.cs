/*
 * Loads every key of an ini file once, in the constructor, into one case-insensitive dictionary,
 * keyed as section plus a newline plus key. The typed getters parse the text from get and return
 * null instead of failing. A missing file leaves BIsInitialized false, and every lookup then
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace JalnotorSoftwareCommon.Tools.Files.Ini
{
    /// <summary>
    /// Reads an ini file: [section] lines, key = value lines, ; and # comments. Names are case-insensitive.
    /// </summary>
    public class InifileParser
    {
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public bool BIsInitialized { get; }

        public InifileParser(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            // Keys above the first [section] line belong to the empty section, so they are read
            // with get("", key).
            string section = string.Empty;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int equal = line.IndexOf('=');
                // Only the first = splits the line, so "a=b=c" gives key a and value "b=c". A line
                // without =, or one starting with =, is dropped.
                if (equal > 0)
                {
                    // A repeated key in the same section keeps its last value.
                    m_values[section + "\n" + line.Substring(0, equal).Trim()] = line.Substring(equal + 1).Trim();
                }
            }
            BIsInitialized = true;
        }

        /// <summary>
        /// The value, or null when the section or key is absent.
        /// </summary>
        public string get(string section, string key)
        {
            return m_values.TryGetValue(section + "\n" + key, out string value) ? value : null;
        }

        public bool? getBoolean(string section, string key)
        {
            // bool.TryParse accepts only true or false, in any case, so "1" or "yes" gives null.
            return bool.TryParse(get(section, key), out bool value) ? value : (bool?)null;
        }

        public int? getInteger(string section, string key)
        {
            return int.TryParse(get(section, key), out int value) ? value : (int?)null;
        }
    }
}
