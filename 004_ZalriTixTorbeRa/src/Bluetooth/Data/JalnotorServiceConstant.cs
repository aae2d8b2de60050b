/*
 * Static lookup values for working with tags over Bluetooth Low Energy. They cover 16-bit service
 * and characteristic numbers, the same numbers as full 128-bit UUID strings and as byte-swapped
 * four-character hex strings, one-byte codes found in manufacturer data, and the markers that
 * surround that data. All members are static readonly, so an instance made with the constructor
 * carries no state of its own.
 */
namespace ZalriTix.TorbeRa.Bluetooth.Data
{
    public class JalnotorServiceConstant
    {
        public JalnotorServiceConstant() { }

        /// <summary>
        /// These 16-bit values come from the Bluetooth assigned numbers. Most of them reappear
        /// below as a full UUID string and as a short hex string.
        /// </summary>
        public static readonly int ID_BATTERY_SERVICE = 0x180F;
        public static readonly int ID_BATTERY_LEVEL_SERVICE = 0x2A19;


        public static readonly int ID_HEALTH_THERMOMETER_SERVICE = 0x1809;
        public static readonly int ID_TEMPERATURE_charAC = 0x2A6E;
        public static readonly int ID_HUMIDITY_charAC = 0x2A6F;

        public static readonly int ID_ALERT_LEVEL_charAC = 0X2A06;
        public static readonly int ID_ALERT_STATUS = 0X2A3F;
        public static readonly int ID_MAGNETIC_3D_CHRAC = 0x2AA1;
        public static readonly int ID_SENSOR_LOCATION_SERVICE = 0X2A6D;
        public static readonly int ID_ANALOG = 0x2A58;
        public static readonly int ID_RAINFALL = 0x2A78;
        public static readonly int ID_HEIGHT_charAC = 0x2A8E;
        public static readonly int ID_ALTITUDE_charAC = 0X2AB3;
        public static readonly int ID_ALERT_NOTIFICATION_charAC = 0X2A44;
        public static readonly int ID_VOLTAGE_charAC = 0x2B18;
        public static readonly int ID_ELECTRIC_CURRENT_charAC = 0x2AEE;
        public static readonly int ID_TIME_S_32_charAC = 0X2BE6;

        /// <summary>
        /// These are small values from 0 to 3, not 16-bit identifiers like the ones above.
        /// </summary>
        public static readonly int ID_ALERT_STATUS_MAG = 0x00;
        public static readonly int ID_ALERT_STATUS_MOV = 0x01;
        public static readonly int ID_ALERT_STATUS_DIGI_IN = 0x02;
        public static readonly int ID_ALERT_STATUS_DIGI_OUT = 0x03;

        //UUIDs for request
        public static readonly string UUID_BATTERY_INF_210 = "0000180f-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_BATTERY_EQU_220 = "00002a19-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_TEMPERATURE = "00002a6e-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_HUMIDITY = "00002a6f-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_ALERT_LEVEL = "00002a06-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_ALERT_STATUS = "00002a3f-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_MAGNETIC_FLUX_DENSITY_3D = "00002aa1-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_ANALOG = "00002a58-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_RAINFALL = "00002a78-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_HEIGHT = "00002a8e-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_ALTITUDE = "00002ab3-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_ALERT_NOTIFICATION = "00002a44-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_VOLTAGE = "00002b18-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_ELECTRIC_CURRENT = "00002aee-0000-1000-8000-00805f9b34fb";
        public static readonly string UUID_TIME_S_32 = "00002be6-0000-1000-8000-00805f9b34fb";

        //UUIDs short notation
        public static readonly string UUID_JALNOTOR_SHORT_BATTERY = "0f18";
        public static readonly string UUID_JALNOTOR_SHORT_BATTERY_2 = "192a";
        public static readonly string UUID_JALNOTOR_SHORT_TEMPERATURE = "6e2a";
        public static readonly string UUID_JALNOTOR_SHORT_HUMIDITY = "6f2a";
        public static readonly string UUID_JALNOTOR_SHORT_ALERT_LEVEL = "062a";
        public static readonly string UUID_JALNOTOR_SHORT_ALERT_STATUS = "3f2a";
        public static readonly string UUID_JALNOTOR_SHORT_MAGNETIC_FLUX_DENSITY_3D = "a12a";
        public static readonly string UUID_JALNOTOR_SHORT_ANALOG = "582a";
        public static readonly string UUID_JALNOTOR_SHORT_RAINFALL = "782a";
        public static readonly string UUID_JALNOTOR_SHORT_HEIGHT = "8e2a";
        public static readonly string UUID_JALNOTOR_SHORT_ALTITUDE = "b32a";
        public static readonly string UUID_JALNOTOR_SHORT_ALERT_NOTIFICATION = "442a";
        public static readonly string UUID_JALNOTOR_SHORT_VOLTAGE = "182b";
        public static readonly string UUID_JALNOTOR_SHORT_ELECTRIC_CURRENT = "ee2a";
        public static readonly string UUID_JALNOTOR_SHORT_TIME_S_32 = "e62b";

        /// <summary>
        /// Each manufacturer-data code is one byte written as two lower-case hex digits. They are
        /// not derived from the 16-bit numbers above.
        /// </summary>
        public static readonly string UUID_JALNOTOR_MAN_SHORT_NAME = "06";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_TEMPERATURE = "12";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_HUMIDITY = "21";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_MAGNETIC = "32";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_MOVEMENT = "42";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_ANGULAR = "56";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_DIGI_IN = "62";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_ANALOG_IN_MV = "72";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_ANALOG_IN_MA = "73";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_DIGI_OUT = "86";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_PIR = "92";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_PROXIR = "a2";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_TOUCH = "b2";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_DOT = "c2";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_DTM_TIMER = "d4";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_BATT_ALERT = "f1";
        public static readonly string UUID_JALNOTOR_MAN_SHORT_BATT = "f2";

        //MANUFACTURE DATA CONSTANTS
        public static readonly string TYPE_MANUFACTURER_ID = "FF";
        public static readonly string JALNOTOR_MANUFACTURER_ID = "5707";
        public static readonly string JALNOTOR_MANUFACTURER_ID_PREFIX = "06";

        /// <summary>
        /// The other manufacturer IDs are stored in the same four-digit upper-case hex form as
        /// JALNOTOR_MANUFACTURER_ID.
        /// </summary>
        public static readonly string APPLE_MANUFACTURER_ID = "4C00";
        public static readonly string GOOGLE_MANUFACTURER_ID = "AAFE";
        /// <summary>
        /// This value is JALNOTOR_MANUFACTURER_ID_PREFIX + TYPE_MANUFACTURER_ID +
        /// JALNOTOR_MANUFACTURER_ID + UUID_JALNOTOR_MAN_SHORT_BATT, that is "06" + "FF" + "5707" +
        /// "F2". The last code is written in upper case here, while UUID_JALNOTOR_MAN_SHORT_BATT
        /// holds "f2".
        /// </summary>
        public static readonly string ID_BATTERY_MANUFACTUREDATA = "06FF5707F2";


    }
}
