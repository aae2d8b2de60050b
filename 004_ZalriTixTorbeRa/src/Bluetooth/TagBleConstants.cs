/*
 * Defines the string keys that name a tag's Bluetooth parameters, grouped into general,
 * product-line and data-logger sets, along with fixed values, and provides three lookups that turn
 * a key into localized text. Each lookup first sets the current locale on the shared localization
 * singleton's translation dictionary to the calling thread's culture name, then reads from that
 * dictionary, so the locale change stays in place after the call. Name lookups use the key as
 * given, while description and constraint lookups build a suffixed key through the two private
 * format templates.
 */
using System.Collections.Generic;
using System.Threading;

namespace ZalriTix.TorbeRa.Bluetooth
{
    /// <summary>
    /// Every member is static, so the class is used through its type name and holds no per-instance
    /// state; the only mutable state it touches is the localization dictionary's current locale.
    /// </summary>
    public class TagBleConstants
    {
        /// <summary>
        /// Template filled by string.Format with a parameter key: the key Tag_BLE_Power, for
        /// example, becomes Tag_BLE_Power_description, which is then looked up in the translation
        /// dictionary.
        /// </summary>
        private const string KEY_DESCRIPTION = "{0}_description";
        /// <summary>
        /// Same scheme for constraint text: Tag_BLE_Power becomes Tag_BLE_Power_constraints.
        /// </summary>
        private const string KEY_CONSTRAINTS = "{0}_constraints";

        #region General parameters

        /// <summary>
        /// These fields are static readonly rather than const, so code that uses them reads their
        /// values from this class at run time. Each value is a plain identifier string that the
        /// lookups below can use as a translation key.
        /// </summary>
        public static readonly string KEY_TAG_BLE_MAC_ADD = "Tag_BLE_Mac_Address";
        public static readonly string KEY_TAG_BLE_NAME = "Tag_BLE_Name";
        public static readonly string KEY_TAG_BLE_ENABLE = "Tag_BLE_Enable_State";
        public static readonly string KEY_TAG_BLE_POWER = "Tag_BLE_Power";
        public static readonly string KEY_TAG_BLE_FORMAT = "Tag_BLE_Format";
        public static readonly string KEY_TAG_BLE_LOG_ENABLE = "Tag_BLE_LogEN";
        public static readonly string KEY_TAG_BLE_LOG_REC = "Tag_BLE_LogRec";
        public static readonly string KEY_TAG_BLE_ACC_THRES = "Tag_BLE_AccThreshold";
        public static readonly string KEY_TAG_BLE_MAG_LAT = "Tag_BLE_MAGLat";
        public static readonly string KEY_TAG_BLE_MOV_LAT = "Tag_BLE_MOVLat";
        public static readonly string KEY_TAG_BLE_ADVERTISING = "Tag_BLE_Advertising";
        public static readonly string KEY_TAG_BLE_MAN_DATA = "Tag_BLE_MfrData";
        public static readonly string KEY_TAG_BLE_MAN_ID = "Tag_BLE_MfrID";
        public static readonly string KEY_TAG_BLE_UUID = "Tag_BLE_UUID";
        public static readonly string KEY_TAG_BLE_MAJOR = "Tag_BLE_Major";
        public static readonly string KEY_TAG_BLE_MINOR = "Tag_BLE_Minor";
        public static readonly string KEY_TAG_BLE_NID = "Tag_BLE_NID";
        public static readonly string KEY_TAG_BLE_BID = "Tag_BLE_BID";
        public static readonly string KEY_TAG_BLE_EVT_REC = "Tag_BLE_EvtRec";
        public static readonly string KEY_TAG_BLE_IT_FR = "Tag_BLE_ItFrames";
        public static readonly string KEY_TAG_BLE_PIR_LVL = "Tag_BLE_PirLvl";
        public static readonly string KEY_TAG_BLE_BATT_VOLTAGE_SR = "Tag_BLE_BattVoltageSr";
       

        #endregion

        #region Product line

        /// <summary>
        /// Keys for the product-line set; the class attaches only an identifier to each, with no
        /// value or type.
        /// </summary>
        public static readonly string KEY_TAG_BLE_PROD_CMD_N = "Tag_BLE_Prod_CMD_N";
        public static readonly string KEY_TAG_BLE_PROD_SN = "Tag_BLE_Prod_SN";
        public static readonly string KEY_TAG_BLE_PROD_DATE = "Tag_BLE_Prod_Date";
        public static readonly string KEY_TAG_BLE_PROD_HW = "Tag_BLE_Prod_Hw";
        public static readonly string KEY_TAG_BLE_PROD_PR = "Tag_BLE_Prod_Pr";
        public static readonly string KEY_TAG_BLE_PROD_LED = "Tag_BLE_Prod_Led";
        public static readonly string KEY_TAG_BLE_PROD_BUZZ = "Tag_BLE_Prod_Buzz";
        public static readonly string KEY_TAG_BLE_PROD_EN12830 = "Tag_BLE_Prod_En12830";

