/*
 * Maps custom-frame field identifiers from IDFcDataSensor.DataI to EnuFrameCustomSensorType
 * values, and tells whether an identifier is in the sensor group or the data group.
 * getSpecificEnum walks a chain of exact string comparisons, while the two is-methods check
 * membership in two static lists. The 34 sensor ids and 7 data ids in those lists each have their
 * own branch in getSpecificEnum, so a key that either check accepts maps to a specific member, and
 * a key that both reject maps to none.
 */
using System.Collections.Generic;
using ZalriTix.TorbeRa.CustomFrames.Identifiants;

namespace ZalriTix.TorbeRa.Interoperability.ParseCustomFrame.BlockData
{
    /// <summary>
    /// Holds only static members, so it is used without an instance.
    /// </summary>
    public class EnuFrameCustomSensorTypeHelper
    {

        /// <summary>
        /// Returns none for any string without a match, including an empty one; a null key throws
        /// NullReferenceException at the first Equals call, unlike the two list checks, which
        /// return false for null.
        /// </summary>
        public static EnuFrameCustomSensorType getSpecificEnum(string key)
        {
            EnuFrameCustomSensorType ret = EnuFrameCustomSensorType.none;
            // string.Equals(string) is ordinal and case-sensitive, so "t" and "T" differ; branches
            // are tried top to bottom and the first equal identifier wins, so if two constants
            // held the same text only the earlier branch would ever be reached. An unmatched key
            // runs through all 41 comparisons before it falls to none.
            if (key.Equals(IDFcDataSensor.DataI.STR_ID_ACC_X)) ret = EnuFrameCustomSensorType.acceleration_x;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_ACC_Y)) ret = EnuFrameCustomSensorType.acceleration_y;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_ACC_Z)) ret = EnuFrameCustomSensorType.acceleration_z;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_AI)) ret = EnuFrameCustomSensorType.analogic_input;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_BATTERY_CAPACITY)) ret = EnuFrameCustomSensorType.battery_capacity;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_IMPACT)) ret = EnuFrameCustomSensorType.impact;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_DI_COUNT)) ret = EnuFrameCustomSensorType.di_count;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_DI_BOTH)) ret = EnuFrameCustomSensorType.di_count_and_state;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_DI_STATE)) ret = EnuFrameCustomSensorType.di_state;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_MAG_BOTH)) ret = EnuFrameCustomSensorType.mag_count_and_state;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_MAG_COUNT)) ret = EnuFrameCustomSensorType.mag_count;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_MAG_STATE)) ret = EnuFrameCustomSensorType.mag_state;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_MOV_BOTH)) ret = EnuFrameCustomSensorType.mov_count_and_state;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_MOV_COUNT)) ret = EnuFrameCustomSensorType.mov_count;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_MOV_STATE)) ret = EnuFrameCustomSensorType.mov_state;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_PIR_BOTH)) ret = EnuFrameCustomSensorType.pir_count_and_state;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_DOT_RSSI)) ret = EnuFrameCustomSensorType.dot_rssi;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_DOT_ID)) ret = EnuFrameCustomSensorType.dot_id;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_DOT_FULL_DATA)) ret = EnuFrameCustomSensorType.dot_full_data;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_COUNTER_FRAMES)) ret = EnuFrameCustomSensorType.counter_frames;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_TIME_SINCE_BOOT)) ret = EnuFrameCustomSensorType.time_since_boot;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_DTM_TIMER)) ret = EnuFrameCustomSensorType.dtm_timer;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_PIR_COUNT)) ret = EnuFrameCustomSensorType.pir_count;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_PIR_STATE)) ret = EnuFrameCustomSensorType.pir_state;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_PROXI_IR)) ret = EnuFrameCustomSensorType.proxir_data_and_integrity;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_PUISSANCE_TX_0M)) ret = EnuFrameCustomSensorType.tx_power_0m;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_PUISSANCE_TX_1M)) ret = EnuFrameCustomSensorType.tx_power_1m;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_RH)) ret = EnuFrameCustomSensorType.rht;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_T)) ret = EnuFrameCustomSensorType.temp;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_BATTERY_VOLTAGE)) ret = EnuFrameCustomSensorType.battery_voltage;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_TOUCH_BOTH)) ret = EnuFrameCustomSensorType.touch_count_and_state;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_TOUCH_COUNT)) ret = EnuFrameCustomSensorType.touch_count;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_TOUCH_STATE)) ret = EnuFrameCustomSensorType.touch_state;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_TX_RAW_POWER)) ret = EnuFrameCustomSensorType.tx_power_raw;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_NAME)) ret = EnuFrameCustomSensorType.name;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_MFR_ID)) ret = EnuFrameCustomSensorType.manufacturer_id;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_EDDYSTONE_BID)) ret = EnuFrameCustomSensorType.eddystone_bid;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_EDDYSTONE_NID)) ret = EnuFrameCustomSensorType.eddystone_nid;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_IBEACON_MINOR)) ret = EnuFrameCustomSensorType.ibeacon_minor;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_IBEACON_MAJOR)) ret = EnuFrameCustomSensorType.ibeacon_major;

            else if (key.Equals(IDFcDataSensor.DataI.STR_ID_IBEACON_UUID)) ret = EnuFrameCustomSensorType.ibeacon_uuid;

            else ret = EnuFrameCustomSensorType.none;
            // Each branch yields one member: for example, a key equal to STR_ID_MAG_BOTH returns
            // mag_count_and_state, STR_ID_RH returns rht and STR_ID_IBEACON_UUID returns
            // ibeacon_uuid.
            return ret;
        }

        /// <summary>
        /// Holds the sensor identifiers, 34 in all; List.Contains uses the same ordinal string
        /// equality as getSpecificEnum, so the two agree on which strings match. A new sensor id
        /// must be added both here and as a branch in getSpecificEnum, or it is classified as a
        /// sensor but maps to none.
        /// </summary>
        static List<string> EXISTING_SENSOR_LIST = new List<string>
            {
                IDFcDataSensor.DataI.STR_ID_T,
                IDFcDataSensor.DataI.STR_ID_RH,
                IDFcDataSensor.DataI.STR_ID_MAG_BOTH,
                IDFcDataSensor.DataI.STR_ID_MOV_BOTH,
                IDFcDataSensor.DataI.STR_ID_ACC_X,
                IDFcDataSensor.DataI.STR_ID_ACC_Y,
                IDFcDataSensor.DataI.STR_ID_ACC_Z,
                IDFcDataSensor.DataI.STR_ID_DI_BOTH,
                IDFcDataSensor.DataI.STR_ID_AI,
                IDFcDataSensor.DataI.STR_ID_PIR_BOTH,
                IDFcDataSensor.DataI.STR_ID_IMPACT,
                IDFcDataSensor.DataI.STR_ID_BATTERY_VOLTAGE,
                IDFcDataSensor.DataI.STR_ID_BATTERY_CAPACITY,
                IDFcDataSensor.DataI.STR_ID_PUISSANCE_TX_0M,
                IDFcDataSensor.DataI.STR_ID_PUISSANCE_TX_1M,
                IDFcDataSensor.DataI.STR_ID_MAG_COUNT,
                IDFcDataSensor.DataI.STR_ID_MAG_STATE,
                IDFcDataSensor.DataI.STR_ID_MOV_COUNT,
                IDFcDataSensor.DataI.STR_ID_MOV_STATE,
                IDFcDataSensor.DataI.STR_ID_DI_COUNT,
                IDFcDataSensor.DataI.STR_ID_DI_STATE,
                IDFcDataSensor.DataI.STR_ID_PIR_COUNT,
                IDFcDataSensor.DataI.STR_ID_PIR_STATE,
                IDFcDataSensor.DataI.STR_ID_TX_RAW_POWER,
                IDFcDataSensor.DataI.STR_ID_TOUCH_BOTH,
                IDFcDataSensor.DataI.STR_ID_TOUCH_COUNT,
                IDFcDataSensor.DataI.STR_ID_TOUCH_STATE,
                IDFcDataSensor.DataI.STR_ID_PROXI_IR,
                IDFcDataSensor.DataI.STR_ID_COUNTER_FRAMES,
                IDFcDataSensor.DataI.STR_ID_TIME_SINCE_BOOT,
                IDFcDataSensor.DataI.STR_ID_DOT_RSSI,
                IDFcDataSensor.DataI.STR_ID_DOT_ID,
                IDFcDataSensor.DataI.STR_ID_DOT_FULL_DATA,
                IDFcDataSensor.DataI.STR_ID_DTM_TIMER
            };

        /// <summary>
        /// Holds the non-measurement identifiers, 7 in all: name, manufacturer id, two Eddystone
        /// fields and three iBeacon fields.
        /// </summary>
        static List<string> EXISTING_DATA_LIST = new List<string>
            {
                IDFcDataSensor.DataI.STR_ID_NAME,
                IDFcDataSensor.DataI.STR_ID_MFR_ID,
                IDFcDataSensor.DataI.STR_ID_EDDYSTONE_BID,
                IDFcDataSensor.DataI.STR_ID_EDDYSTONE_NID,
                IDFcDataSensor.DataI.STR_ID_IBEACON_MINOR,
                IDFcDataSensor.DataI.STR_ID_IBEACON_MAJOR,
                IDFcDataSensor.DataI.STR_ID_IBEACON_UUID
            };

        /// <summary>
        /// Scans the 34 sensor entries in order and returns false for null or unknown keys instead
        /// of throwing.
        /// </summary>
        public static bool isFrameCustomSensorType(string key)
        {
            return EXISTING_SENSOR_LIST.Contains(key);
        }

        /// <summary>
        /// Runs the same check against the 7 data ids; a key for which both this and
        /// isFrameCustomSensorType are false maps to none in getSpecificEnum.
        /// </summary>
        public static bool isFrameCustomDataType(string key)
        {
            return EXISTING_DATA_LIST.Contains(key);
        }
    }
}
