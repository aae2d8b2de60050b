/*
 * Defines three chained lookup tables, each a lazily created single instance that maps integer
 * codes to IDFcCommonInfo entries. Every entry of the first table, codes 1 to 34, names
 * IDFcDataConditionMultiplicator as its associated type. Every entry of that second table, whose
 * labels read as multiply or divide factors, names IDFcDataConditionDataSize. Each entry of the
 * size table names a DataValue type, so following associatedType leads from a code to a scale
 * label and then to a value type. All three tables answer unknown codes with
 * IDFcMainDefinition.UNKNOWN.
 */
using ZalriTix.TorbeRa.CustomFrames.Interface;
using ZalriTix.TorbeRa.CustomFrames.Syntax;
using System.Collections.Generic;



namespace ZalriTix.TorbeRa.CustomFrames.Identifiants
{
    /// <summary>
    /// Serves as a container that holds the two key strings and the three nested table classes; it
    /// has no table or lookup of its own.
    /// </summary>
    public class IDFcConditionSensors
    {

        /// <summary>
        /// These two string keys sit at the outer level, apart from the nested tables. None of the
        /// table entries below sets keyConditionProperty or any other field to them.
        /// </summary>
        public static readonly string KEY_V1        =  "V1 Condition";
        public static readonly string KEY_V1_V2     = "V1 and V2 Condition";

        /// <summary>
        /// First link of the chain: maps codes 1 to 34 to labels and points every entry on to
        /// IDFcDataConditionMultiplicator.
        /// </summary>
        public class IDFcDataConditionned : ICustomFrame
        {
            /// <summary>
            /// Codes run from 1 to 34, so 0 and anything above 34 have no entry. Each BOTH code (3,
            /// 4, 8, 10, 25) has separate COUNT and STATE codes further down, so each of these five
            /// groups spans three codes.
            /// </summary>
            public static readonly int ID_T = 1;
            public static readonly int ID_RH = 2;
            public static readonly int ID_MAG_BOTH = 3;
            public static readonly int ID_MOV_BOTH = 4;
            public static readonly int ID_ACC_X = 5;
            public static readonly int ID_ACC_Y = 6;
            public static readonly int ID_ACC_Z = 7;
            public static readonly int ID_DI_BOTH = 8;
            public static readonly int ID_AI = 9;
            public static readonly int ID_PIR_BOTH = 10;
            /// <summary>
            /// In the constructor, ID_CHOC, ID_TENSION_PILE and ID_CAPACITE_PILE are paired with
            /// STR_ID_IMPACT, STR_ID_BATTERY_VOLTAGE and STR_ID_BATTERY_CAPACITY. Those string
            /// names differ from the code names, so matching constants by name alone will not pair
            /// them.
            /// </summary>
            public static readonly int ID_CHOC = 11;
            public static readonly int ID_TENSION_PILE = 12;
            public static readonly int ID_CAPACITE_PILE = 13;
            public static readonly int ID_PUISSANCE_TX_0M = 14;
            public static readonly int ID_PUISSANCE_TX_1M = 15;
            public static readonly int ID_MAG_COUNT = 16;
            public static readonly int ID_MAG_STATE = 17;
            public static readonly int ID_MOV_COUNT = 18;
            public static readonly int ID_MOV_STATE = 19;
            public static readonly int ID_DI_COUNT = 20;
            public static readonly int ID_DI_STATE = 21;
            public static readonly int ID_PIR_COUNT = 22;
            public static readonly int ID_PIR_STATE = 23;
            public static readonly int ID_TX_RAW_POWER = 24;
            public static readonly int ID_TOUCH_BOTH = 25;
            public static readonly int ID_TOUCH_COUNT = 26;
            public static readonly int ID_TOUCH_STATE = 27;
            public static readonly int ID_PROXI_IR = 28;
            public static readonly int ID_COUNTER_FRAMES = 29;
            public static readonly int ID_TIME_SINCE_BOOT = 30;
            public static readonly int ID_DOT_RSSI = 31;
            public static readonly int ID_DOT_ID = 32;
            public static readonly int ID_DOT_FULL_DATA = 33;
            public static readonly int ID_DTM_TIMER_COUNTER = 34;

