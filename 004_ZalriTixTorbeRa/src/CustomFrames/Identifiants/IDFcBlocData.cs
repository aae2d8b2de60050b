/*
 * Maps the numbered fields of a custom data block to lookup entries, each giving a field its label
 * and the type tied to its content. The IDs run without gaps from 0x00 to 0x39 in five groups: a
 * UUID16 pair and a size, four UUID32 parts, nine RFU slots, sixteen UUID128 parts and twenty-six
 * data slots, 58 entries in all. A lazily created single instance fills the dictionary once in its
 * private constructor. After that, get answers by exact key and falls back to
 * IDFcMainDefinition.UNKNOWN outside that range.
 */
using System.Collections.Generic;
using ZalriTix.TorbeRa.CustomFrames.Interface;
using ZalriTix.TorbeRa.CustomFrames.Syntax;

// REFERENCE
// 
// Customer App XP3 v1.0 SPEC-187.05_nRF52810.xlsx
//
namespace ZalriTix.TorbeRa.CustomFrames.Identifiants
{
    /// <summary>
    /// Follows the same shape as IDFcAdvFlags and IDFcAdvTypes: static ID and label constants, a
    /// singleton, a public dictionary and a get with an UNKNOWN fallback. Unlike those two, most
    /// entries here carry a non-null associatedType.
    /// </summary>
    public class IDFcBlocData : ICustomFrame
	{
		//
		// Static Fields
		//
		public static readonly int ID_CIN_UUID16_LSB = 0x00;

		/// <summary>
		/// Paired with ID_CIN_UUID16_LSB at 0x00. Together the two entries make up the UUID16
		/// field, and both are typed DataValue in the constructor.
		/// </summary>
		public static readonly int ID_CIN_UUID16_MSB = 0x01;

		/// <summary>
		/// The size field sits at 0x02, between the UUID16 pair and the UUID32 parts. Like them, it
		/// is typed DataValue rather than IDFcDataX.
		/// </summary>
		public static readonly int ID_DATA_SIZE = 0x02;

		/// <summary>
		/// The UUID32 field takes four consecutive IDs, 0x03 through 0x06, numbered _0 to _3 in
		/// that order.
		/// </summary>
		public static readonly int ID_CIN_UUID32_0 = 0x03;

		public static readonly int ID_CIN_UUID32_1 = 0x04;

		public static readonly int ID_CIN_UUID32_2 = 0x05;

		public static readonly int ID_CIN_UUID32_3 = 0x06;

		/// <summary>
		/// Nine reserved IDs, 0x07 through 0x0F, fill the gap up to the UUID128 block. Their
		/// entries get a null associatedType, unlike every other group in this table.
		/// </summary>
		public static readonly int ID_RFU_01 = 0x07;

		public static readonly int ID_RFU_02 = 0x08;

		public static readonly int ID_RFU_03 = 0x09;

		public static readonly int ID_RFU_04 = 0x0A;

		public static readonly int ID_RFU_05 = 0x0B;

		public static readonly int ID_RFU_06 = 0x0C;

		public static readonly int ID_RFU_07 = 0x0D;

		public static readonly int ID_RFU_08 = 0x0E;

		public static readonly int ID_RFU_09 = 0x0F;

		/// <summary>
		/// The UUID128 block starts at 0x10, so part n of the sixteen sits at 0x10 + n. For
		/// example, ID_UUID128_15 is 0x10 + 15 = 0x1F.
		/// </summary>
		public static readonly int ID_UUID128_00 = 0x10;

		public static readonly int ID_UUID128_01 = 0x11;

		public static readonly int ID_UUID128_02 = 0x12;

		public static readonly int ID_UUID128_03 = 0x13;

		public static readonly int ID_UUID128_04 = 0x14;

		public static readonly int ID_UUID128_05 = 0x15;

		public static readonly int ID_UUID128_06 = 0x16;

		public static readonly int ID_UUID128_07 = 0x17;

		public static readonly int ID_UUID128_08 = 0x18;

		public static readonly int ID_UUID128_09 = 0x19;

		public static readonly int ID_UUID128_10 = 0x1A;

		public static readonly int ID_UUID128_11 = 0x1B;

		public static readonly int ID_UUID128_12 = 0x1C;

		public static readonly int ID_UUID128_13 = 0x1D;

		public static readonly int ID_UUID128_14 = 0x1E;

		public static readonly int ID_UUID128_15 = 0x1F;

