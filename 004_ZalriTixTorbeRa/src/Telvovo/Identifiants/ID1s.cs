/*
 * Maps the two-byte codes of ID1 tags to readable descriptions and builds Tag objects for them.
 * Each code is a public int constant paired with a display string, and the private constructor
 * adds every pair to one dictionary, reached through a shared instance that getInstance creates on
 * first use. isID1 and getIdDescription answer membership and naming from that dictionary. The two
 * get overloads build a Tag either from raw bytes or from an integer code, setting the
 * description, a length of 2 and the level. A code that has a TAG_ constant but no Add call in the
 * constructor counts as unknown everywhere in this class.
 */
using System.Collections.Generic;
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Telvovo.Syntax;


namespace ZalriTix.TorbeRa.Telvovo.Identifiants
{
    /// <summary>
    /// Holds a single registry, built once. Callers reach it through getInstance because the
    /// constructor is private. Every registered code lies between 0x1001 and 0x1F00, so each fits
    /// in a signed 16-bit value. get(int) relies on that when it casts the code to short.
    /// </summary>
    public class ID1s
    {
        #region Atttributs
        /// <summary>
        /// Codes are spaced in blocks, and this block runs from 0x1001 to 0x1006. Values left
        /// between blocks, such as 0x1007 to 0x100F, are never registered. isID1 returns false for
        /// them, and getIdDescription returns STR_THIS_ID_DOESNOT_EXIST.
        /// </summary>
        public static readonly int TAG_FIRM_VERSION = 0x1001;
        public static readonly int TAG_APP_INFO = 0x1002;
        public static readonly int TAG_RELEASE_STATE = 0x1003;
        public static readonly int TAG_TELVOVO_VERSION = 0x1004;
        public static readonly int TAG_TARGET_MICROPROCESSOR = 0x1005;
        public static readonly int TAG_VERSION_GIT_FIRM = 0x1006;
        /// <summary>
        /// The next block runs from 0x1010 to 0x1014. Codes 0x1015 to 0x101F are left unregistered.
        /// </summary>
        public static readonly int TAG_NAME = 0x1010;
        public static readonly int TAG_ID_SYNOVIO = 0x1011;
        public static readonly int TAG_VIRTUAL_MAC_ADD = 0x1012;
        public static readonly int TAG_MANUFACTURER_DATA_NUM = 0x1013;
        public static readonly int TAG_MAC_ADDRESS_TYPE = 0x1014;
        /// <summary>
        /// This block runs from 0x1020 through 0x102A with no gap. The hex letters continue the
        /// run, so TAG_EDDYSTONE_BID is 0x102A = 4138.
        /// </summary>
        public static readonly int TAG_WP_NETWORK_ADDR = 0x1020;
        public static readonly int TAG_WP_NETWORK_CHANNEL = 0x1021;
        public static readonly int TAG_WP_NETWORK_CLASS = 0x1022;
        public static readonly int TAG_LORA_DEVEUI = 0x1023;
        public static readonly int TAG_LORA_APPEUI = 0x1024;
        public static readonly int TAG_LORA_APPKEY = 0x1025;
        public static readonly int TAG_IBEACON_UUID = 0x1026;
        public static readonly int TAG_IBEACON_MAJOR = 0x1027;
        public static readonly int TAG_IBEACON_MINOR = 0x1028;
        public static readonly int TAG_EDDYSTONE_NID = 0x1029;
        public static readonly int TAG_EDDYSTONE_BID = 0x102A;
        /// <summary>
        /// This block starts at 0x1030. 0x103B is skipped between TAG_BLE_TX_CHANNELS (0x103A) and
        /// TAG_EMUL_BLE_FRAME_TYPE (0x103C), so looking up 0x103B yields the unknown description.
        /// </summary>
        public static readonly int TAG_ENABLE_TAG = 0x1030;
        public static readonly int TAG_MAIN_TX_POWER = 0x1031;
        public static readonly int TAG_LORACLASS = 0x1032;
        public static readonly int TAG_LORA_DR_MODE = 0x1033;
        public static readonly int TAG_LORA_TX_ACQ = 0x1034;
        public static readonly int TAG_WP_ROLE = 0x1035;
        public static readonly int TAG_QP_STORAGE_LONGSLEEP = 0x1036;
        public static readonly int TAG_TX_EMIT_PERIOD_1 = 0x1037;
        public static readonly int TAG_TX_EMIT_PERIOD_2 = 0x1038;
        public static readonly int TAG_BLE_FRAME_TYPE = 0x1039;
        public static readonly int TAG_BLE_TX_CHANNELS = 0x103A;
        public static readonly int TAG_EMUL_BLE_FRAME_TYPE = 0x103C;
        public static readonly int TAG_EMULATED_BLE_ENABLE = 0x103D;
        public static readonly int TAG_EMULATED_BLE_PERIOD = 0x103E;
        /// <summary>
        /// 0x1041 is skipped between this code and the next one (0x1042), so it is not an ID1 code.
        /// </summary>
        public static readonly int TAG_WP_BATT_VOLTAGE_PERIOD = 0x1040;
        public static readonly int TAG_BATT_VOLTAGE_IN_SCANRESP = 0x1042;
        public static readonly int TAG_MANUFACTURER_DATA_ENABLE = 0x1043;
        public static readonly int TAG_DATA_TRANSMIT_MODE = 0x1044;
        public static readonly int TAG_EVENT_TX = 0x1045;
        public static readonly int TAG_SENSOR_EDGE_DETECT_01 = 0x1046;
        public static readonly int TAG_SENSOR_EDGE_DETECT_02 = 0x1047;
        public static readonly int TAG_DT_SENSOR_INFO_DETECT = 0x1048;
        public static readonly int TAG_NULL_PAYLOAD_FRAME_NUMBER = 0x1049;
        /// <summary>
        /// 0x104A and 0x104B end this run. 0x104C to 0x104F stay unregistered before the sensor
        /// block at 0x1050.
        /// </summary>
        public static readonly int TAG_DTM_TIMER_COUNTER_ENABLE = 0x104A;
        public static readonly int TAG_DTM_TIMER_DATALOG_MIN_PERIOD = 0x104B;
        /// <summary>
        /// The sensor block runs from 0x1050 to 0x105F. The constants after the blank line continue
        /// the same run at 0x105B, so the gap in the source does not mean a gap in codes.
        /// </summary>
        public static readonly int TAG_SENSOR_FORMAT = 0x1050;
        public static readonly int TAG_NUM_USED_SENSOR = 0x1051;
        public static readonly int TAG_SIMULTANEOUS_SENSOR_CFG = 0x1052;
        public static readonly int TAG_SENSOR_MEASUREMENT_PERIOD_MS = 0x1053;
        public static readonly int TAG_SENSOR_THRESHOLD_01 = 0x1054;
        public static readonly int TAG_SENSOR_THRESHOLD_02 = 0x1055;
        public static readonly int TAG_SENSOR_DATALOG_ENABLE = 0x1056;
        public static readonly int TAG_SENSOR_DATALOG_PERIOD_MS = 0x1057;
        public static readonly int TAG_SENSOR_GPS_REQUEST_ONLY = 0x1058;
        public static readonly int TAG_SENSOR_DATALOG_PERIOD_2_MS = 0x1059;
        public static readonly int TAG_SENSOR_MEASUREMENT_PERIOD_2_MS = 0x105A;


