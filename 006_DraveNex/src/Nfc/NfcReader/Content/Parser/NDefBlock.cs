/*
 * Holds the fields of one parsed NDEF record. The strings start empty rather than null, and a copy
 * can be taken field by field.
 */
namespace DraveNex.Nfc.NfcReader.Content.Parser
{
    /// <summary>
    /// One NDEF record: its header flags, lengths, type, id and payload.
    /// </summary>
    public class NDefBlock
    {
        public string strPayload = string.Empty;
        public string strRecordType = string.Empty;
        public string strId = string.Empty;
        /// <summary>
        /// The flags and lengths mirror the NDEF record header; unset ones read as false or zero.
        /// </summary>
        public bool bMessageBegin;
        public bool bMessageEnd;
        public bool bChunckFlag;
        public bool bShortRecord;
        public bool bIdLengthField;
        public int iTypeNameFormatField;
        public int iTypeLength;
        public int iPayloadLength;
        public int iIdLengthField;

        public NDefBlock()
        {
        }

        /// <summary>
        /// Copies all twelve fields; a new field must be added here, or copies will lose it. The
        /// strings are shared, which is harmless because strings are immutable.
        /// </summary>
        public NDefBlock(NDefBlock block)
        {
            strPayload = block.strPayload;
            strRecordType = block.strRecordType;
            strId = block.strId;
            bMessageBegin = block.bMessageBegin;
            bMessageEnd = block.bMessageEnd;
            bChunckFlag = block.bChunckFlag;
            bShortRecord = block.bShortRecord;
            bIdLengthField = block.bIdLengthField;
            iTypeNameFormatField = block.iTypeNameFormatField;
            iTypeLength = block.iTypeLength;
            iPayloadLength = block.iPayloadLength;
            iIdLengthField = block.iIdLengthField;
        }
    }
}
