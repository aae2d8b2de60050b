/*
 * Maps two-byte level-0 frame identifiers to readable descriptions and builds Tag objects for
 * them. One shared instance fills a dictionary of known ids in its private constructor, and the
 * lookup methods and both get overloads read that dictionary. get(byte[]) decodes the id from raw
 * bytes through TelvovoIds. get(int) builds the raw bytes from an id, falling back to TAG_NO_ID
 * when the id is unknown or is the no-id marker.
 */
using System;
using System.Collections.Generic;
using ZalriTix.TorbeRa.Telvovo.Syntax;
using ZalriTix.TorbeRa.Common;
namespace ZalriTix.TorbeRa.Telvovo.Identifiants
{
    public class ID0s
    {
        #region SINGLETON
        private static ID0s instance = null;
        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static ID0s getInstance()
        {
            if (instance == null)
            {
                instance = new ID0s();
            }
            return instance;
        }
        #endregion

        /// <summary>
        /// Keyed by tag value. TAG_NO_ID is also stored here, so a lookup of 0xFFFF returns its own
        /// description rather than the not-exist fallback.
        /// </summary>
        public Dictionary<int, string> m_available_ids = new Dictionary<int, string>();

        #region TAGS
        public static readonly int TAG_WRITE_PARAMS = 0x00_10;
        public static readonly int TAG_DISPLAY_PARAMS = 0x00_11;
        public static readonly int TAG_REQ_DISPLAY_PARAMS = 0x00_12;

        public static readonly int TAG_WRITE_SIMPLE = 0x00_20;
        public static readonly int TAG_DISPLAY_SIMPLE_INFO = 0x00_21;
        public static readonly int TAG_REQ_DISPLAY_INFO = 0x00_22;

        public static readonly int TAG_FRAME_TRONCATES = 0x80_00;
        public static readonly int TAG_ACK = 0x90_00;

        public static readonly int TAG_NO_ID = 0xff_ff;
        #endregion
        #region STRINGS
        public static readonly string STR_TAG_WRITE_PARAMS = "Write parameters";
        public static readonly string STR_TAG_DISPLAY_PARAMS = "Display parameters";
        public static readonly string STR_TAG_REQ_DISPLAY_PARAMS = "Request to display params";

        public static readonly string STR_TAG_WRITE_SIMPLE = "Write simple paramemers";
        public static readonly string STR_TAG_DISPLAY_INFO = "Display information simple";
        public static readonly string STR_TAG_REQ_DISPLAY_INFO = "Request display info simple";

        public static readonly string STR_TAG_FRAME_TRONCATES = "Troncated frame";
        public static readonly string STR_TAG_ACK = "ACK";

        public static readonly string STR_TAG_NO_ID = "Unknown : No Id frame";
        public static readonly string STR_THIS_ID_DOESNOT_EXIST = "Unknown : This id Type 0 doesn't exist";
        #endregion

        /// <summary>
        /// Each ID0 tag takes two bytes in a frame, matching the 16-bit values above.
        /// </summary>
        public static readonly int ID0_TAG_LENGTH = 2;

        #region CONSTRUCTOR
        private ID0s()
        {
            m_available_ids.Add(TAG_WRITE_PARAMS, STR_TAG_WRITE_PARAMS); // 0x0010
            m_available_ids.Add(TAG_DISPLAY_PARAMS, STR_TAG_DISPLAY_PARAMS);
            m_available_ids.Add(TAG_REQ_DISPLAY_PARAMS, STR_TAG_REQ_DISPLAY_PARAMS);

            m_available_ids.Add(TAG_WRITE_SIMPLE, STR_TAG_WRITE_SIMPLE); // 0x0020
            m_available_ids.Add(TAG_DISPLAY_SIMPLE_INFO, STR_TAG_DISPLAY_INFO);
            m_available_ids.Add(TAG_REQ_DISPLAY_INFO, STR_TAG_REQ_DISPLAY_INFO);

            m_available_ids.Add(TAG_FRAME_TRONCATES, STR_TAG_FRAME_TRONCATES); // 0x8000
            m_available_ids.Add(TAG_ACK, STR_TAG_ACK); // 0x9000

            m_available_ids.Add(TAG_NO_ID, STR_TAG_NO_ID); // 0xff_ff

        }
        #endregion

        #region PUBLC METHODS
        /// <summary>
        /// For example, 0x0011 returns "Display parameters". Any id not added in the constructor,
        /// such as 0x0013, returns STR_THIS_ID_DOESNOT_EXIST.
        /// </summary>
        public string getIdDescription(int id)
        {
            if (m_available_ids.ContainsKey(id))
            {
                return m_available_ids[id];
            }

            return STR_THIS_ID_DOESNOT_EXIST;
        }

        /// <summary>
        /// Known ids count as ID0 except TAG_NO_ID, which is stored only for its description, so
        /// 0x9000 gives true and 0xFFFF gives false.
        /// </summary>
        public bool isID0(int id)
        {
            try
            {
                if (m_available_ids.ContainsKey(id))
                    return id != TAG_NO_ID;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        public Tag get(byte[] data)
        {
            try
            {
                // The decoded id is not checked against the dictionary, so an unknown value keeps
                // its number and gets the fallback description. Any exception while decoding
                // yields a TAG_NO_ID tag marked Unknown instead.
                Tag tag = new Tag(TelvovoIds.getId_from_2bytes(data), data, EnuIdentifiantsLevel.ID0);
                tag.friendlyname = getInstance().getIdDescription(tag.value);
                tag.length = ID0_TAG_LENGTH;
                return tag;
            }
            catch
            {
                return new Tag(TAG_NO_ID, data, EnuIdentifiantsLevel.Unknown);
            }
        }

        public Tag get(int targetId)
        {
            try
            {
                Tag tag = new Tag();
                // Unlike get(byte[]), an unknown id is replaced here, so get(0x0013) yields value
                // 0xFFFF with the no-id description.
                if (isID0(targetId))
                {
                    tag.value = targetId;
                }
                else
                {
                    tag.value = TAG_NO_ID;
                }
                tag.friendlyname = getIdDescription(tag.value);
                tag.length = ID0_TAG_LENGTH;
                // The cast keeps the low 16 bits, so values above 0x7FFF become negative, for
                // example 0x9000 becomes -28672, while the bit pattern stays the same.
                tag.rawvalue = Common.Tools.ConvertHexadecimal.getInterger16ToByteArray((short)tag.value, false);
                tag.typeid = EnuIdentifiantsLevel.ID0;
                return tag;
            }
            catch
            {
                // Same fallback as get(byte[]), except the no-id bytes are given explicitly
                // because there is no input array here.
                return new Tag(TAG_NO_ID, new byte[] { 0xff, 0xff }, EnuIdentifiantsLevel.Unknown);
            }
        }
        #endregion
    }
}