        /// <summary>
        /// These continue the 0x1050 block, from 0x105B up to TAG_SENSOR_AVERAGE_DEPTH at 0x105F.
        /// </summary>
        public static readonly int TAG_BINARYSENSOR_HOLD_ENABLE = 0x105B;
        public static readonly int TAG_BINARYSENSOR_HOLD_DURATION_MS = 0x105C;
        public static readonly int TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_ENABLE = 0x105D;
        public static readonly int TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS = 0x105E;
        public static readonly int TAG_SENSOR_AVERAGE_DEPTH = 0x105F;
        /// <summary>
        /// Codes 0x1060 to 0x1068 follow with no gap. 0x1069 to 0x106F are unregistered.
        /// </summary>
        public static readonly int TAG_QP_ENABLE_ACC = 0x1060;
        public static readonly int TAG_ACC_LATENCY = 0x1061;
        public static readonly int TAG_MAG_LATENCY = 0x1062;
        public static readonly int TAG_PIR_SENSITIVITY_LEVEL = 0x1063;
        public static readonly int TAG_TD_RANGE_MODE = 0x1064;
        public static readonly int TAG_DOT_RSSI_LEVEL = 0x1065;
        public static readonly int TAG_DOT_ACTIVATION_DELAY = 0x1066;
        public static readonly int TAG_DOT_DISABLE_DELAY = 0x1067;
        public static readonly int TAG_DOT_RESET_TIME = 0x1068;

        /// <summary>
        /// Temperature calibration uses 0x1070 to 0x1073. The enable flag comes first, then the
        /// count, the coefficients and the exponents.
        /// </summary>
        public static readonly int TAG_CALIBRATION_T_ENABLE = 0x1070;
        public static readonly int TAG_CALIBRATION_T_POLY_NUM = 0x1071;
        public static readonly int TAG_CALIBRATION_T_POLY_COEF = 0x1072;
        public static readonly int TAG_CALIBRATION_T_POLY_EXPO = 0x1073;

        /// <summary>
        /// The EN12830 codes (0x1074 to 0x1079) sit between the temperature and RH calibration
        /// codes. Blocks here are not aligned on multiples of 0x10.
        /// </summary>
        public static readonly int TAG_EN12830_CALIB_DATE = 0x1074;
        public static readonly int TAG_EN12830_REPORT_DATE = 0x1075;
        public static readonly int TAG_EN12830_REPORT_NUM_VALUES = 0x1076;
        public static readonly int TAG_EN12830_REPORT_TARGET_VALUES = 0x1077;
        public static readonly int TAG_EN12830_REPORT_MEAS_VALUES = 0x1078;
        public static readonly int TAG_EN12830_REPORT_REPORT_RESULT = 0x1079;

        /// <summary>
        /// RH calibration takes 0x107A to 0x107C. 0x107D to 0x107F stay unregistered.
        /// </summary>
        public static readonly int TAG_CALIBRATION_RH_ENABLE = 0x107A;
        public static readonly int TAG_CALIBRATION_RH_COEF_POLY = 0x107B;
        public static readonly int TAG_CALIBRATION_RH_EXPO_POLY = 0x107C;


        /// <summary>
        /// 0x1080 and 0x1081 pair a time value with its enable flag.
        /// </summary>
        public static readonly int TAG_FAST_CONNECT_AFTER_NFC_TIME = 0x1080;
        public static readonly int TAG_FAST_CONNECT_AFTER_NFC_ENABLE = 0x1081;

        /// <summary>
        /// These three codes (0x1082 to 0x1084) directly follow the NFC pair, with no gap.
        /// </summary>
        public static readonly int TAG_PRODUCTION_DATALOGGER_BLOC_SIZE = 0x1082;
        public static readonly int TAG_PRODUCTION_COLD_CHAIN_MODE = 0x1083;
        public static readonly int TAG_PRODUCTION_MINI_DATALOGGER_SIZE = 0x1084;

        /// <summary>
        /// 0x1085 stands alone. 0x1086 to 0x108F are unregistered.
        /// </summary>
        public static readonly int TAG_COMMAND_ID = 0x1085;

        /// <summary>
        /// Production values take 0x1090 to 0x1097. 0x1098 to 0x109F are unregistered.
        /// </summary>
        public static readonly int TAG_PRODUCTION_SERIAL_NUMBER = 0x1090;
        public static readonly int TAG_PRODUCTION_COMMAND_NUMBER = 0x1091;
        public static readonly int TAG_PRODUCTION_MANUFECTURING_DATE = 0x1092;
        public static readonly int TAG_PRODUCTION_LED_PRESENT = 0x1093;
        public static readonly int TAG_PRODUCTION_BUZZER_PRESENT = 0x1094;
        public static readonly int TAG_PRODUCTION_BOARD_SENSOR_DETECTION = 0x1095;
        public static readonly int TAG_PRODUCTION_DIAG_FLAGS = 0x1096;
        public static readonly int TAG_PRODUCTION_PRODUCT_RANGE = 0x1097;

        /// <summary>
        /// The scanner block fills 0x10A0 to 0x10AF completely. The nine filter MAC codes are
        /// consecutive, so filter MAC n is 0x10A4 + n: for n = 1 that gives 0x10A5, and for n = 9
        /// it gives 0x10AD.
        /// </summary>
        public static readonly int TAG_SCANNER_ON_REQUEST = 0x10A0;
        public static readonly int TAG_SCANNER_DURATION_MS = 0x10A1;
        public static readonly int TAG_SCANNER_FILTER_TYPE = 0x10A2;
        public static readonly int TAG_SCANNER_CIN_VALUE = 0x10A3;
        public static readonly int TAG_SCANNER_NB_USED_MAC_ADDRESS = 0x10A4;
        public static readonly int TAG_SCANNER_FILTER_MAC_01 = 0x10A5;
        public static readonly int TAG_SCANNER_FILTER_MAC_02 = 0x10A6;
        public static readonly int TAG_SCANNER_FILTER_MAC_03 = 0x10A7;
        public static readonly int TAG_SCANNER_FILTER_MAC_04 = 0x10A8;
        public static readonly int TAG_SCANNER_FILTER_MAC_05 = 0x10A9;
        public static readonly int TAG_SCANNER_FILTER_MAC_06 = 0x10AA;
        public static readonly int TAG_SCANNER_FILTER_MAC_07 = 0x10AB;
        public static readonly int TAG_SCANNER_FILTER_MAC_08 = 0x10AC;
        public static readonly int TAG_SCANNER_FILTER_MAC_09 = 0x10AD;
        public static readonly int TAG_SCANNER_SECOND_FILTER = 0x10AE;
        public static readonly int TAG_SCANNER_PERIOD_MS = 0x10AF;

        /// <summary>
        /// 0x10B0 to 0x10B2 continue right after the scanner period at 0x10AF.
        /// </summary>
        public static readonly int TAG_LED_ALARM_TIMEOUT = 0x10B0;
        public static readonly int TAG_LED_ALARM_BLINK_PERIOD = 0x10B1;
        public static readonly int TAG_LED_ALARM_TOTAL_TIME = 0x10B2;

