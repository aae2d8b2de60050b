/*
 * Lists the PC/SC reader names through a short-lived context that is released before returning.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraveNex.Nfc.NfcReader.Pcsc;

namespace DraveNex.Nfc.NfcReader
{
    public static class NFCHelper
    {
        /// <summary>
        /// The names of the PC/SC readers; empty when there is none or PC/SC fails.
        /// </summary>
        public static List<string> GetReadersList()
        {
            List<string> readers = new List<string>();
            IntPtr context = IntPtr.Zero;
            if (WinSCard.SCardEstablishContext(WinSCard.SCARD_SCOPE_USER, IntPtr.Zero, IntPtr.Zero, ref context) != WinSCard.SCARD_S_SUCCESS)
            {
                return readers;
            }
            int length = 0;
            // The first call, with no buffer, only asks for the size needed; the second call fills
            // a buffer of that size.
            if (WinSCard.SCardListReaders(context, null, null, ref length) == WinSCard.SCARD_S_SUCCESS)
            {
                byte[] names = new byte[length];
                if (WinSCard.SCardListReaders(context, null, names, ref length) == WinSCard.SCARD_S_SUCCESS)
                {
                    // The names come back separated by NUL and ended by an extra NUL, so empty
                    // pieces are skipped.
                    foreach (string name in Encoding.ASCII.GetString(names, 0, length).Split('\0'))
                    {
                        if (name.Length > 0) readers.Add(name);
                    }
                }
            }
            // Reached whenever the context was established, including when listing fails, for
            // example when there is no reader.
            WinSCard.SCardReleaseContext(context);
            return readers;
        }
    }
}
