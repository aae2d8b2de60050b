/*
 * Builds one shared lookup table that maps integer codes to IDFcCommonInfo entries. Each entry
 * pairs a code with its label and, for the UUID list and solicited list codes, the FrameCustomItem
 * type; the other codes carry a null associated type. The table is filled once in the private
 * constructor, so callers reach it only through getInstance, which creates the instance on first
 * use and returns that same object afterwards. Lookups go through get, which answers any code not
 * in the table with IDFcMainDefinition.UNKNOWN instead of throwing.
 */
using ZalriTix.TorbeRa.CustomFrames.Interface;
using ZalriTix.TorbeRa.CustomFrames.Syntax;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.CustomFrames.Identifiants
{
    /// <summary>
    /// Shares its shape with the three nested tables in IDFcConditionSensors: a private constructor
    /// that fills m_available_ids, a lazy getInstance, and a get that falls back to UNKNOWN.
    /// </summary>
    public class IDFcBlocTypes : ICustomFrame
    {
        /// <summary>
        /// The codes are not contiguous: 0x01, 0x0B to 0x13 and 0x17 to 0x1F have no entry, so get
        /// returns UNKNOWN for them. They are static readonly rather than const, so they cannot be
        /// used as switch case labels.
        /// </summary>
        public static readonly int ID_INCOMPLETE_LIST_UUID16 = 0x02;
        public static readonly int ID_COMPLETE_LIST_UUID16 = 0x03;
        public static readonly int ID_INCOMPLETE_LIST_UUID32 = 0x04;
        public static readonly int ID_COMPLETE_LIST_UUID32 = 0x05;
        public static readonly int ID_INCOMPLETE_LIST_UUID128 = 0x06;
        public static readonly int ID_COMPLETE_LIST_UUID128 = 0x07;
        public static readonly int ID_SHORTENED_LOCALNAME = 0x08;
        public static readonly int ID_COMPLETE_LOCAL_NAME = 0x09;
        public static readonly int ID_TX_POWER_LEVEL = 0x0A;
        public static readonly int ID_SOLICITED_LIST_UUID16 = 0x14;
        public static readonly int ID_SOLICITED_LIST_UUID128 = 0x15;
        public static readonly int ID_SERVICE_DATA_16 = 0x16;
        public static readonly int ID_SERVICE_DATA_32 = 0x20;
        public static readonly int ID_SEVICE_DATA_128 = 0x21;
        /// <summary>
        /// 0xFF is the highest code in the table; like the name, power and service data entries,
        /// its entry carries a null associated type.
        /// </summary>
        public static readonly int ID_MANUFACTURER_SPECIFIC_DATA_128 = 0xFF;

        /// <summary>
        /// Each label is stored as the description of the entry with the matching code, so changing
        /// one here changes what get returns for that code.
        /// </summary>
        public static readonly string STR_ID_INCOMPLETE_LIST_UUID16 = "Incomplete List of UUID16";
        public static readonly string STR_ID_COMPLETE_LIST_UUID16 = "Complete List of UUID16";
        public static readonly string STR_ID_INCOMPLETE_LIST_UUID32 = "Incomplete List of UUID32";
        public static readonly string STR_ID_COMPLETE_LIST_UUID32 = "Complete List of UUID32";
        public static readonly string STR_ID_INCOMPLETE_LIST_UUID128 = "Incomplete List of UUID128";
        public static readonly string STR_ID_COMPLETE_LIST_UUID128 = "Complete List of UUID128";
        public static readonly string STR_ID_SHORTENED_LOCALNAME = "Shortened Local Name";
        public static readonly string STR_ID_COMPLETE_LOCAL_NAME = "Complete Local Name";
        public static readonly string STR_ID_TX_POWER_LEVEL = "TX Power level";
        public static readonly string STR_ID_SOLICITED_LIST_UUID16 = "Solicited list of UUID16";
        public static readonly string STR_ID_SOLICITED_LIST_UUID128 = "Solicited list of UUID128";
        public static readonly string STR_ID_SERVICE_DATA_16 = "Service Data 16";
        public static readonly string STR_ID_SERVICE_DATA_32 = "Service Data 32";
        public static readonly string STR_ID_SEVICE_DATA_128 = "Service Data 128";
        public static readonly string STR_ID_MANUFACTURER_SPECIFIC_DATA_128 = "Manufacturer Specific Data";

        public static readonly int IDFCMAIN_TAG_LENGTH = 1;

        /// <summary>
        /// Stays null until the first getInstance call. Only getInstance assigns it, and nothing
        /// resets it.
        /// </summary>
        private static IDFcBlocTypes? instance = null;

        /// <summary>
        /// Public and mutable, so an Add or Remove by any caller changes the table that every other
        /// caller sees through the single instance.
        /// </summary>
        public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();

        public static IDFcBlocTypes getInstance()
        {
            // The first call builds and fills the table. Later calls skip this branch and return
            // the same object.
            if (instance == null)
            {
                instance = new IDFcBlocTypes();
            }
            return instance; 
        }


        /// <summary>
        /// Private, so the table can only be built through getInstance. Dictionary.Add throws
        /// ArgumentException on a repeated key, so each code below must be distinct. The 0x05 entry
        /// is added before 0x04, which does not affect lookup by key.
        /// </summary>
        private IDFcBlocTypes()
        {
            m_available_ids.Add(ID_INCOMPLETE_LIST_UUID16, new IDFcCommonInfo() { identifiant = ID_INCOMPLETE_LIST_UUID16, description = STR_ID_INCOMPLETE_LIST_UUID16, associatedType = typeof(FrameCustomItem) });
            m_available_ids.Add(ID_COMPLETE_LIST_UUID16, new IDFcCommonInfo() { identifiant = ID_COMPLETE_LIST_UUID16, description = STR_ID_COMPLETE_LIST_UUID16, associatedType = typeof(FrameCustomItem) });
            m_available_ids.Add(ID_COMPLETE_LIST_UUID32, new IDFcCommonInfo() { identifiant = ID_COMPLETE_LIST_UUID32, description = STR_ID_COMPLETE_LIST_UUID32, associatedType = typeof(FrameCustomItem) });
            m_available_ids.Add(ID_INCOMPLETE_LIST_UUID32, new IDFcCommonInfo() { identifiant = ID_INCOMPLETE_LIST_UUID32, description = STR_ID_INCOMPLETE_LIST_UUID32, associatedType = typeof(FrameCustomItem) });
            m_available_ids.Add(ID_INCOMPLETE_LIST_UUID128, new IDFcCommonInfo() { identifiant = ID_INCOMPLETE_LIST_UUID128, description = STR_ID_INCOMPLETE_LIST_UUID128, associatedType = typeof(FrameCustomItem) });
            m_available_ids.Add(ID_COMPLETE_LIST_UUID128, new IDFcCommonInfo() { identifiant = ID_COMPLETE_LIST_UUID128, description = STR_ID_COMPLETE_LIST_UUID128, associatedType = typeof(FrameCustomItem) });
            // The name, TX power, service data and manufacturer entries have a null
            // associatedType, unlike the UUID list entries above and the two solicited lists
            // below.
            m_available_ids.Add(ID_SHORTENED_LOCALNAME, new IDFcCommonInfo() { identifiant = ID_SHORTENED_LOCALNAME, description = STR_ID_SHORTENED_LOCALNAME, associatedType = null });
            m_available_ids.Add(ID_COMPLETE_LOCAL_NAME, new IDFcCommonInfo() { identifiant = ID_COMPLETE_LOCAL_NAME, description = STR_ID_COMPLETE_LOCAL_NAME, associatedType = null });
            m_available_ids.Add(ID_TX_POWER_LEVEL, new IDFcCommonInfo() { identifiant = ID_TX_POWER_LEVEL, description = STR_ID_TX_POWER_LEVEL, associatedType = null });
            m_available_ids.Add(ID_SOLICITED_LIST_UUID16, new IDFcCommonInfo() { identifiant = ID_SOLICITED_LIST_UUID16, description = STR_ID_SOLICITED_LIST_UUID16, associatedType = typeof(FrameCustomItem) });
            m_available_ids.Add(ID_SOLICITED_LIST_UUID128, new IDFcCommonInfo() { identifiant = ID_SOLICITED_LIST_UUID128, description = STR_ID_SOLICITED_LIST_UUID128, associatedType = typeof(FrameCustomItem) });
            m_available_ids.Add(ID_SERVICE_DATA_16, new IDFcCommonInfo() { identifiant = ID_SERVICE_DATA_16, description = STR_ID_SERVICE_DATA_16, associatedType = null });
            m_available_ids.Add(ID_SERVICE_DATA_32, new IDFcCommonInfo() { identifiant = ID_SERVICE_DATA_32, description = STR_ID_SERVICE_DATA_32, associatedType = null });
            m_available_ids.Add(ID_SEVICE_DATA_128, new IDFcCommonInfo() { identifiant = ID_SEVICE_DATA_128, description = STR_ID_SEVICE_DATA_128, associatedType = null });
            m_available_ids.Add(ID_MANUFACTURER_SPECIFIC_DATA_128, new IDFcCommonInfo() { identifiant = ID_MANUFACTURER_SPECIFIC_DATA_128, description = STR_ID_MANUFACTURER_SPECIFIC_DATA_128, associatedType = null });

        }

        /// <summary>
        /// For example, get(0x09) returns the Complete Local Name entry, while get(0x01) or
        /// get(0x100) find no key and return IDFcMainDefinition.UNKNOWN. The stored entry object
        /// itself is returned, so changes to its settable properties persist for later callers.
        /// </summary>
        public IDFcCommonInfo get(int value)
        {
            if (m_available_ids.ContainsKey(value))
            {
                return m_available_ids[value];
            }
            return IDFcMainDefinition.UNKNOWN;
        }
    }
}
