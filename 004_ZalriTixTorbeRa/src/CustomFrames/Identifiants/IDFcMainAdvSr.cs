/*
 * Maps the second byte of an advertising or scan-response item to the setting it names and to the
 * table that decodes that setting's value. It is built like IDFcMainDefinition, as a singleton
 * created on the first getInstance call, and get returns IDFcMainDefinition.UNKNOWN for codes it
 * does not list.
 */
using System.Collections.Generic;
using ZalriTix.TorbeRa.CustomFrames.Interface;

namespace ZalriTix.TorbeRa.CustomFrames.Identifiants
{
    /// <summary>
    /// Second byte of an advertising or scan-response item: which setting of the part follows.
    /// Codes read from the default BLE custom frame (TagBleFactory, V4.0.0): 00 presence,
    /// 01 advertising type, 02 advertising flags, 03 block type, 04 block data.
    /// </summary>
    public class IDFcMainAdvSr : ICustomFrame
    {
        /// <summary>
        /// The five codes run 0x00 to 0x04 in a row, and each is also its own dictionary key.
        /// </summary>
        public static readonly int ID_PRESENCE = 0x00;
        public static readonly int ID_ADV_TYPE = 0x01;
        public static readonly int ID_ADV_FLAGS = 0x02;
        public static readonly int ID_BLOC_TYPE = 0x03;
        public static readonly int ID_BLOC_DATA = 0x04;

        public static readonly string STR_ID_PRESENCE = "Presence";
        public static readonly string STR_ID_ADV_TYPE = "Advertising type";
        public static readonly string STR_ID_ADV_FLAGS = "Advertising flags";
        public static readonly string STR_ID_BLOC_TYPE = "Block type";
        public static readonly string STR_ID_BLOC_DATA = "Block data";

        /// <summary>
        /// Created on the first getInstance call and reused after that.
        /// </summary>
        private static IDFcMainAdvSr instance = null;

        public static IDFcMainAdvSr getInstance()
        {
            if (instance == null)
            {
                instance = new IDFcMainAdvSr();
            }

            return instance;
        }

        /// <summary>
        /// Keyed by code. The field is public, so callers can read the table directly.
        /// </summary>
        public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();

        private IDFcMainAdvSr()
        {
            // associatedType names the table for the value that follows. For example, a presence
            // setting is read with IDFcPresence and block data with IDFcBlocData.
            m_available_ids.Add(ID_PRESENCE, new IDFcCommonInfo { identifiant = ID_PRESENCE, description = STR_ID_PRESENCE, associatedType = typeof(IDFcPresence) });
            m_available_ids.Add(ID_ADV_TYPE, new IDFcCommonInfo { identifiant = ID_ADV_TYPE, description = STR_ID_ADV_TYPE, associatedType = typeof(IDFcAdvTypes) });
            m_available_ids.Add(ID_ADV_FLAGS, new IDFcCommonInfo { identifiant = ID_ADV_FLAGS, description = STR_ID_ADV_FLAGS, associatedType = typeof(IDFcAdvFlags) });
            m_available_ids.Add(ID_BLOC_TYPE, new IDFcCommonInfo { identifiant = ID_BLOC_TYPE, description = STR_ID_BLOC_TYPE, associatedType = typeof(IDFcBlocTypes) });
            m_available_ids.Add(ID_BLOC_DATA, new IDFcCommonInfo { identifiant = ID_BLOC_DATA, description = STR_ID_BLOC_DATA, associatedType = typeof(IDFcBlocData) });
        }

        /// <summary>
        /// Any code other than 0x00 to 0x04, such as 0x05, gives the shared UNKNOWN entry
        /// (identifiant -1, no associated type) rather than null.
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
