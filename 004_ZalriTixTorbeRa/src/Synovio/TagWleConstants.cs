using System;

namespace ZalriTix.TorbeRa.Synovio
{
    /// <summary>
    /// Setting keys for reading and writing a tag's mesh-network and Bluetooth parameters. Suffixes
    /// such as _100, _110, _210 and _v101 mark the firmware version each key belongs to. A
    /// parameter can have several keys because its encoding changes between versions.
    /// </summary>
    public class TagWleConstants
    {
        //Synovio parameters KEYS
        public static readonly string KEY_WP_BLE_NAME = "WP_{0}";

        // 100 Firmware - READ & WRITE Synovio settings keys
        public static readonly string KEY_TAG_WP_NAME                  = "Tag_WP_Name"; //Synovio Node Name - 32 character limit
        /// <summary>
        /// The value is read big-endian, so byte order has to be handled when converting it to or
        /// from an integer.
        /// </summary>
        public static readonly string KEY_TAG_WP_ID                    = "Tag_WP_Id"; // SynovioID - SynovioNodeId(Synovio_Node_Address) (BE value)
		/// <summary>
		/// This is the 110 firmware variant of the node ID key. Pick the key that matches the tag's
		/// firmware version.
		/// </summary>
		public static readonly string KEY_TAG_WP_ID_110                = "Tag_WP_Id_110";
		public static readonly string KEY_TAG_WP_ENABLE                = "Tag_WP_Enable_State"; //SynovioMainTimedRadioEnable, Synovio main enable state; 1 = enabled, 0 = disabled
		public static readonly string KEY_TAG_WP_ENABLE_RTLS           = "Tag_WP_Enable_Rtls_State"; //SynovioMainTimedRadioEnable, Synovio main enable state; 1 = enabled, 0 = disabled
        public static readonly string KEY_TAG_WP_ENABLE_RTLS_V101      = "Tag_WP_Enable_Rtls_State_v101"; //SynovioMainTimedRadioEnable, Synovio main enable state; 1 = enabled, 0 = disabled
		/// <summary>
		/// Only 1 and 2 are listed as valid modes.
		/// </summary>
		public static readonly string KEY_TAG_WP_MODE                  = "Tag_WP_Mode"; // SynovioMode (1 - 'static synovio', 2 - 'synovio bridge')
        public static readonly string KEY_TAG_WP_FORMAT                = "Tag_WP_Format"; // Synovio format enabled
		public static readonly string KEY_TAG_WP_FORMAT_110            = "Tag_WP_Format_110";
		public static readonly string KEY_TAG_WP_FORMAT_210            = "Tag_WP_Format_210";
		public static readonly string KEY_TAG_WP_ENABLE_110            = "Tag_WP_Enable_110";
		public static readonly string KEY_TAG_WP_ENABLE_RTLS_V110      = "Tag_WP_Enable_Rtls_110";
		public static readonly string KEY_TAG_WP_LONG_SLEEP_ENABLE     = "Tag_WP_Long_Sleep_Enable";
		public static readonly string KEY_TAG_WP_LONG_SLEEP_PERIOD     = "Tag_WP_Long_Sleep_Period";
		/// <summary>
		/// Only 6 and 12 are listed as node classes for 100 firmware.
		/// </summary>
		public static readonly string KEY_TAG_WP_CLASS_100             = "Tag_WP_Class_100"; // Synovio node class( low – power 6 / low latency 12)

		//110 Firmware Keys
		// [Flags] Synovio role (WP_Node_Role)
		// v1.0 accepted values 1 ... 4; default = 1
		public static readonly string KEY_TAG_WP_CLASS_101             = "Tag_WP_Class_101";                // Synovio node class( low – power 6 / low latency 12 / MER)
        /// <summary>
        /// This is the 110 firmware class key, kept apart from the 101 key because the accepted
        /// values differ.
        /// </summary>
        public static readonly string KEY_TAG_WP_CLASS_110             = "Tag_WP_Class_110";

        /// <summary>
        /// Role keys are split by firmware version because each version accepts a different set of
        /// values. A value valid for one version can be invalid for another.
        /// </summary>
        public static readonly string KEY_TAG_WP_ROLE_V100             = "Tag_WP_Role_v100";

		// Synovio role (User_Synovio_Node_Role) v1.1
		// v1.1 accepted values 1, 2, 4, 5, 6, 8, 9, 10, 12, 256, 257, 258, 260, 264; default = 1
		public static readonly string KEY_TAG_WP_ROLE_V110             = "Tag_WP_Role_v110";

		// Synovio role (User_Synovio_Node_Role) - only v2.0
		// new accepted values for v2.0 tags: 0, 1, 3, 6, 8, 10, 18, 19, 22, 24, 26
		// v1.0 values: = 0 (TAG), = 7 (SINK).
		public static readonly string KEY_TAG_WP_ROLE_V210             = "Tag_WP_Role_v210";

		// Synovio role v2.2
		public static readonly string KEY_TAG_WP_ROLE_V220             = "Tag_WP_Role_v220";

		/// <summary>
		/// This older role numbering (1 sink to 4 anchor) does not line up with the v1.1 or v2.0
		/// values.
		/// </summary>
		public static readonly string KEY_TAG_WP_ROLE_OLD              = "Tag_WP_Role_old";                 // Synovio role (1 - sink, 2 - router, 3 - node, 4 - anchor)

		/// <summary>
		/// Holds the role as flags, not as a single role number.
		/// </summary>
		public static readonly string KEY_TAG_WP_NODE_ROLE_FLAG        = "Tag_WP_Node_Role_Flag";

