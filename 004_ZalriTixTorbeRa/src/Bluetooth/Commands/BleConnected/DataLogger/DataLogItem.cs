/*
 * Parses one data-logger line of the form '<elapsed time>:<value>', where the time carries d, h, m
 * and s markers, and formats it as CSV. getDataFromFormattedString splits the line, getHorodatage
 * converts the time into the TimeSpan behind AssociatedTs, and the raw text parts are kept. The
 * CSV methods then write one of three things: the raw time, a start date plus the offset, or an
 * absolute time counted back from a download end. In the last case the value is decoded according
 * to ETagType, which the caller sets beforehand.
 */
using System;

namespace ZalriTix.TorbeRa.Bluetooth.Commands.BleConnected.DataLogger
{
    public class DataLogItem
    {

        private const string SEP_CSV = ";";
        private const char SEP_FROM_FIRMWARE = ':';
        /// <summary>
        /// Elapsed time parsed from the line, set by getHorodatage as a side effect and zero until
        /// a line parses; both time-based CSV methods use it.
        /// </summary>
        private TimeSpan tsAssociatedCalculated = new TimeSpan();
        private EnuDataLoggerType eTagType;
        private DataloggerHorodatage lHorodatage;
        private string timestamp = string.Empty;
        private string value = string.Empty;


        public TimeSpan AssociatedTs { get => tsAssociatedCalculated; set => tsAssociatedCalculated = value; }
        public EnuDataLoggerType ETagType { get => eTagType; set => eTagType = value; }

        public string StrTimestamp { get => timestamp; set => timestamp = value; }

        public DataLogItem()
        {

        }

        //Gestion horloge datalogger
        private DataloggerHorodatage getHorodatage(string value)
        {
            DataloggerHorodatage dHorodatage = new DataloggerHorodatage();
            // Uses the first d, h, m and s in the text. E.g. '2d7h29m10s' has them at 1, 3, 6 and
            // 9, giving pieces '2', '7', '29', '10' and a TimeSpan of 2 days 7:29:10. Markers out
            // of that order give a negative length and Substring throws, a non-numeric or empty
            // piece makes Int32.Parse throw, and the caller catches both. TimeSpan accepts hours
            // above 23 and carries them into days.
            if (value.Contains("d") && value.Contains("h") && value.Contains("m") && value.Contains("s")) //Items must have 0:7h:29m:10s
            {
                int iSecondLength = value.IndexOf("h") - (value.IndexOf("d") + 1);
                int iThirdLength = value.IndexOf("m") - (value.IndexOf("h") + 1);
                int iFourthLength = value.IndexOf("s") - (value.IndexOf("m") + 1);
                String strToConvert = String.Empty;
                String strToConvert2 = String.Empty;
                String strToConvert3 = String.Empty;
                String strToConvert4 = String.Empty;
                //Get day without "d"
                strToConvert = value.Substring(0, value.IndexOf("d"));
                //Get Hour without "h"
                strToConvert2 = value.Substring(value.IndexOf("d") + 1, iSecondLength);
                //Get Minute without "m"
                strToConvert3 = value.Substring(value.IndexOf("h") + 1, iThirdLength);
                //Get second without "s"
                strToConvert4 = value.Substring(value.IndexOf("m") + 1, iFourthLength);


                // convert in to int
                int Day = Int32.Parse(strToConvert);
                int Hour = Int32.Parse(strToConvert2);
                int Minute = Int32.Parse(strToConvert3);
                int Second = Int32.Parse(strToConvert4);
                tsAssociatedCalculated = new TimeSpan(Day, Hour, Minute, Second);

                // Fills the struct from the same four pieces that Parse has just converted.
                bool dayResult = Int32.TryParse(strToConvert, out dHorodatage.iDay); //Get Day
                bool hourResult = Int32.TryParse(strToConvert2, out dHorodatage.iHour); //Get Hours
                bool minuteResult = Int32.TryParse(strToConvert3, out dHorodatage.iMinute); //Get Minutes
                bool secondResult = Int32.TryParse(strToConvert4, out dHorodatage.iSeconds); //Get Seconds

                if (!(dayResult && hourResult && minuteResult && secondResult))
                {
                    throw new Exception("Conversion failed");
                }
            }
            else
            {
                throw new Exception("Cannot find all horodatage keywords (d:h:m:s)");
            }
            return dHorodatage;
        }

