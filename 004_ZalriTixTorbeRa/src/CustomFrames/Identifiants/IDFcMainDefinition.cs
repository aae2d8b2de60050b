/*
 * Maps the first byte of a custom-frame item to an IDFcCommonInfo, which holds the code, an
 * English description and the type of the table that decodes the next byte. The table is built
 * once, on the first getInstance call. Callers look codes up with get, which falls back to
 * UNKNOWN. This class also owns UNKNOWN, and the other identifier tables return that same object
 * for codes they lack.
 */
using System.Collections.Generic;
using ZalriTix.TorbeRa.CustomFrames.Interface;

namespace ZalriTix.TorbeRa.CustomFrames.Identifiants
{
    /// <summary>
    /// First byte of each custom-frame item: which part of the frame it describes. The code base
    /// fixes no codes; these are read from the default BLE custom frame (TagBleFactory, V4.0.0):
    /// 0x00 the whole advertising frame, 0x01..0x05 its blocks, 0x10 the whole scan response and
    /// 0x11..0x15 its blocks; the two conditions take 0x20 and 0x21. Every part but the conditions
    /// continues in IDFcMainAdvSr; the conditions continue in IDFcConditionX.
    /// </summary>
    public class IDFcMainDefinition : ICustomFrame
    {
        /// <summary>
        /// Advertising codes run 0x00 to 0x05, and each scan-response code is the matching
        /// advertising code plus 0x10. For example, block 03 is 0x03 in advertising and 0x03 + 0x10
        /// = 0x13 in scan response.
        /// </summary>
        public static readonly int ID_COMPLETE_ADV = 0x00;
        public static readonly int ID_ADV_BLOC_01 = 0x01;
        public static readonly int ID_ADV_BLOC_02 = 0x02;
        public static readonly int ID_ADV_BLOC_03 = 0x03;
        public static readonly int ID_ADV_BLOC_04 = 0x04;
        public static readonly int ID_ADV_BLOC_05 = 0x05;
        public static readonly int ID_COMPLETE_SR = 0x10;
        public static readonly int ID_SR_BLOC_01 = 0x11;
        public static readonly int ID_SR_BLOC_02 = 0x12;
        public static readonly int ID_SR_BLOC_03 = 0x13;
        public static readonly int ID_SR_BLOC_04 = 0x14;
        public static readonly int ID_SR_BLOC_05 = 0x15;
        /// <summary>
        /// The conditions sit at 0x20 and 0x21, outside both part ranges.
        /// </summary>
        public static readonly int ID_CONDITION_01 = 0x20;
        public static readonly int ID_CONDITION_02 = 0x21;

        public static readonly string STR_ID_COMPLETE_ADV = "Complete advertising";
        public static readonly string STR_ID_ADV_BLOC_01 = "Advertising block 01";
        public static readonly string STR_ID_ADV_BLOC_02 = "Advertising block 02";
        public static readonly string STR_ID_ADV_BLOC_03 = "Advertising block 03";
        public static readonly string STR_ID_ADV_BLOC_04 = "Advertising block 04";
        public static readonly string STR_ID_ADV_BLOC_05 = "Advertising block 05";
        public static readonly string STR_ID_COMPLETE_SR = "Complete scan response";
        public static readonly string STR_ID_SR_BLOC_01 = "Scan response block 01";
        public static readonly string STR_ID_SR_BLOC_02 = "Scan response block 02";
        public static readonly string STR_ID_SR_BLOC_03 = "Scan response block 03";
        public static readonly string STR_ID_SR_BLOC_04 = "Scan response block 04";
        public static readonly string STR_ID_SR_BLOC_05 = "Scan response block 05";
        public static readonly string STR_ID_CONDITION_01 = "Condition 01";
        public static readonly string STR_ID_CONDITION_02 = "Condition 02";
        /// <summary>
        /// Description of UNKNOWN, whose identifiant is -1, a value no one-byte code can take.
        /// </summary>
        public static readonly string STR_ID_UNKNOWN = "Unknown";

        /// <summary>
        /// Shared entry of every table for a value it does not know.
        /// </summary>
        public static readonly IDFcCommonInfo UNKNOWN = new IDFcCommonInfo { identifiant = -1, description = STR_ID_UNKNOWN, associatedType = null };

        /// <summary>
        /// Created on the first getInstance call and kept for the life of the process.
        /// </summary>
        private static IDFcMainDefinition instance = null;

        public static IDFcMainDefinition getInstance()
        {
            if (instance == null)
            {
                instance = new IDFcMainDefinition();
            }

            return instance;
        }

        /// <summary>
        /// Keyed by code. Because the field is public, callers can reach the table directly as well
        /// as through get.
        /// </summary>
        public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();

        /// <summary>
        /// Fourteen entries: twelve frame parts lead on to IDFcMainAdvSr, and the two conditions
        /// lead on to IDFcConditionX.
        /// </summary>
        private IDFcMainDefinition()
        {
            add(ID_COMPLETE_ADV, STR_ID_COMPLETE_ADV, typeof(IDFcMainAdvSr));
            add(ID_ADV_BLOC_01, STR_ID_ADV_BLOC_01, typeof(IDFcMainAdvSr));
            add(ID_ADV_BLOC_02, STR_ID_ADV_BLOC_02, typeof(IDFcMainAdvSr));
            add(ID_ADV_BLOC_03, STR_ID_ADV_BLOC_03, typeof(IDFcMainAdvSr));
            add(ID_ADV_BLOC_04, STR_ID_ADV_BLOC_04, typeof(IDFcMainAdvSr));
            add(ID_ADV_BLOC_05, STR_ID_ADV_BLOC_05, typeof(IDFcMainAdvSr));
            add(ID_COMPLETE_SR, STR_ID_COMPLETE_SR, typeof(IDFcMainAdvSr));
            add(ID_SR_BLOC_01, STR_ID_SR_BLOC_01, typeof(IDFcMainAdvSr));
            add(ID_SR_BLOC_02, STR_ID_SR_BLOC_02, typeof(IDFcMainAdvSr));
            add(ID_SR_BLOC_03, STR_ID_SR_BLOC_03, typeof(IDFcMainAdvSr));
            add(ID_SR_BLOC_04, STR_ID_SR_BLOC_04, typeof(IDFcMainAdvSr));
            add(ID_SR_BLOC_05, STR_ID_SR_BLOC_05, typeof(IDFcMainAdvSr));
            add(ID_CONDITION_01, STR_ID_CONDITION_01, typeof(IDFcConditionX));
            add(ID_CONDITION_02, STR_ID_CONDITION_02, typeof(IDFcConditionX));
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each code passed here must be distinct.
        /// </summary>
        private void add(int id, string description, System.Type next)
        {
            m_available_ids.Add(id, new IDFcCommonInfo { identifiant = id, description = description, associatedType = next });
        }

        /// <summary>
        /// Example: get(0x13) gives "Scan response block 03" with next type IDFcMainAdvSr, while
        /// get(0x06) or get(0x16) gives UNKNOWN, whose next type is null.
        /// </summary>
        public IDFcCommonInfo get(int value)
        {
            if (m_available_ids.ContainsKey(value))
            {
                return m_available_ids[value];
            }

            return UNKNOWN;
        }
    }
}
