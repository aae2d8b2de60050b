/*
 * Keeps two lookup tables that turn small integer codes into descriptive records for custom
 * frames. DataI maps sensor data codes to labels, and DataSizePosI maps value formats and byte
 * positions to labels. Each table is a lazily created single instance. Its private constructor
 * fills a dictionary once, pairing each int constant with its string constant inside an
 * IDFcCommonInfo. Callers get the instance through getInstance and resolve codes with get, which
 * falls back to IDFcMainDefinition.UNKNOWN for codes not in the table. Every DataI entry names
 * DataSizePosI as its associated type, while DataSizePosI entries carry null, so the two tables
 * form a two-level chain.
 */
using System.Collections.Generic;
using ZalriTix.TorbeRa.CustomFrames.Interface;

namespace ZalriTix.TorbeRa.CustomFrames.Identifiants
{
    /// <summary>
    /// Holds no state of its own and only groups the two nested tables under one enclosing name.
    /// </summary>
    public class IDFcDataSensor
    {
        /// <summary>
        /// An instance carries nothing, so creating one gives no access to the tables; those are
        /// reached through the nested classes' getInstance methods.
        /// </summary>
        public IDFcDataSensor() { }

        /// <summary>
        /// Table of data codes for sensor frames. Its 41 entries fall in two runs: 0x01 to 0x22
        /// with no gaps, and 0xe1 to 0xe7. Any code between 0x23 and 0xe0 therefore resolves to
        /// UNKNOWN through get.
        /// </summary>
        public class DataI : ICustomFrame
        {
            /// <summary>
            /// The int constants are static readonly rather than const, so their values are read
            /// from the class at run time and cannot be used as case labels in a switch. Each value
            /// must stay distinct because the constructor adds them with Dictionary.Add.
            /// </summary>
            public static readonly int ID_T = 0x01;
            public static readonly int ID_RH = 0x02;
            /// <summary>
            /// Codes named _BOTH sit alongside separate _COUNT and _STATE codes further down (0x10
            /// to 0x17, then 0x19 to 0x1b). All of them are distinct keys with their own labels,
            /// and the table links none of them to each other.
            /// </summary>
            public static readonly int ID_MAG_BOTH = 0x03;
            public static readonly int ID_MOV_BOTH = 0x04;
            public static readonly int ID_ACC_X = 0x05;
            public static readonly int ID_ACC_Y = 0x06;
            public static readonly int ID_ACC_Z = 0x07;
            public static readonly int ID_DI_BOTH = 0x08;
            public static readonly int ID_AI = 0x09;
            public static readonly int ID_PIR_BOTH = 0x0a;
            public static readonly int ID_CHOC = 0x0b;
            public static readonly int ID_TENSION_PILE = 0x0c;
            public static readonly int ID_CAPACITE_PILE = 0x0d;
            public static readonly int ID_PUISSANCE_TX_0M = 0x0e;
            public static readonly int ID_PUISSANCE_TX_1M = 0x0f;
            /// <summary>
            /// Count and state codes for MAG, MOV, DI and PIR alternate from here to 0x17: each
            /// input has a count code followed by its state code.
            /// </summary>
            public static readonly int ID_MAG_COUNT = 0x10;
            public static readonly int ID_MAG_STATE = 0x11;
            public static readonly int ID_MOV_COUNT = 0x12;
            public static readonly int ID_MOV_STATE = 0x13;
            public static readonly int ID_DI_COUNT = 0x14;
            public static readonly int ID_DI_STATE = 0x15;
            public static readonly int ID_PIR_COUNT = 0x16;
            public static readonly int ID_PIR_STATE = 0x17;
            public static readonly int ID_TX_RAW_POWER = 0x18;
            /// <summary>
            /// TOUCH keeps the both/count/state layout in one block, 0x19 to 0x1b, directly after
            /// the raw TX power code.
            /// </summary>
            public static readonly int ID_TOUCH_BOTH = 0x19;
            public static readonly int ID_TOUCH_COUNT = 0x1a;
            public static readonly int ID_TOUCH_STATE = 0x1b;
            public static readonly int ID_PROXI_IR = 0x1c;
            public static readonly int ID_COUNTER_FRAMES = 0x1d;
            public static readonly int ID_TIME_SINCE_BOOT = 0x1e;
            public static readonly int ID_DOT_RSSI = 0x1f;
            public static readonly int ID_DOT_ID = 0x20;
            public static readonly int ID_DOT_FULL_DATA = 0x21;
            /// <summary>
            /// 0x22 closes the first run. A new code appended here would take 0x23, and it also
            /// needs a matching string constant and an Add line in the constructor, or get will
            /// return UNKNOWN for it.
            /// </summary>
            public static readonly int ID_DTM_TIMER_COUNTER = 0x22;
            /// <summary>
            /// The second run starts at 0xe1, leaving 0x23 to 0xe0 free between the two ranges.
            /// </summary>
            public static readonly int ID_NAME = 0xe1;
            public static readonly int ID_MFR_ID = 0xe2;
            public static readonly int ID_EDDYSTONE_NID = 0xe3;
            public static readonly int ID_EDDYSTONE_BID = 0xe4;
            public static readonly int ID_IBEACON_UUID = 0xe5;
            public static readonly int ID_IBEACON_MAJOR = 0xe6;
            public static readonly int ID_IBEACON_MINOR = 0xe7;
            /// <summary>
            /// Display labels, one per code. The pairing with codes is made explicitly in the
            /// constructor, not by matching names, so a label whose name differs from its code's
            /// name still lands on the right entry.
            /// </summary>
            public static readonly string STR_ID_T = "T";
            public static readonly string STR_ID_RH = "RH";
            public static readonly string STR_ID_MAG_BOTH = "MAG (Count + State)";
            public static readonly string STR_ID_MOV_BOTH = "MOV (Count + State)";
            public static readonly string STR_ID_ACC_X = "ACC_X";
            public static readonly string STR_ID_ACC_Y = "ACC_Y";
            public static readonly string STR_ID_ACC_Z = "ACC_Z";
            public static readonly string STR_ID_DI_BOTH = "DI (Count + State)";
            public static readonly string STR_ID_AI = "AI";
            public static readonly string STR_ID_PIR_BOTH = "PIR (Count + State)";
            /// <summary>
            /// STR_ID_IMPACT is the label the constructor gives to ID_CHOC; the names differ, but
            /// the pair is fixed there.
            /// </summary>
            public static readonly string STR_ID_IMPACT = "IMPACT";
            /// <summary>
            /// These two labels go with ID_TENSION_PILE and ID_CAPACITE_PILE in the constructor,
            /// again paired by position in the Add calls rather than by name.
            /// </summary>
            public static readonly string STR_ID_BATTERY_VOLTAGE = "Battery voltage";
            public static readonly string STR_ID_BATTERY_CAPACITY = "Battery capacity (%)";
            public static readonly string STR_ID_PUISSANCE_TX_0M = "Puissance TX à 0m";
            public static readonly string STR_ID_PUISSANCE_TX_1M = "Puissance TX à 1m";
            public static readonly string STR_ID_MAG_COUNT = "MAG Counter";
            public static readonly string STR_ID_MAG_STATE = "MAG State";
            public static readonly string STR_ID_MOV_COUNT = "MOV Counter";
            public static readonly string STR_ID_MOV_STATE = "MOV State";
            public static readonly string STR_ID_DI_COUNT = "DI Counter";
            public static readonly string STR_ID_DI_STATE = "DI State";
            public static readonly string STR_ID_PIR_COUNT = "PIR Count";
            public static readonly string STR_ID_PIR_STATE = "PIR State";
            public static readonly string STR_ID_TX_RAW_POWER = "Raw TX power";
            public static readonly string STR_ID_TOUCH_BOTH = "TOUCH (Count + State)";
            public static readonly string STR_ID_TOUCH_COUNT = "TOUCH Count";
            public static readonly string STR_ID_TOUCH_STATE = "TOUCH State";
            public static readonly string STR_ID_PROXI_IR = "ProxiIR (data + integrity)";
            public static readonly string STR_ID_COUNTER_FRAMES = "Frame Counter";
            public static readonly string STR_ID_TIME_SINCE_BOOT = "Time Since Boot";
            public static readonly string STR_ID_DOT_RSSI = "DOT RSSI";
            public static readonly string STR_ID_DOT_ID = "DOT ID";
            public static readonly string STR_ID_DOT_FULL_DATA = "DOT Full Data";
            /// <summary>
            /// Paired with ID_DTM_TIMER_COUNTER in the constructor, despite the shorter name.
            /// </summary>
            public static readonly string STR_ID_DTM_TIMER = "DTM Timer";
            public static readonly string STR_ID_NAME = "NAME";
            public static readonly string STR_ID_MFR_ID = "MFR_ID";
            public static readonly string STR_ID_EDDYSTONE_NID = "Eddystone NID";
            public static readonly string STR_ID_EDDYSTONE_BID = "Eddystone BID";
            public static readonly string STR_ID_IBEACON_UUID = "iBeacon UUID";
            public static readonly string STR_ID_IBEACON_MAJOR = "iBeacon MAJOR";
            public static readonly string STR_ID_IBEACON_MINOR = "iBeacon MINOR";
            public static readonly int IDFCMAIN_TAG_LENGTH = 0x01;
            /// <summary>
            /// Holds the single instance once getInstance has run; it is null until then.
            /// </summary>
            private static DataI instance = null;
            /// <summary>
            /// Maps each code to its IDFcCommonInfo record. The field is public and not read-only,
            /// so code elsewhere can add or replace entries. Because all callers share the one
            /// instance, any such change is seen by every caller.
            /// </summary>
            public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();