        /// <summary>
        /// 0x10B3 to 0x10B5 follow the LED alarm codes with no gap.
        /// </summary>
        public static readonly int TAG_AT_BUILDING = 0x10B3;
        public static readonly int TAG_AT_FLOOR = 0x10B4;
        public static readonly int TAG_AT_BEACON_TYPE = 0x10B5;

        /// <summary>
        /// These scanner codes (0x10B6 to 0x10B8) come after the LED and building codes, not next
        /// to the first scanner block. 0x10B9 to 0x10DF stay unregistered.
        /// </summary>
        public static readonly int TAG_SCANNER_DURATION_MS_2 = 0x10B6;
        public static readonly int TAG_SCANNER_PERIOD_MS_2 = 0x10B7;
        public static readonly int TAG_SCAN_HOLD_DURATION_AFTER_EVENT = 0x10B8;

        /// <summary>
        /// Security codes start at 0x10E0.
        /// </summary>
        public static readonly int TAG_NFC_FIRM_PASSWORD = 0x10E0;
        public static readonly int TAG_SECURITY_PASSWORD_BLE_LV2 = 0x10E1;
        public static readonly int TAG_SECURITY_AES_ECB_128 = 0x10E2;

        /// <summary>
        /// These codes are appended after 0x10E2, so the level 1 password (0x10E3) has a higher
        /// code than the level 2 password (0x10E1).
        /// </summary>
        public static readonly int TAG_SECURITY_PASSWORD_BLE_LV1 = 0x10E3;
        public static readonly int TAG_SECURITY_PASSWORD_BLE_LV3 = 0x10E4;
        public static readonly int TAG_SECURITY_AES_ECB_128_2 = 0x10E5;
        public static readonly int TAG_SECURITY_SECURITY_MODE = 0x10E6;

        /// <summary>
        /// 0x10E7 to 0x10ED are unregistered. These two take 0x10EE and 0x10EF.
        /// </summary>
        public static readonly int TAG_SUPER_USER_AUTHENTICATE = 0x10EE;
        public static readonly int TAG_PASSWORD_AUTHENTICATION = 0x10EF;

        /// <summary>
        /// This is the highest registered code. Everything from 0x10F0 to 0x1EFF, and above 0x1F00,
        /// is unknown to this class.
        /// </summary>
        public static readonly int TAG_CUSTOM_FRAME = 0x1F00;

        // Strings : description of tags
        public static readonly string STR_TAG_FIRM_VERSION = "Firmware version";
        /// <summary>
        /// Each STR_ value is the exact text getIdDescription returns for its code, and both get
        /// overloads copy it into Tag.friendlyname. A string is paired with a code only by the Add
        /// call in the constructor, not by matching names.
        /// </summary>
        public static readonly string STR_TAG_APP_INFO = "Application info";
        public static readonly string STR_TAG_RELEASE_STATE = "Application Release State";
        public static readonly string STR_TAG_TELVOVO_VERSION = "TELVOVO Lib version";
        public static readonly string STR_TAG_TARGET_MICROPROCESSOR = "Target Microprocessor";
        public static readonly string STR_TAG_VERSION_GIT_FIRM = "Firmware Git Code Version";
        public static readonly string STR_TAG_NAME = "Name";
        public static readonly string STR_TAG_ID_SYNOVIO = "Identifiant WP";
        public static readonly string STR_TAG_VIRTUAL_MAC_ADD = "Virtual MAC Address";
        public static readonly string STR_TAG_MANUFACTURER_DATA_NUM = "MfrSpecificData Num";
        public static readonly string STR_TAG_MAC_ADDRESS_TYPE = "Mac Address type";
        public static readonly string STR_TAG_WP_NETWORK_ADDR = "NetWork Address";
        public static readonly string STR_TAG_WP_NETWORK_CHANNEL = "Network Channel";
        public static readonly string STR_TAG_WP_NETWORK_CLASS = "Network Class";
        public static readonly string STR_TAG_LORA_DEVEUI = "LoRa DEVEUI";
        public static readonly string STR_TAG_LORA_APPEUI = "LoRa APPEUI";
        public static readonly string STR_TAG_LORA_APPKEY = "LoRa APPKEY";
        public static readonly string STR_TAG_IBEACON_UUID = "iBeacon UUID";
        public static readonly string STR_TAG_IBEACON_MAJOR = "iBeacon Major";
        public static readonly string STR_TAG_IBEACON_MINOR = "iBeacon Minor";
        public static readonly string STR_TAG_EDDYSTONE_NID = "Eddystone NID";
        public static readonly string STR_TAG_EDDYSTONE_BID = "Eddystone BID";
        public static readonly string STR_TAG_ENABLE_TAG = "Enable tag";
        public static readonly string STR_TAG_MAIN_TX_POWER = "Main TX power";
        public static readonly string STR_TAG_LORACLASS = "LoRaClass";
        public static readonly string STR_TAG_LORA_DR_MODE = "LoRa DRMode";
        public static readonly string STR_TAG_LORA_TX_ACQ = "Lora TX ACK";
        public static readonly string STR_TAG_WP_ROLE = "Tag WP Role";
        public static readonly string STR_TAG_QP_STORAGE_LONGSLEEP = "QP Storage LongSleep";
        public static readonly string STR_TAG_TX_EMIT_PERIOD_1 = "TX Emit Period 1 (ms)";
        public static readonly string STR_TAG_TX_EMIT_PERIOD_2 = "TX Emit Period 2 (ms)";
        public static readonly string STR_TAG_BLE_FRAME_TYPE = "BLE Frame type";
        public static readonly string STR_TAG_BLE_TX_CHANNELS = "BLE TX Channels";
        public static readonly string STR_TAG_EMUL_BLE_FRAME_TYPE = "Emul BLE Frame type";
        public static readonly string STR_TAG_EMULATED_BLE_ENABLE = "Emulated BLE Enable";
        public static readonly string STR_TAG_EMULATED_BLE_PERIOD = "Emulated BLE period";
        public static readonly string STR_TAG_WP_BATT_VOLTAGE_PERIOD = "BattVoltage period";
        public static readonly string STR_TAG_BATT_VOLTAGE_IN_SCANRESP = "BattVoltageInSR";
        public static readonly string STR_TAG_MANUFACTURER_DATA_ENABLE = "MfrSpecificData enable";
        /// <summary>
        /// Some descriptions mix English and French words. They are returned unchanged, so any code
        /// that matches on this text must use it exactly as written.
        /// </summary>
        public static readonly string STR_TAG_DATA_TRANSMIT_MODE = "Data Transmit Mode(ex - Mode d'intelligence contextuelle)";
        public static readonly string STR_TAG_EVENT_TX = "Event TX timeMs(temps d'envoi mode DT1)";
        /// <summary>
        /// This field's name is spelled differently from the TAG_SENSOR_EDGE_DETECT_01 constant it
        /// is paired with. The constructor refers to it by this spelling, so a rename must update
        /// both places.
        /// </summary>
        public static readonly string STR_TAG_SENSEOR_EDGE_DETECT_01 = "SensorEdgeDetectDT1 (sens de dépasst seuil pour DT1)";
        public static readonly string STR_TAG_SENSOR_EDGE_DETECT_02 = "SensorEdgeDetectDT2(sens de dépasst seuil pour DT2)";
        public static readonly string STR_TAG_DT_SENSOR_INFO_DETECT = "DT_SensorInfoDetect";
        public static readonly string STR_TAG_NULL_PAYLOAD_FRAME_NUMBER = "NullPayloadFrames Number";
        public static readonly string STR_TAG_DTM_TIMER_COUNTER_ENABLE = "DTM Timer Counter Enable";
        public static readonly string STR_TAG_DTM_TIMER_DATALOG_MIN_PERIOD = "DTM Timer Datalog Min Period";
        public static readonly string STR_TAG_SENSOR_FORMAT = "Sensor format";
        public static readonly string STR_TAG_NUM_USED_SENSOR = "Nb used sensor";
        public static readonly string STR_TAG_SIMULTANEOUS_SENSOR_CFG = "Simultaneous Sensor Configuration";
        public static readonly string STR_TAG_SENSOR_MEASUREMENT_PERIOD_MS = "Sensor measurement period(ms)";
        public static readonly string STR_TAG_SENSOR_THRESHOLD_01 = "Sensor threshold 1";
        public static readonly string STR_TAG_SENSOR_THRESHOLD_02 = "Sensor threshold 2";
        public static readonly string STR_TAG_SENSOR_DATALOG_ENABLE = "Sensor Datalog Enable";
        /// <summary>
        /// The string ends with a tab character, and that tab is part of the returned description.
        /// </summary>
        public static readonly string STR_TAG_SENSOR_DATALOG_PERIOD_MS = "Sensor datalog period(ms)\t";
        public static readonly string STR_TAG_SENSOR_GPS_REQUEST_ONLY = "Sensor GPS Request Only";
        public static readonly string STR_TAG_SENSOR_DATALOG_PERIOD_2_MS = "Sensor datalog period 2 (ms)";
        public static readonly string STR_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS = "Sensor measurement period 2 (ms)";