        //Get Data from firmware's incoming data
        public bool getDataFromFormattedString(string formatted)
        {
            // Only the first two pieces are kept, e.g. '0d1h0m5s:2150' gives time '0d1h0m5s' and
            // value '2150'; text after a second ':' is dropped.
            string[] splitted = formatted.Split(SEP_FROM_FIRMWARE);
            if (splitted.Length < 2)
            {
                return false; //Each element must contains a horodatage / data separator
            }
            try
            {
                // Converting the time first means a rejected line returns false with timestamp and
                // value left as they were.
                this.lHorodatage = getHorodatage(splitted[0]);
                this.timestamp = splitted[0];
                this.value = splitted[1];

            }
            catch
            {//horodatage not recognized
                return false;
            }
            return true;
        }

        public string getCsv()
        { return timestamp + SEP_CSV + value; }

        //Add timestamp to csv
        public string getCsv(DateTime dt)
        { return (dt.Add(tsAssociatedCalculated)).ToString() + SEP_CSV + value; }

        //Generate csv with inverted timestamps
        public string getCsvFormattedFromEnd(string strTagName, string strMacAdress, DateTime dtEnd, TimeSpan firstTimespan)
        {
            // How much earlier this reading is than the reference item. E.g. a firstTimespan of 2h
            // and an own time of 1h30m give 30 minutes, so a dtEnd of 12:00 becomes 11:30. An item
            // later than the reference gives a negative span and a time after dtEnd.
            TimeSpan rawTimestamp = firstTimespan.Subtract(tsAssociatedCalculated);

            //Delta to add to stop dl to get the exact timestamp of each value
            DateTime dateWCorrectedHours = dtEnd.Subtract(rawTimestamp);

            //Create csv string - start with undecoded value,write it decoded if we're on a T o RH logger
            string strCsvValue = value;

            // Temperature values are read as hundredths of a degree: '2150' becomes '21.50' and
            // '-305' becomes '-3.05', while text that does not parse becomes '0.00'. The decimal
            // separator follows the current culture.
            if (this.eTagType.Equals(EnuDataLoggerType.Temperature))
            {
                //Temperature logger
                int temperature = 0;
                int.TryParse(value, out temperature);
                Double temperatureCelsius = ((double)temperature / (double)100);
                strCsvValue = temperatureCelsius.ToString("0.00");
            }
            if (this.eTagType.Equals(EnuDataLoggerType.RHT))
            {
                // For RH/T tags only values 4 or 5 characters long are decoded the same way, e.g.
                // '2150' becomes '21.50'; every other length keeps the raw text.
                if(strCsvValue.Length > 3 && strCsvValue.Length <= 5 )
                {
                    //RHT logger
                    int temperature = 0;
                    int.TryParse(value, out temperature);
                    Double temperatureCelsius = ((double)temperature / (double)100);
                    strCsvValue = temperatureCelsius.ToString("0.00");
                }else if (strCsvValue.Length <= 1 )
                {
                    //RH logger
                    //on écrit la valeur brute pour l'instant
                }
            }

            // Columns follow KEY_HEADER in DataLogExport; the date uses DateTime.ToString with the
            // current culture's format.
            string strCsv = (strTagName + SEP_CSV +
                strMacAdress + SEP_CSV +
                dateWCorrectedHours.ToString() + SEP_CSV +
                strCsvValue);
            return strCsv;
        }

        public struct DataloggerHorodatage
        {
            public int iDay;
            public int iHour;
            public int iMinute;
            public int iSeconds;
        }
    }
}