            /// <summary>
            /// Creates the table on the first call and returns that same object on every later
            /// call. The constructor is private, so this is the only way to obtain a DataI.
            /// </summary>
            public static DataI getInstance()
            {
                // The null test is what makes creation lazy: no dictionary is built until some
                // code first asks for the table.
                if (instance == null)
                {
                    instance = new DataI();
                }
                return instance;
            }

            /// <summary>
            /// Fills the dictionary with all 41 code records in ascending code order. Each entry
            /// uses the same constant for both the key and the identifiant field, so a record
            /// fetched with get reports the code it was looked up by. Dictionary.Add throws
            /// ArgumentException on a repeated key, so two constants with the same value would make
            /// construction fail and getInstance would throw.
            /// </summary>
            private DataI()
            {
                // Every DataI record names typeof(DataSizePosI) as its associated type, linking
                // each data code to the format and position table; no entry here uses another
                // type.
                m_available_ids.Add(ID_T, new IDFcCommonInfo() { identifiant = ID_T, description = STR_ID_T, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_RH, new IDFcCommonInfo() { identifiant = ID_RH, description = STR_ID_RH, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_MAG_BOTH, new IDFcCommonInfo() { identifiant = ID_MAG_BOTH, description = STR_ID_MAG_BOTH, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_MOV_BOTH, new IDFcCommonInfo() { identifiant = ID_MOV_BOTH, description = STR_ID_MOV_BOTH, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_ACC_X, new IDFcCommonInfo() { identifiant = ID_ACC_X, description = STR_ID_ACC_X, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_ACC_Y, new IDFcCommonInfo() { identifiant = ID_ACC_Y, description = STR_ID_ACC_Y, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_ACC_Z, new IDFcCommonInfo() { identifiant = ID_ACC_Z, description = STR_ID_ACC_Z, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_DI_BOTH, new IDFcCommonInfo() { identifiant = ID_DI_BOTH, description = STR_ID_DI_BOTH, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_AI, new IDFcCommonInfo() { identifiant = ID_AI, description = STR_ID_AI, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_PIR_BOTH, new IDFcCommonInfo() { identifiant = ID_PIR_BOTH, description = STR_ID_PIR_BOTH, associatedType = typeof(DataSizePosI) });
                // The constant and label names differ in this pair and the next two: ID_CHOC with
                // STR_ID_IMPACT, ID_TENSION_PILE with STR_ID_BATTERY_VOLTAGE, and ID_CAPACITE_PILE
                // with STR_ID_BATTERY_CAPACITY. The record for 0x0b therefore carries the text
                // IMPACT.
                m_available_ids.Add(ID_CHOC, new IDFcCommonInfo() { identifiant = ID_CHOC, description = STR_ID_IMPACT, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_TENSION_PILE, new IDFcCommonInfo() { identifiant = ID_TENSION_PILE, description = STR_ID_BATTERY_VOLTAGE, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_CAPACITE_PILE, new IDFcCommonInfo() { identifiant = ID_CAPACITE_PILE, description = STR_ID_BATTERY_CAPACITY, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_PUISSANCE_TX_0M, new IDFcCommonInfo() { identifiant = ID_PUISSANCE_TX_0M, description = STR_ID_PUISSANCE_TX_0M, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_PUISSANCE_TX_1M, new IDFcCommonInfo() { identifiant = ID_PUISSANCE_TX_1M, description = STR_ID_PUISSANCE_TX_1M, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_MAG_COUNT, new IDFcCommonInfo() { identifiant = ID_MAG_COUNT, description = STR_ID_MAG_COUNT, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_MAG_STATE, new IDFcCommonInfo() { identifiant = ID_MAG_STATE, description = STR_ID_MAG_STATE, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_MOV_COUNT, new IDFcCommonInfo() { identifiant = ID_MOV_COUNT, description = STR_ID_MOV_COUNT, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_MOV_STATE, new IDFcCommonInfo() { identifiant = ID_MOV_STATE, description = STR_ID_MOV_STATE, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_DI_COUNT, new IDFcCommonInfo() { identifiant = ID_DI_COUNT, description = STR_ID_DI_COUNT, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_DI_STATE, new IDFcCommonInfo() { identifiant = ID_DI_STATE, description = STR_ID_DI_STATE, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_PIR_COUNT, new IDFcCommonInfo() { identifiant = ID_PIR_COUNT, description = STR_ID_PIR_COUNT, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_PIR_STATE, new IDFcCommonInfo() { identifiant = ID_PIR_STATE, description = STR_ID_PIR_STATE, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_TX_RAW_POWER, new IDFcCommonInfo() { identifiant = ID_TX_RAW_POWER, description = STR_ID_TX_RAW_POWER, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_TOUCH_BOTH, new IDFcCommonInfo() { identifiant = ID_TOUCH_BOTH, description = STR_ID_TOUCH_BOTH, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_TOUCH_COUNT, new IDFcCommonInfo() { identifiant = ID_TOUCH_COUNT, description = STR_ID_TOUCH_COUNT, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_TOUCH_STATE, new IDFcCommonInfo() { identifiant = ID_TOUCH_STATE, description = STR_ID_TOUCH_STATE, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_PROXI_IR, new IDFcCommonInfo() { identifiant = ID_PROXI_IR, description = STR_ID_PROXI_IR, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_COUNTER_FRAMES, new IDFcCommonInfo() { identifiant = ID_COUNTER_FRAMES, description = STR_ID_COUNTER_FRAMES, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_TIME_SINCE_BOOT, new IDFcCommonInfo() { identifiant = ID_TIME_SINCE_BOOT, description = STR_ID_TIME_SINCE_BOOT, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_DOT_RSSI, new IDFcCommonInfo() { identifiant = ID_DOT_RSSI, description = STR_ID_DOT_RSSI, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_DOT_ID, new IDFcCommonInfo() { identifiant = ID_DOT_ID, description = STR_ID_DOT_ID, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_DOT_FULL_DATA, new IDFcCommonInfo() { identifiant = ID_DOT_FULL_DATA, description = STR_ID_DOT_FULL_DATA, associatedType = typeof(DataSizePosI) });
                // Last entry of the first run, code 0x22, labelled with STR_ID_DTM_TIMER.
                m_available_ids.Add(ID_DTM_TIMER_COUNTER, new IDFcCommonInfo() { identifiant = ID_DTM_TIMER_COUNTER, description = STR_ID_DTM_TIMER, associatedType = typeof(DataSizePosI) });
                // Entries from 0xe1 to 0xe7 form the second run and share the same associated type
                // as the sensor codes above.
                m_available_ids.Add(ID_NAME, new IDFcCommonInfo() { identifiant = ID_NAME, description = STR_ID_NAME, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_MFR_ID, new IDFcCommonInfo() { identifiant = ID_MFR_ID, description = STR_ID_MFR_ID, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_EDDYSTONE_NID, new IDFcCommonInfo() { identifiant = ID_EDDYSTONE_NID, description = STR_ID_EDDYSTONE_NID, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_EDDYSTONE_BID, new IDFcCommonInfo() { identifiant = ID_EDDYSTONE_BID, description = STR_ID_EDDYSTONE_BID, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_IBEACON_UUID, new IDFcCommonInfo() { identifiant = ID_IBEACON_UUID, description = STR_ID_IBEACON_UUID, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_IBEACON_MAJOR, new IDFcCommonInfo() { identifiant = ID_IBEACON_MAJOR, description = STR_ID_IBEACON_MAJOR, associatedType = typeof(DataSizePosI) });
                m_available_ids.Add(ID_IBEACON_MINOR, new IDFcCommonInfo() { identifiant = ID_IBEACON_MINOR, description = STR_ID_IBEACON_MINOR, associatedType = typeof(DataSizePosI) });
            }

            /// <summary>
            /// Resolves a code to its record without throwing. A known code returns the stored
            /// entry. Any other value, including negative numbers and codes from the gaps, returns
            /// IDFcMainDefinition.UNKNOWN. For example, get(0x0b) returns the IMPACT record, while
            /// get(0x30) falls in the 0x23 to 0xe0 gap and returns UNKNOWN.
            /// </summary>
            public IDFcCommonInfo get(int value)
            {
                // Checking ContainsKey first avoids the KeyNotFoundException that the indexer
                // raises for a missing key, at the cost of two lookups on a hit.
                if (m_available_ids.ContainsKey(value))
                {
                    return m_available_ids[value];
                }
                // A miss yields IDFcMainDefinition.UNKNOWN instead of an exception, so callers
                // tell a miss apart by that value.
                return IDFcMainDefinition.UNKNOWN;
            }
        }

        /// <summary>
        /// Table of value formats and byte positions, used as the associated type of every DataI
        /// entry. Its 49 entries fall in two runs: format codes 0x01 to 0x17 and byte positions
        /// 0x80 to 0x99. Codes share numbers with DataI (0x01 is T there and uint8 here), so a code
        /// only has meaning together with the table it is looked up in.
        /// </summary>
        public class DataSizePosI : ICustomFrame
        {
            /// <summary>
            /// Format codes 0x01 to 0x17. Multi-byte forms get one code per part, as the labels
            /// show: two for each 16-bit form (LSB, MSB), four for each 32-bit form (bits 0 to 7 up
            /// to 24 to 31) and three for the 24-bit form.
            /// </summary>
            public static readonly int ID_UINT8 = 0x01;
            public static readonly int ID_INT8 = 0x02;
            public static readonly int ID_UINT16_LSB = 0x03;
            public static readonly int ID_UINT16_MSB = 0x04;
            public static readonly int ID_INT16_LSB = 0x05;
            public static readonly int ID_INT16_MSB = 0x06;
            /// <summary>
            /// Four codes per 32-bit type, rising with the bit range: 0x07 is bits 0 to 7 and 0x0a
            /// is bits 24 to 31 of the unsigned form. The signed set repeats the pattern at 0x0b to
            /// 0x0e.
            /// </summary>
            public static readonly int ID_UINT32_0_7 = 0x07;
            public static readonly int ID_UINT32_8_15 = 0x08;
            public static readonly int ID_UINT32_16_23 = 0x09;
            public static readonly int ID_UINT32_24_31 = 0x0a;
            public static readonly int ID_INT32_0_7 = 0x0b;
            public static readonly int ID_INT32_8_15 = 0x0c;
            public static readonly int ID_INT32_16_23 = 0x0d;
            public static readonly int ID_INT32_24_31 = 0x0e;
            /// <summary>
            /// The fp32 parts, 0x0f to 0x12, follow the same four-part layout as the 32-bit
            /// integers.
            /// </summary>
            public static readonly int ID_FP32_0_7 = 0x0f;
            public static readonly int ID_FP32_8_15 = 0x10;
            public static readonly int ID_FP32_16_23 = 0x11;
            public static readonly int ID_FP32_24_31 = 0x12;
            /// <summary>
            /// The fp24 set has only three codes, 0x13 to 0x15, covering bits 0 to 23.
            /// </summary>
            public static readonly int ID_FP24_0_7 = 0x13;
            public static readonly int ID_FP24_8_15 = 0x14;
            public static readonly int ID_FP24_16_23 = 0x15;
            /// <summary>
            /// Fixed s7.8 gets an LSB code and an MSB code, like the 16-bit integers.
            /// </summary>
            public static readonly int ID_FIXED_S7_8_LSB = 0x16;
            public static readonly int ID_FIXED_S7_8_MSB = 0x17;
            /// <summary>
            /// Byte position codes are 0x80 plus the byte index. Byte 12 is 0x80 + 12 = 0x8c, and
            /// byte 25, the last, is 0x80 + 25 = 0x99. With the top bit set, these codes stay clear
            /// of the format codes, which all lie below 0x18.
            /// </summary>
            public static readonly int ID_byte_00 = 0x80;
            public static readonly int ID_byte_01 = 0x81;
            public static readonly int ID_byte_02 = 0x82;
            public static readonly int ID_byte_03 = 0x83;
            public static readonly int ID_byte_04 = 0x84;
            public static readonly int ID_byte_05 = 0x85;
            public static readonly int ID_byte_06 = 0x86;
            public static readonly int ID_byte_07 = 0x87;
            public static readonly int ID_byte_08 = 0x88;
            public static readonly int ID_byte_09 = 0x89;
            public static readonly int ID_byte_10 = 0x8a;
            public static readonly int ID_byte_11 = 0x8b;
            public static readonly int ID_byte_12 = 0x8c;
            public static readonly int ID_byte_13 = 0x8d;
            public static readonly int ID_byte_14 = 0x8e;
            public static readonly int ID_byte_15 = 0x8f;
            public static readonly int ID_byte_16 = 0x90;
            public static readonly int ID_byte_17 = 0x91;
            public static readonly int ID_byte_18 = 0x92;
            public static readonly int ID_byte_19 = 0x93;
            public static readonly int ID_byte_20 = 0x94;
            public static readonly int ID_byte_21 = 0x95;
            public static readonly int ID_byte_22 = 0x96;
            public static readonly int ID_byte_23 = 0x97;
            public static readonly int ID_byte_24 = 0x98;
            public static readonly int ID_byte_25 = 0x99;
            /// <summary>
            /// Labels for the format codes name the type and, where there is one, the byte order or
            /// bit range.
            /// </summary>
            public static readonly string STR_ID_UINT8 = "uint8";
            public static readonly string STR_ID_INT8 = "int8";
            public static readonly string STR_ID_UINT16_LSB = "uint16 LSB";
            public static readonly string STR_ID_UINT16_MSB = "uint16 MSB";
            public static readonly string STR_ID_INT16_LSB = "int16 LSB";
            public static readonly string STR_ID_INT16_MSB = "int16 MSB";
            public static readonly string STR_ID_UINT32_0_7 = "uint32 [0 - 7]";
            public static readonly string STR_ID_UINT32_8_15 = "uint32 [8 - 15]";
            public static readonly string STR_ID_UINT32_16_23 = "uint32 [16 - 23]";
            public static readonly string STR_ID_UINT32_24_31 = "uint32 [24 - 31]";
            public static readonly string STR_ID_INT32_0_7 = "int32 [0 - 7]";
            public static readonly string STR_ID_INT32_8_15 = "int32 [8 - 15]";
            public static readonly string STR_ID_INT32_16_23 = "int32 [16 - 23]";
            public static readonly string STR_ID_INT32_24_31 = "int32 [24 - 31]";
            public static readonly string STR_ID_FP32_0_7 = "fp32 [0 - 7]";
            public static readonly string STR_ID_FP32_8_15 = "fp32 [8 - 15]";
            public static readonly string STR_ID_FP32_16_23 = "fp32 [16 - 23]";
            public static readonly string STR_ID_FP32_24_31 = "fp32 [24 - 31]";
            public static readonly string STR_ID_FP24_0_7 = "fp24 [0 - 7]";
            public static readonly string STR_ID_FP24_8_15 = "fp24 [8 - 15]";
            public static readonly string STR_ID_FP24_16_23 = "fp24 [16 - 23]";
            public static readonly string STR_ID_FIXED_S7_8_LSB = "Fixed s7.8 LSB";
            public static readonly string STR_ID_FIXED_S7_8_MSB = "Fixed s7.8 MSB";
            /// <summary>
            /// Labels for byte positions use the plain decimal index, so code 0x8a displays as byte
            /// 10.
            /// </summary>
            public static readonly string STR_ID_byte_00 = "byte 0";
            public static readonly string STR_ID_byte_01 = "byte 1";
            public static readonly string STR_ID_byte_02 = "byte 2";
            public static readonly string STR_ID_byte_03 = "byte 3";
            public static readonly string STR_ID_byte_04 = "byte 4";
            public static readonly string STR_ID_byte_05 = "byte 5";
            public static readonly string STR_ID_byte_06 = "byte 6";
            public static readonly string STR_ID_byte_07 = "byte 7";
            public static readonly string STR_ID_byte_08 = "byte 8";
            public static readonly string STR_ID_byte_09 = "byte 9";
            public static readonly string STR_ID_byte_10 = "byte 10";
            public static readonly string STR_ID_byte_11 = "byte 11";
            public static readonly string STR_ID_byte_12 = "byte 12";
            public static readonly string STR_ID_byte_13 = "byte 13";
            public static readonly string STR_ID_byte_14 = "byte 14";
            public static readonly string STR_ID_byte_15 = "byte 15";
            public static readonly string STR_ID_byte_16 = "byte 16";
            public static readonly string STR_ID_byte_17 = "byte 17";
            public static readonly string STR_ID_byte_18 = "byte 18";
            public static readonly string STR_ID_byte_19 = "byte 19";
            public static readonly string STR_ID_byte_20 = "byte 20";
            public static readonly string STR_ID_byte_21 = "byte 21";
            public static readonly string STR_ID_byte_22 = "byte 22";
            public static readonly string STR_ID_byte_23 = "byte 23";
            public static readonly string STR_ID_byte_24 = "byte 24";
            public static readonly string STR_ID_byte_25 = "byte 25";
            public static readonly int IDFCMAIN_TAG_LENGTH = 0x01;
            /// <summary>
            /// Single shared instance, null until the first getInstance call.
            /// </summary>
            private static DataSizePosI instance = null;
            /// <summary>
            /// Same role as the DataI dictionary, but keyed by format and position codes. It is
            /// public and shared by all callers through the one instance.
            /// </summary>
            public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();
            /// <summary>
            /// Builds the table on first use and returns the same object afterwards. The private
            /// constructor makes this the only way to obtain one.
            /// </summary>
            public static DataSizePosI getInstance()
            {
                if (instance == null)
                {
                    instance = new DataSizePosI();
                }
                return instance;
            }

            /// <summary>
            /// Fills all 49 records in ascending code order. Every associatedType is null, which
            /// marks these entries as the end of the chain that starts at DataI. As in DataI, a
            /// duplicate constant would make Dictionary.Add throw and abort construction.
            /// </summary>
            private DataSizePosI()
            {
                m_available_ids.Add(ID_UINT8, new IDFcCommonInfo() { identifiant = ID_UINT8, description = STR_ID_UINT8, associatedType = null });
                m_available_ids.Add(ID_INT8, new IDFcCommonInfo() { identifiant = ID_INT8, description = STR_ID_INT8, associatedType = null });
                m_available_ids.Add(ID_UINT16_LSB, new IDFcCommonInfo() { identifiant = ID_UINT16_LSB, description = STR_ID_UINT16_LSB, associatedType = null });
                m_available_ids.Add(ID_UINT16_MSB, new IDFcCommonInfo() { identifiant = ID_UINT16_MSB, description = STR_ID_UINT16_MSB, associatedType = null });
                m_available_ids.Add(ID_INT16_LSB, new IDFcCommonInfo() { identifiant = ID_INT16_LSB, description = STR_ID_INT16_LSB, associatedType = null });
                m_available_ids.Add(ID_INT16_MSB, new IDFcCommonInfo() { identifiant = ID_INT16_MSB, description = STR_ID_INT16_MSB, associatedType = null });
                m_available_ids.Add(ID_UINT32_0_7, new IDFcCommonInfo() { identifiant = ID_UINT32_0_7, description = STR_ID_UINT32_0_7, associatedType = null });
                m_available_ids.Add(ID_UINT32_8_15, new IDFcCommonInfo() { identifiant = ID_UINT32_8_15, description = STR_ID_UINT32_8_15, associatedType = null });
                m_available_ids.Add(ID_UINT32_16_23, new IDFcCommonInfo() { identifiant = ID_UINT32_16_23, description = STR_ID_UINT32_16_23, associatedType = null });
                m_available_ids.Add(ID_UINT32_24_31, new IDFcCommonInfo() { identifiant = ID_UINT32_24_31, description = STR_ID_UINT32_24_31, associatedType = null });
                m_available_ids.Add(ID_INT32_0_7, new IDFcCommonInfo() { identifiant = ID_INT32_0_7, description = STR_ID_INT32_0_7, associatedType = null });
                m_available_ids.Add(ID_INT32_8_15, new IDFcCommonInfo() { identifiant = ID_INT32_8_15, description = STR_ID_INT32_8_15, associatedType = null });
                m_available_ids.Add(ID_INT32_16_23, new IDFcCommonInfo() { identifiant = ID_INT32_16_23, description = STR_ID_INT32_16_23, associatedType = null });
                m_available_ids.Add(ID_INT32_24_31, new IDFcCommonInfo() { identifiant = ID_INT32_24_31, description = STR_ID_INT32_24_31, associatedType = null });
                m_available_ids.Add(ID_FP32_0_7, new IDFcCommonInfo() { identifiant = ID_FP32_0_7, description = STR_ID_FP32_0_7, associatedType = null });
                m_available_ids.Add(ID_FP32_8_15, new IDFcCommonInfo() { identifiant = ID_FP32_8_15, description = STR_ID_FP32_8_15, associatedType = null });
                m_available_ids.Add(ID_FP32_16_23, new IDFcCommonInfo() { identifiant = ID_FP32_16_23, description = STR_ID_FP32_16_23, associatedType = null });
                m_available_ids.Add(ID_FP32_24_31, new IDFcCommonInfo() { identifiant = ID_FP32_24_31, description = STR_ID_FP32_24_31, associatedType = null });
                m_available_ids.Add(ID_FP24_0_7, new IDFcCommonInfo() { identifiant = ID_FP24_0_7, description = STR_ID_FP24_0_7, associatedType = null });
                m_available_ids.Add(ID_FP24_8_15, new IDFcCommonInfo() { identifiant = ID_FP24_8_15, description = STR_ID_FP24_8_15, associatedType = null });
                m_available_ids.Add(ID_FP24_16_23, new IDFcCommonInfo() { identifiant = ID_FP24_16_23, description = STR_ID_FP24_16_23, associatedType = null });
                m_available_ids.Add(ID_FIXED_S7_8_LSB, new IDFcCommonInfo() { identifiant = ID_FIXED_S7_8_LSB, description = STR_ID_FIXED_S7_8_LSB, associatedType = null });
                m_available_ids.Add(ID_FIXED_S7_8_MSB, new IDFcCommonInfo() { identifiant = ID_FIXED_S7_8_MSB, description = STR_ID_FIXED_S7_8_MSB, associatedType = null });
                // From here the keys jump from 0x17 to 0x80, so 0x18 to 0x7f have no entry and
                // resolve to UNKNOWN.
                m_available_ids.Add(ID_byte_00, new IDFcCommonInfo() { identifiant = ID_byte_00, description = STR_ID_byte_00, associatedType = null });
                m_available_ids.Add(ID_byte_01, new IDFcCommonInfo() { identifiant = ID_byte_01, description = STR_ID_byte_01, associatedType = null });
                m_available_ids.Add(ID_byte_02, new IDFcCommonInfo() { identifiant = ID_byte_02, description = STR_ID_byte_02, associatedType = null });
                m_available_ids.Add(ID_byte_03, new IDFcCommonInfo() { identifiant = ID_byte_03, description = STR_ID_byte_03, associatedType = null });
                m_available_ids.Add(ID_byte_04, new IDFcCommonInfo() { identifiant = ID_byte_04, description = STR_ID_byte_04, associatedType = null });
                m_available_ids.Add(ID_byte_05, new IDFcCommonInfo() { identifiant = ID_byte_05, description = STR_ID_byte_05, associatedType = null });
                m_available_ids.Add(ID_byte_06, new IDFcCommonInfo() { identifiant = ID_byte_06, description = STR_ID_byte_06, associatedType = null });
                m_available_ids.Add(ID_byte_07, new IDFcCommonInfo() { identifiant = ID_byte_07, description = STR_ID_byte_07, associatedType = null });
                m_available_ids.Add(ID_byte_08, new IDFcCommonInfo() { identifiant = ID_byte_08, description = STR_ID_byte_08, associatedType = null });
                m_available_ids.Add(ID_byte_09, new IDFcCommonInfo() { identifiant = ID_byte_09, description = STR_ID_byte_09, associatedType = null });
                m_available_ids.Add(ID_byte_10, new IDFcCommonInfo() { identifiant = ID_byte_10, description = STR_ID_byte_10, associatedType = null });
                m_available_ids.Add(ID_byte_11, new IDFcCommonInfo() { identifiant = ID_byte_11, description = STR_ID_byte_11, associatedType = null });
                m_available_ids.Add(ID_byte_12, new IDFcCommonInfo() { identifiant = ID_byte_12, description = STR_ID_byte_12, associatedType = null });
                m_available_ids.Add(ID_byte_13, new IDFcCommonInfo() { identifiant = ID_byte_13, description = STR_ID_byte_13, associatedType = null });
                m_available_ids.Add(ID_byte_14, new IDFcCommonInfo() { identifiant = ID_byte_14, description = STR_ID_byte_14, associatedType = null });
                m_available_ids.Add(ID_byte_15, new IDFcCommonInfo() { identifiant = ID_byte_15, description = STR_ID_byte_15, associatedType = null });
                m_available_ids.Add(ID_byte_16, new IDFcCommonInfo() { identifiant = ID_byte_16, description = STR_ID_byte_16, associatedType = null });
                m_available_ids.Add(ID_byte_17, new IDFcCommonInfo() { identifiant = ID_byte_17, description = STR_ID_byte_17, associatedType = null });
                m_available_ids.Add(ID_byte_18, new IDFcCommonInfo() { identifiant = ID_byte_18, description = STR_ID_byte_18, associatedType = null });
                m_available_ids.Add(ID_byte_19, new IDFcCommonInfo() { identifiant = ID_byte_19, description = STR_ID_byte_19, associatedType = null });
                m_available_ids.Add(ID_byte_20, new IDFcCommonInfo() { identifiant = ID_byte_20, description = STR_ID_byte_20, associatedType = null });
                m_available_ids.Add(ID_byte_21, new IDFcCommonInfo() { identifiant = ID_byte_21, description = STR_ID_byte_21, associatedType = null });
                m_available_ids.Add(ID_byte_22, new IDFcCommonInfo() { identifiant = ID_byte_22, description = STR_ID_byte_22, associatedType = null });
                m_available_ids.Add(ID_byte_23, new IDFcCommonInfo() { identifiant = ID_byte_23, description = STR_ID_byte_23, associatedType = null });
                m_available_ids.Add(ID_byte_24, new IDFcCommonInfo() { identifiant = ID_byte_24, description = STR_ID_byte_24, associatedType = null });
                // Highest key in the table, 0x99. A byte 26 entry would need 0x9a, plus a new
                // constant pair and its own Add line.
                m_available_ids.Add(ID_byte_25, new IDFcCommonInfo() { identifiant = ID_byte_25, description = STR_ID_byte_25, associatedType = null });
            }

            /// <summary>
            /// Same lookup rule as DataI.get, applied to this table. For example, get(0x8c) returns
            /// the byte 12 record, while get(0x18) or get(0xa0) returns IDFcMainDefinition.UNKNOWN.
            /// Both tables share that fallback, so a miss in either looks the same to the caller.
            /// </summary>
            public IDFcCommonInfo get(int value)
            {
                // Guarding with ContainsKey keeps an unmatched code from raising
                // KeyNotFoundException.
                if (m_available_ids.ContainsKey(value))
                {
                    return m_available_ids[value];
                }
                return IDFcMainDefinition.UNKNOWN;
            }
        }
    }
}