        public static readonly string STR_TAG_BINARYSENSOR_HOLD_ENABLE = "BinarySensor Hold Enable";
        public static readonly string STR_TAG_BINARYSENSOR_HOLD_DURATION_MS = "BinarySensor Hold duration (ms)";
        public static readonly string STR_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_ENABLE = "BinarySensor minimal signal duration Enable";
        public static readonly string STR_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS = "BinarySensor minimal signal duration Value (ms)";
        public static readonly string STR_TAG_SENSOR_AVERAGE_DEPTH = "Sensor Average Depth";
        public static readonly string STR_TAG_QP_ENABLE_ACC = "QP EnableAcc";
        public static readonly string STR_TAG_ACC_LATENCY = "AccLatency";
        public static readonly string STR_TAG_MAG_LATENCY = "MagLatency";
        public static readonly string STR_TAG_PIR_SENSITIVITY_LEVEL = "PIR sensitivity level";
        public static readonly string STR_TAG_TD_RANGE_MODE = "TD Range mode";
        public static readonly string STR_TAG_PROXU_MEASUREMENT_PERIOD = "ProxIr Measurement period(seconds) (DEPRECATED)";
        public static readonly string STR_TAG_DOT_RSSI_LEVEL = "DOT RSSI Level";
        public static readonly string STR_TAG_DOT_ACTIVATION_DELAY = "DOT activation delay";
        public static readonly string STR_TAG_DOT_DISABLE_DELAY = "DOT disable delay";
        public static readonly string STR_TAG_DOT_RESET_TIME = "DOT reset time";
        public static readonly string STR_TAG_CALIBRATION_T_ENABLE = "Calibration T° - enable";
        public static readonly string STR_TAG_CALIBRATION_T_POLY_NUM = "Calibration T° - Nb valeurs de poly";
        public static readonly string STR_TAG_CALIBRATION_T_POLY_COEF = "Calibration T° - Coef de poly";
        public static readonly string STR_TAG_CALIBRATION_T_POLY_EXPO = "Calibration T° - Exposants de poly";
        public static readonly string STR_TAG_EN12830_CALIB_DATE = "EN12830 - Calib.T° Date";
        public static readonly string STR_TAG_EN12830_REPORT_DATE = "EN12830 Value report - Date";
        public static readonly string STR_TAG_EN12830_REPORT_NUM_VALUES = "EN12830 Value report - number of values";
        public static readonly string STR_TAG_EN12830_REPORT_TARGET_VALUES = "EN12830 Value report - target values";
        public static readonly string STR_TAG_EN12830_REPORT_MEAS_VALUES = "EN12830 Value report - measured values";
        public static readonly string STR_TAG_EN12830_REPORT_REPORT_RESULT = "EN12830 Value report - Report result";
        public static readonly string STR_TAG_CALIBRATION_RH_ENABLE = "Calibration RH - enable";
        public static readonly string STR_TAG_CALIBRATION_RH_COEF_POLY = "Calibration RH - Coef de poly";
        public static readonly string STR_TAG_CALIBRATION_RH_EXPO_POLY = "Calibration RH - Exposants de poly";

        public static readonly string STR_TAG_FAST_CONNECT_AFTER_NFC_TIME = "FastConnectAfterNfcTime";
        public static readonly string STR_TAG_FAST_CONNECT_AFTER_NFC_ENABLE = "FastconnectafterNfcEnable";

        public static readonly string STR_TAG_PRODUCTION_DATALOGGER_BLOC_SIZE = "Datalogger Bloc size";
        public static readonly string STR_TAG_PRODUCTION_COLD_CHAIN_MODE = "Cold Chain Mode";
        public static readonly string STR_TAG_PRODUCTION_MINI_DATALOGGER_SIZE = "Mini Datalogger size";
        
        public static readonly string STR_TAG_COMMAND_ID = "CommandId";