        public static readonly string KEY_TAG_BLE_PROD_PWD = "Tag_BLE_Prod_Pwd";
        public static readonly string KEY_TAG_BLE_SECURITY = "Tag_BLE_Security_Pwd";
        #endregion

        #region DataLogger

        /// <summary>
        /// Data-logger keys use the same Tag_BLE_ prefix as the other groups, so either private
        /// template's suffix can be appended to any of them.
        /// </summary>
        public static readonly string KEY_TAG_BLE_DL_REPORT_DATE = "Tag_BLE_Report_Date";
        public static readonly string KEY_TAG_BLE_DL_TARGET_TEMP_VALUE = "Tag_BLE_Target_Temp_Value";
        public static readonly string KEY_TAG_BLE_DL_MEASURED_TEMP_VALUE = "Tag_BLE_Measured_Temp_Value";
        public static readonly string KEY_TAG_BLE_DL_TARGET_MEASURED_TEMP_VALUE = "Tag_BLE_Target_Meas_Temp_Value";
        public static readonly string KEY_TAG_BLE_DL_CALIB_RESULT = "Tag_BLE_Calib_result";
        public static readonly string KEY_TAG_BLE_DL_CALIB_ENABLE = "Tag_BLE_Calib_Enable";
        public static readonly string KEY_TAG_BLE_DL_POLY_COEFF = "Tag_BLE_Poly_Coeff";
        public static readonly string KEY_TAG_BLE_DL_POLY_EXPO = "Tag_BLE_Poly_Expo";
        public static readonly string KEY_TAG_BLE_DL_POLY_EXPO_COEFF = "Tag_BLE_Poly_Expo_Coeff";
        public static readonly string KEY_TAG_BLE_DL_REPORT_DATE_CAL = "Tag_BLE_Report_Date_Cal";
        public static readonly string KEY_TAG_BLE_DL_REPORT_DATE_HOUR = "Tag_BLE_Report_Date_Hour";
        public static readonly string KEY_TAG_BLE_DL_REPORT_DATE_GMT = "Tag_BLE_Report_Date_Gmt";




        #endregion

        #region VARIOUS CONSTANTS

        /// <summary>
        /// Fixed values kept apart from the keys; nothing in this class links a value to a key, so
        /// any pairing is made by the code that reads them. Some are int and some are string, so
        /// callers must read each one with its declared type.
        /// </summary>
        public static readonly int CONST_VAL_BLE_PROD_CMD_N = 102030405;
        public static readonly int CONST_VAL_BLE_PROD_SN = 102030405;
        public static readonly string CONST_VAL_BLE_PROD_DATE = "01122018";
        public static readonly int CONST_VAL_BLE_PROD_HW = 0x13;
        public static readonly int CONST_VAL_BLE_PROD_PR = 0;
        public static readonly int CONST_VAL_BLE_PROD_LED = 0;
        public static readonly int CONST_VAL_BLE_PROD_BUZZ = 0;
        public static readonly int CONST_VAL_BLE_PROD_EN12830 = 0;
        public static readonly int CONST_VAL_BLE_PROD_PWD = 14101990;
        public static readonly string CONST_VAL_BLE_SECURITY_PWD = "123456789A";


        public static readonly string CONST_VAL_BLE_DL_CALIB_RES_DATE = "01072019";
        public static readonly int CONST_VAL_BLE_DL_CALIB_RES_STATE = 0;
        public static readonly int CONST_VAL_BLE_DL_CALIB_STATE = 0;
        public static readonly string CONST_VAL_BLE_DL_GMT = "+00:00";

        /// <summary>
        /// Adresse MAC d'un dispositif JALNOTOR
        /// </summary>
        public static readonly string CONST_PUBLIC_JALNOTOR_MAC_ADDRESS_ID = "e467dd";

        #endregion

        public static List<string> getBluetoothParamertersKeys()
        {
            List<string> bluetoothKeys = new List<string>();

            return bluetoothKeys;
        }

        public static string getLocalizedParameterName(string key)
        {
            // Sets the locale before reading so that the result follows this thread's culture. The
            // locale then stays set on the shared singleton. The key is passed on unchanged.
            LorneLinLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);

            return LorneLinLocalization.getInstance().TranslationDictionnary.get(key);
        }

        public static string getLocalizedParameterDescription(string key)
        {
            LorneLinLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);

            // After the same locale step, reads the key built from the description template.
            return LorneLinLocalization.getInstance().TranslationDictionnary.get(string.Format(KEY_DESCRIPTION, key));
        }

        public static string getLocalizedParameterConstraints(string key)
        {
            LorneLinLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);

            // Reads the key built from the constraints template; what comes back for a key the
            // dictionary does not contain depends on the dictionary's get method.
            return LorneLinLocalization.getInstance().TranslationDictionnary.get(string.Format(KEY_CONSTRAINTS, key));

        }

    }
}
