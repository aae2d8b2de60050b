/*
 * Keeps one shared controller that finds readers, wraps each supported one in a reader object and
 * routes reads and writes to the reader selected as current. initialize asks NFCHelper for reader
 * names and creates an NFCAcsReader or NFCTrust3700Reader for names matching the known-name lists.
 * Unmatched names are listed as available but get no object. Reads go readRaw, then NDefBlocks in
 * readJson, then TagFactory in readTag. Writes go through NDefBlockMessageFormatter to
 * writeRawNdefFormatted and the reader's WriteAny. Watching hooks the current reader's card events
 * and raises them again as evTagDetected and evTagRemoved.
 */
using JalnotorSoftwareCommon.Log;
using ZalriTix.TorbeRa.Telvovo.Configuration;
using ZalriTix.TorbeRa.Telvovo.Wrapper;
using ZalriTix.TorbeRa;
using Newtonsoft.Json.Linq;
using System;
using DraveNex.Nfc.NfcReader.Content.Parser;
using DraveNex.Nfc.NfcReader.Content.Formatter;
using System.Collections.Generic;

namespace DraveNex.Nfc.NfcReader
{
    public class NFCReaderController
    {
        /// <summary>
        /// A name containing this substring is excluded from the first family even when it matches
        /// one of its known names.
        /// </summary>
        private const string forbidden_acs_name = "SAM";
        /// <summary>
        /// Raw-buffer positions of the TLV length, assuming the tag sits at index 16 right after
        /// the 16-byte header. Index 17 holds the one-byte length or FF, and 18-19 hold the
        /// two-byte length, high byte first.
        /// </summary>
        private const int SIZE_INDEX_DISCRIMINENT = 17;
        private const int MSB_SIZE_INDEX = 18;
        private const int LSB_SIZE_INDEX = 19;

        /// <summary>
        /// Matched with Contains, so a reported name only has to include one of these strings.
        /// </summary>
        private string[] acs_known_name =
        {
            "ACS ACR122 0",
            "ACS ACR122",
            "ACS ACR1252",
            "ACS ACR1252 0",
            "ACS ACR1255U-J1 PICC Reader 0",
            "ACS ACR1255U-J1 PICC Reader",
            "ACS ACR1251 1S CL Reader PICC",
            "ACS ACR1251 1S CL Reader PICC 0"
        };

        private string[] trust_known_name =
        {
            "Identiv uTrust 3700 F CL Reader 0",
            "Identiv uTrust 3700"
        };

        /// <summary>
        /// Names from the last getNfcReaderAvailable call, including names that have no reader
        /// object.
        /// </summary>
        private List<string> nfcReaderAvailable = new List<string>();
        
        /// <summary>
        /// Reader objects created by initialize; only these can be made current or watched.
        /// </summary>
        private List<NFCReader> readers = new List<NFCReader>();
        /// <summary>
        /// Empty after release, then set to the first available name. That name may have no reader
        /// object, in which case getCurrentReader returns null.
        /// </summary>
        private string nfcReaderCurrent = string.Empty;
        public List<String> NfcReaderAvailable { get { return nfcReaderAvailable; } }
        public String NfcReaderCurrent { get { return nfcReaderCurrent; } }
        public event NotifyTagDetectedEventHandler evTagDetected;
        public event NotifyTagRemovedEventHandler evTagRemoved;



        /// <summary>
        /// True between a startWatch that found a current reader and the matching stoptWatch.
        /// </summary>
        private bool m_bNfcIsWatching = false;
        /// <summary>
        /// Set while readRaw or writeRawNdefFormatted runs. A call arriving meanwhile does no
        /// reader work and returns its default values.
        /// </summary>
        private bool m_bisBusy = false;
        /// <summary>
        /// TLV length taken from the last successful raw read, computed from the positions above.
        /// </summary>
        private int m_iLastSizeRead = 0;
        public bool BNfcIsWatching { get { return m_bNfcIsWatching; } }
        public int ILastSizeRead { get { return m_iLastSizeRead; } }

        private static NFCReaderController instance = null;
        private NFCReaderController()
        {
            initialize();
        }