        public static readonly string STR_TAG_PRODUCTION_SERIAL_NUMBER = "Production - Serial Number";
        public static readonly string STR_TAG_PRODUCTION_COMMAND_NUMBER = "Production - Command Number";
        public static readonly string STR_TAG_PRODUCTION_MANUFECTURING_DATE = "Production - Manufacturing date";
        public static readonly string STR_TAG_PRODUCTION_LED_PRESENT = "Production - Présence LED";
        public static readonly string STR_TAG_PRODUCTION_BUZZER_PRESENT = "Production - Présence Buzzer";
        public static readonly string STR_TAG_PRODUCTION_BOARD_SENSOR_DETECTION = "Production - BoardSensorsDetection";
        public static readonly string STR_TAG_PRODUCTION_DIAG_FLAGS = "Production - DiagnosticsFlags";
        public static readonly string STR_TAG_PRODUCTION_PRODUCT_RANGE = "Production - Product Range";
        public static readonly string STR_TAG_SCANNER_ON_REQUEST = "Scanner on Request Only";
        public static readonly string STR_TAG_SCANNER_DURATION_MS = "Scanner - Scan duration(ms)";
        public static readonly string STR_TAG_SCANNER_FILTER_TYPE = "Scanner - Type de filtre";
        public static readonly string STR_TAG_SCANNER_CIN_VALUE = "Scanner - CIN value";
        public static readonly string STR_TAG_SCANNER_NB_USED_MAC_ADDRESS = "Scanner - nb used MAC ADDRESS";
        public static readonly string STR_TAG_SCANNER_FILTER_MAC_01 = "Scanner - Filtre sur MAC ADDRESS n°1";
        public static readonly string STR_TAG_SCANNER_FILTER_MAC_02 = "Scanner - Filtre sur MAC ADDRESS n°2";
        public static readonly string STR_TAG_SCANNER_FILTER_MAC_03 = "Scanner - Filtre sur MAC ADDRESS n°3";
        public static readonly string STR_TAG_SCANNER_FILTER_MAC_04 = "Scanner - Filtre sur MAC ADDRESS n°4";
        public static readonly string STR_TAG_SCANNER_FILTER_MAC_05 = "Scanner - Filtre sur MAC ADDRESS n°5";
        public static readonly string STR_TAG_SCANNER_FILTER_MAC_06 = "Scanner - Filtre sur MAC ADDRESS n°6";
        public static readonly string STR_TAG_SCANNER_FILTER_MAC_07 = "Scanner - Filtre sur MAC ADDRESS n°7";
        public static readonly string STR_TAG_SCANNER_FILTER_MAC_08 = "Scanner - Filtre sur MAC ADDRESS n°8";
        public static readonly string STR_TAG_SCANNER_FILTER_MAC_09 = "Scanner - Filtre sur MAC ADDRESS n°9";
        public static readonly string STR_TAG_SCANNER_SECOND_FILTER = "Scanner - secondary filter";
        public static readonly string STR_TAG_SCANNER_PERIOD_MS = "Scanner - Period of scan(ms)";
        public static readonly string STR_TAG_LED_ALARM_TIMEOUT = "LED Alarm Timeout(ms)";
        public static readonly string STR_TAG_LED_ALARM_BLINK_PERIOD = "LED Alarm Blink Period(ms)";
        public static readonly string STR_TAG_LED_ALARM_TOTAL_TIME = "LED Alarm Total Time(ms)";
        public static readonly string STR_TAG_AT_BUILDING = "Building";
        public static readonly string STR_TAG_AT_FLOOR = "Floor";
        public static readonly string STR_TAG_AT_BEACON_TYPE = "Beacon Type";
        public static readonly string STR_TAG_SCANNER_DURATION_MS_2 = "Scanner - Scan duration on event(ms)";
        public static readonly string STR_TAG_SCANNER_PERIOD_MS_2 = "Scanner - Period of scan on event(ms)";
        public static readonly string STR_TAG_SCAN_HOLD_DURATION_AFTER_EVENT = "Scanner - Scan hold duration after event";
        public static readonly string STR_TAG_NFC_FIRM_PASSWORD = "NFC Firmware Password";
        public static readonly string STR_TAG_SECURITY_PASSWORD_BLE_LV2 = "Security - Password BLE (Level 2)";
        public static readonly string STR_TAG_SECURITY_AES_ECB_128 = "AES ECB 128 bits-key";
        public static readonly string STR_TAG_SECURITY_PASSWORD_BLE_LV1 = "Security - Password BLE (Level 1)";
        public static readonly string STR_TAG_SECURITY_PASSWORD_BLE_LV3 = "Security - Password BLE (Level 3)";
        public static readonly string STR_TAG_SECURITY_AES_ECB_128_2 = "AES ECB 128 bits-key 2";
        public static readonly string STR_TAG_SECURITY_SECURITY_MODE = "Security - Security Mode";
        public static readonly string STR_TAG_SUPER_USER_AUTHENTICATE = "SuperUser Authentication";
        public static readonly string STR_TAG_PASSWORD_AUTHENTICATION = "MDP Authentification(Read only)";
        public static readonly string STR_TAG_CUSTOM_FRAME = "Trame custom";

        // End of Tags' definition
        public static readonly int TAG_NO_ID = 0xFFFF;
        /// <summary>
        /// Both get overloads set Tag.length to this value, the two bytes a code takes.
        /// </summary>
        public static readonly int ID1_TAG_LENGTH = 2;
        /// <summary>
        /// getIdDescription returns this for any code absent from the dictionary. That includes
        /// TAG_NO_ID, because 0xFFFF is never added.
        /// </summary>
        public static readonly string STR_THIS_ID_DOESNOT_EXIST = "Unknown : This id Type 1 doesn't exist";

        /// <summary>
        /// Keys are the TAG_ codes and values are their descriptions. Dictionary.Add throws
        /// ArgumentException on a repeated key. If two constants ever shared a value, the
        /// constructor would throw, and so would the first call to getInstance.
        /// </summary>
        public Dictionary<int, string> m_available_ids = new Dictionary<int, string>();

