/*
 * Maps one-byte-range integer codes for frame type X to descriptive records, so other code can
 * turn a raw code into a readable label and a value type. The integer constants define the codes,
 * and the string constants build one label per code from shared fragments. The private constructor
 * fills a dictionary once, linking each code to its label and type. Callers get the single shared
 * object through getInstance and then call get, which returns the matching record, or the shared
 * unknown record when the code is not registered.
 */
using System.Collections.Generic;
using ZalriTix.TorbeRa.CustomFrames.Syntax;
using ZalriTix.TorbeRa.CustomFrames.Interface;
using static ZalriTix.TorbeRa.CustomFrames.Identifiants.IDFcMainDefinition;

namespace ZalriTix.TorbeRa.CustomFrames.Identifiants
{
    /// <summary>
    /// Implements ICustomFrame as a lookup table with 47 registered codes: 6 fixed-data codes, one
    /// sensor code marked not present, and 40 sensor codes in five groups of eight. All state lives
    /// in m_available_ids, which the constructor fills and get reads, so an identifier that is
    /// never added there is reported as unknown even if a constant for it exists.
    /// </summary>
    public class IDFcDataX : ICustomFrame
    {
        /// <summary>
        /// IDF 08 - Frame type X – Table B05 code FXY class 08
        /// </summary>
        #region STATIC PART

