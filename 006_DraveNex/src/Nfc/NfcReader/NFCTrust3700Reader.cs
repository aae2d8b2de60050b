/*
 * Reads and writes tags through PC/SC storage-card commands (class FF, READ BINARY B0, UPDATE
 * BINARY D6), four data bytes per block. ReadBlockUTrust and WriteBlock each send one command for
 * a page/block address. ReadAny reads four blocks at a time and passes each 16-byte group to
 * FillReadBuffer in the base class. Write1K and Write2K split data into four-byte blocks starting
 * at block 4. WriteAny first checks that the TLV length matches the array size, then picks the
 * writer by size. Each public read or write connects first, disconnects at the end and times
 * itself with a stopwatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace DraveNex.Nfc.NfcReader
{
    public class NFCTrust3700Reader : NFCReader
    {
        private const byte BLOC_SIZE = 18;

        public NFCTrust3700Reader(string readerName) : base(readerName)
        {
        }
        /// <summary>
        /// Page and Block are decimal strings, parsed and cast to byte. Returns the received bytes
        /// including the two trailing status bytes (six in all), or an empty array when
        /// SendAPDUandDisplay reports anything but RC_OK.
        /// </summary>
        protected byte[] ReadBlockUTrust(string Page, string Block)
        {
            ClearBuffers();

            //Construct the data array
            //Read Block Command
            SendBuff[0] = 0xff;
            SendBuff[1] = 0xB0;
            SendBuff[2] = (byte)Int32.Parse(Page);                          //page address
            SendBuff[3] = (byte)Int32.Parse(Block);                         // Block address	
            SendBuff[4] = (byte)Int32.Parse("4");                           // Bytes to read
            SendLen = 5;
            // Four data bytes plus two status bytes.
            RecvLen = SendBuff[4] + 2;

            retCode = SendAPDUandDisplay(2);
            if (retCode == (int)ReaderCodes.RC_Unsupported)
            {
                return new byte[0];
            }
            if (retCode == (int)ReaderCodes.RC_Protoerr)
            {
                return new byte[0];
            }
            if (retCode != (int)ReaderCodes.RC_OK)		// Command NOT succeed
            {
                return new byte[0];
            }
            int i = 0;
            List<byte> data = new List<byte>();
            for (i = 0; i <= RecvLen - 1; i++)
            {
               data.Add(RecvBuff[i]);
            }
            return data.ToArray();
        }

        /// <summary>
        /// All of data is copied into SendBuff from index 5, but SendLen covers only the five
        /// header bytes plus four data bytes, so only data[0..3] is sent. Returns false on any
        /// result other than RC_OK.
        /// </summary>
        protected bool WriteBlock(byte [] data, string Page, string Block)
        {
            ClearBuffers();

            SendBuff[0] = 0xff;
            SendBuff[1] = 0xD6;
            SendBuff[2] = (byte)Int32.Parse(Page);
            SendBuff[3] = (byte)Int32.Parse(Block);
            SendBuff[4] = (byte)Int32.Parse("4");

            for (int i = 0; i <= data.Length-1; i++)
            {
                SendBuff[i+5] = data[i];
            }
            // 4 + 5 = 9: the class, instruction, page, block and count bytes, then four data
            // bytes.
            SendLen = SendBuff[4] + 5;
            RecvLen = 2;

            retCode = SendAPDUandDisplay(2);
            if (retCode != (int)ReaderCodes.RC_OK)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fills rawByteBuffer in this order: page 0 blocks 0-3 (header), blocks 4-7, blocks 8-223,
        /// then page 1 blocks 0-255, four blocks per step. The contents of blocks 4-7 give the size
        /// that every later FillReadBuffer call receives. A -1 from FillReadBuffer stops the
        /// reading. The same rawByteBuffer instance is zeroed at the start and returned on each
        /// call.
        /// </summary>
        public override byte[] ReadAny()
        {
            nfcReadTiming = new Stopwatch();
            nfcReadTiming.Start();

            /*initialize*/
            Connect();
            int indexBuffer = 0;
            bool bStopReading = false;

            for (int i = 0; i < MAX_NFC_RAW_SIZE; i++)
            {
                rawByteBuffer[i] = 0;
            }


            indexBuffer = 0;
            bStopReading = false;
            /*find the real buffer size */

            byte[] bloc18 = new byte[18];
            for (int i = 0; i < 4; i++)
            {
                // Only the first four bytes of each six-byte reply are copied, dropping the status
                // bytes. bloc18 holds 16 data bytes, and its last two bytes stay zero.
                Array.Copy(ReadBlockUTrust("0", i.ToString()), 0, bloc18, i * 4, 4);
            }
            // The header group is passed with the fixed size 224. The size read from blocks 4-7 is
            // used for every group after it.
            int realRead = FillReadBuffer(bloc18, indexBuffer, 224);
            indexBuffer += realRead;

            Array.Clear(bloc18, 0, bloc18.Length); // there is no data in the non-authenticated returned frame
            for (int i = 0; i < 4; i++)
            {
                Array.Copy(ReadBlockUTrust("0", (4 + i).ToString()), 0, bloc18, i * 4, 4);
            }
            // GetNfcSize is computed from blocks 4-7 before they are stored, so this group and all
            // later ones share the same size argument.
            int nfcRealSize = GetNfcSize(bloc18);
            realRead = FillReadBuffer(bloc18, indexBuffer, nfcRealSize);
            indexBuffer += realRead;


            /* there is nothing to read the data are coded on 1 byte*/
            if (!bStopReading) 
            { 
                /*Read the sector 0 - first 512 bytes*/
                for (int block = 8;  block < 224; block += 4)
                {
                    Array.Clear(bloc18, 0, bloc18.Length); // there is no data in the non-authenticated returned frame
                    for (int i = 0; i < 4; i++)
                    {
                        Array.Copy(ReadBlockUTrust("0", (block + i).ToString()), 0, bloc18, i * 4, 4);
                    }
                    realRead = FillReadBuffer(bloc18, indexBuffer, nfcRealSize);
                    if (realRead == -1) ///* End of the JSON stream reading */
                    {
                        bStopReading = true;
                        break;
                    }
                    indexBuffer += realRead;
                }
            }

            /*read the sector 180 - 255*/
            if (!bStopReading) /* A place to end the reading after the 512 first bytes */
            {
                // Page 1 uses block addresses 0-255 in steps of four; the last group reads blocks
                // 252-255.
                for (int block = 0; block < 255; block += 4)
                {
                    Array.Clear(bloc18, 0, bloc18.Length); // there is no data in the non-authenticated returned frame
                    for (int i = 0; i < 4; i++)
                    {
                        Array.Copy(ReadBlockUTrust("1", (block + i).ToString()), 0, bloc18, i * 4, 4);
                    }
                    realRead = FillReadBuffer(bloc18, indexBuffer, nfcRealSize);
                    if (realRead == -1) ///* End of the JSON stream reading */
                    {
                        break;
                    }
                    indexBuffer += realRead;
                }
            }
            Disconnect();
            nfcReadTiming.Stop();
            return rawByteBuffer;
        }

        /// <summary>
        /// Writing starts at block 4 so blocks 0-3 are never written; stops at and returns false on
        /// the first block that WriteBlock refuses.
        /// </summary>
        public override bool Write1K(byte[] data)
        {
            nfcWriteTiming = new Stopwatch();
            nfcWriteTiming.Start();

            /*initialize*/
            Connect();
            bool bStopWriting = false;
            bool ok = true;
            int indexBuffer = 0;
            // Covers at most 220 blocks (4-223), so this method writes only the first 880 bytes of
            // data.
            for (int block = 4; block < 224; block++)
            {
                byte[] bloc4 = new byte[4];

                for (int subIndex = 0; subIndex < 4; subIndex++)
                {
                    if (!bStopWriting)
                    {
                        if (data.Length > indexBuffer + subIndex)
                        {
                            bloc4[subIndex] = data[indexBuffer + subIndex];
                        }
                        else
                        {
                            bloc4[subIndex] = 0x00;
                        }
                        // bStopWriting is set once a byte index reaches data.Length. The block in
                        // progress is still written, zero-padded, and then the loop ends. With 8
                        // bytes, blocks 4 and 5 carry the data, and block 6 is written as zeros
                        // because index 8 already equals the length.
                        if (indexBuffer + subIndex >= data.Length)
                        {
                            bStopWriting = true;
                        }
                    }
                    else
                    {
                        bloc4[subIndex] = 0x00;
                    }
                }
                indexBuffer += 4;

                ok = WriteBlock(bloc4, "0", block.ToString());

                if (bStopWriting || !ok)
                {
                    break;
                }
            }

            Disconnect();
            nfcWriteTiming.Stop();
            // Reports the result of the last WriteBlock attempted.
            return ok;
        }

        /// <summary>
        /// Runs the same first phase as Write1K over page 0 blocks 4-223. If data remains and every
        /// write succeeded, it continues on page 1 from block 0 with the same stop rules.
        /// </summary>
        public override bool Write2K(byte[] data)
        {
            nfcWriteTiming = new Stopwatch();
            nfcWriteTiming.Start();

            /*initialize*/
            Connect();
            bool bStopWriting = false;
            bool ok = true;
            int indexBuffer = 0;


            /*write the first 512 bytes */

            for (int block = 4; block < 224; block++)
            {
                byte[] bloc4 = new byte[4];

                for (int subIndex = 0; subIndex < 4; subIndex++)
                {
                    if (!bStopWriting)
                    {
                        if (data.Length > indexBuffer + subIndex)
                        {
                            bloc4[subIndex] = data[indexBuffer + subIndex];
                        }
                        else
                        {
                            bloc4[subIndex] = 0x00;
                        }
                        if (indexBuffer + subIndex >= data.Length)
                        {
                            bStopWriting = true;
                        }
                    }
                    else
                    {
                        bloc4[subIndex] = 0x00;
                    }
                }
                indexBuffer += 4;
                ok = WriteBlock(bloc4, "0", block.ToString());

                if (bStopWriting || !ok)
                {
                    break;
                }
            }
            /*write after this part*/
            if (ok && !bStopWriting)
            {
                // Reached only when the first phase used all 220 blocks without running out of
                // data.
                for (int block = 0; block < 255; block++)
                {
                    byte[] bloc5 = new byte[5];

                    bloc5[0] = (byte)block; 

                    for (int subIndex = 0; subIndex < 4; subIndex++)
                    {
                        if (!bStopWriting)
                        {
                            if (data.Length > indexBuffer + subIndex)
                            {
                                bloc5[subIndex + 1] = data[indexBuffer + subIndex];
                            }
                            else
                            {
                                bloc5[subIndex + 1] = 0x00;
                            }
                            if (indexBuffer + subIndex >= data.Length)
                            {
                                bStopWriting = true;
                            }
                        }
                        else
                        {
                            bloc5[subIndex + 1] = 0x00;
                        }
                    }
                    indexBuffer += 4;
                    ok = WriteBlock(bloc5, "1", block.ToString());

                    if (bStopWriting || !ok)
                    {
                        break;
                    }
                }
            }
            Disconnect();
            nfcWriteTiming.Stop();
            return ok;
        }

        /// <summary>
        /// Rejects data whose TLV length does not match its size, before anything is written.
        /// Arrays shorter than four bytes skip the check.
        /// </summary>
        public override bool WriteAny(byte[] data)
        {
            /* Check if the Ndef length is equal to NFC data lenght + 5 */
            if (data.Length >= 4)
            {
                // Long form: bytes 2-3 are the length, high byte first. Reversing them and padding
                // with zeros lets BitConverter.ToInt32 read them on a little-endian machine. The
                // five extra bytes are the tag, FF, the two length bytes and the terminator.
                if (data[1].Equals(0xFF))
                {
                    List<byte> mylist = data.Skip(2).Take(2).ToList();
                    mylist.Reverse();
                    mylist.Add(0x00);
                    mylist.Add(0x00);
                    if ((data.Length - 5) != BitConverter.ToInt32(mylist.ToArray(), 0)) return false;

                }
                else
                {
                    // Short form: byte 1 is the length, and the three extra bytes are the tag, the
                    // length and the terminator. For example, 40 bytes with byte 1 = 0x25 (37)
                    // pass because 40 - 3 = 37.
                    List<byte> mylist = data.Skip(1).Take(1).ToList();
                    mylist.Reverse();
                    mylist.Add(0x00);
                    mylist.Add(0x00);
                    mylist.Add(0x00);
                    if ((data.Length - 3) != BitConverter.ToInt32(mylist.ToArray(), 0)) return false;

                }
            }

            // Data longer than MAX_1K_REAL_SIZE needs the second page, so it goes to Write2K.
            if (data.Length > MAX_1K_REAL_SIZE)
            {
                return Write2K(data);
            }
            return Write1K(data);
        }

        public override bool WriteAnyAuthenticate(byte[] data, byte[] password)
        {
            return false;
        }
        public override bool LockTag(bool lockState, string password, string pack)
        {
            return false;
        }
        public override bool Authenticate(string passwrd)
        {
            return true;
        }
    }
}
