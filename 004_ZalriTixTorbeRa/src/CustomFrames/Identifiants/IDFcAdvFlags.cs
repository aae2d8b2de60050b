/*
 * Maps advertising-flag values to lookup entries that pair each value with a readable label and a
 * null associated type. One lazily created instance fills a dictionary in its private constructor.
 * After that, get answers by exact key and returns the shared IDFcMainDefinition.UNKNOWN entry for
 * anything not listed. Because the key is the whole value, only the seven listed values resolve. A
 * value that mixes bits in an unlisted way, such as 0x03, gets UNKNOWN instead of being split into
 * its bits.
 */
using System.Collections.Generic;
using ZalriTix.TorbeRa.CustomFrames.Interface;

// REFERENCE
//
// XP_BT5_App Bluetooth SIG NIBBLE.xlsx -> Base sub Id, Advertising Flags Definition
// XP_BT5_App Bluetooth SIG NIBBLE.xlsx -> Refer to https://www.bluetooth.com/specifications/assigned-numbers/generic-access-profile/
//

namespace ZalriTix.TorbeRa.CustomFrames.Identifiants
{
    public class IDFcAdvFlags : ICustomFrame
    {
		//
		// Static Fields
		//
		public static readonly int ID_LE_LIMITED_DISCOVERABLE_MODE = 0x01;

        public static readonly int ID_LE_GENERAL_DISCOVERABLE_MODE = 0x02;

        public static readonly int ID_BR_EDR_NOT_SUPPORTED = 0x04;

        /// <summary>
        /// This combination needs its own value because lookup does not combine bits. 0x05 is 0x01
        /// | 0x04, the limited-discoverable bit together with the BR/EDR-not-supported bit.
        /// </summary>
        public static readonly int ID_LE_LIMITED_DISCOVERABLE_MODE_AND_BR_EDR_NOT_SUPPORTED = 0x05;

        /// <summary>
        /// Likewise 0x06 is 0x02 | 0x04. Any further pairing would need its own constant here and
        /// its own Add in the constructor.
        /// </summary>
        public static readonly int ID_LE_GENERAL_DISCOVERABLE_MODE_AND_BR_EDR_NOT_SUPPORTED = 0x06;

        public static readonly int ID_LE_AND_BREDR_CONTROLLER = 0x08;

        public static readonly int ID_LE_AND_BREDR_HOST = 0x10;

        public static readonly string STR_ID_LE_LIMITED_DISCOVERABLE_MODE = "LE Limited discoverable mode";

        public static readonly string STR_ID_LE_GENERAL_DISCOVERABLE_MODE = "LE General discoverable mode";

        public static readonly string STR_ID_BR_EDR_NOT_SUPPORTED = "BR/EDR Not supported";

        public static readonly string STR_ID_LE_LIMITED_DISCOVERABLE_MODE_AND_BR_EDR_NOT_SUPPORTED = "LE Limited discoverable + BR/EDR Not supported";

        public static readonly string STR_ID_LE_GENERAL_DISCOVERABLE_MODE_AND_BR_EDR_NOT_SUPPORTED = "LE General discoverable + BR/EDR Not supported";

        public static readonly string STR_ID_LE_AND_BREDR_CONTROLLER = "LE and BR/EDR, Controller";

        public static readonly string STR_ID_LE_AND_BREDR_HOST = "LE and BR/EDR, Host";

        public static readonly int IDFCMAIN_TAG_LENGTH = 1;

        private static IDFcAdvFlags instance = null;

        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards. The
        /// constructor is private, so the dictionary is built once and every caller shares it.
        /// </summary>
        public static IDFcAdvFlags getInstance()
        {
            if (instance == null)
            {
                instance = new IDFcAdvFlags();
            }

            return instance;
        }

        /// <summary>
        /// Keyed by flag value, and each entry's identifiant equals its key. Reading the dictionary
        /// directly skips the UNKNOWN fallback, and indexing a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so every new ID constant
        /// needs a value not already listed.
        /// </summary>
        private IDFcAdvFlags()
        {
            m_available_ids.Add(ID_LE_LIMITED_DISCOVERABLE_MODE,
                new IDFcCommonInfo { identifiant = ID_LE_LIMITED_DISCOVERABLE_MODE, description = STR_ID_LE_LIMITED_DISCOVERABLE_MODE, associatedType = null }
            );

            m_available_ids.Add(ID_LE_GENERAL_DISCOVERABLE_MODE,
                new IDFcCommonInfo { identifiant = ID_LE_GENERAL_DISCOVERABLE_MODE, description = STR_ID_LE_GENERAL_DISCOVERABLE_MODE, associatedType = null }
            );

            m_available_ids.Add(ID_BR_EDR_NOT_SUPPORTED,
                new IDFcCommonInfo { identifiant = ID_BR_EDR_NOT_SUPPORTED, description = STR_ID_BR_EDR_NOT_SUPPORTED, associatedType = null }
            );

            m_available_ids.Add(ID_LE_LIMITED_DISCOVERABLE_MODE_AND_BR_EDR_NOT_SUPPORTED,
                new IDFcCommonInfo { identifiant = ID_LE_LIMITED_DISCOVERABLE_MODE_AND_BR_EDR_NOT_SUPPORTED, description = STR_ID_LE_LIMITED_DISCOVERABLE_MODE_AND_BR_EDR_NOT_SUPPORTED, associatedType = null }
            );

            m_available_ids.Add(ID_LE_GENERAL_DISCOVERABLE_MODE_AND_BR_EDR_NOT_SUPPORTED,
                new IDFcCommonInfo { identifiant = ID_LE_GENERAL_DISCOVERABLE_MODE_AND_BR_EDR_NOT_SUPPORTED, description = STR_ID_LE_GENERAL_DISCOVERABLE_MODE_AND_BR_EDR_NOT_SUPPORTED, associatedType = null }
            );

            m_available_ids.Add(ID_LE_AND_BREDR_CONTROLLER,
                new IDFcCommonInfo { identifiant = ID_LE_AND_BREDR_CONTROLLER, description = STR_ID_LE_AND_BREDR_CONTROLLER, associatedType = null }
            );

            m_available_ids.Add(ID_LE_AND_BREDR_HOST,
                new IDFcCommonInfo { identifiant = ID_LE_AND_BREDR_HOST, description = STR_ID_LE_AND_BREDR_HOST, associatedType = null }
            );
        }

        /// <summary>
        /// Returns the entry for an exact match. For example, get(0x06) gives the "LE General
        /// discoverable + BR/EDR Not supported" entry, while get(0x07) finds no key and falls
        /// through to UNKNOWN.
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