        public static readonly int ID_FIX_DATA_NON_PRESENT = 0x0;
        /// <summary>
        /// Fixed-data codes step by 0x10 from 0x0 to 0x50, and only the high nibble varies. Each
        /// one selects a presence rule (never, always, C1 valid or not, C2 valid or not) and
        /// carries no scale.
        /// </summary>
        public static readonly int ID_FIX_DATA_ALWAYS = 0x10;
        public static readonly int ID_FIX_DATA_C1_VALID = 0x20;
        public static readonly int ID_FIX_DATA_C1_NON_VALID = 0x30;
        public static readonly int ID_FIX_DATA_C2_VALID = 0x40;
        public static readonly int ID_FIX_DATA_C2_NON_VALID = 0x50;
        /// <summary>
        /// Sensor codes start at 0x80, so every code below 0x80 here is fixed data. This is the
        /// only sensor code with no associated value type in the table.
        /// </summary>
        public static readonly int ID_SENSOR_DATA_NON_PRESENT = 0x80;
        /// <summary>
        /// From here on the high nibble gives the presence rule and the low nibble gives the scale,
        /// from 0 (undefined unit) to 7 (thousands). Low nibbles 8 to F are never defined, so for
        /// example 0x98 resolves to unknown.
        /// </summary>
        public static readonly int ID_SENSOR_DATA_UNDEF_UNIT = 0x90;
        /// <summary>
        /// The low nibble runs 1, 2, 3 for thousandth, hundredth and tenth, then 4 for unit and 5,
        /// 6, 7 for the tens, hundreds and thousands variants. The same order repeats in every
        /// sensor group below.
        /// </summary>
        public static readonly int ID_SENSOR_DATA_TOUSANDTH = 0x91;
        public static readonly int ID_SENSOR_DATA_HUNDREDTH = 0x92;
        public static readonly int ID_SENSOR_DATA_TENTH = 0x93;
        public static readonly int ID_SENSOR_DATA_UNIT = 0x94;
        public static readonly int ID_SENSOR_DATA_MILTI_10 = 0x95;
        public static readonly int ID_SENSOR_DATA_MILTI_100 = 0x96;
        public static readonly int ID_SENSOR_DATA_MILTI_1000 = 0x97;
        /// <summary>
        /// Group 0xA0 to 0xA7 has the same eight scales as 0x90 to 0x97, but the presence rule is
        /// that condition C1 is valid instead of always present.
        /// </summary>
        public static readonly int ID_SENSOR_C1_VALID_UNDEF_UNIT = 0xA0;
        public static readonly int ID_SENSOR_C1_VALID_THOUSANDTH = 0xA1;
        public static readonly int ID_SENSOR_C1_VALID_HUNDREDTH = 0xA2;
        public static readonly int ID_SENSOR_C1_VALID_TENTH = 0xA3;
        public static readonly int ID_SENSOR_C1_VALID_UNIT = 0xA4;
        public static readonly int ID_SENSOR_C1_VALID_MILTI_10 = 0xA5;
        public static readonly int ID_SENSOR_C1_VALID_MILTI_100 = 0xA6;
        public static readonly int ID_SENSOR_C1_VALID_MILTI_1000 = 0xA7;
        /// <summary>
        /// Group 0xB0 to 0xB7 covers sensor data present only when condition C1 is not valid, with
        /// the same eight-step scale in the low nibble.
        /// </summary>
        public static readonly int ID_SENSOR_C1_NON_VALID_UNDEF_UNIT = 0xB0;
        public static readonly int ID_SENSOR_C1_NON_VALID_THOUSANDTH = 0xB1;
        public static readonly int ID_SENSOR_C1_NON_VALID_HUNDREDTH = 0xB2;
        public static readonly int ID_SENSOR_C1_NON_VALID_TENTH = 0xB3;
        public static readonly int ID_SENSOR_C1_NON_VALID_UNIT = 0xB4;
        public static readonly int ID_SENSOR_C1_NON_VALID_MILTI_10 = 0xB5;
        public static readonly int ID_SENSOR_C1_NON_VALID_MILTI_100 = 0xB6;
        public static readonly int ID_SENSOR_C1_NON_VALID_MILTI_1000 = 0xB7;
        /// <summary>
        /// Group 0xC0 to 0xC7 mirrors the C1-valid group for condition C2.
        /// </summary>
        public static readonly int ID_SENSOR_C2_VALID_UNDEF_UNIT = 0xC0;
        public static readonly int ID_SENSOR_C2_VALID_THOUSANDTH = 0xC1;
        public static readonly int ID_SENSOR_C2_VALID_HUNDREDTH = 0xC2;
        public static readonly int ID_SENSOR_C2_VALID_TENTH = 0xC3;
        public static readonly int ID_SENSOR_C2_VALID_UNIT = 0xC4;
        public static readonly int ID_SENSOR_C2_VALID_MILTI_10 = 0xC5;
        public static readonly int ID_SENSOR_C2_VALID_MILTI_100 = 0xC6;
        public static readonly int ID_SENSOR_C2_VALID_MILTI_1000 = 0xC7;
        /// <summary>
        /// Group 0xD0 to 0xD7 is the last registered range, so 0xE0 and above, like 0x60 and 0x70,
        /// are not known to get.
        /// </summary>
        public static readonly int ID_SENSOR_C2_NON_VALID_UNDEF_UNIT = 0xD0;
        public static readonly int ID_SENSOR_C2_NON_VALID_THOUSANDTH = 0xD1;
        public static readonly int ID_SENSOR_C2_NON_VALID_HUNDREDTH = 0xD2;
        public static readonly int ID_SENSOR_C2_NON_VALID_TENTH = 0xD3;
        public static readonly int ID_SENSOR_C2_NON_VALID_UNIT = 0xD4;
        public static readonly int ID_SENSOR_C2_NON_VALID_MILTI_10 = 0xD5;
        public static readonly int ID_SENSOR_C2_NON_VALID_MILTI_100 = 0xD6;
        public static readonly int ID_SENSOR_C2_NON_VALID_MILTI_1000 = 0xD7;

        #endregion

        #region STATIC TEXT



        /// <summary>
        /// Joins the category, presence and scale fragments in every composed label below. Changing
        /// it changes every description in the table at once.
        /// </summary>
        public static readonly string STR_SEP = " - ";
        /// <summary>
        /// The two category fragments open every composed label and tell fixed data apart from
        /// sensor data.
        /// </summary>
        public static readonly string STR_FIXED_DATA = "Fixed data";
        public static readonly string STR_SENSOR_DATA = "Sensor data";
        /// <summary>
        /// The presence fragments form the middle part of each label. They match the high-nibble
        /// groups of the codes one to one.
        /// </summary>
        public static readonly string STR_PRESENCE_NOT = "Not present";
        public static readonly string STR_PRESENCE_ALWAYS = "Always present";
        public static readonly string STR_PRESENCE_C1_VALID = "Present if condition C1 valid";
        public static readonly string STR_PRESENCE_C1_NON_VALID = "Present if condition C1 not valid";
        public static readonly string STR_PRESENCE_C2_VALID = "Present if condition C2 valid";
        public static readonly string STR_PRESENCE_C2_NON_VALID = "Present if condition C2 not valid";
        /// <summary>
        /// The scale fragments form the last part of sensor labels only. Fixed-data labels end
        /// after the presence part.
        /// </summary>
        public static readonly string STR_UNIT_THOUTHANDTH = "Thousandth (x1000)";
        public static readonly string STR_UNIT_HUNDREDTH = "Hundredth (x100)";
        public static readonly string STR_UNIT_TENTH = "Tenth (x10)";
        public static readonly string STR_UNIT_UNIT = "Unit data";
        public static readonly string STR_UNIT_TEN = "Data /10";
        public static readonly string STR_UNIT_HUNDRED = "Data /100";
        public static readonly string STR_UNIT_THOUTHAND = "Data /1000";