        /// <summary>
        /// Stays null until the first getInstance call. After that it keeps the one registry for
        /// the rest of the process.
        /// </summary>
        private static ID1s instance = null;
        #endregion
        #region Contructor
        /// <summary>
        /// Builds the registry on first use and returns the same object on every later call.
        /// get(byte[]) reaches the description table through this call.
        /// </summary>
        public static ID1s getInstance()
        {
            // The constructor runs only while instance is still null. After that, the same
            // dictionary is returned with no rebuild.
            if (instance == null)
            {
                instance = new ID1s();
            }
            return instance;
        }
        /// <summary>
        /// Because the constructor is private, code outside this class can only obtain the registry
        /// through getInstance.
        /// </summary>
        private ID1s()
        {
            // Each Add registers one code with its description. A code left out of this list is
            // unknown to isID1, getIdDescription and both get overloads, even when its TAG_
            // constant exists.
            m_available_ids.Add(TAG_FIRM_VERSION, STR_TAG_FIRM_VERSION);
            m_available_ids.Add(TAG_APP_INFO, STR_TAG_APP_INFO);
            m_available_ids.Add(TAG_RELEASE_STATE, STR_TAG_RELEASE_STATE);
            m_available_ids.Add(TAG_TELVOVO_VERSION, STR_TAG_TELVOVO_VERSION);
            m_available_ids.Add(TAG_TARGET_MICROPROCESSOR, STR_TAG_TARGET_MICROPROCESSOR);
            m_available_ids.Add(TAG_VERSION_GIT_FIRM, STR_TAG_VERSION_GIT_FIRM);
            m_available_ids.Add(TAG_NAME, STR_TAG_NAME);
            m_available_ids.Add(TAG_ID_SYNOVIO, STR_TAG_ID_SYNOVIO);
            m_available_ids.Add(TAG_VIRTUAL_MAC_ADD, STR_TAG_VIRTUAL_MAC_ADD);
            m_available_ids.Add(TAG_MANUFACTURER_DATA_NUM, STR_TAG_MANUFACTURER_DATA_NUM);
            m_available_ids.Add(TAG_MAC_ADDRESS_TYPE, STR_TAG_MAC_ADDRESS_TYPE);
            m_available_ids.Add(TAG_WP_NETWORK_ADDR, STR_TAG_WP_NETWORK_ADDR);
            m_available_ids.Add(TAG_WP_NETWORK_CHANNEL, STR_TAG_WP_NETWORK_CHANNEL);
            m_available_ids.Add(TAG_WP_NETWORK_CLASS, STR_TAG_WP_NETWORK_CLASS);
            m_available_ids.Add(TAG_LORA_DEVEUI, STR_TAG_LORA_DEVEUI);
            m_available_ids.Add(TAG_LORA_APPEUI, STR_TAG_LORA_APPEUI);
            m_available_ids.Add(TAG_LORA_APPKEY, STR_TAG_LORA_APPKEY);
            m_available_ids.Add(TAG_IBEACON_UUID, STR_TAG_IBEACON_UUID);
            m_available_ids.Add(TAG_IBEACON_MAJOR, STR_TAG_IBEACON_MAJOR);
            m_available_ids.Add(TAG_IBEACON_MINOR, STR_TAG_IBEACON_MINOR);
            m_available_ids.Add(TAG_EDDYSTONE_NID, STR_TAG_EDDYSTONE_NID);
            m_available_ids.Add(TAG_EDDYSTONE_BID, STR_TAG_EDDYSTONE_BID);
            m_available_ids.Add(TAG_ENABLE_TAG, STR_TAG_ENABLE_TAG);
            m_available_ids.Add(TAG_MAIN_TX_POWER, STR_TAG_MAIN_TX_POWER);
            m_available_ids.Add(TAG_LORACLASS, STR_TAG_LORACLASS);
            m_available_ids.Add(TAG_LORA_DR_MODE, STR_TAG_LORA_DR_MODE);
            m_available_ids.Add(TAG_LORA_TX_ACQ, STR_TAG_LORA_TX_ACQ);
            m_available_ids.Add(TAG_WP_ROLE, STR_TAG_WP_ROLE);
            m_available_ids.Add(TAG_QP_STORAGE_LONGSLEEP, STR_TAG_QP_STORAGE_LONGSLEEP);
            m_available_ids.Add(TAG_TX_EMIT_PERIOD_1, STR_TAG_TX_EMIT_PERIOD_1);
            m_available_ids.Add(TAG_TX_EMIT_PERIOD_2, STR_TAG_TX_EMIT_PERIOD_2);
            m_available_ids.Add(TAG_BLE_FRAME_TYPE, STR_TAG_BLE_FRAME_TYPE);
            m_available_ids.Add(TAG_BLE_TX_CHANNELS, STR_TAG_BLE_TX_CHANNELS);
            m_available_ids.Add(TAG_EMUL_BLE_FRAME_TYPE, STR_TAG_EMUL_BLE_FRAME_TYPE);
            m_available_ids.Add(TAG_EMULATED_BLE_ENABLE, STR_TAG_EMULATED_BLE_ENABLE);
            m_available_ids.Add(TAG_EMULATED_BLE_PERIOD, STR_TAG_EMULATED_BLE_PERIOD);
            m_available_ids.Add(TAG_WP_BATT_VOLTAGE_PERIOD, STR_TAG_WP_BATT_VOLTAGE_PERIOD);
            m_available_ids.Add(TAG_BATT_VOLTAGE_IN_SCANRESP, STR_TAG_BATT_VOLTAGE_IN_SCANRESP);
            m_available_ids.Add(TAG_MANUFACTURER_DATA_ENABLE, STR_TAG_MANUFACTURER_DATA_ENABLE);
            m_available_ids.Add(TAG_DATA_TRANSMIT_MODE, STR_TAG_DATA_TRANSMIT_MODE);
            m_available_ids.Add(TAG_EVENT_TX, STR_TAG_EVENT_TX);
            m_available_ids.Add(TAG_SENSOR_EDGE_DETECT_01, STR_TAG_SENSEOR_EDGE_DETECT_01);
            m_available_ids.Add(TAG_SENSOR_EDGE_DETECT_02, STR_TAG_SENSOR_EDGE_DETECT_02);
            m_available_ids.Add(TAG_DT_SENSOR_INFO_DETECT, STR_TAG_DT_SENSOR_INFO_DETECT);
            m_available_ids.Add(TAG_NULL_PAYLOAD_FRAME_NUMBER, STR_TAG_NULL_PAYLOAD_FRAME_NUMBER);
            m_available_ids.Add(TAG_DTM_TIMER_COUNTER_ENABLE, STR_TAG_DTM_TIMER_COUNTER_ENABLE);
            m_available_ids.Add(TAG_DTM_TIMER_DATALOG_MIN_PERIOD, STR_TAG_DTM_TIMER_DATALOG_MIN_PERIOD);
            m_available_ids.Add(TAG_SENSOR_FORMAT, STR_TAG_SENSOR_FORMAT);
            m_available_ids.Add(TAG_NUM_USED_SENSOR, STR_TAG_NUM_USED_SENSOR);
            m_available_ids.Add(TAG_SIMULTANEOUS_SENSOR_CFG, STR_TAG_SIMULTANEOUS_SENSOR_CFG);
            m_available_ids.Add(TAG_SENSOR_MEASUREMENT_PERIOD_MS, STR_TAG_SENSOR_MEASUREMENT_PERIOD_MS);
            m_available_ids.Add(TAG_SENSOR_THRESHOLD_01, STR_TAG_SENSOR_THRESHOLD_01);
            m_available_ids.Add(TAG_SENSOR_THRESHOLD_02, STR_TAG_SENSOR_THRESHOLD_02);
            m_available_ids.Add(TAG_SENSOR_DATALOG_ENABLE, STR_TAG_SENSOR_DATALOG_ENABLE);
            m_available_ids.Add(TAG_SENSOR_DATALOG_PERIOD_MS, STR_TAG_SENSOR_DATALOG_PERIOD_MS);
            m_available_ids.Add(TAG_SENSOR_GPS_REQUEST_ONLY, STR_TAG_SENSOR_GPS_REQUEST_ONLY);
            m_available_ids.Add(TAG_SENSOR_DATALOG_PERIOD_2_MS, STR_TAG_SENSOR_DATALOG_PERIOD_2_MS);
            m_available_ids.Add(TAG_SENSOR_MEASUREMENT_PERIOD_2_MS, STR_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS);

            // TAG_SENSOR_AVERAGE_DEPTH (0x105F) is added here before
            // TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS (0x105E). Dictionary lookups do not
            // depend on the order keys were added.
            m_available_ids.Add(TAG_BINARYSENSOR_HOLD_ENABLE, STR_TAG_BINARYSENSOR_HOLD_ENABLE);
            m_available_ids.Add(TAG_BINARYSENSOR_HOLD_DURATION_MS, STR_TAG_BINARYSENSOR_HOLD_DURATION_MS);
            m_available_ids.Add(TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_ENABLE, STR_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_ENABLE);
            m_available_ids.Add(TAG_SENSOR_AVERAGE_DEPTH, STR_TAG_SENSOR_AVERAGE_DEPTH);
            m_available_ids.Add(TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS, STR_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS);
            m_available_ids.Add(TAG_QP_ENABLE_ACC, STR_TAG_QP_ENABLE_ACC);
            m_available_ids.Add(TAG_ACC_LATENCY, STR_TAG_ACC_LATENCY);
            m_available_ids.Add(TAG_MAG_LATENCY, STR_TAG_MAG_LATENCY);
            m_available_ids.Add(TAG_PIR_SENSITIVITY_LEVEL, STR_TAG_PIR_SENSITIVITY_LEVEL);
            m_available_ids.Add(TAG_TD_RANGE_MODE, STR_TAG_TD_RANGE_MODE);
            m_available_ids.Add(TAG_DOT_RSSI_LEVEL, STR_TAG_DOT_RSSI_LEVEL);
            m_available_ids.Add(TAG_DOT_ACTIVATION_DELAY, STR_TAG_DOT_ACTIVATION_DELAY);
            m_available_ids.Add(TAG_DOT_DISABLE_DELAY, STR_TAG_DOT_DISABLE_DELAY);
            m_available_ids.Add(TAG_DOT_RESET_TIME, STR_TAG_DOT_RESET_TIME);

            m_available_ids.Add(TAG_CALIBRATION_T_ENABLE, STR_TAG_CALIBRATION_T_ENABLE);
            m_available_ids.Add(TAG_CALIBRATION_T_POLY_NUM, STR_TAG_CALIBRATION_T_POLY_NUM);
            m_available_ids.Add(TAG_CALIBRATION_T_POLY_COEF, STR_TAG_CALIBRATION_T_POLY_COEF);
            m_available_ids.Add(TAG_CALIBRATION_T_POLY_EXPO, STR_TAG_CALIBRATION_T_POLY_EXPO);

            m_available_ids.Add(TAG_EN12830_CALIB_DATE, STR_TAG_EN12830_CALIB_DATE);
            m_available_ids.Add(TAG_EN12830_REPORT_DATE, STR_TAG_EN12830_REPORT_DATE);
            m_available_ids.Add(TAG_EN12830_REPORT_NUM_VALUES, STR_TAG_EN12830_REPORT_NUM_VALUES);
            m_available_ids.Add(TAG_EN12830_REPORT_TARGET_VALUES, STR_TAG_EN12830_REPORT_TARGET_VALUES);
            m_available_ids.Add(TAG_EN12830_REPORT_MEAS_VALUES, STR_TAG_EN12830_REPORT_MEAS_VALUES);
            m_available_ids.Add(TAG_EN12830_REPORT_REPORT_RESULT, STR_TAG_EN12830_REPORT_REPORT_RESULT);

            m_available_ids.Add(TAG_CALIBRATION_RH_ENABLE, STR_TAG_CALIBRATION_RH_ENABLE);
            m_available_ids.Add(TAG_CALIBRATION_RH_COEF_POLY, STR_TAG_CALIBRATION_RH_COEF_POLY);
            m_available_ids.Add(TAG_CALIBRATION_RH_EXPO_POLY, STR_TAG_CALIBRATION_RH_EXPO_POLY);

            m_available_ids.Add(TAG_FAST_CONNECT_AFTER_NFC_TIME, STR_TAG_FAST_CONNECT_AFTER_NFC_TIME);
            m_available_ids.Add(TAG_FAST_CONNECT_AFTER_NFC_ENABLE, STR_TAG_FAST_CONNECT_AFTER_NFC_ENABLE);

            m_available_ids.Add(TAG_PRODUCTION_DATALOGGER_BLOC_SIZE, STR_TAG_PRODUCTION_DATALOGGER_BLOC_SIZE);
            m_available_ids.Add(TAG_PRODUCTION_COLD_CHAIN_MODE, STR_TAG_PRODUCTION_COLD_CHAIN_MODE);
            m_available_ids.Add(TAG_PRODUCTION_MINI_DATALOGGER_SIZE, STR_TAG_PRODUCTION_MINI_DATALOGGER_SIZE);

            m_available_ids.Add(TAG_COMMAND_ID, STR_TAG_COMMAND_ID);

            m_available_ids.Add(TAG_PRODUCTION_SERIAL_NUMBER, STR_TAG_PRODUCTION_SERIAL_NUMBER);
            m_available_ids.Add(TAG_PRODUCTION_COMMAND_NUMBER, STR_TAG_PRODUCTION_COMMAND_NUMBER);
            m_available_ids.Add(TAG_PRODUCTION_MANUFECTURING_DATE, STR_TAG_PRODUCTION_MANUFECTURING_DATE);
            m_available_ids.Add(TAG_PRODUCTION_LED_PRESENT, STR_TAG_PRODUCTION_LED_PRESENT);
            m_available_ids.Add(TAG_PRODUCTION_BUZZER_PRESENT, STR_TAG_PRODUCTION_BUZZER_PRESENT);
            m_available_ids.Add(TAG_PRODUCTION_BOARD_SENSOR_DETECTION, STR_TAG_PRODUCTION_BOARD_SENSOR_DETECTION);
            m_available_ids.Add(TAG_PRODUCTION_DIAG_FLAGS, STR_TAG_PRODUCTION_DIAG_FLAGS);
            m_available_ids.Add(TAG_PRODUCTION_PRODUCT_RANGE, STR_TAG_PRODUCTION_PRODUCT_RANGE);
            m_available_ids.Add(TAG_SCANNER_ON_REQUEST, STR_TAG_SCANNER_ON_REQUEST);
            m_available_ids.Add(TAG_SCANNER_DURATION_MS, STR_TAG_SCANNER_DURATION_MS);
            m_available_ids.Add(TAG_SCANNER_FILTER_TYPE, STR_TAG_SCANNER_FILTER_TYPE);
            m_available_ids.Add(TAG_SCANNER_CIN_VALUE, STR_TAG_SCANNER_CIN_VALUE);
            m_available_ids.Add(TAG_SCANNER_NB_USED_MAC_ADDRESS, STR_TAG_SCANNER_NB_USED_MAC_ADDRESS);
            m_available_ids.Add(TAG_SCANNER_FILTER_MAC_01, STR_TAG_SCANNER_FILTER_MAC_01);
            m_available_ids.Add(TAG_SCANNER_FILTER_MAC_02, STR_TAG_SCANNER_FILTER_MAC_02);
            m_available_ids.Add(TAG_SCANNER_FILTER_MAC_03, STR_TAG_SCANNER_FILTER_MAC_03);
            m_available_ids.Add(TAG_SCANNER_FILTER_MAC_04, STR_TAG_SCANNER_FILTER_MAC_04);
            m_available_ids.Add(TAG_SCANNER_FILTER_MAC_05, STR_TAG_SCANNER_FILTER_MAC_05);
            m_available_ids.Add(TAG_SCANNER_FILTER_MAC_06, STR_TAG_SCANNER_FILTER_MAC_06);
            m_available_ids.Add(TAG_SCANNER_FILTER_MAC_07, STR_TAG_SCANNER_FILTER_MAC_07);
            m_available_ids.Add(TAG_SCANNER_FILTER_MAC_08, STR_TAG_SCANNER_FILTER_MAC_08);
            m_available_ids.Add(TAG_SCANNER_FILTER_MAC_09, STR_TAG_SCANNER_FILTER_MAC_09);
            m_available_ids.Add(TAG_SCANNER_SECOND_FILTER, STR_TAG_SCANNER_SECOND_FILTER);
            m_available_ids.Add(TAG_SCANNER_PERIOD_MS, STR_TAG_SCANNER_PERIOD_MS);
            m_available_ids.Add(TAG_LED_ALARM_TIMEOUT, STR_TAG_LED_ALARM_TIMEOUT);
            m_available_ids.Add(TAG_LED_ALARM_BLINK_PERIOD, STR_TAG_LED_ALARM_BLINK_PERIOD);
            m_available_ids.Add(TAG_LED_ALARM_TOTAL_TIME, STR_TAG_LED_ALARM_TOTAL_TIME);
            m_available_ids.Add(TAG_AT_BUILDING, STR_TAG_AT_BUILDING);
            m_available_ids.Add(TAG_AT_FLOOR, STR_TAG_AT_FLOOR);
            m_available_ids.Add(TAG_AT_BEACON_TYPE, STR_TAG_AT_BEACON_TYPE);

            m_available_ids.Add(TAG_SCANNER_DURATION_MS_2, STR_TAG_SCANNER_DURATION_MS_2);
            m_available_ids.Add(TAG_SCANNER_PERIOD_MS_2, STR_TAG_SCANNER_PERIOD_MS_2);
            m_available_ids.Add(TAG_SCAN_HOLD_DURATION_AFTER_EVENT, STR_TAG_SCAN_HOLD_DURATION_AFTER_EVENT);
            m_available_ids.Add(TAG_NFC_FIRM_PASSWORD, STR_TAG_NFC_FIRM_PASSWORD);
            m_available_ids.Add(TAG_SECURITY_PASSWORD_BLE_LV2, STR_TAG_SECURITY_PASSWORD_BLE_LV2);
            m_available_ids.Add(TAG_SECURITY_AES_ECB_128, STR_TAG_SECURITY_AES_ECB_128);
            m_available_ids.Add(TAG_SECURITY_PASSWORD_BLE_LV1, STR_TAG_SECURITY_PASSWORD_BLE_LV1);
            m_available_ids.Add(TAG_SECURITY_PASSWORD_BLE_LV3, STR_TAG_SECURITY_PASSWORD_BLE_LV3);
            m_available_ids.Add(TAG_SECURITY_AES_ECB_128_2, STR_TAG_SECURITY_AES_ECB_128_2);
            m_available_ids.Add(TAG_SECURITY_SECURITY_MODE, STR_TAG_SECURITY_SECURITY_MODE);

            m_available_ids.Add(TAG_SUPER_USER_AUTHENTICATE, STR_TAG_SUPER_USER_AUTHENTICATE);
            m_available_ids.Add(TAG_PASSWORD_AUTHENTICATION, STR_TAG_PASSWORD_AUTHENTICATION);
            
            // This last Add registers 0x1F00. After the constructor returns, the dictionary holds
            // every code the class treats as ID1.
            m_available_ids.Add(TAG_CUSTOM_FRAME, STR_TAG_CUSTOM_FRAME);
        }

