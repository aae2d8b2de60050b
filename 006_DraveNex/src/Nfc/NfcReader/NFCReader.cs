using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using DraveNex.Nfc.NfcReader.Pcsc;

namespace DraveNex.Nfc.NfcReader
{
    /// <summary>
    /// A PC/SC contactless reader of NFC Forum Type 2 tags (NTAG): connection, card watch, the
    /// pseudo-APDU exchange and the raw read buffer. Each reader family has its own forms of
    /// reading and writing the tag memory.
    /// </summary>
    public abstract class NFCReader
    {
        public delegate void CardEventHandler();
        public event CardEventHandler CardInserted;
        public event CardEventHandler CardEjected;

        public enum ReaderCodes
        {
            RC_OK = 0,
            RC_Unsupported,
            RC_Protoerr
        }

        protected const int MAX_NFC_RAW_SIZE = 2048;
        /// <summary>
        /// User memory of the first sector: pages 4 to 223.
        /// </summary>
        protected const int MAX_1K_REAL_SIZE = 880;
        /// <summary>
        /// Pages 0-3: serial number, lock bytes and capability container; the NDEF TLV follows.
        /// </summary>
        private const int HEADER_SIZE = 16;
        /// <summary>
        /// Data bytes of one read (4 pages).
        /// </summary>
        protected const int READ_SIZE = 16;
        private const int APDU_SIZE = 263;
        private const int WATCH_TIMEOUT_MS = 250;
        /// <summary>
        /// NTAG 216 / NTAG I2C configuration pages: AUTH0 is byte 3 of CFG_PAGE (the first page
        /// that needs the password; above the user memory, nothing is protected).
        /// </summary>
        private const int CFG_PAGE = 0xE3;
        private const int PWD_PAGE = 0xE5;
        private const int PACK_PAGE = 0xE6;
        private const byte AUTH0_FIRST_USER_PAGE = 0x04;
        private const byte AUTH0_DISABLED = 0xFF;

        protected byte[] rawByteBuffer = new byte[MAX_NFC_RAW_SIZE];
        protected byte[] SendBuff = new byte[APDU_SIZE];
        protected byte[] RecvBuff = new byte[APDU_SIZE];
        protected int SendLen;
        protected int RecvLen;
        protected int retCode;
        protected Stopwatch nfcReadTiming = new Stopwatch();
        protected Stopwatch nfcWriteTiming = new Stopwatch();

        private readonly string m_name;
        private IntPtr m_hContext = IntPtr.Zero;
        private IntPtr m_hCard = IntPtr.Zero;
        private WinSCard.SCARD_IO_REQUEST m_ioRequest;
        private Thread m_watchThread;
        private volatile bool m_bStopWatch;
        private volatile bool m_bPause;

        public NFCReader(string readerName)
        {
            m_name = readerName;
        }

        public string NfcReaderName { get { return m_name; } }
        public long EllapsedReadTime { get { return nfcReadTiming.ElapsedMilliseconds; } }
        public long EllapsedWriteTime { get { return nfcWriteTiming.ElapsedMilliseconds; } }

        public abstract byte[] ReadAny();
        public abstract bool WriteAny(byte[] data);

        /// <summary>
        /// A reader that addresses the whole tag memory in one range writes either size as
        /// WriteAny does; a family that splits it by sector overrides these.
        /// </summary>
        public virtual bool Write1K(byte[] data)
        {
            return WriteAny(data);
        }

        public virtual bool Write2K(byte[] data)
        {
            return WriteAny(data);
        }

        /// <summary>
        /// No authenticated write or password check in the common form; a family that has one
        /// overrides these.
        /// </summary>
        public virtual bool WriteAnyAuthenticate(byte[] data, byte[] password)
        {
            return false;
        }

        public virtual bool Authenticate(string passwrd)
        {
            return false;
        }

