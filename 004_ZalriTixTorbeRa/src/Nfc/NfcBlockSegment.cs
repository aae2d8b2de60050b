/*
 * Cuts one octet range out of a hex-text buffer and reports it as a single row named after the
 * block. Octet indices are doubled to get character positions, and a stop past the buffer end is
 * clamped to the end.
 */
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Nfc
{
    public class NfcBlockSegment : IParsableObject
    {
        private int m_iStartOctets = 0;
        private int m_iStopOctets = 0;
        private String m_strBlockName = String.Empty;
        private String m_strValues = string.Empty;
        private List<ParsableResult> m_results = new List<ParsableResult>();

        public NfcBlockSegment(){ }
        /// <summary>
        /// Start is inclusive and stop exclusive, both in octets: (0, 7) yields the first 14 hex
        /// characters.
        /// </summary>
        public NfcBlockSegment(String name, int iStart, int iStop)
        {
            m_strBlockName = name;
            m_iStartOctets = iStart;
            m_iStopOctets = iStop;
        }

        public string StrBlockName { get => m_strBlockName; set => m_strBlockName = value; }
        public int UiStartOctets { get => m_iStartOctets; set => m_iStartOctets = value; }
        public int UiStopOctets { get => m_iStopOctets; set => m_iStopOctets = value; }
        public String StrValues { get => m_strValues; set => m_strValues = value; }

        public bool parse(String buffer)
        {
            m_results.Clear();
            if(buffer.Equals(string.Empty))
            {
                return false;
            }
            if (m_iStartOctets > m_iStopOctets)
            {
                return false;
            }
            // A start exactly at the buffer end passes and gives an empty value. A start beyond it
            // fails without a row, since m_results was already cleared.
            if ((m_iStartOctets*2) < 0 || (m_iStartOctets*2) > buffer.Length)
            {
                return false;
            }
            // An overflowed 2 * stop (for example Int32.MaxValue) takes everything from start to
            // the end. The stop is kept, so the next buffer is cut by the same octet range.
            if (m_iStopOctets*2 < 0) // stop Octets is outside to the buffer, take up to the end of the buffer
            {
                m_strValues = buffer.Substring(m_iStartOctets * 2, Math.Abs(buffer.Length - (m_iStartOctets * 2)));
            }
            else if((m_iStopOctets*2) > buffer.Length)
            {
                m_strValues = buffer.Substring(m_iStartOctets * 2, Math.Abs(buffer.Length - (m_iStartOctets * 2)));
            }
            else
            {
                // Example: range (12, 16) on a 64-character buffer lies inside it, so
                // Substring(24, 8) takes octets 12 to 15.
                m_strValues = buffer.Substring(m_iStartOctets * 2, Math.Abs(m_iStopOctets - m_iStartOctets) * 2);
            }           
            // Each successful parse replaces m_strValues, which StrValues exposes.
            m_results.Add (new ParsableResult(m_strBlockName, m_strValues));
            return true;
        }

        public List<ParsableResult> getResults()
        {
            return m_results;
        }
    }
}
