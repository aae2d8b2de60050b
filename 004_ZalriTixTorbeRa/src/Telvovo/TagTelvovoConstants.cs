/*
 * Holds the library's fixed string keys, each naming one tag setting (firmware info, radio and
 * network identifiers, sensor and datalogger timing, calibration, production data, scanner filters
 * and security), plus a few default numbers and one list of allowed values. Every member is a
 * public static readonly field, so the values are set once when the type is first used and are
 * read directly through the class name. No member holds state that changes during a run, and no
 * call order is needed.
 */
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Telvovo
{
    // cette classe permet de centraliser l'ensemble des constantes utilises dans ce lib.
    public class TagTelvovoConstants
    {
        /// <summary>
        /// The string after each name is the key itself, and callers match on that exact text.
        /// Default string equality in .NET is ordinal and case-sensitive, so changing any letter's
        /// case, such as "Firmware_version" to "Firmware_Version", produces a different key.
        /// </summary>
        public static readonly string KEY_TAG_FIRM_VERSION = "Firmware_version";
        public static readonly string KEY_TAG_APP_INFO = "Application_info";
        public static readonly string KEY_TAG_RELEASE_STATE = "Application_Release_State";
        /// <summary>
        /// Firmware and library identity keys run from here through "Version_Git_Firmware" and are
        /// grouped only by their order in the class.
        /// </summary>
        public static readonly string KEY_TAG_TELVOVO_VERSION = "TELVOVO_Lib_version";
        public static readonly string KEY_TAG_TARGET_MICROPROCESSOR = "Target_Microprocessor";
        public static readonly string KEY_TAG_VERSION_GIT_FIRMWARE = "Version_Git_Firmware";
        public static readonly string KEY_TAG_NAME = "Name";
        /// <summary>
        /// The C# field name and the key text differ here. Lookups use the string "Identifiant_WP",
        /// not the field name.
        /// </summary>
        public static readonly string KEY_TAG_ID_SYNOVIO = "Identifiant_WP";
        public static readonly string KEY_TAG_VIRTUAL_MAC_ADD = "Virtual_MAC_Address";
        /// <summary>
        /// This key and KEY_TAG_MANUFACTURER_DATA_ENABLE further down share the "MfrSpecificData"
        /// prefix in their text. Their C# field names spell it out instead.
        /// </summary>
        public static readonly string KEY_TAG_MANUFACTURER_DATA_NUM = "MfrSpecificData_Num";
        public static readonly string KEY_TAG_MAC_ADDRESS_TYPE = "MAC_Address_Type";
        public static readonly string KEY_TAG_WP_NETWORK_ADDR = "NetWork_Address";
        public static readonly string KEY_TAG_WP_NETWORK_CHANNEL = "Network_Channel";
        public static readonly string KEY_TAG_WP_NETWORK_CLASS = "Network_Class";
        /// <summary>
        /// Keep the three radio keys that start here spelled exactly as written. The prefix is
        /// "LoRa_", while KEY_TAG_LORA_TX_ACQ below uses "Lora_" and KEY_TAG_LORACLASS has no
        /// underscore at all.
        /// </summary>
        public static readonly string KEY_TAG_LORA_DEVEUI = "LoRa_DEVEUI";
        public static readonly string KEY_TAG_LORA_APPEUI = "LoRa_APPEUI";
        public static readonly string KEY_TAG_LORA_APPKEY = "LoRa_APPKEY";
        public static readonly string KEY_TAG_IBEACON_UUID = "iBeacon_UUID";
        public static readonly string KEY_TAG_IBEACON_MAJOR = "iBeacon_Major";
        public static readonly string KEY_TAG_IBEACON_MINOR = "iBeacon_Minor";
        public static readonly string KEY_TAG_EDDYSTONE_NID = "Eddystone_NID";
        public static readonly string KEY_TAG_EDDYSTONE_BID = "Eddystone_BID";
        public static readonly string KEY_TAG_ENABLE_TAG = "Enable_tag";
        public static readonly string KEY_TAG_MAIN_TX_POWER = "Main_TX_power";
        public static readonly string KEY_TAG_LORACLASS = "LoRaClass";
        public static readonly string KEY_TAG_LORA_DR_MODE = "LoRa_DRMode";
        /// <summary>
        /// The field name ends in ACQ, but the key text ends in "ACK". The text is what counts for
        /// matching.
        /// </summary>
        public static readonly string KEY_TAG_LORA_TX_ACQ = "Lora_TX_ACK";
        public static readonly string KEY_TAG_WP_ROLE = "Tag_WP_Role";
        public static readonly string KEY_TAG_QP_STORAGE_LONGSLEEP = "QP_Storage_LongSleep";
        /// <summary>
        /// The two emission-period keys differ only in their final digit. Numbered pairs like this
        /// recur for thresholds, datalog periods and scanner timing, and the digit must stay in the
        /// text.
        /// </summary>
        public static readonly string KEY_TAG_TX_EMIT_PERIOD_1 = "TX_Emit_Period_1";
        public static readonly string KEY_TAG_TX_EMIT_PERIOD_2 = "TX_Emit_Period_2";
        public static readonly string KEY_TAG_BLE_FRAME_TYPE = "BLE_Frame_type";
        public static readonly string KEY_TAG_BLE_TX_CHANNELS = "BLE_TX_Channels";
        public static readonly string KEY_TAG_EMUL_BLE_FRAME_TYPE = "Emul_Ble_Frame_Type";
        public static readonly string KEY_TAG_EMULATED_BLE_ENABLE = "Emulated_BLE_Enable";
        public static readonly string KEY_TAG_EMULATED_BLE_PERIOD = "Emulated_BLE_period";
        public static readonly string KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD = "WP_Send_BattVoltage_Period";
        public static readonly string KEY_TAG_BATT_VOLTAGE_IN_SCANRESP = "BattVoltageInSR";
        public static readonly string KEY_TAG_MANUFACTURER_DATA_ENABLE = "MfrSpecificData_enable";
        public static readonly string KEY_TAG_DATA_TRANSMIT_MODE = "Data_Transmit_Mode";
        public static readonly string KEY_TAG_EVENT_TX = "Event_TX_timeMs";
        /// <summary>
        /// This field name reads SENSEOR, while its partner on the next line reads SENSOR. Both key
        /// strings end in "DT1" and "DT2", so renaming the fields leaves matching unaffected.
        /// </summary>
        public static readonly string KEY_TAG_SENSEOR_EDGE_DETECT_01 = "SensorEdgeDetectDT1";
        public static readonly string KEY_TAG_SENSOR_EDGE_DETECT_02 = "SensorEdgeDetectDT2";
        public static readonly string KEY_TAG_DT_SENSOR_INFO_DETECT = "DT_SensorInfoDetect";
        public static readonly string KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER = "NullPayloadFrames_Number";
        public static readonly string KEY_TAG_DTM_TIMER_COUNTER_ENABLE = "DTM_Timer_Counter_Enable";
        public static readonly string KEY_TAG_DTM_TIMER_DATALOG_MIN_PERIOD = "DTM_Timer_Datalog_Minimum_Period";
        public static readonly string KEY_TAG_SENSOR_FORMAT = "Sensor_format";
        public static readonly string KEY_TAG_NUM_USED_SENSOR = "Nb_used_sensor";
        public static readonly string KEY_TAG_SIMULTANEOUS_SENSOR_CFG = "Simultaneous_Sensor_Configuration";
        public static readonly string KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS = "Sensor_measurement_period";
        /// <summary>
        /// Each threshold key names one slot, "Sensor_threshold_1" or "Sensor_threshold_2". Nothing
        /// in this class limits how many thresholds a value may describe.
        /// </summary>
        public static readonly string KEY_TAG_SENSOR_THRESHOLD_01 = "Sensor_threshold_1";
        public static readonly string KEY_TAG_SENSOR_THRESHOLD_02 = "Sensor_threshold_2";
        public static readonly string KEY_TAG_SENSOR_DATALOG_ENABLE = "Sensor_Datalog_Enable";
        public static readonly string KEY_TAG_SENSOR_DATALOG_PERIOD_MS = "Sensor_datalogperiod";
        public static readonly string KEY_TAG_SENSOR_GPS_REQUEST_ONLY = "Sensor_Gps_Request_Only";
        public static readonly string KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS = "Sensor_Datalog_Period_2";
        public static readonly string KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS = "Sensor_Measurement_Period_2";
        public static readonly string KEY_TAG_BINARYSENSOR_HOLD_ENABLE = "Binary_Sensor_Hold_Enable";
        public static readonly string KEY_TAG_BINARYSENSOR_HOLD_DURATION_MS = "Binary_Sensor_Hold_Duration_Ms";
        public static readonly string KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_ENABLE = "Binary_Sensor_Minimal_Signal_Enable";
        public static readonly string KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS = "Binary_Sensor_Minimal_Signal_Duration_Ms";
        public static readonly string KEY_TAG_SENSOR_AVERAGE_DEPTH = "Sensor_Average_Depth";
        public static readonly string KEY_TAG_QP_ENABLE_ACC = "QP_EnableAcc";
        public static readonly string KEY_TAG_ACC_LATENCY = "AccLatency";
        public static readonly string KEY_TAG_MAG_LATENCY = "MagLatency";
        public static readonly string KEY_TAG_PIR_SENSITIVITY_LEVEL = "PIR_sensitivity_level";
        public static readonly string KEY_TAG_TD_RANGE_MODE = "TD_Range_mode";
        public static readonly string KEY_TAG_DOT_RSSI_LEVEL = "DOT_RSSI_Level";
        public static readonly string KEY_TAG_DOT_ACTIVATION_DELAY = "DOT_Activation_Delay";
        public static readonly string KEY_TAG_DOT_DISABLE_DELAY = "DOT_Disable_Delay";
        public static readonly string KEY_TAG_DOT_RESET_TIME = "DOT_Reset_Time";
        public static readonly string KEY_TAG_CALIBRATION_T_ENABLE = "Calibration_T_enable";
        /// <summary>
        /// The key text mixes French ("Nb_valeurs_de_poly") with the English field name. Compare
        /// against the string exactly as written.
        /// </summary>
        public static readonly string KEY_TAG_CALIBRATION_T_POLY_NUM = "Calibration_T_Nb_valeurs_de_poly";
        /// <summary>
        /// The coefficient key and the exponent key on the next line are separate strings. Any
        /// pairing between the values stored under them is not expressed in this class.
        /// </summary>
        public static readonly string KEY_TAG_CALIBRATION_T_POLY_COEF = "Calibration_T_Coef_de_poly";
        public static readonly string KEY_TAG_CALIBRATION_T_POLY_EXPO = "Calibration_T_Exposants_de_poly";
        /// <summary>
        /// The six keys starting here all share the "EN12830_" prefix. Five of them continue
        /// "EN12830_Value_report_", and this first one instead reads "EN12830_Calib_T_Date".
        /// </summary>
        public static readonly string KEY_TAG_EN12830_CALIB_DATE = "EN12830_Calib_T_Date";
        public static readonly string KEY_TAG_EN12830_REPORT_DATE = "EN12830_Value_report_Date";
        public static readonly string KEY_TAG_EN12830_REPORT_NUM_VALUES = "EN12830_Value_report_number_of_values";
        public static readonly string KEY_TAG_EN12830_REPORT_TARGET_VALUES = "EN12830_Value_report_target_values";
        public static readonly string KEY_TAG_EN12830_REPORT_MEAS_VALUES = "EN12830_Value_report_measured_values";
        public static readonly string KEY_TAG_EN12830_REPORT_REPORT_RESULT = "EN12830_Value_report_Report_result";
        public static readonly string KEY_TAG_CALIBRATION_RH_ENABLE = "Calibration_Rh_Enable";
        public static readonly string KEY_TAG_CALIBRATION_RH_COEF_POLY  = "Calibration_Rh_Coef_Poly";
        public static readonly string KEY_TAG_CALIBRATION_RH_EXPO_POLY  = "Calibration_Rh_Expo_Poly";
        public static readonly string KEY_TAG_FAST_CONNECT_AFTER_NFC_TIME = "FastConnectAfterNfcTime";
        /// <summary>
        /// The casing here differs from the key above it. The text is "FastconnectafterNfcEnable"
        /// with lowercase "c" and "a", while the other reads "FastConnectAfterNfcTime". An ordinal
        /// comparison treats these prefixes as different.
        /// </summary>
        public static readonly string KEY_TAG_FAST_CONNECT_AFTER_NFC_ENABLE = "FastconnectafterNfcEnable";
        public static readonly string KEY_TAG_WP_COMMAND_ID = "WP_Command_Id";
        public static readonly string KEY_TAG_PRODUCTION_SERIAL_NUMBER = "Production_Serial_Number";
        public static readonly string KEY_TAG_PRODUCTION_COMMAND_NUMBER = "Production_Command_Number";
        public static readonly string KEY_TAG_PRODUCTION_MANUFECTURING_DATE = "Production_Manufacturing_date";
        public static readonly string KEY_TAG_PRODUCTION_LED_PRESENT = "Production_Presence_LED";
        public static readonly string KEY_TAG_PRODUCTION_BUZZER_PRESENT = "Production_Presence_Buzzer";
        public static readonly string KEY_TAG_PRODUCTION_BOARD_SENSOR_DETECTION = "Production_BoardSensorsDetection";
        public static readonly string KEY_TAG_PRODUCTION_DIAG_FLAGS = "Production_DiagnosticsFlags";
        public static readonly string KEY_TAG_PRODUCTION_PRODUCT_RANGE = "Production_Product_Range";
        public static readonly string KEY_TAG_PRODUCTION_DATALOGGER_BLOC_SIZE = "Production_Datalogger_Bloc_Size";
        public static readonly string KEY_TAG_PRODUCTION_COLD_CHAIN_MODE = "Production_Cold_Chain_Mode";
        public static readonly string KEY_TAG_PRODUCTION_MINI_DATALOGGER_SIZE = "Production_Mini_Datalogger_Size";
        public static readonly string KEY_TAG_SCANNER_ON_REQUEST = "Scanner_On_Request";
        public static readonly string KEY_TAG_SCANNER_DURATION_MS = "Scanner_Duration_Ms";
        public static readonly string KEY_TAG_SCANNER_FILTER_TYPE = "Scanner_Filter_Type";
        public static readonly string KEY_TAG_SCANNER_CIN_VALUE = "Scanner_Cin_Value";
        public static readonly string KEY_TAG_SCANNER_NB_USED_MAC_ADDRESS = "Scanner_Nb_Used_Mac_Address";
        /// <summary>
        /// There are nine numbered filter keys, "_01" through "_09", with two-digit suffixes.
        /// Building a key as "Scanner_Filter_Mac_" plus i.ToString("D2") for i from 1 to 9
        /// reproduces them exactly. A suffix of "_1" would not match.
        /// </summary>
        public static readonly string KEY_TAG_SCANNER_FILTER_MAC_01 = "Scanner_Filter_Mac_01";
        public static readonly string KEY_TAG_SCANNER_FILTER_MAC_02 = "Scanner_Filter_Mac_02";
        public static readonly string KEY_TAG_SCANNER_FILTER_MAC_03 = "Scanner_Filter_Mac_03";
        public static readonly string KEY_TAG_SCANNER_FILTER_MAC_04 = "Scanner_Filter_Mac_04";
        public static readonly string KEY_TAG_SCANNER_FILTER_MAC_05 = "Scanner_Filter_Mac_05";
        public static readonly string KEY_TAG_SCANNER_FILTER_MAC_06 = "Scanner_Filter_Mac_06";
        public static readonly string KEY_TAG_SCANNER_FILTER_MAC_07 = "Scanner_Filter_Mac_07";
        public static readonly string KEY_TAG_SCANNER_FILTER_MAC_08 = "Scanner_Filter_Mac_08";
        public static readonly string KEY_TAG_SCANNER_FILTER_MAC_09 = "Scanner_Filter_Mac_09";
        public static readonly string KEY_TAG_SCANNER_SECOND_FILTER = "Scanner_Second_Filter";
        public static readonly string KEY_TAG_SCANNER_PERIOD_MS = "Scanner_Period_Ms";
        public static readonly string KEY_TAG_LED_ALARM_TIMEOUT = "LED_Alarm_Timeout";
        public static readonly string KEY_TAG_LED_ALARM_BLINK_PERIOD = "LED_Alarm_Blink_Period";
        public static readonly string KEY_TAG_LED_ALARM_TOTAL_TIME  = "LED_Alarm_Total_Time";
        public static readonly string KEY_TAG_AT_BUILDING = "AT_Building";
        public static readonly string KEY_TAG_AT_FLOOR = "AT_Floor";
        public static readonly string KEY_TAG_SCANNER_DURATION_MS_2 = "Scanner_Duration_Ms_2";
        public static readonly string KEY_TAG_SCANNER_PERIOD_MS_2 = "Scanner_Period_Ms_2";
        public static readonly string KEY_TAG_SCAN_HOLD_DURATION_AFTER_EVENT = "Scan_Hold_Duration_After_Event";
        public static readonly string KEY_TAG_AT_BEACON_TYPE = "AT_Beacon_Type";
        /// <summary>
        /// The security-related entries from here to KEY_TAG_SECURITY_MODE are key names only. No
        /// key material or password value is stored in this class.
        /// </summary>
        public static readonly string KEY_TAG_NFC_FIRM_PASSWORD = "NFC_Firmware_Password";
        public static readonly string KEY_TAG_SECURITY_PASSWORD_BLE = "Security_Password_BLE";
        public static readonly string KEY_TAG_SECURITY_PASSWORD_BLE_LVL1 = "Security_Password_BLE_LVL1";
        public static readonly string KEY_TAG_SECURITY_PASSWORD_BLE_LVL2 = "Security_Password_BLE_LVL2";
        public static readonly string KEY_TAG_SECURITY_PASSWORD_BLE_LVL3 = "Security_Password_BLE_LVL3";
        public static readonly string KEY_TAG_SECURITY_AES_ECB_128 = "AES_ECB_128_bits_key";
        public static readonly string KEY_TAG_SECURITY_AES_ECB_128_2 = "AES_ECB_128_bits_key_2";
        public static readonly string KEY_TAG_SECURITY_MODE = "Security_Mode";
        public static readonly string KEY_TAG_SUPER_USER_AUTHENTICATE = "SuperUser_Authentication";
        public static readonly string KEY_TAG_PASSWORD_AUTHENTICATION = "MDP_Authentification";
        /// <summary>
        /// This is the last key string. The fields after it hold values rather than key names.
        /// </summary>
        public static readonly string KEY_TAG_CUSTOM_FRAME = "Trame_custom";

        /// <summary>
        /// The value 102030405 is below int.MaxValue (2,147,483,647), so it fits the int type used
        /// here. The next field holds the same number.
        /// </summary>
        public static readonly int CONST_TAG_PRODUCTION_COMMAND_NUMBER = 102030405;
        public static readonly int CONST_TAG_PRODUCTION_SERIAL_NUMBER = 102030405;
        /// <summary>
        /// This is a three-element byte array {20, 1, 1}. Readonly fixes only the array reference,
        /// so code that writes an element, for example CONST_TAG_PRODUCTION_MANUFECTURING_DATE[0] =
        /// 21, changes the value every reader sees.
        /// </summary>
        public static readonly byte[] CONST_TAG_PRODUCTION_MANUFECTURING_DATE = { 20, 1, 1 };
        /// <summary>
        /// This zero and the other zero-valued int fields below are ordinary numbers. Which meaning
        /// a zero has for each setting is not defined in this class.
        /// </summary>
        public static readonly int CONST_TAG_PRODUCTION_PRODUCT_RANGE = 0;
        public static readonly int CONST_TAG_PRODUCTION_LED_PRESENT = 0;
        public static readonly int CONST_TAG_PRODUCTION_BUZZER_PRESENT = 0;
        /// <summary>
        /// This field's name lacks the TAG_ segment used by most other defaults, but it still reads
        /// as the value counterpart of KEY_TAG_FAST_CONNECT_AFTER_NFC_ENABLE. Only the names
        /// connect the two.
        /// </summary>
        public static readonly int CONST_FAST_CONNECT_AFTER_NFC_ENABLE = 0;
        /// <summary>
        /// The number 20 carries no unit in this class. The key it sits beside by name,
        /// "FastConnectAfterNfcTime", carries no unit either.
        /// </summary>
        public static readonly int CONST_FAST_CONNECT_AFTER_NFC_TIME = 20;
        public static readonly int CONST_TAG_EN12830_REPORT_REPORT_RESULT = 0;
        /// <summary>
        /// This constant has no matching KEY_TAG field in this class. Its name uses a CONST_VAL_
        /// prefix instead.
        /// </summary>
        public static readonly int CONST_VAL_BLE_DL_CALIB_STATE = 0;

        /// <summary>
        /// The values 100 and, on the next line, 32 are plain ints. Their names echo the
        /// "Production_Datalogger_Bloc_Size" and "Production_Mini_Datalogger_Size" keys above, but
        /// no code here links a key to its value.
        /// </summary>
        public static readonly int CONST_DATALOGGER_BLOC_SIZE = 100;
        public static readonly int CONST_MINI_DATALOGGER_SIZE = 32;
        /// <summary>
        /// The list holds four boxed Int32 values, 0, 1, 2 and 3, typed as object. Contains(1)
        /// finds a match through Int32.Equals, but Contains((byte)1) returns false because a boxed
        /// byte never equals a boxed int. Readonly fixes only the list reference, so Add or Remove
        /// calls change it for every caller.
        /// </summary>
        public static readonly List<object> CONST_MAC_ADDRESS_TYPE_ITEMS = new List<object>() { 0, 1, 2, 3 };
    }
}