		/// <summary>
		/// Data slots start at 0x20, so slot n is 0x20 + n. For example, ID_DATA_25 is 0x20 + 25 =
		/// 0x39, the highest key in the table.
		/// </summary>
		public static readonly int ID_DATA_00 = 0x20;

		public static readonly int ID_DATA_01 = 0x21;

		public static readonly int ID_DATA_02 = 0x22;

		public static readonly int ID_DATA_03 = 0x23;

		public static readonly int ID_DATA_04 = 0x24;

		public static readonly int ID_DATA_05 = 0x25;

		public static readonly int ID_DATA_06 = 0x26;

		public static readonly int ID_DATA_07 = 0x27;

		public static readonly int ID_DATA_08 = 0x28;

		public static readonly int ID_DATA_09 = 0x29;

		public static readonly int ID_DATA_10 = 0x2A;

		public static readonly int ID_DATA_11 = 0x2B;

		public static readonly int ID_DATA_12 = 0x2C;

		public static readonly int ID_DATA_13 = 0x2D;

		public static readonly int ID_DATA_14 = 0x2E;

		public static readonly int ID_DATA_15 = 0x2F;

		public static readonly int ID_DATA_16 = 0x30;

		public static readonly int ID_DATA_17 = 0x31;

		public static readonly int ID_DATA_18 = 0x32;

		public static readonly int ID_DATA_19 = 0x33;

		public static readonly int ID_DATA_20 = 0x34;

		public static readonly int ID_DATA_21 = 0x35;

		public static readonly int ID_DATA_22 = 0x36;

		public static readonly int ID_DATA_23 = 0x37;

		public static readonly int ID_DATA_24 = 0x38;

		/// <summary>
		/// This is the last listed ID, so get(0x3A) or anything above it returns UNKNOWN, as does
		/// any negative value.
		/// </summary>
		public static readonly int ID_DATA_25 = 0x39;

		/// <summary>
		/// The label strings become each entry's description. Many repeat the constant name without
		/// its STR_ID_ prefix; this one reads CIN_UUID16_LSB.
		/// </summary>
		public static readonly string STR_ID_CIN_UUID16_LSB = "CIN_UUID16_LSB";

		public static readonly string STR_ID_CIN_UUID16_MSB = "CIN_UUID16_MSB";

		/// <summary>
		/// The text here is CIN_DATA_SIZE, with a CIN_ part that the constant name ID_DATA_SIZE
		/// does not have. Code that matches entries by description must use the text, not the
		/// constant name.
		/// </summary>
		public static readonly string STR_ID_DATA_SIZE = "CIN_DATA_SIZE";

		public static readonly string STR_ID_CIN_UUID32_0 = "STR_ID_CIN_UUID32_0";

		public static readonly string STR_ID_CIN_UUID32_1 = "STR_ID_CIN_UUID32_1";

		public static readonly string STR_ID_CIN_UUID32_2 = "STR_ID_CIN_UUID32_2";

		public static readonly string STR_ID_CIN_UUID32_3 = "STR_ID_CIN_UUID32_4";

		/// <summary>
		/// RFU labels follow the pattern RFU_nn and number from 01. The UUID128 and data labels
		/// number from 00.
		/// </summary>
		public static readonly string STR_ID_RFU_01 = "RFU_01";

		public static readonly string STR_ID_RFU_02 = "RFU_02";

		public static readonly string STR_ID_RFU_03 = "RFU_03";

		public static readonly string STR_ID_RFU_04 = "RFU_04";

		public static readonly string STR_ID_RFU_05 = "RFU_05";

		public static readonly string STR_ID_RFU_06 = "RFU_06";

		public static readonly string STR_ID_RFU_07 = "RFU_07";

		public static readonly string STR_ID_RFU_08 = "RFU_08";

		public static readonly string STR_ID_RFU_09 = "RFU_09";

		/// <summary>
		/// UUID128 labels run from 00 to 15 and match the offset from 0x10. For example, UUID128_09
		/// labels the entry at 0x19.
		/// </summary>
		public static readonly string STR_ID_UUID128_00 = "UUID128_00";

		public static readonly string STR_ID_UUID128_01 = "UUID128_01";

		public static readonly string STR_ID_UUID128_02 = "UUID128_02";

		public static readonly string STR_ID_UUID128_03 = "UUID128_03";

		public static readonly string STR_ID_UUID128_04 = "UUID128_04";

		public static readonly string STR_ID_UUID128_05 = "UUID128_05";

