/*
 * Constants and marshalled structures for the PC/SC calls declared in the other half of this
 * partial class. Their values and field layouts go straight across P/Invoke, so they must match
 * the native winscard definitions.
 */
using System;
using System.Runtime.InteropServices;

namespace DraveNex.Nfc.NfcReader.Pcsc
{
    /// <summary>
    /// The codes and structures of the PC/SC API that the NFC readers use; its calls are in
    /// WinSCard.cs.
    /// </summary>
    public static partial class WinSCard
    {
        public const int SCARD_S_SUCCESS = 0;
        /// <summary>
        /// The unchecked cast keeps the bit pattern of the hex literal, which is above
        /// int.MaxValue, so it compares equal to the negative int that the native calls return.
        /// </summary>
        public const int SCARD_E_TIMEOUT = unchecked((int)0x8010000A);

        public const int SCARD_SCOPE_USER = 0;
        public const int SCARD_SHARE_SHARED = 2;
        public const int SCARD_PROTOCOL_T0 = 1;
        public const int SCARD_PROTOCOL_T1 = 2;
        public const int SCARD_LEAVE_CARD = 0;

        /// <summary>
        /// The state values are bit flags, so they are tested with &amp; against dwEventState.
        /// </summary>
        public const int SCARD_STATE_UNAWARE = 0x0000;
        public const int SCARD_STATE_CHANGED = 0x0002;
        public const int SCARD_STATE_PRESENT = 0x0020;

        [StructLayout(LayoutKind.Sequential)]
        public struct SCARD_IO_REQUEST
        {
            public int dwProtocol;
            public int cbPciLength;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct SCARD_READERSTATE
        {
            public string szReader;
            public IntPtr pvUserData;
            public int dwCurrentState;
            public int dwEventState;
            public int cbAtr;
            /// <summary>
            /// The ATR is marshalled as a fixed inline array of 36 bytes so the struct matches the
            /// native layout. cbAtr says how many of those bytes are valid.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
            public byte[] rgbAtr;
        }
    }
}
