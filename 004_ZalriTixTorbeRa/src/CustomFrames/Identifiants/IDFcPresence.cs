/*
 * Maps a presence code to its English description. Every entry's associatedType is null, so there
 * is no further table to follow. The singleton is built on the first getInstance call, and get
 * returns IDFcMainDefinition.UNKNOWN for codes it lacks.
 */
using System.Collections.Generic;
using ZalriTix.TorbeRa.CustomFrames.Interface;

namespace ZalriTix.TorbeRa.CustomFrames.Identifiants
{
    /// <summary>
    /// When a part of the frame is sent. 00 not present and 01 always present are read from the
    /// default BLE custom frame; the conditional codes follow in the order of IDFcDataX.
    /// </summary>
    public class IDFcPresence : ICustomFrame
    {
        /// <summary>
        /// Codes 00 and 01 do not depend on any condition.
        /// </summary>
        public static readonly int ID_NON_PRESENT = 0x00;
        public static readonly int ID_ALWAYS_PRESENT = 0x01;
        /// <summary>
        /// Conditional codes come in pairs per condition, valid then not valid: code = 2 ×
        /// condition number, plus 1 if not valid. So C1 valid is 2, and C2 not valid is 2 × 2 + 1 =
        /// 5.
        /// </summary>
        public static readonly int ID_PRESENT_ID_C1_VALID = 0x02;
        public static readonly int ID_PRESENT_ID_C1_NON_VALID = 0x03;
        public static readonly int ID_PRESENT_ID_C2_VALID = 0x04;
        public static readonly int ID_PRESENT_ID_C2_NON_VALID = 0x05;

        public static readonly string STR_ID_NON_PRESENT = "Block not present";
        public static readonly string STR_ID_ALWAYS_PRESENT = "Block always present";
        public static readonly string STR_ID_PRESENT_ID_C1_VALID = "Block present if condition C1 valid";
        public static readonly string STR_ID_PRESENT_ID_C1_NON_VALID = "Block present if condition C1 not valid";
        public static readonly string STR_ID_PRESENT_ID_C2_VALID = "Block present if condition C2 valid";
        public static readonly string STR_ID_PRESENT_ID_C2_NON_VALID = "Block present if condition C2 not valid";

        /// <summary>
        /// Created on the first getInstance call and reused after that.
        /// </summary>
        private static IDFcPresence instance = null;

        public static IDFcPresence getInstance()
        {
            if (instance == null)
            {
                instance = new IDFcPresence();
            }

            return instance;
        }

        /// <summary>
        /// Keyed by code. The field is public, so callers can read it directly.
        /// </summary>
        public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();

        private IDFcPresence()
        {
            // associatedType is null on all six entries, as it is on UNKNOWN, so the type alone
            // does not tell a known code from an unknown one. The identifiant does: it is -1 only
            // for UNKNOWN.
            m_available_ids.Add(ID_NON_PRESENT, new IDFcCommonInfo { identifiant = ID_NON_PRESENT, description = STR_ID_NON_PRESENT, associatedType = null });
            m_available_ids.Add(ID_ALWAYS_PRESENT, new IDFcCommonInfo { identifiant = ID_ALWAYS_PRESENT, description = STR_ID_ALWAYS_PRESENT, associatedType = null });
            m_available_ids.Add(ID_PRESENT_ID_C1_VALID, new IDFcCommonInfo { identifiant = ID_PRESENT_ID_C1_VALID, description = STR_ID_PRESENT_ID_C1_VALID, associatedType = null });
            m_available_ids.Add(ID_PRESENT_ID_C1_NON_VALID, new IDFcCommonInfo { identifiant = ID_PRESENT_ID_C1_NON_VALID, description = STR_ID_PRESENT_ID_C1_NON_VALID, associatedType = null });
            m_available_ids.Add(ID_PRESENT_ID_C2_VALID, new IDFcCommonInfo { identifiant = ID_PRESENT_ID_C2_VALID, description = STR_ID_PRESENT_ID_C2_VALID, associatedType = null });
            m_available_ids.Add(ID_PRESENT_ID_C2_NON_VALID, new IDFcCommonInfo { identifiant = ID_PRESENT_ID_C2_NON_VALID, description = STR_ID_PRESENT_ID_C2_NON_VALID, associatedType = null });
        }

        /// <summary>
        /// Example: get(0x04) gives "Block present if condition C2 valid", and get(0x06) gives the
        /// shared UNKNOWN entry rather than null.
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