		public static readonly string STR_ID_UUID128_06 = "UUID128_06";

		public static readonly string STR_ID_UUID128_07 = "UUID128_07";

		public static readonly string STR_ID_UUID128_08 = "UUID128_08";

		public static readonly string STR_ID_UUID128_09 = "UUID128_09";

		public static readonly string STR_ID_UUID128_10 = "UUID128_10";

		public static readonly string STR_ID_UUID128_11 = "UUID128_11";

		public static readonly string STR_ID_UUID128_12 = "UUID128_12";

		public static readonly string STR_ID_UUID128_13 = "UUID128_13";

		public static readonly string STR_ID_UUID128_14 = "UUID128_14";

		public static readonly string STR_ID_UUID128_15 = "UUID128_15";

		/// <summary>
		/// Data labels DATA_00 to DATA_25 match the offset from 0x20. For example, DATA_10 labels
		/// 0x2A.
		/// </summary>
		public static readonly string STR_ID_DATA_00 = "DATA_00";

		public static readonly string STR_ID_DATA_01 = "DATA_01";

		public static readonly string STR_ID_DATA_02 = "DATA_02";

		public static readonly string STR_ID_DATA_03 = "DATA_03";

		public static readonly string STR_ID_DATA_04 = "DATA_04";

		public static readonly string STR_ID_DATA_05 = "DATA_05";

		public static readonly string STR_ID_DATA_06 = "DATA_06";

		public static readonly string STR_ID_DATA_07 = "DATA_07";

		public static readonly string STR_ID_DATA_08 = "DATA_08";

		public static readonly string STR_ID_DATA_09 = "DATA_09";

		public static readonly string STR_ID_DATA_10 = "DATA_10";

		public static readonly string STR_ID_DATA_11 = "DATA_11";

		public static readonly string STR_ID_DATA_12 = "DATA_12";

		public static readonly string STR_ID_DATA_13 = "DATA_13";

		public static readonly string STR_ID_DATA_14 = "DATA_14";

		public static readonly string STR_ID_DATA_15 = "DATA_15";

		public static readonly string STR_ID_DATA_16 = "DATA_16";

		public static readonly string STR_ID_DATA_17 = "DATA_17";

		public static readonly string STR_ID_DATA_18 = "DATA_18";

		public static readonly string STR_ID_DATA_19 = "DATA_19";

		public static readonly string STR_ID_DATA_20 = "DATA_20";

		public static readonly string STR_ID_DATA_21 = "DATA_21";

		public static readonly string STR_ID_DATA_22 = "DATA_22";

		public static readonly string STR_ID_DATA_23 = "DATA_23";

		public static readonly string STR_ID_DATA_24 = "DATA_24";

		public static readonly string STR_ID_DATA_25 = "DATA_25";

		public static readonly int IDFCMAIN_TAG_LENGTH = 1;

		private static IDFcBlocData instance = null;

		/// <summary>
		/// Creates the instance on the first call and returns that same object afterwards. The
		/// constructor is private, so the 58-entry dictionary is built once and every caller shares
		/// it.
		/// </summary>
		public static IDFcBlocData getInstance()
        {
            if (instance == null)
            {
                instance = new IDFcBlocData();
            }

            return instance;
        }

        /// <summary>
        /// Keyed by field ID, and each entry's identifiant equals its key. Reading the dictionary
        /// directly skips the UNKNOWN fallback, and indexing a missing key throws
        /// KeyNotFoundException, so get is the lookup that copes with any int.
        /// </summary>
        public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();

