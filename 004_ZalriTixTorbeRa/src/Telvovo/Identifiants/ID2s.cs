/*
 * Maps one-byte second-level tag codes to names and builds Tag objects from either a raw byte
 * array or an integer code. A single lazily created instance holds the lookup table, which the
 * private constructor fills with the four Types codes (value, minimum, maximum, items). isID2 and
 * getIdDescription read that table, and the two get overloads use it to set a tag's value, name
 * and one-byte length. get(int) turns codes outside the table into TAG_NO_ID (0xFF), and an
 * exception in either get yields a fallback Tag marked Unknown.
 */
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Telvovo.Syntax;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Telvovo.Identifiants
{
    public class ID2s
    {
        //---------------------------------------------------------------------
        // Tags Identifiants - 1st Level - 1 Byte
        //---------------------------------------------------------------------
        public class Types
        {
            /// <summary>
            /// Codes 1 to 4 are the only ones the constructor registers; TAG_NO_ID is not added to
            /// the table, so isID2 never accepts it.
            /// </summary>
            public static readonly int TYPE_VALUE = 1;
            public static readonly int TYPE_MINIMUM = 2;
            public static readonly int TYPE_MAXIMUM = 3;
            public static readonly int TYPE_ITEMS = 4;
            public static readonly int TAG_NO_ID = 0xFF;

            public static readonly string STR_TYPE_VALUE = "value";
            public static readonly string STR_TYPE_MINIMUM = "minimum";
            public static readonly string STR_TYPE_MAXIMUM = "maximum";
            public static readonly string STR_TYPE_ITEMS = "items";
        }

        //---------------------------------------------------------------------
        // Tags Identifiants - 2nd Level - 1 Byte
        //---------------------------------------------------------------------
        public class Formats
        {
            /// <summary>
            /// Format codes run from 0x00 to 0x15, so each fits in the single byte given by
            /// ID2_TAG_LENGTH.
            /// </summary>
            public static readonly int FORMAT_NONE = 0x00;
            public static readonly int FORMAT_ID = 0x01;
            public static readonly int FORMAT_T = 0x02;
            public static readonly int FORMAT_RHT = 0x03;
            public static readonly int FORMAT_MAG = 0x04;
            public static readonly int FORMAT_MOV = 0x05;
            public static readonly int FORMAT_ANG = 0x06;
            public static readonly int FORMAT_IBEACON = 0x07;
            public static readonly int FORMAT_EDDYSTONE = 0x08;
            public static readonly int FORMAT_DIGI_IN = 0x09;
            public static readonly int FORMAT_DIGI_OUT = 0x0A;
            public static readonly int FORMAT_ANALOG_IN = 0x0B;
            public static readonly int FORMAT_PIR = 0x0C;
            public static readonly int FORMAT_T_EN = 0x0D;
            public static readonly int FORMAT_TD = 0x0E;
            public static readonly int FORMAT_TF_EN = 0x0F;
            public static readonly int FORMAT_TOUCH = 0x10;
            public static readonly int FORMAT_PROXIR = 0x11;
            public static readonly int FORMAT_DOT = 0x12;
            public static readonly int FORMAT_AI10 = 0x13;
            public static readonly int FORMAT_AI24 = 0x14;
            public static readonly int FORMAT_AI420 = 0x15;
        }

        //---------------------------------------------------------------------
        // Variables
        //---------------------------------------------------------------------
        public static readonly int ID2_TAG_LENGTH = 1;
        /// <summary>
        /// Returned by getIdDescription for any code missing from the table, TAG_NO_ID included.
        /// </summary>
        public static readonly string STR_THIS_ID_DOESNOT_EXIST = "Unknown : This id Type 2 doesn't exist";
        /// <summary>
        /// Shared instance, created on the first getInstance call and returned on every later one.
        /// </summary>
        private static ID2s instance = null;
        /// <summary>
        /// Maps each registered code to its name; the constructor fills it and both get overloads
        /// read it through getIdDescription.
        /// </summary>
        public Dictionary<int, string> m_available_ids = new Dictionary<int, string>();

        //---------------------------------------------------------------------
        // Methods
        //---------------------------------------------------------------------
        private ID2s()
        {
            // Identifiants of level 2
            m_available_ids.Add(Types.TYPE_VALUE, Types.STR_TYPE_VALUE);
            m_available_ids.Add(Types.TYPE_MINIMUM, Types.STR_TYPE_MINIMUM);
            m_available_ids.Add(Types.TYPE_MAXIMUM, Types.STR_TYPE_MAXIMUM);
            m_available_ids.Add(Types.TYPE_ITEMS, Types.STR_TYPE_ITEMS);
        }

        /// <summary>
        /// The constructor is private, so this is the way other code obtains an ID2s and its filled
        /// table.
        /// </summary>
        public static ID2s getInstance()
        {
            if (instance == null)
                instance = new ID2s();

            return instance;
        }

        /// <summary>
        /// Returns true only for a code present in the table and not equal to TAG_NO_ID; for
        /// example 4 gives true, while 0x0C gives false because Formats codes are never added to
        /// the table.
        /// </summary>
        public bool isID2(int id)
        {
            // test if the value is an id
            try
            {
                //-------------------------------------------------------------
                // ID Protocol
                //-------------------------------------------------------------
                if (m_available_ids.ContainsKey(id) == true)
                    return (id == Types.TAG_NO_ID) ? false : true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Takes the first byte as the tag code without checking the table, so an unregistered byte
        /// such as 0x09 keeps its value but gets the unknown-id name; a null or empty array throws
        /// on data[0] and goes to the catch.
        /// </summary>
        public Tag get(byte[] data)
        {
            try
            {
                Tag id = new Tag(data[0],
                                       data,
                                       EnuIdentifiantsLevel.ID2);

                // The name comes from the shared instance's table rather than from this object's.
                id.friendlyname = getInstance().getIdDescription(id.value);
                id.length = ID2_TAG_LENGTH;

                return id;
            }
            catch
            {
                // The fallback keeps the original bytes but marks the level Unknown.
                return new Tag(ID0s.TAG_NO_ID,
                                     data,
                                     EnuIdentifiantsLevel.Unknown);
            }
        }

        /// <summary>
        /// Builds a tag from an integer code: get(3) gives value 3, name "maximum" and length 1,
        /// while get(9) gives value 0xFF with the unknown-id name.
        /// </summary>
        public Tag get(int targetId)
        {
            try
            {
                Tag id = new Tag();

                //-------------------------------------------------------------
                // ID2
                //-------------------------------------------------------------
                if (isID2(targetId) == true)
                {
                    id.value = targetId;
                }
                else
                {
                    id.value = Types.TAG_NO_ID;
                }

                id.friendlyname = getIdDescription(id.value);
                id.length = ID2_TAG_LENGTH;
                // The byte cast keeps only the low byte, which holds every value set here, since
                // value is 1 to 4 or 0xFF.
                id.rawvalue = (ConvertHexadecimal.getUnsignedInterger8ToByteArray((byte)id.value));
                id.typeid = EnuIdentifiantsLevel.ID2;

                return id;
            }
            catch
            {
                // The fallback uses two 0xff bytes as raw value and the Unknown level.
                return new Tag(ID1s.TAG_NO_ID,
                                     new byte[] { 0xff, 0xff },
                                     EnuIdentifiantsLevel.Unknown);
            }
        }

        public string getIdDescription(int id)
        {
            if (m_available_ids.ContainsKey(id) == true)
            {
                return m_available_ids[id];
            }
            else
            {
                return STR_THIS_ID_DOESNOT_EXIST;
            }
        }
    }
}
