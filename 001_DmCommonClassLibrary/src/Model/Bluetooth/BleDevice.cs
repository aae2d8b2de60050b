/*
 * Holds one Bluetooth LE device record as a JSON text plus a MAC address and a local name, and
 * moves it to and from XML through the inherited XmlSerializableObject serializer. Identity rests
 * on the JSON text alone: Equals and GetHashCode both use only jalnotor_base_object_json, so two
 * records with the same JSON but a different address or name count as equal. update, clone and
 * xmlDeserialize all copy the same three fields into the current instance. The getFormated helpers
 * turn beacon numbers into fixed-width uppercase hex, and an empty string stands for a zero value.
 */
using JalnotorSoftwareCommon.Log;
using JalnotorSoftwareCommon.Tools.Serialization;
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace DmCommonClassLibrary.Model.Bluetooth
{
    public class BleDevice : XmlSerializableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// xmlDeserialize rejects any input that contains this XML character reference, before the
        /// text reaches the parser.
        /// </summary>
        private const string FORBIDDEN_CHAR_01 = "&#x0;";
        public String jalnotor_base_object_json = String.Empty;

        #region members
        public String MacAdress = String.Empty;
        public String LocalName = String.Empty;

        public event PropertyChangedEventHandler PropertyChanged;
        public const ushort AppleCompanyId = 0x4C;
        public string FormattedDataValue = String.Empty;
        public static readonly string FORMAT_TIMESTAMP = "yyyy-MM-dd HH:mm:ss \"GMT\"zzz";
        public const string EddystoneFrameCheck = "AA-FE";

        /// <summary>
        /// These tags are matched as plain substrings here and in BleDeviceTools.getFromXml to cut
        /// single devices out of a longer stream; the open tag has no closing bracket, so
        /// attributes after the name still match.
        /// </summary>
        public static String XML_VERSION = "<?xml version=\"1.0\"?>";
        public static String XML_BLEDEVICE_OPEN_TAG = "<BleDevice";
        public static String XML_BLEDEVICE_END_TAG = "</BleDevice>";
        #endregion

        #region constructor
        public BleDevice()
        {

        }

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        #region methods
        public void update(BleDevice device)
        {
            this.jalnotor_base_object_json = device.jalnotor_base_object_json;
            this.LocalName = device.LocalName;
            this.MacAdress = device.MacAdress;
        }

        public void updateTimeEllapsed(BleDevice device)
        {
        }

        public void clone(BleDevice d)
        {
            this.jalnotor_base_object_json = d.jalnotor_base_object_json;
            this.LocalName = d.LocalName;
            this.MacAdress = d.MacAdress;
        }

        /// <summary>
        /// Only an object whose runtime type is exactly BleDevice can be equal, so an instance of a
        /// derived class is rejected even when its JSON is the same.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o == null)
                return false;

            if (!(o.GetType().Equals(typeof(BleDevice))))
                return false;

            if (!(o as BleDevice).jalnotor_base_object_json.Equals(this.jalnotor_base_object_json))
                return false;

            return true;
        }

        public String getFormattedCSV()
        {
            String subCSV = this.jalnotor_base_object_json;
            return subCSV;
        }

        public String xmlSerialize()
        {
            String strReturn = base.serialize(typeof(BleDevice));
            // The serializer output is cut right after the first closing tag, so anything written
            // after the element is dropped.
            int iIndex = strReturn.IndexOf(XML_BLEDEVICE_END_TAG);
            return strReturn.Substring(0, iIndex + XML_BLEDEVICE_END_TAG.Length);
        }

        public bool xmlDeserialize(String xml)
        {

            if (!xml.Contains(XML_BLEDEVICE_OPEN_TAG)) { return false; }
            if (!xml.Contains(XML_BLEDEVICE_END_TAG)) { return false; }
            if (xml.Contains(FORBIDDEN_CHAR_01)) { return false; }

            try
            {
                BleDevice objModelReturn =
                    (BleDevice)base.deserialized(typeof(BleDevice), xml);


                // Fields are copied only after the parse succeeds, so a failed parse leaves this
                // instance with its old values.
                this.jalnotor_base_object_json = objModelReturn.jalnotor_base_object_json;
                this.MacAdress = objModelReturn.MacAdress;
                this.LocalName = objModelReturn.LocalName;
            }
            catch (Exception ex)
            {
                // Parse errors are logged and reported as false rather than thrown, so getFromXml
                // can skip one bad device and go on.
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                return false;
            }

            return true;
        }

        private string getHexaBleAdress(ulong adress)
        {
            string hex = string.Format("{0:X}", adress);

            // No padding is applied before grouping, so an odd digit count leaves a lone digit at
            // the end: 0xABCDE gives "AB:CD:E".
            var formatted = Regex.Replace(hex, "([0-9A-F]{2})(?!$)", "$1" + ":");

            return formatted;
        }

        public string getFormatedMinorMajor(uint ui)
        {
            // Zero maps to an empty string; other values become uppercase hex padded to four
            // digits, so 31 gives "001F".
            return ((ui).Equals(0)) ? String.Empty : ui.ToString("X").PadLeft(4, '0');
        }

        public string getFormatedUuid(Guid uuid)
        {
            // The all-zero Guid maps to an empty string; otherwise the 32 hex digits come out
            // uppercase without dashes.
            return (uuid.Equals(default(Guid))) ? String.Empty : uuid.ToString().Replace("-", "").ToUpper();
        }

        public string getFormatedBid(ulong ui)
        {
            // Same rule with 12 digits; PadLeft never shortens, so a value wider than 12 hex
            // digits keeps all its digits.
            return ((ui).Equals(0)) ? String.Empty : ui.ToString("X").PadLeft(12, '0');
        }
        public string getFormatedNid(ulong lui, ulong mui)
        {
            // Empty only when both parts are zero; otherwise mui comes first, then lui, each
            // padded to 10 digits, so mui 1 and lui 2 give "0000000001" followed by "0000000002".
            return ((mui.Equals(0)) && (lui.Equals(0))) ? String.Empty :
                mui.ToString("X").PadLeft(10, '0') +
                lui.ToString("X").PadLeft(10, '0');
        }
        #endregion

        #region override

        public override int GetHashCode()
        {
            var hashCode = 1361710176;
            hashCode = hashCode * -1521134295 + jalnotor_base_object_json.GetHashCode();
            return hashCode;
        }

        #endregion
    }
}
