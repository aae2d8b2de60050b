/*
 * Records are queued in call order, and getFormattedNfcBuffer encodes the whole queue each time
 * without clearing it. A second call therefore repeats the earlier records and adds any new ones.
 * With no record, the output is 03 00 FE. This is the layout that NFCReader.GetNfcSize reads back
 * to size a tag read.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DraveNex.Nfc.NfcReader.Content.Formatter
{
    /// <summary>
    /// Builds the NDEF message TLV written to the tag: 03, the length (one byte, or FF and two
    /// bytes from 255 on), the records, then the terminator FE. Text records are typed "r/json",
    /// byte records "r/eson" (media-type records, as NDefBlocks reads them).
    /// </summary>
    public class NDefBlockMessageFormatter
    {
        private const byte TLV_NDEF = 0x03;
        private const byte TLV_TERMINATOR = 0xFE;
        private const byte LONG_LENGTH = 0xFF;
        private const byte FLAG_MB = 0x80;
        private const byte FLAG_ME = 0x40;
        private const byte FLAG_SR = 0x10;
        private const byte TNF_MEDIA_TYPE = 0x02;
        private static readonly byte[] TYPE_JSON = Encoding.ASCII.GetBytes("r/json");
        private static readonly byte[] TYPE_ESON = Encoding.ASCII.GetBytes("r/eson");

        private readonly List<Tuple<byte[], byte[]>> m_records = new List<Tuple<byte[], byte[]>>();

        public void addNdefBlock(byte[] data)
        {
            m_records.Add(new Tuple<byte[], byte[]>(TYPE_ESON, data));
        }

        public void addNdefBlock(string data)
        {
            // Latin-1 gives one byte per character, so the payload length equals the string
            // length.
            m_records.Add(new Tuple<byte[], byte[]>(TYPE_JSON, Encoding.Latin1.GetBytes(data)));
        }

        public byte[] getFormattedNfcBuffer()
        {
            List<byte> message = new List<byte>();
            for (int i = 0; i < m_records.Count; i++)
            {
                byte[] type = m_records[i].Item1;
                byte[] payload = m_records[i].Item2;
                // Payloads under 256 bytes use a one-byte length with SR set; longer payloads use
                // four big-endian bytes, e.g. 300 gives 00 00 01 2C.
                bool shortRecord = payload.Length < 256;
                byte header = TNF_MEDIA_TYPE;
                // A single record gets both MB and ME, so a short one has header
                // 0x02|0x80|0x40|0x10 = 0xD2.
                if (i == 0) header |= FLAG_MB;
                if (i == m_records.Count - 1) header |= FLAG_ME;
                if (shortRecord) header |= FLAG_SR;
                message.Add(header);
                // Both types are 6 bytes long. No ID length is written because the IL flag is
                // never set.
                message.Add((byte)type.Length);
                if (shortRecord)
                {
                    message.Add((byte)payload.Length);
                }
                else
                {
                    message.Add((byte)(payload.Length >> 24));
                    message.Add((byte)(payload.Length >> 16));
                    message.Add((byte)(payload.Length >> 8));
                    message.Add((byte)payload.Length);
                }
                message.AddRange(type);
                message.AddRange(payload);
            }

            List<byte> tlv = new List<byte> { TLV_NDEF };
            // Messages of 255 bytes or more use FF and a 16-bit big-endian length, e.g. 300 gives
            // 03 FF 01 2C, then the message and FE.
            if (message.Count < LONG_LENGTH)
            {
                tlv.Add((byte)message.Count);
            }
            else
            {
                tlv.Add(LONG_LENGTH);
                tlv.Add((byte)(message.Count >> 8));
                tlv.Add((byte)message.Count);
            }
            tlv.AddRange(message);
            tlv.Add(TLV_TERMINATOR);
            return tlv.ToArray();
        }
    }
}