            /// <summary>
            /// Each label becomes the description of the entry with the same code, so get returns
            /// it for that code.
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
            /// <summary>
            /// The text ends with a space.
            /// </summary>
            public static readonly string STR_ID_PIR_BOTH = "PIR ";
            public static readonly string STR_ID_IMPACT = "IMPACT";
            public static readonly string STR_ID_BATTERY_VOLTAGE = "Battery voltage";
            /// <summary>
            /// The (%) here and the (s) in the DTM label are only text; these tables do no unit
            /// conversion.
            /// </summary>
            public static readonly string STR_ID_BATTERY_CAPACITY = "Battery capacity (%)";
            public static readonly string STR_ID_PUISSANCE_TX_0M = "TX power at 0m";
            public static readonly string STR_ID_PUISSANCE_TX_1M = "TX power at 1m";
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
            public static readonly string STR_ID_COUNTER_FRAMES = "Frames Counter";
            public static readonly string STR_ID_TIME_SINCE_BOOT = "Time Since Boot";
            public static readonly string STR_ID_DOT_RSSI = "DOT RSSI";
            public static readonly string STR_ID_DOT_ID = "DOT ID";
            public static readonly string STR_ID_DOT_FULL_DATA = "DOT Full Data";
            public static readonly string STR_ID_DTM_TIMER_COUNTER = "DTM Timer Counter (s)";

            /// <summary>
            /// Holds the same value 1 as the IDFCMAIN_TAG_LENGTH of the other tables, but each
            /// class keeps its own copy, so changing one does not change the others.
            /// </summary>
            public static readonly int IDFCMAIN_TAG_LENGTH = 1;

            /// <summary>
            /// Separate from the instance fields of the other nested tables. Each class builds its
            /// table on its own first getInstance call.
            /// </summary>
            private static IDFcDataConditionned? instance = null;

            /// <summary>
            /// Public and mutable, and shared by every caller of getInstance, so edits made through
            /// it are seen everywhere.
            /// </summary>
            public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();

            public static IDFcDataConditionned getInstance()
            {
                // Created on the first request; later calls return this same object without
                // refilling the table.
                if (instance == null)
                {
                    instance = new IDFcDataConditionned();
                }
                return instance;
            }


