/*
 * Parses an NDEF message out of a hex-text dump of tag memory, two hex characters per octet, and
 * records each decoded field as a name/value row. parse cuts out the segment given by the
 * constructor's octet range, skips the TLV tag octet and reads the one- or three-octet TLV length.
 * It then loops over records: header flags, type length, payload length and optional ID length,
 * followed by the type, ID and payload bytes decoded to characters. The loop ends when the octet
 * after a record is the terminator tag; reading past the data or bad hex text lands in the catch
 * instead. Rows are rebuilt on each parse and read back through getResults.
 */
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Nfc
{
    public class NdefBlockSegment : IParsableObject
    {
        /*** USER MEMORY ***
            Example
            E1  - NDEF Magic Number
            00  - Version 1.0 & Read Access
            00  - Write Access & Size
            00  - Size
            03  - (T-tag) NDEF Message DefTLV
            1E  - (L-length) 30 Bytes of Data
            /// Start Def frame
            00  - (S-status) read/write
            0E  - (C-command) Condition
            01 0E A6 E7 AC A7 04 - Payload
            F9 F5 A4 02 90 20 4F
            FE  - (T-tag) = Terminator TLV block
            20  - User Memory confirmed
            00  - Structur EM4233
            40  - Size MSB
            E9  - Size LSB
            01  - App & Number of ECC
            01  - 
            E9  - Factory locked
            00  - 
            00  - 
            00  - 
            
        */
        
        private static readonly String START_DEF_FRAME = "03";
        /// <summary>
        /// Tags are matched as upper-case hex text with case-sensitive Equals, so a lower-case "fe"
        /// after a record is read as the next record's header.
        /// </summary>
        private static readonly String STOP_DEF_FRAME = "FE";
        /// <summary>
        /// Six hex characters: the "FF" marker plus a two-octet length. updateLengthBlock rejects
        /// anything longer.
        /// </summary>
        private static readonly int I_NDEF_LENGTH_BLOCK = 6;

        private bool m_bStartNdefFound = false;
        private bool m_bStopNdefFound = false;
        /// <summary>
        /// Octet positions into the buffer; parse doubles them to reach character positions.
        /// </summary>
        private int m_iStartIndex = 0;
        private int m_iStopIndex = 0;
        private int m_iLengthBlock = 0;
        /// <summary>
        /// Character cursor inside the current window strbalise, not the whole buffer. It restarts
        /// at 0 whenever the window moves, and it is the index shown in the error row.
        /// </summary>
        private int m_iCurrentStartIndex = 0;
        private int m_iTotalLength = 0;
        
        private String m_strBlockName = String.Empty;
         
        /// <summary>
        /// Cleared at the start of each parse. getResults hands out this same list, so a caller
        /// holding it sees the next parse's rows.
        /// </summary>
        private List<ParsableResult> m_results = new List<ParsableResult>();

        private String m_strRecordType = String.Empty;
        
        private String m_strId = String.Empty;
    
        private String m_strPayload = String.Empty;

        /// <summary>
        /// Set by updateHeader. These fields hold the last record parsed and are overwritten for
        /// each record.
        /// </summary>
        private bool m_MessageBegin = false;
        
        private bool m_bMessageEnd = false;
        
        private bool m_bChunckFlag = false;
        
        private bool m_bShortRecord = false;
        
        private bool m_bIdLengthField = false;
        
        private int m_iTypeNameFormatField = 0;
        
        private int m_iTypeLength = 0;
        
        private int m_iPayloadLength;
        private int m_iIdLengthField;

        public NdefBlockSegment() { }

        public NdefBlockSegment(String name, int iStartIndex, int iStopIndex)
        {
            m_strBlockName = name;
            m_iStartIndex = iStartIndex;
            m_iStopIndex = iStopIndex;
        }

        public bool BStartNdefFound { get => m_bStartNdefFound; set => m_bStartNdefFound = value; }
        public bool BStopNdefFound { get => m_bStopNdefFound; set => m_bStopNdefFound = value; }
        public int ITotalLength { get => m_iTotalLength; set => m_iTotalLength = value; }

        /// <summary>
        /// Turns each pair of hex characters into the char with that code, so "4142" gives "AB". A
        /// bad pair or a trailing single character throws inside the loop, and the whole result
        /// becomes empty.
        /// </summary>
        private String ConvertHex(string hexstring)
        {
            try
            {
                string ascii = string.Empty;

                for (int i = 0; i < hexstring.Length; i += 2)
                {
                    string hs = string.Empty;
                    hs = hexstring.Substring(i, 2);
                    uint decval = System.Convert.ToUInt32(hs, 16);
                    char character = System.Convert.ToChar(decval);
                    ascii += character;
                }
                return ascii;
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Two characters are a one-octet length; six must be "FF" followed by MSB and LSB. Empty
        /// or longer text, or six characters without the marker, returns false and adds no row.
        /// </summary>
        private bool updateLengthBlock(String value)
        {
            if(value.Equals(String.Empty))
            {
                return false; 
            }
            if (value.Length > I_NDEF_LENGTH_BLOCK)
            {
                return false;
            }
            if (value.Length == 2)
            {
                // One-octet length form.
                m_iLengthBlock = Convert.ToInt32(value, 16);
                m_results.Add(new ParsableResult("Ndef Block Length", m_iLengthBlock.ToString()));
                return true;
            }
            String strMagicNumber = value.Substring(0, 2);
            String strMsb = value.Substring(2, 2);
            String strLsb = value.Substring(4, 2);

            // The three-octet length form must start with "FF". Otherwise the length is 0 and the
            // step fails. Example: FF 01 2C gives 0x0100 + 0x2C = 300.
            if (strMagicNumber.Equals("FF"))
            {
                try
                {
                    // Appending "00" multiplies the MSB by 256, so the sum is MSB*256 + LSB.
                    strMsb = strMsb + "00";
                    m_iLengthBlock = Convert.ToInt32(strMsb, 16) + Convert.ToInt32(strLsb, 16);
                }
                catch 
                {
                    m_iLengthBlock = 0;
                    return false;
                }
            }
            else
            {
                m_iLengthBlock = 0;
                return false;
            }
            m_results.Add(new ParsableResult("Ndef Block Length", m_iLengthBlock.ToString()));
            return true;
        }

        /// <summary>
        /// Splits the header octet into five flag bits and the three-bit TNF. Example: "D1" = 1101
        /// 0001 gives MB, ME and SR true, CF and IL false, and TNF 1.
        /// </summary>
        private bool updateHeader(String value)
        {
            if (value.Equals(String.Empty))
            {
                return false;
            }

            // Text that is not hex throws here. The exception is not caught in this method and
            // ends parse through its catch.
            int iworkingValue = System.Convert.ToInt32(value, 16);

            m_MessageBegin = (iworkingValue & 0x80) == 0x80;
            m_bMessageEnd = (iworkingValue & 0x40) == 0x40;
            m_bChunckFlag = (iworkingValue & 0x20) == 0x20;
            m_bShortRecord = (iworkingValue & 0x10) == 0x10;
            m_bIdLengthField = (iworkingValue & 0x08) == 0x08;
            m_iTypeNameFormatField = iworkingValue & 0x07;

            m_results.Add(new ParsableResult("Message Begin (MB)", m_MessageBegin.ToString()));
            m_results.Add(new ParsableResult("Message End (ME)", m_bMessageEnd.ToString()));
            m_results.Add(new ParsableResult("Chunck Flag (CF)", m_bChunckFlag.ToString()));
            m_results.Add(new ParsableResult("Short Record (SR)", m_bShortRecord.ToString()));
            m_results.Add(new ParsableResult("Id Length Field (IL)", m_bIdLengthField.ToString()));
            m_results.Add(new ParsableResult("Type Name Format Field (TNF)", m_iTypeNameFormatField.ToString()));
            return true;
        }

        /// <summary>
        /// The type length is one octet. Bad hex returns false without a row and leaves the
        /// previous record's m_iTypeLength in place.
        /// </summary>
        private bool updateTypeLength(String value)
        {
            try
            {
                m_iTypeLength = System.Convert.ToInt32(value, 16);
                m_results.Add(new ParsableResult("Type Length", m_iTypeLength.ToString()));
                return true;
            }
            catch
            { return false; }
        }

        /// <summary>
        /// Receives two characters for a short record, eight otherwise. Bad hex returns false
        /// without a row.
        /// </summary>
        private bool updatePayloadLength(String value)
        {
            try
            {
                m_iPayloadLength = System.Convert.ToInt32(value, 16);
                m_results.Add(new ParsableResult("Payload Length", m_iPayloadLength.ToString()));
                return true;
            }
            catch
            { return false; }
        }
        /// <summary>
        /// Returns true only when every field step succeeded. A step returning false does not stop
        /// the walk, but an exception does.
        /// </summary>
        public bool parse(String buffer)
        {
            m_results.Clear();
            bool bvalue = true;
            try
            {
                bool bStopParsing = false;
                
                if(buffer.Equals(String.Empty))
                {
                    return false;
                }
                /* reinitialize start and stop indexes */
                m_iCurrentStartIndex = 0;
                int size = Math.Abs((2 * m_iStopIndex) - (2 * m_iStartIndex)); // retrieve the size in octets of the segment that should be processed
                // With stop Int32.MaxValue, 2 * stop wraps to -2, so the segment runs from start
                // to the buffer end. Example: start 16 on a 100-character buffer gives
                // Substring(32, 68).
                if (2 * m_iStopIndex < 0) // that means the pointer of the stop index is placed before the begining of the segment
                {
                    size = Math.Abs(buffer.Length - (2 * m_iStartIndex));
                }
                String strbalise = buffer.Substring(2 * m_iStartIndex, size); // retrieve the segment
                int index = strbalise.IndexOf(START_DEF_FRAME);
                // The start flag is set only when "03" is the very first octet of the segment; the
                // next step skips that octet either way.
                if (index.Equals(00))
                {
                    m_bStartNdefFound = true;
                }
                m_iCurrentStartIndex += 2;

                // A first length octet of "FF" selects the three-octet form (6 characters); any
                // other value selects the one-octet form (2 characters).
                String strLengthBlock = strbalise.Substring(m_iCurrentStartIndex, strbalise.Substring(m_iCurrentStartIndex, 2).Equals("FF") ? I_NDEF_LENGTH_BLOCK : 2);
                 
                m_iCurrentStartIndex += strLengthBlock.Length;
                // The length is only recorded as a row; the record loop below does not use it to
                // stop.
                bvalue &= updateLengthBlock(strLengthBlock);
                // Absolute character position in buffer where the current window strbalise begins.
                int iWindowOffset = 2 * m_iStartIndex;

                /* RECORD HEADER */

                do
                {
                    m_results.Add(new ParsableResult("NDEF BLOCK", "------------------"));
                    String strheader = strbalise.Substring(m_iCurrentStartIndex, 02);
                    m_iCurrentStartIndex += 02;
                    bvalue &= updateHeader(strheader);

                    String strtypelength = strbalise.Substring(m_iCurrentStartIndex, 02);
                    m_iCurrentStartIndex += 02;
                    bvalue &= updateTypeLength(strtypelength); // update the m_iTypeLength member

                    int sizepayload = 0;
                    if (m_bShortRecord)
                    {
                        sizepayload = 2; // only 1 octet length is given for Payload
                    }
                    else
                    { sizepayload = 8; } // only 4 octets length is given for Payload size

                    String strpayloadlength = strbalise.Substring(m_iCurrentStartIndex, sizepayload);
                    m_iCurrentStartIndex += sizepayload;
                    bvalue &= updatePayloadLength(strpayloadlength);// update the m_iPayloadLength member

                    m_iIdLengthField = 0;
                    if (m_bIdLengthField)
                    {
                        int sizeid = 0;
                        sizeid = 02; // ID is encoded over one octet
                        String strIdLength = strbalise.Substring(m_iCurrentStartIndex, sizeid);
                        m_iCurrentStartIndex += sizeid;
                        m_iIdLengthField = Convert.ToInt32(strIdLength, 16);
                        m_results.Add(new ParsableResult("Id Length Field", m_iIdLengthField.ToString()));
                    }
                    if (m_iTypeLength > 0)
                    {
                        // Lengths count octets, so each is doubled to get a character count before
                        // the bytes go through ConvertHex.
                        m_strRecordType = strbalise.Substring(m_iCurrentStartIndex, m_iTypeLength * 2);
                        m_iCurrentStartIndex += m_iTypeLength *2;
                        m_strRecordType = ConvertHex(m_strRecordType);
                        m_results.Add(new ParsableResult("Record Type", m_strRecordType));
                    }

                    // m_iIdLengthField is reset for each record, so a record without IL has no ID.
                    if (m_iIdLengthField > 0)
                    {
                        m_strId = strbalise.Substring(m_iCurrentStartIndex, m_iIdLengthField *2);
                        m_iCurrentStartIndex += m_iIdLengthField *2;
                        m_strId  = ConvertHex(m_strId); 
                        m_results.Add(new ParsableResult("ID", m_strId));
                    }

                    // A zero payload length adds no Payload row, and m_strPayload keeps the
                    // previous record's text.
                    if (m_iPayloadLength > 0)
                    {
                        m_strPayload = strbalise.Substring(m_iCurrentStartIndex, m_iPayloadLength*2);
                        m_iCurrentStartIndex += m_iPayloadLength*2;
                        m_strPayload = ConvertHex(m_strPayload);

                        m_results.Add(new ParsableResult("Payload", m_strPayload));
                    }

                    // An FE octet right after a record ends the loop with the cursor on it. Any
                    // other octet is taken as the next record's header.
                    if (strbalise.Substring(m_iCurrentStartIndex, 2).Equals(STOP_DEF_FRAME))
                    {
                        bStopParsing = true;
                    }
                    else
                    {
                        // The new window starts at the absolute position, which is the local
                        // offset plus the current window start in characters.
                        iWindowOffset += m_iCurrentStartIndex;
                        // The new window runs to the buffer end, even past the segment's stop
                        // index.
                        int iReminingFreeSize = Math.Abs(buffer.Length - iWindowOffset);
                        strbalise = buffer.Substring(iWindowOffset, iReminingFreeSize);
                        m_iCurrentStartIndex = 0;
                    }
                   
                } while (!bStopParsing);
            }
            catch (Exception exc)
            {
                // Running out of data is reported as an extra result row, and the parse fails.
                bvalue = false;
                // Substring past the data, bad hex in a header or ID length, and a null buffer all
                // end here.
                m_results.Add(
                    new ParsableResult(
                        String.Format("Parsed ended at index : {0}" , m_iCurrentStartIndex.ToString())
                        , exc.Message));
            }
            return bvalue;
        }

        /// <summary>
        /// Returns the live list, not a copy. NfcBlockParser copies its rows out right after each
        /// parse.
        /// </summary>
        public List<ParsableResult> getResults()
        {
            return m_results; 
        }
    }
}