        /// <summary>
        /// Static fields initialise in textual order, so each composed label must stay below the
        /// fragments it uses. If a fragment moved below, it would still be null at this point, and
        /// that piece would silently drop out of the label.
        /// </summary>
        public static readonly string STR_ID_FIX_DATA_NON_PRESENT = STR_FIXED_DATA + STR_SEP + STR_PRESENCE_NOT;
        /// <summary>
        /// Fixed-data labels have two parts. For example, this one reads "Fixed data - Always
        /// present".
        /// </summary>
        public static readonly string STR_ID_FIX_DATA_ALWAYS = STR_FIXED_DATA + STR_SEP + STR_PRESENCE_ALWAYS;
        public static readonly string STR_ID_FIX_DATA_C1_VALID = STR_FIXED_DATA + STR_SEP + STR_PRESENCE_C1_VALID;
        public static readonly string STR_ID_FIX_DATA_C1_NON_VALID = STR_FIXED_DATA + STR_SEP + STR_PRESENCE_C1_NON_VALID;
        public static readonly string STR_ID_FIX_DATA_C2_VALID = STR_FIXED_DATA + STR_SEP + STR_PRESENCE_C2_VALID;
        public static readonly string STR_ID_FIX_DATA_C2_NON_VALID = STR_FIXED_DATA + STR_SEP + STR_PRESENCE_C2_NON_VALID;
        /// <summary>
        /// The not-present sensor label has no scale part, like the fixed-data labels. All other
        /// sensor labels have three parts.
        /// </summary>
        public static readonly string STR_ID_SENSOR_DATA_NON_PRESENT = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_NOT;
        /// <summary>
        /// No label exists for an undefined unit, so the constructor gives the undefined-unit codes
        /// the same text as the matching unit code.
        /// </summary>
        public static readonly string STR_ID_SENSOR_DATA_THOUSANDTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_ALWAYS + STR_SEP + STR_UNIT_THOUTHANDTH;
        public static readonly string STR_ID_SENSOR_DATA_HUNDREDTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_ALWAYS + STR_SEP + STR_UNIT_HUNDREDTH;
        public static readonly string STR_ID_SENSOR_DATA_TENTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_ALWAYS + STR_SEP + STR_UNIT_TENTH;
        public static readonly string STR_ID_SENSOR_DATA_UNIT = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_ALWAYS + STR_SEP + STR_UNIT_UNIT;
        public static readonly string STR_ID_SENSOR_DATA_MILTI_10 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_ALWAYS + STR_SEP + STR_UNIT_TEN;
        public static readonly string STR_ID_SENSOR_DATA_MILTI_100 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_ALWAYS + STR_SEP + STR_UNIT_HUNDRED;
        public static readonly string STR_ID_SENSOR_DATA_MILTI_1000 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_ALWAYS + STR_SEP + STR_UNIT_THOUTHAND;
        /// <summary>
        /// Composition example: this field yields "Sensor data - Present if condition C1 valid -
        /// Thousandth (x1000)". Its code 0xA1 is the C1-valid group (high nibble A) with scale 1.
        /// </summary>
        public static readonly string STR_ID_SENSOR_C1_VALID_THOUSANDTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_VALID + STR_SEP + STR_UNIT_THOUTHANDTH;
        public static readonly string STR_ID_SENSOR_C1_VALID_HUNDREDTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_VALID + STR_SEP + STR_UNIT_HUNDREDTH;
        public static readonly string STR_ID_SENSOR_C1_VALID_TENTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_VALID + STR_SEP + STR_UNIT_TENTH;
        public static readonly string STR_ID_SENSOR_C1_VALID_UNIT = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_VALID + STR_SEP + STR_UNIT_UNIT;
        public static readonly string STR_ID_SENSOR_C1_VALID_MILTI_10 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_VALID + STR_SEP + STR_UNIT_TEN;
        public static readonly string STR_ID_SENSOR_C1_VALID_MILTI_100 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_VALID + STR_SEP + STR_UNIT_HUNDRED;
        public static readonly string STR_ID_SENSOR_C1_VALID_MILTI_1000 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_VALID + STR_SEP + STR_UNIT_THOUTHAND;
        /// <summary>
        /// C1-not-valid labels pair with codes 0xB1 to 0xB7, in the same scale order as the
        /// constants.
        /// </summary>
        public static readonly string STR_ID_SENSOR_C1_NON_VALID_THOUSANDTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_NON_VALID + STR_SEP + STR_UNIT_THOUTHANDTH;
        public static readonly string STR_ID_SENSOR_C1_NON_VALID_HUNDREDTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_NON_VALID + STR_SEP + STR_UNIT_HUNDREDTH;
        public static readonly string STR_ID_SENSOR_C1_NON_VALID_TENTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_NON_VALID + STR_SEP + STR_UNIT_TENTH;
        public static readonly string STR_ID_SENSOR_C1_NON_VALID_UNIT = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_NON_VALID + STR_SEP + STR_UNIT_UNIT;
        public static readonly string STR_ID_SENSOR_C1_NON_VALID_MILTI_10 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_NON_VALID + STR_SEP + STR_UNIT_TEN;
        public static readonly string STR_ID_SENSOR_C1_NON_VALID_MILTI_100 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_NON_VALID + STR_SEP + STR_UNIT_HUNDRED;
        public static readonly string STR_ID_SENSOR_C1_NON_VALID_MILTI_1000 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C1_NON_VALID + STR_SEP + STR_UNIT_THOUTHAND;
        /// <summary>
        /// C2-valid labels pair with codes 0xC1 to 0xC7.
        /// </summary>
        public static readonly string STR_ID_SENSOR_C2_VALID_THOUSANDTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_VALID + STR_SEP + STR_UNIT_THOUTHANDTH;
        public static readonly string STR_ID_SENSOR_C2_VALID_HUNDREDTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_VALID + STR_SEP + STR_UNIT_HUNDREDTH;
        public static readonly string STR_ID_SENSOR_C2_VALID_TENTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_VALID + STR_SEP + STR_UNIT_TENTH;
        public static readonly string STR_ID_SENSOR_C2_VALID_UNIT = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_VALID + STR_SEP + STR_UNIT_UNIT;
        public static readonly string STR_ID_SENSOR_C2_VALID_MILTI_10 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_VALID + STR_SEP + STR_UNIT_TEN;
        public static readonly string STR_ID_SENSOR_C2_VALID_MILTI_100 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_VALID + STR_SEP + STR_UNIT_HUNDRED;
        public static readonly string STR_ID_SENSOR_C2_VALID_MILTI_1000 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_VALID + STR_SEP + STR_UNIT_THOUTHAND;
        /// <summary>
        /// C2-not-valid labels pair with codes 0xD1 to 0xD7. They are the last of the 35 composed
        /// labels.
        /// </summary>
        public static readonly string STR_ID_SENSOR_C2_NON_VALID_THOUSANDTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_NON_VALID + STR_SEP + STR_UNIT_THOUTHANDTH;
        public static readonly string STR_ID_SENSOR_C2_NON_VALID_HUNDREDTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_NON_VALID + STR_SEP + STR_UNIT_HUNDREDTH;
        public static readonly string STR_ID_SENSOR_C2_NON_VALID_TENTH = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_NON_VALID + STR_SEP + STR_UNIT_TENTH;
        public static readonly string STR_ID_SENSOR_C2_NON_VALID_UNIT = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_NON_VALID + STR_SEP + STR_UNIT_UNIT;
        public static readonly string STR_ID_SENSOR_C2_NON_VALID_MILTI_10 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_NON_VALID + STR_SEP + STR_UNIT_TEN;
        public static readonly string STR_ID_SENSOR_C2_NON_VALID_MILTI_100 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_NON_VALID + STR_SEP + STR_UNIT_HUNDRED;
        public static readonly string STR_ID_SENSOR_C2_NON_VALID_MILTI_1000 = STR_SENSOR_DATA + STR_SEP + STR_PRESENCE_C2_NON_VALID + STR_SEP + STR_UNIT_THOUTHAND;