            /// <summary>
            /// Codes run from 1 to 34 with no gap. Add throws on a duplicate key, so a
            /// new code must not reuse an existing value.
            /// </summary>
            private IDFcDataConditionned()
            {
                // Every entry of this table sets associatedType to IDFcDataConditionMultiplicator,
                // the next table of the chain. Indexes, condition key, end flag and metadata stay
                // at their default values.
                m_available_ids.Add(ID_T, new IDFcCommonInfo() { identifiant = ID_T, description = STR_ID_T, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_RH, new IDFcCommonInfo() { identifiant = ID_RH, description = STR_ID_RH, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_MAG_BOTH, new IDFcCommonInfo() { identifiant = ID_MAG_BOTH, description = STR_ID_MAG_BOTH, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_MOV_BOTH, new IDFcCommonInfo() { identifiant = ID_MOV_BOTH, description = STR_ID_MOV_BOTH, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_ACC_X, new IDFcCommonInfo() { identifiant = ID_ACC_X, description = STR_ID_ACC_X, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_ACC_Y, new IDFcCommonInfo() { identifiant = ID_ACC_Y, description = STR_ID_ACC_Y, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_ACC_Z, new IDFcCommonInfo() { identifiant = ID_ACC_Z, description = STR_ID_ACC_Z, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_DI_BOTH, new IDFcCommonInfo() { identifiant = ID_DI_BOTH, description = STR_ID_DI_BOTH, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_AI, new IDFcCommonInfo() { identifiant = ID_AI, description = STR_ID_AI, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_PIR_BOTH, new IDFcCommonInfo() { identifiant = ID_PIR_BOTH, description = STR_ID_PIR_BOTH, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_CHOC, new IDFcCommonInfo() { identifiant = ID_CHOC, description = STR_ID_IMPACT, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_TENSION_PILE, new IDFcCommonInfo() { identifiant = ID_TENSION_PILE, description = STR_ID_BATTERY_VOLTAGE, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_CAPACITE_PILE, new IDFcCommonInfo() { identifiant = ID_CAPACITE_PILE, description = STR_ID_BATTERY_CAPACITY, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_PUISSANCE_TX_0M, new IDFcCommonInfo() { identifiant = ID_PUISSANCE_TX_0M, description = STR_ID_PUISSANCE_TX_0M, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_PUISSANCE_TX_1M, new IDFcCommonInfo() { identifiant = ID_PUISSANCE_TX_1M, description = STR_ID_PUISSANCE_TX_1M, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_MAG_COUNT, new IDFcCommonInfo() { identifiant = ID_MAG_COUNT, description = STR_ID_MAG_COUNT, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_MAG_STATE, new IDFcCommonInfo() { identifiant = ID_MAG_STATE, description = STR_ID_MAG_STATE, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_MOV_COUNT, new IDFcCommonInfo() { identifiant = ID_MOV_COUNT, description = STR_ID_MOV_COUNT, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_MOV_STATE, new IDFcCommonInfo() { identifiant = ID_MOV_STATE, description = STR_ID_MOV_STATE, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_DI_COUNT, new IDFcCommonInfo() { identifiant = ID_DI_COUNT, description = STR_ID_DI_COUNT, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_DI_STATE, new IDFcCommonInfo() { identifiant = ID_DI_STATE, description = STR_ID_DI_STATE, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_PIR_COUNT, new IDFcCommonInfo() { identifiant = ID_PIR_COUNT, description = STR_ID_PIR_COUNT, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_PIR_STATE, new IDFcCommonInfo() { identifiant = ID_PIR_STATE, description = STR_ID_PIR_STATE, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_TX_RAW_POWER, new IDFcCommonInfo() { identifiant = ID_TX_RAW_POWER, description = STR_ID_TX_RAW_POWER, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                // The TOUCH codes 25 to 27 sit after raw TX power, so TOUCH's COUNT and STATE
                // codes follow its BOTH code directly. For MAG, MOV, DI and PIR, the COUNT and
                // STATE codes are grouped apart from their BOTH codes.
                m_available_ids.Add(ID_TOUCH_BOTH, new IDFcCommonInfo() { identifiant = ID_TOUCH_BOTH, description = STR_ID_TOUCH_BOTH, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_TOUCH_COUNT, new IDFcCommonInfo() { identifiant = ID_TOUCH_COUNT, description = STR_ID_TOUCH_COUNT, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_TOUCH_STATE, new IDFcCommonInfo() { identifiant = ID_TOUCH_STATE, description = STR_ID_TOUCH_STATE, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_PROXI_IR, new IDFcCommonInfo() { identifiant = ID_PROXI_IR, description = STR_ID_PROXI_IR, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_COUNTER_FRAMES, new IDFcCommonInfo() { identifiant = ID_COUNTER_FRAMES, description = STR_ID_COUNTER_FRAMES, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_TIME_SINCE_BOOT, new IDFcCommonInfo() { identifiant = ID_TIME_SINCE_BOOT, description = STR_ID_TIME_SINCE_BOOT, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                // Codes 31 to 34 close the table. A new code needs both a constant above and an
                // Add here; otherwise get returns UNKNOWN for it.
                m_available_ids.Add(ID_DOT_RSSI, new IDFcCommonInfo() { identifiant = ID_DOT_RSSI, description = STR_ID_DOT_RSSI, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_DOT_ID, new IDFcCommonInfo() { identifiant = ID_DOT_ID, description = STR_ID_DOT_ID, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_DOT_FULL_DATA, new IDFcCommonInfo() { identifiant = ID_DOT_FULL_DATA, description = STR_ID_DOT_FULL_DATA, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
                m_available_ids.Add(ID_DTM_TIMER_COUNTER, new IDFcCommonInfo() { identifiant = ID_DTM_TIMER_COUNTER, description = STR_ID_DTM_TIMER_COUNTER, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator) });
            }

            /// <summary>
            /// Unknown codes, including 0, return IDFcMainDefinition.UNKNOWN, never null.
            /// </summary>
            public IDFcCommonInfo get(int value)
            {
                // Checks the key before indexing because the dictionary indexer throws
                // KeyNotFoundException on a missing key. For example, get(12) returns the Battery
                // voltage entry and get(35) returns UNKNOWN.
                if (m_available_ids.ContainsKey(value))
                {
                    return m_available_ids[value];
                }
                // All three nested tables, and IDFcBlocTypes, return IDFcMainDefinition.UNKNOWN
                // for a missing code, so the result alone does not say which table missed.
                return IDFcMainDefinition.UNKNOWN;
            }
        }//end of IDFcDataConditionned


        /// <summary>
        /// Second link of the chain: maps codes 1 to 7 to scale labels and points every entry on to
        /// IDFcDataConditionDataSize.
        /// </summary>
        public class IDFcDataConditionMultiplicator : ICustomFrame
        {
            /// <summary>
            /// Code 4 is the unit label. Codes 1 to 3 carry the multiply labels x1000, x100 and
            /// x10, and codes 5 to 7 the divide labels /10, /100 and /1000, mirrored around 4. Only
            /// labels are stored; this class applies no scaling to any value.
            /// </summary>
            public static readonly int ID_COND_DATA_THOUSANDTH = 1;
            public static readonly int ID_COND_DATA_HUNDREDTH = 2;
            public static readonly int ID_COND_DATA_TENTH = 3;
            public static readonly int ID_COND_DATA_UNIT = 4;
            public static readonly int ID_COND_DATA_DIV_10 = 5;
            public static readonly int ID_COND_DATA_DIV_100 = 6;
            public static readonly int ID_COND_DATA_DIV_1000 = 7;

            public static readonly string STR_ID_COND_DATA_THOUSANDTH = "Thousandth (x1000)";
            public static readonly string STR_ID_COND_DATA_HUNDREDTH = "Hundredth (x100)";
            public static readonly string STR_ID_COND_DATA_TENTH = "Tenth (x10)";
            public static readonly string STR_ID_COND_DATA_UNIT = "Unit data";
            public static readonly string STR_ID_COND_DATA_DIV_10 = "Data /10";
            public static readonly string STR_ID_COND_DATA_DIV_100 = "Data /100";
            public static readonly string STR_ID_COND_DATA_DIV_1000 = "Data /1000";

            /// <summary>
            /// Its own copy of the value 1, independent of the same-named field in the other
            /// tables.
            /// </summary>
            public static readonly int IDFCMAIN_TAG_LENGTH = 1;

            /// <summary>
            /// Its own lazily created instance, independent of the other two tables.
            /// </summary>
            private static IDFcDataConditionMultiplicator? instance = null;

            public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();

            /// <summary>
            /// Each nested class has its own getInstance, so asking for one table never builds
            /// another.
            /// </summary>
            public static IDFcDataConditionMultiplicator getInstance()
            {
                if (instance == null)
                {
                    instance = new IDFcDataConditionMultiplicator();
                }
                return instance;
            }


            /// <summary>
            /// Dictionary.Add throws on a repeated key, so codes 1 to 7 must stay distinct. Every
            /// entry points on to IDFcDataConditionDataSize, the last table of the chain.
            /// </summary>
            private IDFcDataConditionMultiplicator()
            {
                m_available_ids.Add(ID_COND_DATA_THOUSANDTH, new IDFcCommonInfo() { identifiant = ID_COND_DATA_THOUSANDTH, description = STR_ID_COND_DATA_THOUSANDTH, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionDataSize) });
                m_available_ids.Add(ID_COND_DATA_HUNDREDTH, new IDFcCommonInfo() { identifiant = ID_COND_DATA_HUNDREDTH, description = STR_ID_COND_DATA_HUNDREDTH, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionDataSize) });
                m_available_ids.Add(ID_COND_DATA_TENTH, new IDFcCommonInfo() { identifiant = ID_COND_DATA_TENTH, description = STR_ID_COND_DATA_TENTH, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionDataSize) });
                m_available_ids.Add(ID_COND_DATA_UNIT, new IDFcCommonInfo() { identifiant = ID_COND_DATA_UNIT, description = STR_ID_COND_DATA_UNIT, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionDataSize) });
                m_available_ids.Add(ID_COND_DATA_DIV_10, new IDFcCommonInfo() { identifiant = ID_COND_DATA_DIV_10, description = STR_ID_COND_DATA_DIV_10, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionDataSize) });
                m_available_ids.Add(ID_COND_DATA_DIV_100, new IDFcCommonInfo() { identifiant = ID_COND_DATA_DIV_100, description = STR_ID_COND_DATA_DIV_100, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionDataSize) });
                m_available_ids.Add(ID_COND_DATA_DIV_1000, new IDFcCommonInfo() { identifiant = ID_COND_DATA_DIV_1000, description = STR_ID_COND_DATA_DIV_1000, associatedType = typeof(IDFcConditionSensors.IDFcDataConditionDataSize) });
            }

            public IDFcCommonInfo get(int value)
            {
                // Code 0 is not in this table, so get(0) returns UNKNOWN here, whereas the size
                // table does list 0. For example, get(6) returns the Data /100 entry.
                if (m_available_ids.ContainsKey(value))
                {
                    return m_available_ids[value];
                }
                return IDFcMainDefinition.UNKNOWN;
            }


        }//end of IDFcDataConditionMultiplicator



        /// <summary>
        /// Last link of the chain: maps codes 0 to 8 to value type labels and to a DataValue type
        /// for each, with no further table after it.
        /// </summary>
        public class IDFcDataConditionDataSize : ICustomFrame
        {
            /// <summary>
            /// Unlike the other two tables, this one starts at 0, so get(0) finds the uint8 entry
            /// here. Codes 0 to 5 alternate unsigned and signed at 8, 16 and 32 bits, and codes 6
            /// to 8 are the fp32, fp24 and fixed s7.8 labels.
            /// </summary>
            public static readonly int ID_DATA_SIZE_UINT8 = 0;
            public static readonly int ID_DATA_SIZE_INT8 = 1;
            public static readonly int ID_DATA_SIZE_UINT16 = 2;
            public static readonly int ID_DATA_SIZE_INT16 = 3;
            public static readonly int ID_DATA_SIZE_UINT32 = 4;
            public static readonly int ID_DATA_SIZE_INT32 = 5;
            public static readonly int ID_DATA_SIZE_FP32 = 6;
            public static readonly int ID_DATA_SIZE_FP24 = 7;
            public static readonly int ID_DATA_SIZE_FIXED_S_7_8 = 8;

            /// <summary>
            /// All labels except the fixed point one are lowercase type names, and that one has a
            /// capital and a space, so code comparing labels must match this exact text.
            /// </summary>
            public static readonly string STR_ID_DATA_SIZE_UINT8 = "uint8";
            public static readonly string STR_ID_DATA_SIZE_INT8 = "int8";
            public static readonly string STR_ID_DATA_SIZE_UINT16 = "uint16";
            public static readonly string STR_ID_DATA_SIZE_INT16 = "int16";
            public static readonly string STR_ID_DATA_SIZE_UINT32 = "uint32";
            public static readonly string STR_ID_DATA_SIZE_INT32 = "int32";
            public static readonly string STR_ID_DATA_SIZE_FP32 = "fp32";
            public static readonly string STR_ID_DATA_SIZE_FP24 = "fp24";
            public static readonly string STR_ID_DATA_SIZE_FIXED_S_7_8 = "Fixed s7.8";


            /// <summary>
            /// Its own copy of the value 1, as in the other two tables.
            /// </summary>
            public static readonly int IDFCMAIN_TAG_LENGTH = 1;

            /// <summary>
            /// Its own instance field, filled on the first getInstance call of this class only.
            /// </summary>
            private static IDFcDataConditionDataSize? instance = null;

            public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();

            /// <summary>
            /// Lazily builds the size table once; later calls return the same object and its shared
            /// dictionary.
            /// </summary>
            public static IDFcDataConditionDataSize getInstance()
            {
                if (instance == null)
                {
                    instance = new IDFcDataConditionDataSize();
                }
                return instance;
            }


            /// <summary>
            /// Private constructor, run once through getInstance. Add throws on a repeated code, so
            /// a new size must take an unused value such as 9.
            /// </summary>
            private IDFcDataConditionDataSize()
            {
                // Each entry's associatedType is a DataValue type rather than another table, so a
                // caller following the chain ends here.
                m_available_ids.Add(ID_DATA_SIZE_UINT8, new IDFcCommonInfo() { identifiant = ID_DATA_SIZE_UINT8, description = STR_ID_DATA_SIZE_UINT8,         associatedType = typeof(DataValueU8) });
                m_available_ids.Add(ID_DATA_SIZE_INT8, new IDFcCommonInfo() { identifiant = ID_DATA_SIZE_INT8, description = STR_ID_DATA_SIZE_INT8,             associatedType = typeof(DataValue) });
                m_available_ids.Add(ID_DATA_SIZE_UINT16, new IDFcCommonInfo() { identifiant = ID_DATA_SIZE_UINT16, description = STR_ID_DATA_SIZE_UINT16, associatedType = typeof(DataValueU16) });
                m_available_ids.Add(ID_DATA_SIZE_INT16, new IDFcCommonInfo() { identifiant = ID_DATA_SIZE_INT16, description = STR_ID_DATA_SIZE_INT16, associatedType = typeof(DataValue16) });
                m_available_ids.Add(ID_DATA_SIZE_UINT32, new IDFcCommonInfo() { identifiant = ID_DATA_SIZE_UINT32, description = STR_ID_DATA_SIZE_UINT32, associatedType = typeof(DataValueU32) });
                m_available_ids.Add(ID_DATA_SIZE_INT32, new IDFcCommonInfo() { identifiant = ID_DATA_SIZE_INT32, description = STR_ID_DATA_SIZE_INT32, associatedType = typeof(DataValue32) });
                m_available_ids.Add(ID_DATA_SIZE_FP32, new IDFcCommonInfo() { identifiant = ID_DATA_SIZE_FP32, description = STR_ID_DATA_SIZE_FP32, associatedType = typeof(DataValueFP32) });
                m_available_ids.Add(ID_DATA_SIZE_FP24, new IDFcCommonInfo() { identifiant = ID_DATA_SIZE_FP24, description = STR_ID_DATA_SIZE_FP24, associatedType = typeof(DataValueFP24) });
                // Code 8, the fixed s7.8 entry, is the highest listed, so get(9) and above return
                // UNKNOWN.
                m_available_ids.Add(ID_DATA_SIZE_FIXED_S_7_8, new IDFcCommonInfo() { identifiant = ID_DATA_SIZE_FIXED_S_7_8, description = STR_ID_DATA_SIZE_FIXED_S_7_8, associatedType = typeof(DataValueFixedS78) });
            }

            /// <summary>
            /// Same lookup as the other tables: a key check, then the indexer, else
            /// IDFcMainDefinition.UNKNOWN. For example, get(3) returns the int16 entry and get(-1)
            /// returns UNKNOWN.
            /// </summary>
            public IDFcCommonInfo get(int value)
            {
                if (m_available_ids.ContainsKey(value))
                {
                    return m_available_ids[value];
                }
                return IDFcMainDefinition.UNKNOWN;
            }


        }//end of IDFcDataConditionDataSize




    }//fin of conditionSensors
}