        #endregion
        #region Methods
        /// <summary>
        /// Get the list of tags availables in Telvovo ID1
        /// </summary>
        /// <returns></returns>
        public List<int> getAvailableIds()
        {
            // Copies the keys into a new list, so callers can change the list without touching the
            // registry. The order is whatever order the dictionary enumerates its keys in. Do not
            // rely on it being sorted by code.
            return new List<int>(this.m_available_ids.Keys);
        }

        /// <summary>
        /// Get the description (in string) of an tag
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public string getIdDescription(int id)
        {
            // Example: 0x1031 is registered, so the lookup returns "Main TX power". 0x103B is not
            // registered, so the else branch runs.
            if (m_available_ids.ContainsKey(id))
            {
                return m_available_ids[id];
            }
            else
            {
                // Unknown codes get this fixed text rather than an exception, so callers get a
                // string for any int.
                return STR_THIS_ID_DOESNOT_EXIST;
            }
        }

        /// <summary>
        /// Verify if the given id exists in the list of Telvovo ID1
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool isID1(int id)
        {
            try
            {
                // A code counts as ID1 only when it is registered. The check against TAG_NO_ID
                // keeps 0xFFFF out even if it were ever added. For example, 0x1031 gives true,
                // while 0x103B and 0xFFFF give false.
                return (m_available_ids.ContainsKey(id) == true && id != TAG_NO_ID);
            }
            catch { return false; }
        }