        /// <summary>
        /// Sets (lockState true) or lifts the password protection of the user memory: PWD and PACK
        /// are written, then AUTH0. password: 4 bytes, pack: 2 bytes, in hexadecimal.
        /// </summary>
        public virtual bool LockTag(bool lockState, string password, string pack)
        {
            byte[] pwd;
            byte[] ack;
            try
            {
                pwd = Convert.FromHexString(password);
                ack = Convert.FromHexString(pack);
            }
            catch
            {
                return false;
            }
            if (pwd.Length != 4 || ack.Length != 2) return false;
            if (!Connect()) return false;

            byte[] cfg = ReadPages(CFG_PAGE, 4);
            bool ok = cfg != null && WritePage(PWD_PAGE, pwd) && WritePage(PACK_PAGE, new byte[] { ack[0], ack[1], 0x00, 0x00 });
            if (ok)
            {
                cfg[3] = lockState ? AUTH0_FIRST_USER_PAGE : AUTH0_DISABLED;
                ok = WritePage(CFG_PAGE, cfg);
            }
            Disconnect();
            return ok;
        }

        /// <summary>
        /// True when AUTH0 protects user memory; null when the tag cannot be read.
        /// </summary>
        public bool? getLockState()
        {
            if (!Connect()) return null;
            byte[] cfg = ReadPages(CFG_PAGE, 4);
            Disconnect();
            if (cfg == null) return null;
            return cfg[3] < CFG_PAGE;
        }

        public bool Connect()
        {
            if (m_hCard != IntPtr.Zero) return true;
            if (m_hContext == IntPtr.Zero)
            {
                retCode = WinSCard.SCardEstablishContext(WinSCard.SCARD_SCOPE_USER, IntPtr.Zero, IntPtr.Zero, ref m_hContext);
                if (retCode != WinSCard.SCARD_S_SUCCESS)
                {
                    m_hContext = IntPtr.Zero;
                    return false;
                }
            }
            int protocol = 0;
            retCode = WinSCard.SCardConnect(m_hContext, m_name, WinSCard.SCARD_SHARE_SHARED, WinSCard.SCARD_PROTOCOL_T0 | WinSCard.SCARD_PROTOCOL_T1, ref m_hCard, ref protocol);
            if (retCode != WinSCard.SCARD_S_SUCCESS)
            {
                m_hCard = IntPtr.Zero;
                return false;
            }
            m_ioRequest.dwProtocol = protocol;
            m_ioRequest.cbPciLength = Marshal.SizeOf<WinSCard.SCARD_IO_REQUEST>();
            return true;
        }

