/*
 * Finds the NDEF message TLV in a raw Type 2 tag memory dump and splits its message into NDefBlock
 * records, which callers read through NdefBlocks. update looks for the TLV tag after the 16-byte
 * header and works out where the TLV ends from its one- or three-byte length. It also scans the
 * TLV value for two marker byte sequences to decide whether payloads stay as hex text, then turns
 * the whole dump into an uppercase hex string and hands it to parse. parse walks that string two
 * characters per byte, using the start and stop offsets that update stored, so update must run
 * first. The private helpers decode the record flags, the lengths and the hex text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraveNex.Nfc.NfcReader.Content.Parser
{
    /// <summary>
    /// Holds state between calls: blocks is cleared at the start of each parse, and
    /// m_iStartIndex/m_iStopIndex keep the offsets of the last update. One instance therefore
    /// describes one dump at a time.
    /// </summary>
    public class NDefBlocks
    {
        /*8 bytes is the standard header type 2 */
        const byte B_START_DEF_FRAME = 0x03;
        /// <summary>
        /// A first length byte of 0xFF means the length is carried in the two bytes after it (the
        /// three-byte length form).
        /// </summary>
        const byte B_MAX_LENGTH = 0xFF;

        /// <summary>
        /// These are the hex-text forms of the tag, the terminator and the long-length marker. They
        /// are compared against two-character slices of the hex string that parse walks.
        /// </summary>
        const string START_DEF_FRAME = "03";
        const string STOP_DEF_FRAME = "FE";
        const string MAX_LENGTH = "FF";
        /// <summary>
        /// Used only in the zero-payload-length fallback in parse, to find where the payload text
        /// begins.
        /// </summary>
        const string OPEN_JSON = "7B";

        /// <summary>
        /// update matches these byte sequences one byte at a time inside the TLV value. If
        /// TAG_R_ESON completes first, isBinary is set; if TAG_R_JSON completes first, isBinary
        /// stays false.
        /// </summary>
        private byte[] TAG_R_ESON = new byte[]
        {
            0x72,
            0x2f,
            0x65,
            0x73,
            0x6f,
            0x6e
        };
        private byte[] TAG_R_JSON = new byte[]
{
            0x72,
            0x2f,
            0x6a,
            0x73,
            0x6f,
            0x6e
};

        /// <summary>
        /// The same six bytes as TAG_R_JSON, written as uppercase hex as getAsString produces it.
        /// parse counts its occurrences with a regex to split payloads.
        /// </summary>
        const string KEY_R_JSON = "722F6A736F6E";

        /// <summary>
        /// Records from the last parse, added one by one as each is completed. A parse that fails
        /// part way leaves the records read before the failure.
        /// </summary>
        private List<NDefBlock> blocks = new List<NDefBlock>();
        public List<NDefBlock> NdefBlocks { get { return blocks; } }

        /// <summary>
        /// Three bytes (six hex characters): the long length field including its 0xFF marker.
        /// </summary>
        const int I_NDEF_LENGTH_BLOCK = 6;
        /// <summary>
        /// One byte as two hex characters, used for the type length and id length fields.
        /// </summary>
        const int I_NDEF_LENGTH_BYTE = 2;


        /// <summary>
        /// Byte offset of the TLV tag in the dump, and the offset just past its terminator. Both
        /// are set by update and read by parse.
        /// </summary>
        private int m_iStartIndex = 0;
        private int m_iStopIndex = 0;
        /// <summary>
        /// Skips the 16 bytes of the tag header (pages 0-3: UID, lock bytes, capability container)
        /// and takes the first 0x03 of the user memory as the NDEF TLV start; if none is found the
        /// start stays 0.
        /// </summary>
        public bool update(byte[] rawData)
        {
            /* let's parse it the Ugly way */
            m_iStartIndex = 0;
            // Both offsets are recomputed from zero on each call, so nothing from a previous dump
            // carries over.
            m_iStopIndex = 0;
            // Passed to parse. When true, payloads are kept as hex characters instead of being
            // turned into text.
            bool isBinary = false;
            // Number of consecutive marker bytes matched so far for each marker.
            int matchEson = 0;
            int matchJson = 0;
            /*search for a pattern */
            for (int i = 16; i < rawData.Length; i++)
            {
                // Takes the first 0x03 at index 16 or later and stops. A dump of 16 bytes or fewer
                // never enters the loop, and the start stays 0.
                if (m_iStartIndex == 0)
                {
                    if (B_START_DEF_FRAME == rawData[i])
                    {
                        m_iStartIndex = i;
                        break;
                    }
                }
            }

            // Reads the three bytes after the tag as six hex characters. If fewer than three bytes
            // remain, the string is shorter and updateLengthBlock returns 0.
            string lengthblock = BitConverter.ToString(rawData.Skip(m_iStartIndex + 1).Take(3).ToArray()).Replace("-", string.Empty);
            // For bytes FF 01 2C the length is 300. For a first byte of 0x20 it is 32, and the
            // other two bytes are ignored.
            int length = updateLengthBlock(lengthblock);
            // Size of the length field: 3 bytes in the long form, 1 byte otherwise. The bounds
            // check keeps a tag in the last byte from indexing past the array.
            int offsetLength = ((m_iStartIndex + 1 < rawData.Length) && (rawData[m_iStartIndex + 1].Equals(B_MAX_LENGTH))) ? 3 : 1;
            // Points just past the terminator. With the tag at 16 and a one-byte length of 32, the
            // value spans bytes 18-49, the terminator sits at 50, and the stop index is 16+1+32+2
            // = 51. In the long form, with a length of 300, it is 16+3+300+2 = 321.
            m_iStopIndex = m_iStartIndex + offsetLength + length + 2;


            // A byte that breaks a partial match resets that counter and is read again (i -= 1),
            // so it can start a new match. jsonmatch and jsonEsonfirst skip the other marker on
            // the pass where that marker has already seen the byte, so no byte is counted twice
            // for the same marker.
            bool jsonmatch = false;
            bool jsonEsonfirst = false;
            // Starts at the first value byte (18 in the example above) and runs up to the stop
            // index, never past the end of the array.
            for (int i = m_iStartIndex + offsetLength + 1; i < m_iStopIndex + 1 && i < rawData.Length; i++)
            {
                jsonmatch = false;
                /* Check if the json header is at it was waiting for and stop */
                if (!jsonEsonfirst)
                {
                    if (TAG_R_JSON[matchJson] == rawData[i])
                    {
                        matchJson++;
                        // A full TAG_R_JSON match ends the scan with isBinary still false.
                        if (matchJson >= TAG_R_JSON.Length)
                        {

                            break;
                        }
                    }
                    else
                    {
                        if (matchJson != 0)
                        {
                            jsonmatch = true;
                            matchJson = 0;
                            i -= 1;
                        }
                    }
                }
                jsonEsonfirst = false;
                if (!jsonmatch)
                {
                    if (TAG_R_ESON[matchEson] == rawData[i])
                    {
                        matchEson++;
                        if (matchEson >= TAG_R_ESON.Length)
                        {
                            // The binary marker completed first, so parse keeps payloads as hex
                            // text.
                            isBinary = true;
                            break;
                        }
                    }
                    else
                    {
                        if (matchEson != 0)
                        {
                            jsonEsonfirst = true;
                            matchEson = 0;
                            i -= 1;
                        }
                    }
                }
            }

            // Passes the whole dump, not just the TLV, as hex; parse cuts out the TLV using the
            // stored offsets.
            if (m_iStopIndex > m_iStartIndex)
            {
                parse(getAsString(rawData), isBinary);
            }


            // Returns true whatever parse reports; the outcome shows only through NdefBlocks.
            return true;
        }
        private string getAsString(byte[] array)
        {
            // Two uppercase hex characters per byte with the separators removed, so byte n starts
            // at character 2n.
            return BitConverter.ToString(array).Replace("-", string.Empty);
        }


        public bool parse(byte[] buffer)
        {
            /* Clear the element */
            blocks.Clear();
            bool retVal = true;
            try
            {
                NDefBlock tagblock = new NDefBlock();
            }
            catch
            {
                retVal = false;
            }
            return retVal;

        }
        /// <summary>
        /// Reads records in this order: flags, type length, payload length, optional id length,
        /// type, id, payload. It repeats until the two characters after a record are the
        /// terminator. Offsets come from the last update call. On an exception the error is logged
        /// and the result is false, with the records already added kept in NdefBlocks.
        /// </summary>
        public bool parse(string buffer, bool isBinary = false)
        {
            /* Clear the element */
            blocks.Clear();
            bool retVal = true;
            try
            {
                bool isLastBlock = false;

                // An empty string fails at once, with blocks already cleared.
                if (buffer.Equals(string.Empty))
                {
                    return false;
                }

                int acu = 0;                         // The string index to get the next value
                // Character count of the TLV from its tag to the stop offset: (51-16)*2 = 70 for
                // the example in update.
                int val = Math.Abs(2*m_iStopIndex - 2*m_iStartIndex);;
                // If the doubled stop index is negative, the slice instead runs from the tag to
                // the end of the buffer.
                if ((m_iStopIndex * 2) < 0)
                {
                    m_iStopIndex = buffer.Length;
                    val = Math.Abs(buffer.Length - 2*m_iStartIndex);
                }
                // A slice reaching past the end of the buffer throws and ends in the catch with
                // false.
                string NfcDataString = buffer.Substring(2 * m_iStartIndex, val);

                // Skips the tag byte.
                acu += 2;

                /* get the Def Header Length */
                string defLength = NfcDataString.Substring(acu, I_NDEF_LENGTH_BLOCK);
                updateLengthBlock(defLength);
                // FF means the length field is three bytes (six characters); otherwise it is one
                // byte (two characters). The value passed to updateLengthBlock above is not used.
                if (NfcDataString.Substring(acu, 2).Equals(MAX_LENGTH))
                {
                    acu += 6;
                }
                else
                {
                    acu += 2;
                }
                do
                {
                    NDefBlock block = new NDefBlock();

                    /* extract the Def Header Flags */
                    string defHeaderFlags = NfcDataString.Substring(acu, 2);
                    acu += 2;
                    // updateHeader decodes MB, ME, CF, SR, IL and the TNF from this one flags
                    // byte.
                    block = updateHeader(block, defHeaderFlags);



                    /* extract the Header type Def length */
                    string headerLength = NfcDataString.Substring(acu, I_NDEF_LENGTH_BYTE);
                    acu += 2;
                    // Number of type bytes that follow the length fields.
                    block = updateTypeLength(block, headerLength);

                    /* extract the Header payload length */
                    int iLength = 0;

                    string payloadLength = string.Empty;
                    // A short record carries a one-byte payload length; otherwise the length is
                    // four bytes, so 00 00 01 2C gives 300.
                    if (block.bShortRecord)
                    {
                        iLength = 2;
                    }
                    else
                    {
                        iLength = 8;
                    }
                    // The next two or eight characters hold the payload length;
                    // updatePayloadLength converts them to iPayloadLength.
                    payloadLength = NfcDataString.Substring(acu, iLength);
                    acu += iLength;
                    block = updatePayloadLength(block, payloadLength);

                    /* extract the Def id length */
                    int iIdlen = 0;

                    // The id length byte is present only when the IL flag is set. Otherwise
                    // iIdLengthField is not set here.
                    if (block.bIdLengthField)
                    { 
                        string idLengthField = string.Empty;
                        iIdlen = I_NDEF_LENGTH_BYTE;
                        idLengthField = NfcDataString.Substring(acu, iIdlen);
                        acu += iIdlen;
                        int idLength = Convert.ToInt32(idLengthField, 16);
                        block.iIdLengthField = idLength;
                    }

                    /* extract the Def type value */
                    if (block.iTypeLength > 0)
                    {
                        // Type and id become text one character per byte through ConvertHex.
                        string headerType = NfcDataString.Substring(acu, block.iTypeLength * 2);
                        acu += block.iTypeLength * 2;
                        headerType = ConvertHex(headerType);
                        block.strRecordType = headerType;
                    }

                    /* extract the Def Id */
                    if (block.iIdLengthField > 0)
                    {
                        /* extract the Def id value */
                        string idDef = NfcDataString.Substring(acu, block.iIdLengthField * 2);
                        acu += block.iIdLengthField * 2;
                        idDef = ConvertHex(idDef);
                        block.strId = idDef;
                    }

                    /* extract the Def payload value */
                    if (block.iPayloadLength > 0)
                    {
                        // A payload length of n consumes 2n characters of the string.
                        string payloadDef = NfcDataString.Substring(acu, block.iPayloadLength * 2);
                        acu += block.iPayloadLength * 2;
                        // With the binary marker seen, the payload stays as the hex characters.
                        if (!isBinary)
                        {
                            payloadDef = ConvertHex(payloadDef);
                        }
                        block.strPayload = payloadDef;                        
                    }
                    else
                    {
                        // A zero payload length falls back to finding the payload by markers. The
                        // FE text must appear after position 0, and the number of KEY_R_JSON
                        // occurrences decides how the text is split.
                        if (NfcDataString.LastIndexOf(STOP_DEF_FRAME) > 0 && NfcDataString.LastIndexOf(STOP_DEF_FRAME) < NfcDataString.Length)
                        {
                            int match = System.Text.RegularExpressions.Regex.Matches(NfcDataString, KEY_R_JSON).Count;
                            // One marker gives a single record whose payload runs from the first
                            // OPEN_JSON text to the last FE text; the method returns at once.
                            if (match == 1)
                            {
                                acu = NfcDataString.IndexOf(OPEN_JSON);
                                int cc = NfcDataString.LastIndexOf(STOP_DEF_FRAME) - acu;
                                string payloadDef = NfcDataString.Substring(acu, cc);
                                acu = payloadDef.Length + acu;
                                if (!isBinary)
                                {
                                    payloadDef = ConvertHex(payloadDef);
                                }
                                block.strPayload = payloadDef;
                                blocks.Add(block);
                                return true;
                            }
                            else if (match == 2)
                            {
                                // With two markers, the first payload runs from the first
                                // OPEN_JSON to the last KEY_R_JSON. The second runs from just
                                // after that marker to the last FE. Both are converted to text
                                // regardless of isBinary.
                                acu = NfcDataString.IndexOf(OPEN_JSON);
                                int cc = NfcDataString.LastIndexOf(KEY_R_JSON) - acu;
                                string payloadDef = NfcDataString.Substring(acu, cc);
                                acu = payloadDef.Length + acu;
                                payloadDef = ConvertHex(payloadDef);
                                block.strPayload = payloadDef;
                                blocks.Add(block);
                                // The second record is built from the first through the
                                // NDefBlock(block) constructor, then gets its own payload.
                                NDefBlock block1 = new NDefBlock(block);
                                acu = NfcDataString.LastIndexOf(KEY_R_JSON) + KEY_R_JSON.Length;
                                cc = NfcDataString.LastIndexOf(STOP_DEF_FRAME) - acu;
                                payloadDef = NfcDataString.Substring(acu, cc);
                                acu = payloadDef.Length + acu;
                                payloadDef = ConvertHex(payloadDef);
                                block1.strPayload = payloadDef;
                                blocks.Add(block1);
                                return true;
                            }
                            else
                            {
                                // Any other marker count fails, and this record is not added.
                                return false;
                            }
                        }
                    }

                    /* extract the Def Id value */
                    if (NfcDataString.Substring(acu, 2).Equals(STOP_DEF_FRAME))
                    {
                        /* The block has been found */
                        isLastBlock = true; // The block has been found
                    }
                    else
                    {
                        // Moves to the next record by re-slicing the current string and
                        // resetting the index.
                        int val1 = Math.Abs(NfcDataString.Length - acu);
                        NfcDataString = NfcDataString.Substring(acu, val1);
                        acu = 0;
                    }
                    // Added after the terminator check, so the last record is kept as well.
                    blocks.Add(block);
                } while (!isLastBlock);

            }
            catch (Exception ex)
            {
                JalnotorSoftwareCommon.Log.LoggerHandler.getInstance().Logger.add(ex);
                return false;
            }
        return retVal;
        }

        /// <summary>
        /// Maps each hex pair to the char with that code (0-255), so multi-byte UTF-8 sequences
        /// come out as separate characters rather than being decoded. A bad pair or an odd length
        /// returns an empty string, not a partial one.
        /// </summary>
        private string ConvertHex(string hexString)
        {
            try
            {
                string ascii = string.Empty;

                for (int i = 0; i < hexString.Length; i += 2)
                {
                    String hs = string.Empty;

                    hs = hexString.Substring(i, 2);
                    uint decval = Convert.ToUInt32(hs, 16);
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
        /// Expects six hex characters: either FF then a two-byte length, or a one-byte length in
        /// the first two. Any other count gives 0.
        /// </summary>
        private int updateLengthBlock(string value)
        {
            // Empty input and any length other than six characters both give 0.
            if (value.Equals(string.Empty))
            {
                return 0;
            }
            if (value.Length != I_NDEF_LENGTH_BLOCK)  /* exactly 6 characters */
            {
                return 0;
            }
            string j1 = value.Substring(0, 2);
            string j2 = value.Substring(2, 2);
            string j3 = value.Substring(4, 2);

            int iLength = 0;
            if (j1.Equals(MAX_LENGTH))
            {
                try
                {
                    // Appending 00 multiplies the high byte by 256: FF 01 2C gives 0x0100 + 0x2C =
                    // 300.
                    j2 = j2 + "00";
                    iLength = Convert.ToInt32(j2, 16) + Convert.ToInt32(j3, 16);
                }
                catch
                {
                    return 0;
                }
            }
            else
            {
                // Short form: only the first byte is the length and the other four characters are
                // ignored. A non-hex pair here is not caught and throws to the caller.
                int value1 = Convert.ToInt32(j1, 16);
                iLength = value1;
                return iLength;
            }
            return iLength;
        }
        private NDefBlock updateHeader(NDefBlock block, string value)
        {
            if (value.Equals(string.Empty))
            {
                return block;
            }
            // For example, flags D1 set MB, ME and SR with TNF 1. A non-hex value throws to the
            // caller.
            Int32 flags = Convert.ToInt32(value, 16);
            bool MB = ((flags & 0x80) == 0x80);
            bool ME = ((flags & 0x40) == 0x40);
            bool CF = ((flags & 0x20) == 0x20);
            bool SR = ((flags & 0x10) == 0x10);
            bool IL = ((flags & 0x08) == 0x08);
            int TNF = (flags & 0x07);
            block.bMessageBegin = MB;
            block.bMessageEnd = ME;
            block.bChunckFlag = CF;
            block.bShortRecord = SR;
            block.bIdLengthField = IL;
            block.iTypeNameFormatField = TNF;
            return block;
        }
        private NDefBlock updateTypeLength(NDefBlock block, string value)
        {
            try
            {
                // A value that does not parse as hex leaves iTypeLength unchanged.
                Int32 iLength = Convert.ToInt32(value, 16);
                block.iTypeLength = iLength;
                return block;
            }
            catch
            {
                return block;
            }
            
        }
        private NDefBlock updatePayloadLength(NDefBlock block, string value)
        {
            try
            {
                // A value that does not parse as hex leaves iPayloadLength unchanged.
                Int32 iLength = Convert.ToInt32(value, 16);
                block.iPayloadLength = iLength;
                return block;
            }
            catch
            {
                return block;
            }
        }
    }
}