        /// <summary>
        /// Return a TelvoVo tag with the value contened in the data given as input
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public Tag get(byte[] data)
        {
            // If reading the code or building the Tag throws, the catch returns a Tag made with
            // ID0s.TAG_NO_ID and the Unknown level. The caller always receives a Tag instead of an
            // exception.
            try
            {
                // The code is read from the first two bytes of data by TelvovoIds. The tag is
                // marked ID1 here even when the code read is not in this table. The description
                // set on the next line then shows the unknown text.
                Tag raw = new Tag(TelvovoIds.getId_from_2bytes(data), data, EnuIdentifiantsLevel.ID1);
                // The description is looked up from raw.value, the code the Tag now holds. For
                // example, if that value is 0x1032, friendlyname becomes "LoRaClass".
                raw.friendlyname = getInstance().getIdDescription(raw.value);
                // The length is always 2, whatever the size of data.
                raw.length = ID1_TAG_LENGTH;
                return raw;
            }
            catch { return new Tag(ID0s.TAG_NO_ID, data, EnuIdentifiantsLevel.Unknown); }
        }

        /// <summary>
        /// Return a TelvoVo tag with the value contened in the input
        /// </summary>
        /// <param name="targetId"></param>
        /// <returns></returns>
        public Tag get(int targetId)
        {
            try
            {
                // Starts from an empty Tag and sets every field below directly, so nothing is read
                // from input bytes.
                Tag toReturn = new Tag();
                // Unregistered codes are replaced by TAG_NO_ID rather than kept. A caller that
                // passes 0x103B gets back a Tag with value 0xFFFF, not 0x103B.
                if (isID1(targetId))
                {
                    // The code is kept as given and used for the description and the raw bytes
                    // below.
                    toReturn.value = targetId;
                }
                else
                {
                    // TAG_NO_ID stands in for any code that isID1 rejects, including TAG_NO_ID
                    // itself.
                    toReturn.value = TAG_NO_ID;
                }
                // For a replaced code, the lookup of 0xFFFF fails, so friendlyname becomes
                // STR_THIS_ID_DOESNOT_EXIST.
                toReturn.friendlyname = getIdDescription(toReturn.value);
                toReturn.length = ID1_TAG_LENGTH;
                // The cast to short keeps every registered code unchanged, since all of them are
                // at most 0x1F00 = 7936. For TAG_NO_ID, 65535 becomes -1 in C#'s default unchecked
                // context, and its 16-bit pattern is still 0xFFFF.
                toReturn.rawvalue = ConvertHexadecimal.getInterger16ToByteArray((short)(toReturn.value), false);
                // The level is ID1 even when the value was replaced by TAG_NO_ID. Only the catch
                // path sets the Unknown level.
                toReturn.typeid = EnuIdentifiantsLevel.ID1;
                return toReturn;
            }
            catch { return new Tag(TAG_NO_ID, new byte[] { 0xFF, 0xFF }, EnuIdentifiantsLevel.Unknown); }
        }

        #endregion
    }
}
