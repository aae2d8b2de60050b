/*
 * Translates the text identifiers that name a data position inside a custom frame into values of
 * EnuFrameCustomDataType, at two levels of detail. One string lookup gives the specific value,
 * which names the byte slice of a multi-byte number that the position holds, or a raw byte index.
 * The other string lookup gives only the base numeric type. An enum overload collapses an already
 * specific value to its base type, so getGenericEnum(getSpecificEnum(s)) equals getGenericEnum(s)
 * for every non-null string s. A static list of the raw byte-position identifiers backs a
 * membership test, and every lookup returns none for input it does not recognize.
 */
using ZalriTix.TorbeRa.CustomFrames.Identifiants;
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Interoperability.ParseCustomFrame.BlockData
{
    /**
     * Classe utilitaire servant à identifier les bons enumérateurs des positions de données dans une trame
     */
    public class EnuFrameCustomDataTypeHelper
    {

        /// <summary>
        /// Returns the base numeric type for any identifier that names one slice of a typed value.
        /// For example, each of the three fp24 slice identifiers (bits 0-7, 8-15 and 16-23) gives
        /// type_fp24. The key must not be null, since Equals is called on it. The raw byte_NN
        /// identifiers are not tested here, so they fall through to none.
        /// </summary>
        public static EnuFrameCustomDataType getGenericEnum(String key)
        {
            // Starting at none means any key that matches no branch leaves the result as none.
            EnuFrameCustomDataType result = EnuFrameCustomDataType.none;

            // Branches are tested in order and the first match wins. A key is compared by string
            // equality against each constant until one matches, so the cost grows with the number
            // of identifiers checked before it.
            if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP24_0_7)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP24_8_15)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP24_16_23))
            {
                // All fp24 slices share one base type, so a caller can tell that the three bytes
                // form one 24-bit value without knowing which slice it holds.
                result = EnuFrameCustomDataType.type_fp24;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP32_0_7)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP32_8_15)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP32_16_23)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP32_24_31))
            {
                // The four fp32 slice identifiers cover bits 0 to 31 in steps of eight and all map
                // to type_fp32.
                result = EnuFrameCustomDataType.type_fp32;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT16_LSB)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT16_MSB))
            {
                // The LSB and MSB halves of a signed 16-bit value map to the same base type.
                result = EnuFrameCustomDataType.type_int16;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT32_0_7)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT32_8_15)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT32_16_23)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT32_24_31))
            {
                // The four byte slices of a signed 32-bit value collapse to type_int32, in the
                // same way as the fp32 group.
                result = EnuFrameCustomDataType.type_int32;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT8))
            {
                // A signed 8-bit value fills a single byte, so it has only one identifier and no
                // slice variants.
                result = EnuFrameCustomDataType.type_int8;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT16_LSB)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT16_MSB))
            {
                // The LSB and MSB identifiers of an unsigned 16-bit value both give type_uint16.
                result = EnuFrameCustomDataType.type_uint16;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT32_0_7)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT32_8_15)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT32_16_23)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT32_24_31))
            {
                // The four slices of an unsigned 32-bit value give type_uint32.
                result = EnuFrameCustomDataType.type_uint32;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT8))
            {
                // An unsigned 8-bit value, like int8, has just one identifier.
                result = EnuFrameCustomDataType.type_uint8;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FIXED_S7_8_LSB)
                    || key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FIXED_S7_8_MSB))
            {
                // Both halves of an s7_8 fixed-point value collapse to type_fixed_s7_8.
                result = EnuFrameCustomDataType.type_fixed_s7_8;
            }
            else
            {
                // Unknown strings, and the byte_NN identifiers, end here as none.
                result = EnuFrameCustomDataType.none;
            }

            return result;
        }

        /// <summary>
        /// Maps an EnuFrameCustomDataType to its base type. Slice values such as type_fp32_16to23
        /// map to type_fp32, and base values such as type_fp32 map to themselves. This lets a
        /// caller normalise a value from getSpecificEnum without going back to the string. Values
        /// outside the typed groups, including every byte_NN value, give none.
        /// </summary>
        public static EnuFrameCustomDataType getGenericEnum(EnuFrameCustomDataType key)
        {
            EnuFrameCustomDataType result = EnuFrameCustomDataType.none;

            // Each group lists the base value next to its slices, which makes the mapping
            // idempotent. Calling it twice gives the same result as calling it once:
            // type_fp24_8to15 becomes type_fp24, and type_fp24 stays type_fp24.
            if (key.Equals(EnuFrameCustomDataType.type_fp24_0to7)
                    || key.Equals(EnuFrameCustomDataType.type_fp24_8to15)
                    || key.Equals(EnuFrameCustomDataType.type_fp24_16to23)
                    || key.Equals(EnuFrameCustomDataType.type_fp24))
            {
                result = EnuFrameCustomDataType.type_fp24;
            }
            else if (key.Equals(EnuFrameCustomDataType.type_fp32_0to7)
                    || key.Equals(EnuFrameCustomDataType.type_fp32_16to23)
                    || key.Equals(EnuFrameCustomDataType.type_fp32_24to31)
                    || key.Equals(EnuFrameCustomDataType.type_fp32_8t15)
                    || key.Equals(EnuFrameCustomDataType.type_fp32))
            {
                // The fp32 group includes type_fp32_8t15, the exact name getSpecificEnum returns
                // for the bits 8-15 slice. This keeps the round trip from that slice to type_fp32
                // intact.
                result = EnuFrameCustomDataType.type_fp32;
            }
            else if (key.Equals(EnuFrameCustomDataType.type_int16_lsb)
                    || key.Equals(EnuFrameCustomDataType.type_int16_msb)
                    || key.Equals(EnuFrameCustomDataType.type_int16))
            {
                // The int16 halves and the base int16 value all give type_int16.
                result = EnuFrameCustomDataType.type_int16;
            }
            else if (key.Equals(EnuFrameCustomDataType.type_int32)
                    || key.Equals(EnuFrameCustomDataType.type_int32_0to7)
                    || key.Equals(EnuFrameCustomDataType.type_int32_16to23)
                    || key.Equals(EnuFrameCustomDataType.type_int32_24to31)
                    || key.Equals(EnuFrameCustomDataType.type_int32_8to15))
            {
                // The int32 slices are listed out of bit order, but since each one is an exact
                // match the order does not change the result.
                result = EnuFrameCustomDataType.type_int32;
            }
            else if (key.Equals(EnuFrameCustomDataType.type_int8))
            {
                // int8 has no slice values, so only the base value itself is matched.
                result = EnuFrameCustomDataType.type_int8;
            }
            else if (key.Equals(EnuFrameCustomDataType.type_uint16)
                    || key.Equals(EnuFrameCustomDataType.type_uint16_lsb)
                    || key.Equals(EnuFrameCustomDataType.type_uint16_msb))
            {
                // uint16, with its LSB and MSB values, maps to type_uint16.
                result = EnuFrameCustomDataType.type_uint16;
            }
            else if (key.Equals(EnuFrameCustomDataType.type_uint32)
                    || key.Equals(EnuFrameCustomDataType.type_uint32_0to7)
                    || key.Equals(EnuFrameCustomDataType.type_uint32_16to23)
                    || key.Equals(EnuFrameCustomDataType.type_uint32_24to31)
                    || key.Equals(EnuFrameCustomDataType.type_uint32_8to15))
            {
                // All uint32 slice values, and the base value, map to type_uint32.
                result = EnuFrameCustomDataType.type_uint32;
            }
            else if (key.Equals(EnuFrameCustomDataType.type_uint8))
            {
                // uint8, like int8, matches only itself.
                result = EnuFrameCustomDataType.type_uint8;
            }
            else if (key.Equals(EnuFrameCustomDataType.type_fixed_s7_8)
                    || key.Equals(EnuFrameCustomDataType.type_fixed_s7_8_lsb)
                    || key.Equals(EnuFrameCustomDataType.type_fixed_s7_8_msb))
            {
                // The fixed s7_8 base value and both of its halves map to type_fixed_s7_8.
                result = EnuFrameCustomDataType.type_fixed_s7_8;
            }
            else
            {
                // none, and any value not listed above, such as byte_03, gives none.
                result = EnuFrameCustomDataType.none;
            }

            return result;
        }

        /// <summary>
        /// Returns the enum value that keeps the slice information of the identifier, one branch
        /// per known string. For example, the fp32 bits 8-15 identifier gives type_fp32_8t15, and
        /// the int16 MSB identifier gives type_int16_msb. Unlike getGenericEnum(String), this
        /// method also recognises the 26 raw byte identifiers byte_00 to byte_25. The key must not
        /// be null, because Equals is called on it.
        /// </summary>
        public static EnuFrameCustomDataType getSpecificEnum(String key)
        {
            EnuFrameCustomDataType result = EnuFrameCustomDataType.none;

            // The fp24 slices come first, one branch per byte range, and each result keeps its bit
            // range.
            if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP24_0_7))
            {
                result = EnuFrameCustomDataType.type_fp24_0to7;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP24_8_15))
            {
                result = EnuFrameCustomDataType.type_fp24_8to15;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP24_16_23))
            {
                result = EnuFrameCustomDataType.type_fp24_16to23;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP32_0_7))
            {
                result = EnuFrameCustomDataType.type_fp32_0to7;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP32_8_15))
            {
                result = EnuFrameCustomDataType.type_fp32_8t15;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP32_16_23))
            {
                result = EnuFrameCustomDataType.type_fp32_16to23;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP32_24_31))
            {
                result = EnuFrameCustomDataType.type_fp32_24to31;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT16_LSB))
            {
                result = EnuFrameCustomDataType.type_int16_lsb;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT16_MSB))
            {
                result = EnuFrameCustomDataType.type_int16_msb;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT32_0_7))
            {
                result = EnuFrameCustomDataType.type_int32_0to7;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT32_8_15))
            {
                result = EnuFrameCustomDataType.type_int32_8to15;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT32_16_23))
            {
                result = EnuFrameCustomDataType.type_int32_16to23;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT32_24_31))
            {
                result = EnuFrameCustomDataType.type_int32_24to31;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT8))
            {
                // The single-byte types int8 and uint8 have no slice, so their specific value is
                // the same as their base value.
                result = EnuFrameCustomDataType.type_int8;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT16_LSB))
            {
                result = EnuFrameCustomDataType.type_uint16_lsb;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT16_MSB))
            {
                result = EnuFrameCustomDataType.type_uint16_msb;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT32_0_7))
            {
                result = EnuFrameCustomDataType.type_uint32_0to7;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT32_8_15))
            {
                result = EnuFrameCustomDataType.type_uint32_8to15;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT32_16_23))
            {
                result = EnuFrameCustomDataType.type_uint32_16to23;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT32_24_31))
            {
                result = EnuFrameCustomDataType.type_uint32_24to31;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT8))
            {
                result = EnuFrameCustomDataType.type_uint8;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FIXED_S7_8_LSB))
            {
                // The fixed s7_8 halves keep their LSB or MSB identity here, while getGenericEnum
                // merges them.
                result = EnuFrameCustomDataType.type_fixed_s7_8_lsb;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FIXED_S7_8_MSB))
            {
                result = EnuFrameCustomDataType.type_fixed_s7_8_msb;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_00))
            {
                result = EnuFrameCustomDataType.byte_00;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_01))
            {
                result = EnuFrameCustomDataType.byte_01;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_02))
            {
                result = EnuFrameCustomDataType.byte_02;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_03))
            {
                result = EnuFrameCustomDataType.byte_03;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_04))
            {
                result = EnuFrameCustomDataType.byte_04;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_05))
            {
                result = EnuFrameCustomDataType.byte_05;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_06))
            {
                result = EnuFrameCustomDataType.byte_06;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_07))
            {
                result = EnuFrameCustomDataType.byte_07;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_08))
            {
                result = EnuFrameCustomDataType.byte_08;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_09))
            {
                result = EnuFrameCustomDataType.byte_09;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_10))
            {
                result = EnuFrameCustomDataType.byte_10;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_11))
            {
                result = EnuFrameCustomDataType.byte_11;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_12))
            {
                result = EnuFrameCustomDataType.byte_12;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_13))
            {
                result = EnuFrameCustomDataType.byte_13;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_14))
            {
                result = EnuFrameCustomDataType.byte_14;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_15))
            {
                result = EnuFrameCustomDataType.byte_15;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_16))
            {
                result = EnuFrameCustomDataType.byte_16;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_17))
            {
                result = EnuFrameCustomDataType.byte_17;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_18))
            {
                result = EnuFrameCustomDataType.byte_18;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_19))
            {
                result = EnuFrameCustomDataType.byte_19;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_20))
            {
                result = EnuFrameCustomDataType.byte_20;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_21))
            {
                result = EnuFrameCustomDataType.byte_21;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_22))
            {
                result = EnuFrameCustomDataType.byte_22;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_23))
            {
                result = EnuFrameCustomDataType.byte_23;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_24))
            {
                result = EnuFrameCustomDataType.byte_24;
            }
            else if (key.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_25))
            {
                result = EnuFrameCustomDataType.byte_25;
            }
            else
            {
                // Unknown strings give none, matching the fallback of both getGenericEnum
                // overloads.
                result = EnuFrameCustomDataType.none;
            }

            return result;
        }

        /// <summary>
        /// Holds exactly the 26 raw byte-position identifiers, byte_00 to byte_25, in index order.
        /// These are the same strings that getSpecificEnum maps to byte_NN values. It is built once
        /// when the class is first used, and no shown code changes it afterwards.
        /// </summary>
        private static List<String> EXISTING_DATAPOS_LIST = new List<String>() {
            IDFcDataSensor.DataSizePosI.STR_ID_byte_00,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_01,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_02,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_03,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_04,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_05,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_06,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_07,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_08,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_09,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_10,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_11,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_12,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_13,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_14,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_15,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_16,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_17,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_18,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_19,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_20,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_21,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_22,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_23,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_24,
            IDFcDataSensor.DataSizePosI.STR_ID_byte_25
        };

        /// <summary>
        /// Returns true only for one of the 26 raw byte-position identifiers. Typed identifiers
        /// such as the int16 LSB string return false, even though both lookups accept them.
        /// </summary>
        public static bool isFrameCustomDataType(String key)
        {
            // List.Contains compares each entry by string equality in a linear scan, so the match
            // is case-sensitive and exact.
            return EXISTING_DATAPOS_LIST.Contains(key);
        }
    }
}