        #endregion STATIC TEXT

        public static readonly int IDFCMAIN_TAG_LENGTH = 0x01;
        
        /// <summary>
        /// List of all the available Custom Frame type X identifiers.
        /// </summary>
        public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();

        /// <summary>
        /// Singleton object 
        /// </summary>
        private static IDFcDataX instance = null;
        /// <summary>
        /// Creates the shared table on the first call and returns that same object on every later
        /// call. Because the constructor is private, this is the only way to reach get.
        /// </summary>
        public static IDFcDataX getInstance()
        {
            // The null check makes construction, and so every Add in the constructor, happen once
            // per process run. Later calls skip straight to the return.
            if (instance == null)
            {
                // Building the object here fills the dictionary before the reference is stored and
                // handed out.
                instance = new IDFcDataX();
            }
            // Every caller receives the same object, so any entry added to m_available_ids later
            // is seen by all callers of get.
            return instance;
        }

        /// <summary>
        /// Registers every identifier with its record. Dictionary.Add throws on a repeated key, so
        /// two constants with the same value would make the first getInstance call fail.
        /// </summary>
        private IDFcDataX() 
        {
            // All six fixed-data entries use DataValue as their associated type, whatever their
            // presence rule.
            m_available_ids.Add(ID_FIX_DATA_NON_PRESENT, new IDFcCommonInfo { identifiant = ID_FIX_DATA_NON_PRESENT, description = STR_ID_FIX_DATA_NON_PRESENT, associatedType = typeof(DataValue) });
            m_available_ids.Add(ID_FIX_DATA_ALWAYS, new IDFcCommonInfo { identifiant = ID_FIX_DATA_ALWAYS, description = STR_ID_FIX_DATA_ALWAYS, associatedType = typeof(DataValue) });
            m_available_ids.Add(ID_FIX_DATA_C1_VALID, new IDFcCommonInfo { identifiant = ID_FIX_DATA_C1_VALID, description = STR_ID_FIX_DATA_C1_VALID, associatedType = typeof(DataValue) });
            m_available_ids.Add(ID_FIX_DATA_C1_NON_VALID, new IDFcCommonInfo { identifiant = ID_FIX_DATA_C1_NON_VALID, description = STR_ID_FIX_DATA_C1_NON_VALID, associatedType = typeof(DataValue) });
            m_available_ids.Add(ID_FIX_DATA_C2_VALID, new IDFcCommonInfo { identifiant = ID_FIX_DATA_C2_VALID, description = STR_ID_FIX_DATA_C2_VALID, associatedType = typeof(DataValue) });
            m_available_ids.Add(ID_FIX_DATA_C2_NON_VALID, new IDFcCommonInfo { identifiant = ID_FIX_DATA_C2_NON_VALID, description = STR_ID_FIX_DATA_C2_NON_VALID, associatedType = typeof(DataValue) });
            // This entry's associatedType is null, so code that builds or reads a value from the
            // returned type has to handle a null for 0x80.
            m_available_ids.Add(ID_SENSOR_DATA_NON_PRESENT, new IDFcCommonInfo { identifiant = ID_SENSOR_DATA_NON_PRESENT, description = STR_ID_SENSOR_DATA_NON_PRESENT, associatedType = null });
            // Code 0x90 takes the unit label (the text of 0x94), so the description alone cannot
            // tell these two apart. Only identifiant tells them apart.
            m_available_ids.Add(ID_SENSOR_DATA_UNDEF_UNIT, new IDFcCommonInfo { identifiant = ID_SENSOR_DATA_UNDEF_UNIT, description = STR_ID_SENSOR_DATA_UNIT, associatedType = typeof(IDFcDataSensor.DataI) });
            // Every sensor entry from here to the end uses IDFcDataSensor.DataI, so the scale and
            // presence are carried by identifiant and the description, not by the type.
            m_available_ids.Add(ID_SENSOR_DATA_TOUSANDTH, new IDFcCommonInfo { identifiant = ID_SENSOR_DATA_TOUSANDTH, description = STR_ID_SENSOR_DATA_THOUSANDTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_DATA_HUNDREDTH, new IDFcCommonInfo { identifiant = ID_SENSOR_DATA_HUNDREDTH, description = STR_ID_SENSOR_DATA_HUNDREDTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_DATA_TENTH, new IDFcCommonInfo { identifiant = ID_SENSOR_DATA_TENTH, description = STR_ID_SENSOR_DATA_TENTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_DATA_UNIT, new IDFcCommonInfo { identifiant = ID_SENSOR_DATA_UNIT, description = STR_ID_SENSOR_DATA_UNIT, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_DATA_MILTI_10, new IDFcCommonInfo { identifiant = ID_SENSOR_DATA_MILTI_10, description = STR_ID_SENSOR_DATA_MILTI_10, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_DATA_MILTI_100, new IDFcCommonInfo { identifiant = ID_SENSOR_DATA_MILTI_100, description = STR_ID_SENSOR_DATA_MILTI_100, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_DATA_MILTI_1000, new IDFcCommonInfo { identifiant = ID_SENSOR_DATA_MILTI_1000, description = STR_ID_SENSOR_DATA_MILTI_1000, associatedType = typeof(IDFcDataSensor.DataI) });
            // The C1-valid undefined-unit code 0xA0 also reuses the unit label of 0xA4. The same
            // pairing repeats at 0xB0, 0xC0 and 0xD0.
            m_available_ids.Add(ID_SENSOR_C1_VALID_UNDEF_UNIT, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_VALID_UNDEF_UNIT, description = STR_ID_SENSOR_C1_VALID_UNIT, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_VALID_THOUSANDTH, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_VALID_THOUSANDTH, description = STR_ID_SENSOR_C1_VALID_THOUSANDTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_VALID_HUNDREDTH, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_VALID_HUNDREDTH, description = STR_ID_SENSOR_C1_VALID_HUNDREDTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_VALID_TENTH, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_VALID_TENTH, description = STR_ID_SENSOR_C1_VALID_TENTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_VALID_UNIT, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_VALID_UNIT, description = STR_ID_SENSOR_C1_VALID_UNIT, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_VALID_MILTI_10, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_VALID_MILTI_10, description = STR_ID_SENSOR_C1_VALID_MILTI_10, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_VALID_MILTI_100, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_VALID_MILTI_100, description = STR_ID_SENSOR_C1_VALID_MILTI_100, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_VALID_MILTI_1000, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_VALID_MILTI_1000, description = STR_ID_SENSOR_C1_VALID_MILTI_1000, associatedType = typeof(IDFcDataSensor.DataI) });
            // From 0xB0 the C1-not-valid group is added in scale order. Its undefined-unit entry
            // shares text with 0xB4.
            m_available_ids.Add(ID_SENSOR_C1_NON_VALID_UNDEF_UNIT, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_NON_VALID_UNDEF_UNIT, description = STR_ID_SENSOR_C1_NON_VALID_UNIT, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_NON_VALID_THOUSANDTH, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_NON_VALID_THOUSANDTH, description = STR_ID_SENSOR_C1_NON_VALID_THOUSANDTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_NON_VALID_HUNDREDTH, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_NON_VALID_HUNDREDTH, description = STR_ID_SENSOR_C1_NON_VALID_HUNDREDTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_NON_VALID_TENTH, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_NON_VALID_TENTH, description = STR_ID_SENSOR_C1_NON_VALID_TENTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_NON_VALID_UNIT, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_NON_VALID_UNIT, description = STR_ID_SENSOR_C1_NON_VALID_UNIT, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_NON_VALID_MILTI_10, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_NON_VALID_MILTI_10, description = STR_ID_SENSOR_C1_NON_VALID_MILTI_10, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_NON_VALID_MILTI_100, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_NON_VALID_MILTI_100, description = STR_ID_SENSOR_C1_NON_VALID_MILTI_100, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C1_NON_VALID_MILTI_1000, new IDFcCommonInfo { identifiant = ID_SENSOR_C1_NON_VALID_MILTI_1000, description = STR_ID_SENSOR_C1_NON_VALID_MILTI_1000, associatedType = typeof(IDFcDataSensor.DataI) });
            // From 0xC0 the C2-valid group follows the same eight-entry layout. Its undefined-unit
            // entry shares text with 0xC4.
            m_available_ids.Add(ID_SENSOR_C2_VALID_UNDEF_UNIT, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_VALID_UNDEF_UNIT, description = STR_ID_SENSOR_C2_VALID_UNIT, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C2_VALID_THOUSANDTH, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_VALID_THOUSANDTH, description = STR_ID_SENSOR_C2_VALID_THOUSANDTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C2_VALID_HUNDREDTH, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_VALID_HUNDREDTH, description = STR_ID_SENSOR_C2_VALID_HUNDREDTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C2_VALID_TENTH, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_VALID_TENTH, description = STR_ID_SENSOR_C2_VALID_TENTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C2_VALID_UNIT, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_VALID_UNIT, description = STR_ID_SENSOR_C2_VALID_UNIT, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C2_VALID_MILTI_10, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_VALID_MILTI_10, description = STR_ID_SENSOR_C2_VALID_MILTI_10, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C2_VALID_MILTI_100, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_VALID_MILTI_100, description = STR_ID_SENSOR_C2_VALID_MILTI_100, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C2_VALID_MILTI_1000, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_VALID_MILTI_1000, description = STR_ID_SENSOR_C2_VALID_MILTI_1000, associatedType = typeof(IDFcDataSensor.DataI) });
            // From 0xD0 the C2-not-valid group completes the table. Its undefined-unit entry
            // shares text with 0xD4.
            m_available_ids.Add(ID_SENSOR_C2_NON_VALID_UNDEF_UNIT, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_NON_VALID_UNDEF_UNIT, description = STR_ID_SENSOR_C2_NON_VALID_UNIT, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C2_NON_VALID_THOUSANDTH, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_NON_VALID_THOUSANDTH, description = STR_ID_SENSOR_C2_NON_VALID_THOUSANDTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C2_NON_VALID_HUNDREDTH, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_NON_VALID_HUNDREDTH, description = STR_ID_SENSOR_C2_NON_VALID_HUNDREDTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C2_NON_VALID_TENTH, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_NON_VALID_TENTH, description = STR_ID_SENSOR_C2_NON_VALID_TENTH, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C2_NON_VALID_UNIT, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_NON_VALID_UNIT, description = STR_ID_SENSOR_C2_NON_VALID_UNIT, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C2_NON_VALID_MILTI_10, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_NON_VALID_MILTI_10, description = STR_ID_SENSOR_C2_NON_VALID_MILTI_10, associatedType = typeof(IDFcDataSensor.DataI) });
            m_available_ids.Add(ID_SENSOR_C2_NON_VALID_MILTI_100, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_NON_VALID_MILTI_100, description = STR_ID_SENSOR_C2_NON_VALID_MILTI_100, associatedType = typeof(IDFcDataSensor.DataI) });
            // The last Add makes 47 entries. Any code not listed up to this point falls through to
            // unknown in get.
            m_available_ids.Add(ID_SENSOR_C2_NON_VALID_MILTI_1000, new IDFcCommonInfo { identifiant = ID_SENSOR_C2_NON_VALID_MILTI_1000, description = STR_ID_SENSOR_C2_NON_VALID_MILTI_1000, associatedType = typeof(IDFcDataSensor.DataI) });
        }


        /// <summary>
        /// Return the IDF description corresponding to a given value.
        /// </summary>
        /// <param name="value">IDF id defined in the frame.</param>
        /// <returns>The matching IDFcCommonInfo if id is known, else IDFcMainDefinition.UNKNOWN.</returns>
        public IDFcCommonInfo get(int value) 
        {
            // The key is checked first so that an unregistered code returns a record instead of
            // the indexer throwing KeyNotFoundException. For example, get(0xB2) finds the
            // C1-not-valid hundredth entry, while get(0x60) or a negative value does not.
            if (m_available_ids.ContainsKey(value))
            {
                // Returns the stored record itself. Its identifiant equals the requested value,
                // and its associatedType is null only for 0x80.
                return m_available_ids[value];
            }
            else
            {
                // Returns the shared unknown record from IDFcMainDefinition for any code outside
                // the 47 registered ones, so callers compare against that record instead of
                // testing for null.
                return IDFcMainDefinition.UNKNOWN;
            }
        }

    }
}
