using System;
using System.Diagnostics;

namespace DraveNex.Nfc.NfcReader
{
    /// <summary>
    /// ACS readers (ACR122, ACR1251, ACR1252, ACR1255): READ BINARY of 16 bytes (4 pages) and
    /// UPDATE BINARY of one page, addressed by page number over the whole tag memory.
    /// </summary>
    public class NFCAcsReader : NFCReader
    {
        private const int FIRST_USER_PAGE = 4;

        public NFCAcsReader(string readerName) : base(readerName)
        {
        }

        /// <summary>
        /// Reads from page 0 to the end of the NDEF message (or of the tag memory).
        /// </summary>
        public override byte[] ReadAny()
        {
            nfcReadTiming = Stopwatch.StartNew();
            Array.Clear(rawByteBuffer, 0, rawByteBuffer.Length);
            if (Connect())
            {
                int size = MAX_NFC_RAW_SIZE;
                int index = 0;
                for (int page = 0; ; page += READ_SIZE / 4)
                {
                    byte[] data = ReadPages(page, READ_SIZE);
                    if (data == null) break;
                    if (page == FIRST_USER_PAGE) size = GetNfcSize(data);
                    int read = FillReadBuffer(data, index, size);
                    if (read == -1) break;
                    index += read;
                }
                Disconnect();
            }
            nfcReadTiming.Stop();
            return rawByteBuffer;
        }

        /// <summary>
        /// Writes the data from page 4 on; false when the tag refuses a page.
        /// </summary>
        public override bool WriteAny(byte[] data)
        {
            nfcWriteTiming = Stopwatch.StartNew();
            bool ok = Connect();
            for (int i = 0; ok && i < data.Length; i += 4)
            {
                byte[] page = new byte[4];
                Array.Copy(data, i, page, 0, Math.Min(4, data.Length - i));
                ok = WritePage(FIRST_USER_PAGE + i / 4, page);
            }
            Disconnect();
            nfcWriteTiming.Stop();
            return ok;
        }
    }
}