		/// <summary>
		/// The radio channel is stored as an index from 0 to 63, not as a frequency in MHz.
		/// </summary>
		public static readonly string KEY_TAG_WP_CHANNEL               = "Tag_WP_Channel";                  // rfChannel (2405-2480MHz => 0...63) TAG:SYNOVIO_NEW_FW_START
		public static readonly string KEY_TAG_WP_CHANNEL_110           = "Tag_WP_Channel_110";              // rfChannel (2405-2480MHz => 0...63) TAG:SYNOVIO_NEW_FW_START
		/// <summary>
		/// Valid network channels are 5 to 19.
		/// </summary>
		public static readonly string KEY_TAG_WP_NETWORK_CHANNEL       = "Tag_WP_NetworkChannel";           // NetworkChannel (5-19) TAG:SYNOVIO_NEW_FW_START
		public static readonly string KEY_TAG_WP_NETWORK_ID            = "Tag_WP_NetworkID";                // NetworkId
		public static readonly string KEY_TAG_WP_ADDRESS               = "Tag_WP_Address";                  // Synovio_Node_Address
		public static readonly string KEY_TAG_WP_ADDRESS_110           = "Tag_WP_Address_110";              // Synovio_Node_Address
		/// <summary>
		/// The range allows negative values, so the stored value has to be a signed type. Pmin is
		/// expected to be no greater than Pmax.
		/// </summary>
		public static readonly string KEY_TAG_WP_PMIN                  = "Tag_WP_Pmin";                     // dbmMin = -127 ... 46 (default 10)
		public static readonly string KEY_TAG_WP_PMAX                  = "Tag_WP_Pmax";                     // dbmMax = -127 ... 46 (default 10)
		/// <summary>
		/// A period of 0 disables publishing instead of meaning "send all the time".
		/// </summary>
		public static readonly string KEY_TAG_WP_PERIOD                = "Tag_WP_Period";                   // publish_period (seconds) NOTE: TAG:SYNOVIO_NEW_FW_WP_PERIOD_0_IS_PERIOD_DISABLED
		public static readonly string KEY_TAG_WP_THRESHOLD             = "Tag_WP_Threshold";
		/// <summary>
		/// A threshold of 0 disables it.
		/// </summary>
		public static readonly string KEY_TAG_WP_V100_THRESHOLD        = "Tag_WP_Threshold_100";            // publish_threshold (seconds) NOTE: TAG:SYNOVIO_NEW_FW_WP_PUB_THRESH_0_IS_TH_DISABLED

		//110 Firmware keys
		public static readonly string KEY_TAG_WP_V110_THRESHOLD        = "Tag_WP_Threshold_110";            // publish_threshold (seconds) NOTE: TAG:SYNOVIO_NEW_FW_WP_PUB_THRESH_0_IS_TH_DISABLED
		/// <summary>
		/// Latency settings for movement and magnetic events, used from 110 firmware on.
		/// </summary>
		public static readonly string KEY_TAG_WP_V110_MOV_LAT          = "Tag_WP_MovLat";
		public static readonly string KEY_TAG_WP_V110_MAG_LAT          = "Tag_WP_MagLat";

		/// <summary>
		/// Each BLE parameter has an _OLD twin key so that the older firmware encoding can still be
		/// read and written.
		/// </summary>
		public static readonly string KEY_TAG_WP_BLE_ENABLE_STATE      = "Tag_WP_Ble_enable_state";         // (1 – BLE_ENABLED, 0 – BLE_DISABLED)
		public static readonly string KEY_TAG_WP_BLE_ENABLE_STATE_OLD  = "Tag_WP_Ble_enable_state_OLD";
		/// <summary>
		/// The emit period is in milliseconds, from 20 to 5000.
		/// </summary>
		public static readonly string KEY_TAG_WP_BLE_EMIT_PERIOD       = "Tag_WP_Ble_Emit_Period";          // BleEmitPeriod (action 1) 20...5000 ms
		public static readonly string KEY_TAG_WP_BLE_EMIT_PERIOD_OLD   = "Tag_WP_Ble_Emit_Period_OLD";
		/// <summary>
		/// The name is limited to 27 characters, shorter than the 32-character mesh node name.
		/// </summary>
		public static readonly string KEY_TAG_WP_BLE_NAME              = "Tag_WP_Ble_Name";                 // BleName (action 2) Up to 27 char
		public static readonly string KEY_TAG_WP_BLE_NAME_OLD          = "Tag_WP_Ble_Name_OLD";
		/// <summary>
		/// Power is given in dBm, from -20 to 4.
		/// </summary>
		public static readonly string KEY_TAG_WP_BLE_POWER             = "Tag_WP_Ble_Power";                // Set the BLE power (-20 -- 4 dbm)
		public static readonly string KEY_TAG_WP_BLE_POWER_OLD         = "Tag_WP_Ble_Power_OLD";

		public static readonly string KEY_TAG_WP_LEVEL                 = "Tag_WP_Level";                    // ENULevel

		public static readonly string KEY_TAG_WP_BLE_FORMAT            = "Tag_WP_Ble_Format";               // get the current BLE Format

		/// <summary>
		/// The UUID is 32 characters long, which fits a 16-byte value written as hex.
		/// </summary>
		public static readonly string KEY_TAG_WP_UUID                  = "Tag_WP_UUID";                     // get the current UUID (21 - 110 FW) (32 characters)
		public static readonly string KEY_TAG_WP_MAJOR                 = "Tag_WP_Major";
		public static readonly string KEY_TAG_WP_MINOR                 = "Tag_WP_Minor";

	}
}
