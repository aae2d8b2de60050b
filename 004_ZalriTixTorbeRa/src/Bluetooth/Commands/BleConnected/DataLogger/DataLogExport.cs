/*
 * Collects readings downloaded from a data logger and turns them into CSV text. Classic downloads
 * arrive as newline-separated firmware text that addValues parses into DataLogItem objects.
 * En12830 downloads are kept as raw strings by addValuesEn12830. The last add method to run on
 * non-empty text, or Clear, sets m_dataloggerType, and getCsv reads only the matching buffer.
 * getCsvFromEnd turns each item's elapsed time into an absolute time by counting back from when
 * the download stopped.
 */
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Bluetooth.Commands.BleConnected.DataLogger
{
    public class DataLogExport
    {
        /// <summary>
        /// Used both to split incoming firmware text into lines and to end each CSV line written.
        /// </summary>
        private const char KEY_CR = '\n';
        private const string KEY_HEADER = "Device Name; Mac Address; Timestamp;Sensor Value";

        private string strDeviceName = string.Empty;
        private ulong ulMacAddress = 0;
        private List<DataLogItem> exportedValues = new List<DataLogItem>();
        private List<string> exportEn12830Values = new List<string>();
        /// <summary>
        /// Stays Unknown until addValues finds a format key or addValuesEn12830 runs; once set it
        /// is never detected again, and Clear does not reset it.
        /// </summary>
        private EnuDataLoggerType etype = EnuDataLoggerType.Unknown;
        private eDataloggerType m_dataloggerType = eDataloggerType.classic;

        public int Count
        {
            get { return exportedValues.Count; }
        }

        public string StrDeviceName { get => strDeviceName; set => strDeviceName = value; }
        public ulong UlMacAddress { get => ulMacAddress; set => ulMacAddress = value; }
        public eDataloggerType DataloggerType { get => m_dataloggerType; set => m_dataloggerType = value; }

        public DataLogExport()
        {

        }

        //Clear existing buffers
        public void Clear()
        {
            m_dataloggerType = DataLogExport.eDataloggerType.classic;//par défaut
            exportedValues.Clear();
            exportEn12830Values.Clear();
        }

        //Add values from a string - specific to dataLogger
        public bool addValues(string formattedFirmware)
        {
            // Empty text returns false and adds nothing; any other text returns true even when no
            // line parses into an item.
            if (formattedFirmware.Equals(string.Empty))
            {
                return false;
            }

            //déclaration du logger classique de base
            this.m_dataloggerType = DataLogExport.eDataloggerType.classic;

            //defining tag type
            if (etype.Equals(EnuDataLoggerType.Unknown))
            {
                // These are separate ifs, so when several keys appear the last match wins, e.g.
                // text holding both the temperature and angular keys ends up Angular.
                if (formattedFirmware.Contains(JalnotorBleAvailableCommand.KEY_DATA_LOGGER_FORMAT_DATA_TEMP))
                {
                    etype = EnuDataLoggerType.Temperature;
                }
                if (formattedFirmware.Contains(JalnotorBleAvailableCommand.KEY_DATA_LOGGER_FORMAT_DATA_RHT))
                {
                    etype = EnuDataLoggerType.RHT;
                }
                if (formattedFirmware.Contains(JalnotorBleAvailableCommand.KEY_DATA_LOGGER_FORMAT_DATA_MAG))
                {
                    etype = EnuDataLoggerType.Mag;
                }
                if (formattedFirmware.Contains(JalnotorBleAvailableCommand.KEY_DATA_LOGGER_FORMAT_DATA_MOV))
                {
                    etype = EnuDataLoggerType.Mov;
                }
                if (formattedFirmware.Contains(JalnotorBleAvailableCommand.KEY_DATA_LOGGER_FORMAT_DATA_ANG))
                {
                    etype = EnuDataLoggerType.Angular;
                }
            }

            //Add values
            foreach (string item in formattedFirmware.Split(KEY_CR))
            {
                // A line becomes an item only if getDataFromFormattedString accepts it; lines
                // without ':' or a valid d/h/m/s time, such as the empty piece after a trailing
                // newline, are dropped silently.
                DataLogItem dataItem = new DataLogItem();
                dataItem.ETagType = etype;
                if (dataItem.getDataFromFormattedString(item))
                {
                    exportedValues.Add(dataItem);
                }
            }

            return true;

        }

        public enum eDataloggerType
        {
            classic = 0,
            en12830,
        }

        //ajoute des valeurs en12830
        public bool addValuesEn12830(string values)
        {
            // En12830 data is always typed as temperature, and the mode switch makes getCsv ignore
            // the classic buffer until addValues or Clear resets it.
            this.etype = EnuDataLoggerType.Temperature;
            this.m_dataloggerType = DataLogExport.eDataloggerType.en12830;
            exportEn12830Values.Add(values);
            return true;
        }

        //ExportToCsv
        public string getCsv()
        {
            if (this.m_dataloggerType.Equals(DataLogExport.eDataloggerType.en12830))
            {
                //return values récupérés en en12830
                string en12830 = string.Empty;
                // Stored strings are joined with no separator, so each must carry its own line
                // breaks, whereas each classic item below gets a trailing newline.
                foreach (string line in exportEn12830Values)
                {
                    en12830 += line;
                }
                return en12830;
            }else
            {
                //return values récupérés en classique
                string strCsv = string.Empty;
                foreach (DataLogItem line in exportedValues)
                {
                    strCsv += (line.getCsv() + KEY_CR);
                }
                return strCsv;
            }
        }

        //ExportToCsv
        public string getCsvFromEnd(DateTime stopDownloading)
        {
            string strCsv = string.Empty;
            try
            {
                strCsv += (KEY_HEADER + KEY_CR);
                // The last item is the reference: it is stamped exactly stopDownloading, and each
                // earlier item is stamped earlier by its difference in elapsed time, written
                // newest first. E.g. a last item of 0d2h0m0s, an item of 0d1h30m0s and a stop at
                // 12:00 give 11:30 for that item. With no items the index -1 throws, and the catch
                // returns an empty string without the header.
                TimeSpan firstTimespan = exportedValues[exportedValues.Count - 1].AssociatedTs;
                for (int i = exportedValues.Count - 1; i >= 0; i--)
                {
                    strCsv += (exportedValues[i].getCsvFormattedFromEnd(strDeviceName, ulMacAddress.ToString(), stopDownloading, firstTimespan) + KEY_CR);
                }

            }
            catch
            {
                return string.Empty;
            }
            return strCsv;
        }

    }
}