        /// <summary>
        /// Adds one entry per ID constant, grouped in ID order. Dictionary.Add throws
        /// ArgumentException on a repeated key, so a new field needs an ID not already used, along
        /// with its own label constant and Add here.
        /// </summary>
        private IDFcBlocData()
        {
            // The UUID16 pair, the size and the UUID32 parts are typed DataValue. That is the base
            // class shown with defaults of index 1, length 1, signed true and description "data",
            // not one of its fixed-width subclasses.
            m_available_ids.Add(ID_CIN_UUID16_LSB,
                new IDFcCommonInfo { identifiant = ID_CIN_UUID16_LSB, description = STR_ID_CIN_UUID16_LSB, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_CIN_UUID16_MSB,
                new IDFcCommonInfo { identifiant = ID_CIN_UUID16_MSB, description = STR_ID_CIN_UUID16_MSB, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_DATA_SIZE,
                new IDFcCommonInfo { identifiant = ID_DATA_SIZE, description = STR_ID_DATA_SIZE, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_CIN_UUID32_0,
                new IDFcCommonInfo { identifiant = ID_CIN_UUID32_0, description = STR_ID_CIN_UUID32_0, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_CIN_UUID32_1,
                new IDFcCommonInfo { identifiant = ID_CIN_UUID32_1, description = STR_ID_CIN_UUID32_1, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_CIN_UUID32_2,
                new IDFcCommonInfo { identifiant = ID_CIN_UUID32_2, description = STR_ID_CIN_UUID32_2, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_CIN_UUID32_3,
                new IDFcCommonInfo { identifiant = ID_CIN_UUID32_3, description = STR_ID_CIN_UUID32_3, associatedType = typeof(DataValue) }
            );

            // RFU entries set associatedType to null, the only group here without a type. Anything
            // reading associatedType from an entry this table returns must allow for null.
            m_available_ids.Add(ID_RFU_01,
                new IDFcCommonInfo { identifiant = ID_RFU_01, description = STR_ID_RFU_01, associatedType = null }
            );

            m_available_ids.Add(ID_RFU_02,
                new IDFcCommonInfo { identifiant = ID_RFU_02, description = STR_ID_RFU_02, associatedType = null }
            );

            m_available_ids.Add(ID_RFU_03,
                new IDFcCommonInfo { identifiant = ID_RFU_03, description = STR_ID_RFU_03, associatedType = null }
            );

            m_available_ids.Add(ID_RFU_04,
                new IDFcCommonInfo { identifiant = ID_RFU_04, description = STR_ID_RFU_04, associatedType = null }
            );

            m_available_ids.Add(ID_RFU_05,
                new IDFcCommonInfo { identifiant = ID_RFU_05, description = STR_ID_RFU_05, associatedType = null }
            );

            m_available_ids.Add(ID_RFU_06,
                new IDFcCommonInfo { identifiant = ID_RFU_06, description = STR_ID_RFU_06, associatedType = null }
            );

            m_available_ids.Add(ID_RFU_07,
                new IDFcCommonInfo { identifiant = ID_RFU_07, description = STR_ID_RFU_07, associatedType = null }
            );

            m_available_ids.Add(ID_RFU_08,
                new IDFcCommonInfo { identifiant = ID_RFU_08, description = STR_ID_RFU_08, associatedType = null }
            );

            m_available_ids.Add(ID_RFU_09,
                new IDFcCommonInfo { identifiant = ID_RFU_09, description = STR_ID_RFU_09, associatedType = null }
            );

            // All sixteen UUID128 parts are typed DataValue, the same as the UUID16 and UUID32
            // parts.
            m_available_ids.Add(ID_UUID128_00,
                new IDFcCommonInfo { identifiant = ID_UUID128_00, description = STR_ID_UUID128_00, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_01,
                new IDFcCommonInfo { identifiant = ID_UUID128_01, description = STR_ID_UUID128_01, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_02,
                new IDFcCommonInfo { identifiant = ID_UUID128_02, description = STR_ID_UUID128_02, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_03,
                new IDFcCommonInfo { identifiant = ID_UUID128_03, description = STR_ID_UUID128_03, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_04,
                new IDFcCommonInfo { identifiant = ID_UUID128_04, description = STR_ID_UUID128_04, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_05,
                new IDFcCommonInfo { identifiant = ID_UUID128_05, description = STR_ID_UUID128_05, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_06,
                new IDFcCommonInfo { identifiant = ID_UUID128_06, description = STR_ID_UUID128_06, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_07,
                new IDFcCommonInfo { identifiant = ID_UUID128_07, description = STR_ID_UUID128_07, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_08,
                new IDFcCommonInfo { identifiant = ID_UUID128_08, description = STR_ID_UUID128_08, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_09,
                new IDFcCommonInfo { identifiant = ID_UUID128_09, description = STR_ID_UUID128_09, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_10,
                new IDFcCommonInfo { identifiant = ID_UUID128_10, description = STR_ID_UUID128_10, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_11,
                new IDFcCommonInfo { identifiant = ID_UUID128_11, description = STR_ID_UUID128_11, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_12,
                new IDFcCommonInfo { identifiant = ID_UUID128_12, description = STR_ID_UUID128_12, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_13,
                new IDFcCommonInfo { identifiant = ID_UUID128_13, description = STR_ID_UUID128_13, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_14,
                new IDFcCommonInfo { identifiant = ID_UUID128_14, description = STR_ID_UUID128_14, associatedType = typeof(DataValue) }
            );

            m_available_ids.Add(ID_UUID128_15,
                new IDFcCommonInfo { identifiant = ID_UUID128_15, description = STR_ID_UUID128_15, associatedType = typeof(DataValue) }
            );

            // Data slots switch to typeof(IDFcDataX). These 26 entries, 0x20 through 0x39, are the
            // only ones in this table that use it.
            m_available_ids.Add(ID_DATA_00,
                new IDFcCommonInfo { identifiant = ID_DATA_00, description = STR_ID_DATA_00, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_01,
                new IDFcCommonInfo { identifiant = ID_DATA_01, description = STR_ID_DATA_01, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_02,
                new IDFcCommonInfo { identifiant = ID_DATA_02, description = STR_ID_DATA_02, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_03,
                new IDFcCommonInfo { identifiant = ID_DATA_03, description = STR_ID_DATA_03, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_04,
                new IDFcCommonInfo { identifiant = ID_DATA_04, description = STR_ID_DATA_04, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_05,
                new IDFcCommonInfo { identifiant = ID_DATA_05, description = STR_ID_DATA_05, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_06,
                new IDFcCommonInfo { identifiant = ID_DATA_06, description = STR_ID_DATA_06, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_07,
                new IDFcCommonInfo { identifiant = ID_DATA_07, description = STR_ID_DATA_07, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_08,
                new IDFcCommonInfo { identifiant = ID_DATA_08, description = STR_ID_DATA_08, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_09,
                new IDFcCommonInfo { identifiant = ID_DATA_09, description = STR_ID_DATA_09, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_10,
                new IDFcCommonInfo { identifiant = ID_DATA_10, description = STR_ID_DATA_10, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_11,
                new IDFcCommonInfo { identifiant = ID_DATA_11, description = STR_ID_DATA_11, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_12,
                new IDFcCommonInfo { identifiant = ID_DATA_12, description = STR_ID_DATA_12, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_13,
                new IDFcCommonInfo { identifiant = ID_DATA_13, description = STR_ID_DATA_13, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_14,
                new IDFcCommonInfo { identifiant = ID_DATA_14, description = STR_ID_DATA_14, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_15,
                new IDFcCommonInfo { identifiant = ID_DATA_15, description = STR_ID_DATA_15, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_16,
                new IDFcCommonInfo { identifiant = ID_DATA_16, description = STR_ID_DATA_16, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_17,
                new IDFcCommonInfo { identifiant = ID_DATA_17, description = STR_ID_DATA_17, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_18,
                new IDFcCommonInfo { identifiant = ID_DATA_18, description = STR_ID_DATA_18, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_19,
                new IDFcCommonInfo { identifiant = ID_DATA_19, description = STR_ID_DATA_19, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_20,
                new IDFcCommonInfo { identifiant = ID_DATA_20, description = STR_ID_DATA_20, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_21,
                new IDFcCommonInfo { identifiant = ID_DATA_21, description = STR_ID_DATA_21, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_22,
                new IDFcCommonInfo { identifiant = ID_DATA_22, description = STR_ID_DATA_22, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_23,
                new IDFcCommonInfo { identifiant = ID_DATA_23, description = STR_ID_DATA_23, associatedType = typeof(IDFcDataX) }
            );

            m_available_ids.Add(ID_DATA_24,
                new IDFcCommonInfo { identifiant = ID_DATA_24, description = STR_ID_DATA_24, associatedType = typeof(IDFcDataX) }
            );

            // This is the last Add, after which the table holds 58 keys from 0x00 to 0x39 with no
            // gaps.
            m_available_ids.Add(ID_DATA_25,
                new IDFcCommonInfo { identifiant = ID_DATA_25, description = STR_ID_DATA_25, associatedType = typeof(IDFcDataX) }
            );
        }

        /// <summary>
        /// Resolves one field ID. For example, get(0x12) returns the UUID128_02 entry typed
        /// DataValue, get(0x07) returns the RFU_01 entry with a null type, and get(0x40) misses and
        /// returns UNKNOWN.
        /// </summary>
        public IDFcCommonInfo get(int value)
        {
            // Checking the key first stops the indexer from throwing KeyNotFoundException on an
            // unlisted value.
            if (m_available_ids.ContainsKey(value))
            {
                return m_available_ids[value];
            }

            return IDFcMainDefinition.UNKNOWN;
        }
    }
}