        public void Disconnect()
        {
            if (m_hCard != IntPtr.Zero)
            {
                WinSCard.SCardDisconnect(m_hCard, WinSCard.SCARD_LEAVE_CARD);
                m_hCard = IntPtr.Zero;
            }
            if (m_hContext != IntPtr.Zero)
            {
                WinSCard.SCardReleaseContext(m_hContext);
                m_hContext = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Raises CardInserted / CardEjected from a thread of its own as the tag comes and goes;
        /// the state found at start is the reference. While paused, changes are not raised.
        /// </summary>
        public void Watch()
        {
            if (m_watchThread != null) return;
            m_bStopWatch = false;
            m_watchThread = new Thread(watchLoop) { IsBackground = true, Name = "NFC watch " + m_name };
            m_watchThread.Start();
        }

        public void StopWatch()
        {
            m_bStopWatch = true;
            m_watchThread?.Join();
            m_watchThread = null;
        }

        public bool getPauseStatus()
        {
            return m_bPause;
        }

        public void setPauseStatus(bool pause)
        {
            m_bPause = pause;
        }

        private void watchLoop()
        {
            IntPtr context = IntPtr.Zero;
            if (WinSCard.SCardEstablishContext(WinSCard.SCARD_SCOPE_USER, IntPtr.Zero, IntPtr.Zero, ref context) != WinSCard.SCARD_S_SUCCESS) return;
            WinSCard.SCARD_READERSTATE[] states = new WinSCard.SCARD_READERSTATE[1];
            states[0].szReader = m_name;
            states[0].dwCurrentState = WinSCard.SCARD_STATE_UNAWARE;
            states[0].rgbAtr = new byte[36];
            bool bFirst = true;
            while (!m_bStopWatch)
            {
                int rc = WinSCard.SCardGetStatusChange(context, WATCH_TIMEOUT_MS, states, 1);
                if (rc == WinSCard.SCARD_E_TIMEOUT) continue;
                if (rc != WinSCard.SCARD_S_SUCCESS)
                {
                    Thread.Sleep(WATCH_TIMEOUT_MS);
                    continue;
                }
                bool wasPresent = (states[0].dwCurrentState & WinSCard.SCARD_STATE_PRESENT) != 0;
                states[0].dwCurrentState = states[0].dwEventState & ~WinSCard.SCARD_STATE_CHANGED;
                bool isPresent = (states[0].dwCurrentState & WinSCard.SCARD_STATE_PRESENT) != 0;
                if (bFirst)
                {
                    bFirst = false;
                    continue;
                }
                if (m_bPause || wasPresent == isPresent) continue;
                if (isPresent)
                    CardInserted?.Invoke();
                else
                    CardEjected?.Invoke();
            }
            WinSCard.SCardReleaseContext(context);
        }

        protected void ClearBuffers()
        {
            Array.Clear(SendBuff, 0, SendBuff.Length);
            Array.Clear(RecvBuff, 0, RecvBuff.Length);
        }

        /// <summary>
        /// Sends SendBuff[0..SendLen) to the tag; RecvLen gives the room for the answer and becomes
        /// its length. reqType is the length of the status word that ends the answer (2: SW1 SW2,
        /// which must be 90 00).
        /// </summary>
        protected int SendAPDUandDisplay(int reqType)
        {
            int recvLength = RecvLen;
            retCode = WinSCard.SCardTransmit(m_hCard, ref m_ioRequest, SendBuff, SendLen, IntPtr.Zero, RecvBuff, ref recvLength);
            if (retCode != WinSCard.SCARD_S_SUCCESS)
            {
                return (int)ReaderCodes.RC_Protoerr;
            }
            RecvLen = recvLength;
            if (reqType == 2 && (RecvLen < 2 || RecvBuff[RecvLen - 2] != 0x90 || RecvBuff[RecvLen - 1] != 0x00))
            {
                return (int)ReaderCodes.RC_Unsupported;
            }
            return (int)ReaderCodes.RC_OK;
        }

        /// <summary>
        /// READ BINARY of count bytes from a page; null when the tag refuses it.
        /// </summary>
        protected byte[] ReadPages(int page, int count)
        {
            ClearBuffers();
            SendBuff[0] = 0xFF;
            SendBuff[1] = 0xB0;
            SendBuff[2] = (byte)(page >> 8);
            SendBuff[3] = (byte)page;
            SendBuff[4] = (byte)count;
            SendLen = 5;
            RecvLen = count + 2;
            if (SendAPDUandDisplay(2) != (int)ReaderCodes.RC_OK || RecvLen != count + 2) return null;
            byte[] data = new byte[count];
            Array.Copy(RecvBuff, data, count);
            return data;
        }

        /// <summary>
        /// UPDATE BINARY of one 4-byte page.
        /// </summary>
        protected bool WritePage(int page, byte[] data)
        {
            ClearBuffers();
            SendBuff[0] = 0xFF;
            SendBuff[1] = 0xD6;
            SendBuff[2] = (byte)(page >> 8);
            SendBuff[3] = (byte)page;
            SendBuff[4] = 4;
            Array.Copy(data, 0, SendBuff, 5, 4);
            SendLen = 9;
            RecvLen = 2;
            return SendAPDUandDisplay(2) == (int)ReaderCodes.RC_OK;
        }

        /// <summary>
        /// Copies the data bytes of one read into rawByteBuffer at index; -1 once index reaches size
        /// (the end of the NDEF message) or the end of the buffer, else the count copied.
        /// </summary>
        protected int FillReadBuffer(byte[] data, int index, int size)
        {
            if (index >= size || index >= MAX_NFC_RAW_SIZE) return -1;
            int count = Math.Min(Math.Min(READ_SIZE, data.Length), MAX_NFC_RAW_SIZE - index);
            Array.Copy(data, 0, rawByteBuffer, index, count);
            return count;
        }

        /// <summary>
        /// Bytes to read from page 0 to the end of the NDEF message, from pages 4-7 (the TLV 03, its
        /// length in one byte or FF and two bytes, the message, the terminator); without an NDEF
        /// TLV, only the pages already read.
        /// </summary>
        protected int GetNfcSize(byte[] data)
        {
            if (data[0] != 0x03) return HEADER_SIZE + READ_SIZE;
            if (data[1] == 0xFF) return HEADER_SIZE + 4 + ((data[2] << 8) | data[3]) + 1;
            return HEADER_SIZE + 2 + data[1] + 1;
        }
    }
}
