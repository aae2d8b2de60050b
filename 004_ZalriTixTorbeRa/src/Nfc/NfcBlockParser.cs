/*
 * Splits one hex-text tag dump into fixed octet ranges and gathers each range's result rows in
 * order. setMode fills the segment list with five parsers over the same ranges. Only the last one
 * differs: a plain hex slice in raw mode, an NDEF decoder otherwise. parse then hands the whole
 * buffer to each segment in list order.
 */
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Nfc
{
    public class NfcBlockParser : IParsableObject
    {
        private EnuNfcParsingMode m_mode;
        private List<IParsableObject> m_nfcSegments = new List<IParsableObject>();
        private List<ParsableResult> m_results = new List<ParsableResult>();


        public List<IParsableObject> NfcSegments { get => m_nfcSegments; set => m_nfcSegments = value; }

        public NfcBlockParser()
        {
            initialize();
        }

        private void initialize()
        {
            setMode(EnuNfcParsingMode.NfcRaw);
        }

        public void setMode(EnuNfcParsingMode mode)
        {
            //  000 0...6 - Block 1 serial number (UID)  
            //  111 4...2 - Block 1 Internal BCC 
            //  222 9...3 - Block 2 Statick Lock Bytes.  
            //  333 3...0 - Block 3 Capabilities Container (CC)
            //  444 4...max - (User Memory) : Special for EM4233, Application Data (461 bytes)
            m_mode = mode;
            // Clearing first makes each setMode call replace the segments rather than append five
            // more. The constructor calls it once with raw mode.
            m_nfcSegments.Clear();
            if (m_mode.Equals(EnuNfcParsingMode.NfcRaw))
            {
                m_nfcSegments.Add(new NfcBlockSegment("Serial Number (UID)", 0, 7));
                m_nfcSegments.Add(new NfcBlockSegment("Internal", 7, 10));
                m_nfcSegments.Add(new NfcBlockSegment("Statick lock bytes", 10, 12));
                m_nfcSegments.Add(new NfcBlockSegment("Capability Container (CC)", 12, 16));
                m_nfcSegments.Add(new NfcBlockSegment("Unprotected User Memory", 16, Int32.MaxValue));
            }
            else
            {
                m_nfcSegments.Add(new NfcBlockSegment("Serial Number (UID)", 0, 7));
                m_nfcSegments.Add(new NfcBlockSegment("Internal", 7, 10));
                m_nfcSegments.Add(new NfcBlockSegment("Statick lock bytes", 10, 12));
                m_nfcSegments.Add(new NfcBlockSegment("Capability Container (CC)", 12, 16));
                m_nfcSegments.Add(new NdefBlockSegment("Ndef Block", 16, Int32.MaxValue));
            }
        }

        public bool parse(String buffer)
        {
            m_results.Clear();
            bool bvalue = true;
            foreach(IParsableObject iNfcBlock in m_nfcSegments )
            {
                // The non-short-circuit &= runs every segment even after one fails, and the result
                // is true only if all succeed. AddRange copies the row references, so a segment
                // clearing its own list on its next parse leaves these rows in place.
                bvalue &= iNfcBlock.parse(buffer);
                m_results.AddRange(iNfcBlock.getResults());
            }
            return bvalue;
        }

        public List<ParsableResult> getResults()
        {
            return m_results;
        }
    }
}