        /// <summary>
        /// Creates the controller on the first call only; creating it also scans for readers.
        /// </summary>
        public static NFCReaderController getInstance()//singleton on reader controller
        {
        if (NFCReaderController.instance == null)
        {
        NFCReaderController.instance = new NFCReaderController();
        }
        return NFCReaderController.instance;
        }
        /// <summary>
        /// Get the busy status
        /// </summary>
        /// <returns></returns>
        public bool isBusy()
        {
            return m_bisBusy;
        }
        /// <summary>
        /// Check if reader is a acs family reader
        /// </summary>
        /// <param name="readerName"></param>
        /// <returns></returns>
        private bool isAcsFamilly(string readerName)
        {
        foreach (string m in acs_known_name)
        {
            if (readerName.Contains(m) && !readerName.Contains(forbidden_acs_name) ) return true;
        }
    return false;
        }
        private bool isTrustFamilly(string readerName)
        {
            foreach (string m in trust_known_name)
            {
                if (readerName.Contains(m)) return true;
            }
            return false;
        }

        /// <summary>
        /// Adds to readers without clearing the list first, which is why refresh calls release
        /// before it. Returns false when no reader names are found or something throws, and true
        /// otherwise, even if no name matched a family.
        /// </summary>
        public bool initialize()
        {
            try
            {
                if (getNfcReaderAvailable().Count > 0)
                {
                    foreach (string m in nfcReaderAvailable)
                    {
                        if (isAcsFamilly(m))
                        {
                            readers.Add(new NFCAcsReader(m));
                        }
                        else if (isTrustFamilly(m))
                        {
                            readers.Add(new NFCTrust3700Reader(m));
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            }
        /// <summary>
        /// Stops watching before the list is cleared, so the handlers are removed while the current
        /// reader can still be found.
        /// </summary>
        public void release()
        {
            stoptWatch();
        foreach (NFCReader reader in readers)
        {
        reader.Disconnect();
        }
        nfcReaderAvailable.Clear();
        readers.Clear();
            nfcReaderCurrent = string.Empty;
        }

        /// <summary>
        /// Free the instance and create a new one
        /// </summary>
        public void refresh()
        {
            release();
            initialize();
        }
        /// <summary>
        /// Get a list of all readers detected by the computer
        /// </summary>
        /// <returns></returns>
        public List<String> getNfcReaderAvailable()
        {
            // Replaces the list with a new one from NFCHelper. The current name is set only when
            // it is empty, so an existing choice survives a rescan.
            nfcReaderAvailable.Clear();
            nfcReaderAvailable = NFCHelper.GetReadersList();
            if (nfcReaderCurrent.Equals(string.Empty) && nfcReaderAvailable.Count > 0)
            {
                nfcReaderCurrent = nfcReaderAvailable[0];
            }
            return nfcReaderAvailable;
        }

        /// <summary>
        /// Rescans on every call, which also stops any watch and, through release, resets the
        /// current reader to the first available name.
        /// </summary>
        public List<string> getNfcReaderAllowed()
        {
            refresh();
            List<string> readerNames = new List<string>();
            foreach (NFCReader reader in readers)
            {
                readerNames.Add(reader.NfcReaderName);
            }
            return readerNames;
        }
        /// <summary>
        /// Try to register to the target reader which is the current reader
        /// </summary>
        /// <returns></returns>
        public bool startWatch()
        {
            // Returns false if already watching. With no current reader it returns true without
            // watching anything.
            if (m_bNfcIsWatching) return false;
            NFCReader curReader = getCurrentReader();
            if (curReader != null)
            {
                curReader.Watch();
                curReader.CardInserted += new NFCReader.CardEventHandler(CurrReader_CardInserted);
                curReader.CardEjected += new NFCReader.CardEventHandler(CurrReader_CardEjected);
                m_bNfcIsWatching = true;
            }
            return true;
        }

        /// <summary>
        /// Returns true when watching was on; setCurrentReader uses this to restart on the new
        /// reader. Removing a new delegate instance works because delegates compare by target and
        /// method.
        /// </summary>
        public bool stoptWatch()
        {
            if (!m_bNfcIsWatching) return false;

            NFCReader curReader = getCurrentReader();
            if (curReader != null)
            {
                curReader.StopWatch();
                curReader.CardInserted -= new NFCReader.CardEventHandler(CurrReader_CardInserted);
                curReader.CardEjected -= new NFCReader.CardEventHandler(CurrReader_CardEjected);
                m_bNfcIsWatching = false;
                curReader.setPauseStatus(false);
            }
            return true;
        }

        /// <summary>
        /// Only sets the reader's pause status; the watch and its handlers stay in place.
        /// </summary>
        public bool pausetWatch()
        {
            if (!m_bNfcIsWatching) return false;

            NFCReader curReader = getCurrentReader();
            if (curReader != null)
            {
                if (!curReader.getPauseStatus())
                {
                    curReader.setPauseStatus(true);
                }
            }
            return true;
        }
        public bool continuetWatch()
        {
            if (!m_bNfcIsWatching) return false;
            NFCReader curReader = getCurrentReader();
            if (curReader != null)
            {
                if (curReader.getPauseStatus())
                {
                    curReader.setPauseStatus(false);
                }
            }
            return true;
        }

        private void CurrReader_CardInserted()
        {
            evTagDetected?.Invoke(this);
        }

        private void CurrReader_CardEjected()
        {
            evTagRemoved?.Invoke(this);
        }
        
        private NFCReader getCurrentReader()
        {
            foreach (NFCReader reader in readers)
            {
                if (reader.NfcReaderName.Equals(NfcReaderCurrent))
                {
                    return reader;
                }
            }
            return null;
        }
        /// <summary>
        /// Select a reader by its name
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public bool setCurrentReader(string target)
        {
        foreach(NFCReader reader in readers)
        {
            if (reader.NfcReaderName.Equals(target))
        {
            // Stops on the old reader before the name changes, because stoptWatch and startWatch
            // both act on whatever getCurrentReader returns.
            bool wasWatching = stoptWatch();
            nfcReaderCurrent = target;
            if (wasWatching) startWatch();
        return true;
        }
        }
            return false;
        }


        #region entry_point_for_routing
        /// <summary>
        /// Reads the whole tag from the current reader with its pause status set, records the TLV
        /// length, and returns the buffer with the read time. When busy or with no reader, it
        /// returns a one-byte zero array and a time of 0.
        /// </summary>
        private Tuple<byte[], long> readRaw()
        {
            long timeEllapsed = 0;
            byte[] retVal = new byte[1];

            try
            {
                if(!m_bisBusy) 
                { 
                    m_bisBusy = true;
                    NFCReader reader = getCurrentReader();
                    if (reader != null)
                    {
                        reader.setPauseStatus(true);
                        retVal = reader.ReadAny();
                        timeEllapsed = reader.EllapsedReadTime;

                        // Bytes 17-19 of FF 01 2C give 256 + 44 = 300. A byte 17 of 0x40 gives 64
                        // directly.
                        if(0xFF!= retVal[SIZE_INDEX_DISCRIMINENT])
                        {
                            m_iLastSizeRead = retVal[SIZE_INDEX_DISCRIMINENT];
                        }
                        else
                        {
                            int msb = retVal[MSB_SIZE_INDEX]; 
                            int lsb = retVal[LSB_SIZE_INDEX];
                            m_iLastSizeRead = lsb + (msb << 8);
                        }
                        reader.setPauseStatus(false);
                    }
                    m_bisBusy = false;
                }
            }
            catch (Exception ex)
            {
                // On any exception the pause status and busy flag are cleared and the error is
                // logged. retVal may still hold the buffer returned by ReadAny.
                NFCReader current = getCurrentReader();
                if (current != null) current.setPauseStatus(false);
                m_bisBusy = false;
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }
            return new Tuple<byte[], long>(retVal, timeEllapsed);
        }

        private void output_raw_buffer_in_file(byte[] data)
        {
        }

        /// <summary>
        /// Returns the first record's payload as config and the second's as values, with empty
        /// strings when a record is missing, plus the read time. A busy or reader-less read yields
        /// a one-byte buffer that parses to no records, so both strings come back empty.
        /// </summary>
        public Tuple<string, string, long> readJson()
        {
            Tuple<byte[],long> raw = readRaw();
            byte[] data = raw.Item1;

            output_raw_buffer_in_file(data);
            
            NFCHeader header = new NFCHeader();
            header.update(data);

            NDefBlocks blocks = new NDefBlocks();
            blocks.update(data);
            string config = string.Empty;
            string values = string.Empty;
            if (blocks.NdefBlocks.Count > 0)
            {
                config = blocks.NdefBlocks[0].strPayload;
            }
            if (blocks.NdefBlocks.Count > 1)
            {
                values = blocks.NdefBlocks[1].strPayload;
            }
            return new Tuple<string, string, long>(config, values, raw.Item2);
        }
        public Tuple<byte[], long> readRawByte()
        {
            return readRaw();
        }

        /// <summary>
        /// TagFactory turns the two JSON strings into config and values objects. If it returns
        /// null, both objects come back null along with the read time.
        /// </summary>
        public Tuple<object, object,long> readTag()
        {
            Tuple<string,string, long> json = readJson();
            Tuple<object, object> tagProperties = TagFactory.getInstance().getTagProperties(json.Item1, json.Item2);
            if (tagProperties != null)
            {
                return new Tuple<object, object, long>(tagProperties.Item1, tagProperties.Item2, json.Item3);
            }
            return new Tuple<object, object, long>(null, null, json.Item3);
        }
        /// <summary>
        /// Writes already formatted bytes through the current reader's WriteAny with its pause
        /// status set. The finally restores the pause status and the busy flag even if WriteAny
        /// throws.
        /// </summary>
        public Tuple<bool, long> writeRawNdefFormatted(byte [] data)
        {
            long timeEllapsed = 0;
            bool retVal = true;
            if (!m_bisBusy)
            {
                m_bisBusy = true;
                NFCReader reader = getCurrentReader();
                if (reader != null)
                {
                    reader.setPauseStatus(true);
                    try
                    {
                        retVal = reader.WriteAny(data);
                        timeEllapsed = reader.EllapsedWriteTime;
                    }
                    finally
                    {
                        reader.setPauseStatus(false);
                        m_bisBusy = false;
                    }
                }
                m_bisBusy = false;
            }
            return new Tuple<bool, long>(retVal,timeEllapsed);
        }

        /// <summary>
        /// Formats 2048 zero bytes as one block and writes the result.
        /// </summary>
        public Tuple<bool, long> clearRawConfiguration()
        {
            byte[] data = new byte[2048];
            NDefBlockMessageFormatter formatter = new NDefBlockMessageFormatter();
            formatter.addNdefBlock(data);
            return writeRawNdefFormatted(formatter.getFormattedNfcBuffer());
        }

        public Tuple<bool,long> writeRawConfiguration(byte[] data)
        {
            NDefBlockMessageFormatter formatter = new NDefBlockMessageFormatter();
            formatter.addNdefBlock(data);
            return writeRawNdefFormatted(formatter.getFormattedNfcBuffer());
        }
        /// <summary>
        /// values is added as a second block only when it is non-empty. This matches readJson,
        /// which takes config from the first record and values from the second.
        /// </summary>
        public Tuple<bool, long> writeJson(string config,string values)
        {
            NDefBlockMessageFormatter formatter = new NDefBlockMessageFormatter();
            formatter.addNdefBlock(config);
            if (values != null && !values.Equals(string.Empty))
            {
                formatter.addNdefBlock(values);
            }
            return writeRawNdefFormatted(formatter.getFormattedNfcBuffer());
        }
        public Tuple<bool, long> writeTag(object config, object values)
        {
            string configJson = TagFactory.getInstance().getJson(config);
            string valuesJson = TagFactory.getInstance().getJson(values);
            // Telvovo configurations are written as binary from the unwrapped JSON, and the values
            // object is dropped.
            if (config is TagTelvovoBase)
            {
                byte[] eson = TelvovoWrapper.getInstance().unwrap(configJson, TelvovoWrapper.EnuCommandMode.DisplayParams);
                return writeRawConfiguration(eson);
            }
            else
            {
                return writeJson(configJson, valuesJson);
            }
        }

        /// <summary>
        /// The elapsed time is always reported as 0. Without a current reader the result is false.
        /// </summary>
        public Tuple<bool, long> enablePassword(bool state, string password, string pack)
        {
            long timeEllapsed = 0;
            bool response = false;
            NFCReader reader = getCurrentReader();
            if (reader != null)
            {
                response = reader.LockTag(state, password, pack);
            }
            return new Tuple<bool, long>(response, timeEllapsed);
        }

        /// <summary>
        /// Null means there is no current reader; otherwise the reader's lock state is returned.
        /// </summary>
        public bool? isLocked()
        {
            bool? retval = null;
            NFCReader reader = getCurrentReader();
            if (reader != null)
            {
                retval = reader.getLockState();
            }
        return retval;
        }
        #endregion
    }
}
