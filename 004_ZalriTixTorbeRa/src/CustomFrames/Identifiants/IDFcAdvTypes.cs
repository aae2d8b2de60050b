/*
 * Maps advertising-type values to lookup entries holding the value, a readable label and a null
 * associated type. A lazily created single instance builds the dictionary once, and get returns
 * the exact match or IDFcMainDefinition.UNKNOWN.
 */
using System.Collections.Generic;
using ZalriTix.TorbeRa.CustomFrames.Interface;

// REFERENCE
//
// XP_BT5_App Bluetooth SIG NIBBLE.xlsx -> Base sub Id, Advertising Type Definition
// XP_BT5_App Bluetooth SIG NIBBLE.xlsx -> Refer to https://www.bluetooth.com/specifications/assigned-numbers/generic-access-profile
//
namespace ZalriTix.TorbeRa.CustomFrames.Identifiants
{

	public class IDFcAdvTypes : ICustomFrame
	{
		//
		// Static Fields
		//
		public static readonly int ID_CONNECT_SCANABLE_UNNDIRECT = 0x01;

		/// <summary>
		/// The listed values are 0x01, 0x04 and 0x05, with gaps between them, so get(0x02) or
		/// get(0x03) returns UNKNOWN.
		/// </summary>
		public static readonly int ID_NONCONNECT_SCANABLE_UNNDIRECT = 0x04;

		public static readonly int ID_NONCONNECT_NONSCANABLE_UNNDIRECT = 0x05;

		public static readonly string STR_ID_CONNECT_SCANABLE_UNNDIRECT = "Connectable, Scannable, Undirect";

		public static readonly string STR_ID_NONCONNECT_SCANABLE_UNNDIRECT = "Non-Connectable, Scannable, Undirect";

		public static readonly string STR_ID_NONCONNECT_NONSCANABLE_UNNDIRECT = "Non-Connectable, Non-Scannable, Undirect";

		public static readonly int IDFCMAIN_TAG_LENGTH = 1;

		private static IDFcAdvTypes instance = null;

		/// <summary>
		/// Builds the instance on the first call and returns that same object afterwards. The
		/// constructor is private, so this is the only way to obtain one.
		/// </summary>
		public static IDFcAdvTypes getInstance()
        {
            if (instance == null)
            {
                instance = new IDFcAdvTypes();
            }

            return instance;
        }

        public Dictionary<int, IDFcCommonInfo> m_available_ids = new Dictionary<int, IDFcCommonInfo>();

        /// <summary>
        /// Add throws ArgumentException on a repeated key, so each ID constant needs a distinct
        /// value.
        /// </summary>
        private IDFcAdvTypes()
        {
            m_available_ids.Add(ID_CONNECT_SCANABLE_UNNDIRECT,
                new IDFcCommonInfo { identifiant = ID_CONNECT_SCANABLE_UNNDIRECT, description = STR_ID_CONNECT_SCANABLE_UNNDIRECT, associatedType = null }
            );

            m_available_ids.Add(ID_NONCONNECT_SCANABLE_UNNDIRECT,
                new IDFcCommonInfo { identifiant = ID_NONCONNECT_SCANABLE_UNNDIRECT, description = STR_ID_NONCONNECT_SCANABLE_UNNDIRECT, associatedType = null }
            );

            m_available_ids.Add(ID_NONCONNECT_NONSCANABLE_UNNDIRECT,
                new IDFcCommonInfo { identifiant = ID_NONCONNECT_NONSCANABLE_UNNDIRECT, description = STR_ID_NONCONNECT_NONSCANABLE_UNNDIRECT, associatedType = null }
            );
        }

        /// <summary>
        /// Looks up by exact key. Unlisted values, including zero and negatives, fall back to the
        /// shared UNKNOWN entry.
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
