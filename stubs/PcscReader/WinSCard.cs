// Stand-in for the PC/SC layer (winscard.dll / libpcsclite) with one contactless reader and an
// NTAG (NFC Forum Type 2) tag: the calls of DraveNex's P/Invoke WinSCard; the codes and structures
// are DraveNex's own (006_DraveNex/src/Nfc/NfcReader/Pcsc/WinSCard.Codes.cs, built in here).
//
// Settings (environment):
//   PCSC_READER_NAME  the one reader listed; unset: no reader is available.
//   PCSC_TAG_FILE     the tag's memory, a binary dump of its 4-byte pages from page 0 (UID, lock
//                     bytes, capability container, then user memory). The tag is on the reader
//                     while the file exists; a write is saved to it at once.
// The card answers the pseudo-APDUs of the readers: READ BINARY  FF B0 P1 P2 Le  (Le bytes from
// page P1*256+P2) and UPDATE BINARY  FF D6 P1 P2 Lc data  (Lc bytes from that page), with 90 00,
// or 6A 82 outside the memory, 67 00 for a short command, 6D 00 / 6E 00 for other commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace DraveNex.Nfc.NfcReader.Pcsc
{
    public static partial class WinSCard
    {
        private const int SCARD_E_INVALID_HANDLE = unchecked((int)0x80100003);
        private const int SCARD_E_INSUFFICIENT_BUFFER = unchecked((int)0x80100008);
        private const int SCARD_E_UNKNOWN_READER = unchecked((int)0x80100009);
        private const int SCARD_E_NO_SMARTCARD = unchecked((int)0x8010000C);
        private const int SCARD_E_NO_READERS_AVAILABLE = unchecked((int)0x8010002E);
        private const int SCARD_W_REMOVED_CARD = unchecked((int)0x80100069);
        private const int SCARD_STATE_EMPTY = 0x0010;

        private const int PAGE_SIZE = 4;

        private static readonly object s_lock = new object();
        private static long s_lastHandle = 0;
        private static readonly HashSet<IntPtr> s_contexts = new HashSet<IntPtr>();
        // card handle -> the tag file it was connected to
        private static readonly Dictionary<IntPtr, string> s_cards = new Dictionary<IntPtr, string>();

        private static string ReaderName => Environment.GetEnvironmentVariable("PCSC_READER_NAME");
        private static string TagFile => Environment.GetEnvironmentVariable("PCSC_TAG_FILE");
        private static bool TagPresent => !string.IsNullOrEmpty(ReaderName) && !string.IsNullOrEmpty(TagFile) && File.Exists(TagFile);

        private static IntPtr NewHandle() => new IntPtr(Interlocked.Increment(ref s_lastHandle));

        public static int SCardEstablishContext(int dwScope, IntPtr pvReserved1, IntPtr pvReserved2, ref IntPtr phContext)
        {
            lock (s_lock)
            {
                phContext = NewHandle();
                s_contexts.Add(phContext);
            }
            return SCARD_S_SUCCESS;
        }

        public static int SCardReleaseContext(IntPtr hContext)
        {
            lock (s_lock)
            {
                return s_contexts.Remove(hContext) ? SCARD_S_SUCCESS : SCARD_E_INVALID_HANDLE;
            }
        }

        private static bool IsContext(IntPtr hContext)
        {
            lock (s_lock) { return s_contexts.Contains(hContext); }
        }

        public static int SCardListReaders(IntPtr hContext, byte[] mszGroups, byte[] mszReaders, ref int pcchReaders)
        {
            if (!IsContext(hContext)) return SCARD_E_INVALID_HANDLE;
            string name = ReaderName;
            if (string.IsNullOrEmpty(name)) return SCARD_E_NO_READERS_AVAILABLE;
            byte[] list = Encoding.ASCII.GetBytes(name + "\0\0");
            if (mszReaders != null)
            {
                if (pcchReaders < list.Length || mszReaders.Length < list.Length) return SCARD_E_INSUFFICIENT_BUFFER;
                Array.Copy(list, mszReaders, list.Length);
            }
            pcchReaders = list.Length;
            return SCARD_S_SUCCESS;
        }

        public static int SCardConnect(IntPtr hContext, string szReader, int dwShareMode, int dwPreferredProtocols, ref IntPtr phCard, ref int pdwActiveProtocol)
        {
            if (!IsContext(hContext)) return SCARD_E_INVALID_HANDLE;
            if (string.IsNullOrEmpty(ReaderName) || szReader != ReaderName) return SCARD_E_UNKNOWN_READER;
            if (!TagPresent) return SCARD_E_NO_SMARTCARD;
            lock (s_lock)
            {
                phCard = NewHandle();
                s_cards[phCard] = TagFile;
            }
            pdwActiveProtocol = SCARD_PROTOCOL_T1;
            return SCARD_S_SUCCESS;
        }

        public static int SCardDisconnect(IntPtr hCard, int dwDisposition)
        {
            lock (s_lock)
            {
                return s_cards.Remove(hCard) ? SCARD_S_SUCCESS : SCARD_E_INVALID_HANDLE;
            }
        }

        public static int SCardTransmit(IntPtr hCard, ref SCARD_IO_REQUEST pioSendPci, byte[] pbSendBuffer, int cbSendLength, IntPtr pioRecvPci, byte[] pbRecvBuffer, ref int pcbRecvLength)
        {
            string file;
            lock (s_lock)
            {
                if (!s_cards.TryGetValue(hCard, out file)) return SCARD_E_INVALID_HANDLE;
            }
            if (!TagPresent || TagFile != file) return SCARD_W_REMOVED_CARD;

            byte[] answer = Answer(file, pbSendBuffer, cbSendLength);
            if (pcbRecvLength < answer.Length || pbRecvBuffer.Length < answer.Length) return SCARD_E_INSUFFICIENT_BUFFER;
            Array.Copy(answer, pbRecvBuffer, answer.Length);
            pcbRecvLength = answer.Length;
            return SCARD_S_SUCCESS;
        }

        private static byte[] Answer(string file, byte[] apdu, int length)
        {
            if (length < 5) return new byte[] { 0x67, 0x00 };
            if (apdu[0] != 0xFF) return new byte[] { 0x6E, 0x00 };
            lock (s_lock)
            {
                byte[] memory = File.ReadAllBytes(file);
                int address = ((apdu[2] << 8) | apdu[3]) * PAGE_SIZE;
                int count = apdu[4];
                if (apdu[1] == 0xB0)
                {
                    if (address + count > memory.Length) return new byte[] { 0x6A, 0x82 };
                    byte[] answer = new byte[count + 2];
                    Array.Copy(memory, address, answer, 0, count);
                    answer[count] = 0x90;
                    return answer;
                }
                if (apdu[1] == 0xD6)
                {
                    if (length < 5 + count) return new byte[] { 0x67, 0x00 };
                    if (address + count > memory.Length) return new byte[] { 0x6A, 0x82 };
                    Array.Copy(apdu, 5, memory, address, count);
                    File.WriteAllBytes(file, memory);
                    return new byte[] { 0x90, 0x00 };
                }
            }
            return new byte[] { 0x6D, 0x00 };
        }

        /// <summary>
        /// Waits up to dwTimeout ms (negative: no limit) for the card presence of a reader to
        /// differ from its dwCurrentState.
        /// </summary>
        public static int SCardGetStatusChange(IntPtr hContext, int dwTimeout, SCARD_READERSTATE[] rgReaderStates, int cReaders)
        {
            if (!IsContext(hContext)) return SCARD_E_INVALID_HANDLE;
            DateTime end = DateTime.UtcNow.AddMilliseconds(dwTimeout);
            while (true)
            {
                bool changed = false;
                for (int i = 0; i < cReaders; i++)
                {
                    if (string.IsNullOrEmpty(ReaderName) || rgReaderStates[i].szReader != ReaderName) return SCARD_E_UNKNOWN_READER;
                    int state = TagPresent ? SCARD_STATE_PRESENT : SCARD_STATE_EMPTY;
                    bool differs = (rgReaderStates[i].dwCurrentState & (SCARD_STATE_PRESENT | SCARD_STATE_EMPTY)) != state;
                    rgReaderStates[i].dwEventState = differs ? state | SCARD_STATE_CHANGED : state;
                    changed |= differs;
                }
                if (changed) return SCARD_S_SUCCESS;
                if (dwTimeout >= 0 && DateTime.UtcNow >= end) return SCARD_E_TIMEOUT;
                Thread.Sleep(20);
            }
        }
    }
}
