/*
 * Holds tag settings as plain values, along with the key names used to read and write them as JSON
 * text. One subclass per format version converts to and from text through the DrareTo helpers.
 * TagWleValues carries the settings of every version and supplies equality and hashing.
 * TagWleValuesV001, which TagWleValuesV002 reuses unchanged, handles six settings under spaced key
 * names. TagWleValuesV003 handles those six under compact names plus seven timing, power and BLE
 * settings.
 */
using System;
using ZalriTix.TorbeRa.Common.Json;
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    /// <summary>
    /// The keys are protected constants, so only subclasses use them. The V1 forms contain spaces
    /// ("Node Role"), while the V3 forms drop them ("NodeRole").
    /// </summary>
    public abstract class TagWleValues
    {
        /// <summary>
        /// KEY_NAME and KEY_V100_BLE_NAME are both "Name", so a lookup by either one reads the same
        /// attribute.
        /// </summary>
        protected const string KEY_NAME = "Name";
        protected const string KEY_ENABLE = "EN";
        protected const string KEY_NODE_ROLE = "Node Role";
        protected const string KEY_NETWORK_CHANNEL = "Network Channel";
        protected const string KEY_NETWORK_ID = "Network ID";
        protected const string KEY_NODE_ROLE_V3 = "NodeRole";
        protected const string KEY_NODE_ROLE_FLAG = "NodeRoleFlag";
        protected const string KEY_NETWORK_CHANNEL_V3 = "NetChan";
        protected const string KEY_NETWORK_ID_V3 = "NetId";
        protected const string KEY_MODE = "Mode";
        protected const string KEY_RTLS = "RTLS";
        protected const string KEY_PERIOD = "Period";
        protected const string KEY_LONG_SLEEP_ENABLE = "LSEN";
        protected const string KEY_LONG_SLEEP_TIME = "LongSleepTime";
        protected const string KEY_BLE_ADV = "BLEadv";
        protected const string KEY_BLE_NAME = "BLEname";
        protected const string KEY_POWER = "Power";
        protected const string KEY_ADV_REC = "AdvRec";
        protected const string KEY_FORMAT = "Format";
        protected const string KEY_ACC_TH = "AccThres";
        protected const string KEY_V100_ID = "Id";
        protected const string KEY_V100_CLASS = "Class";
        protected const string KEY_V100_ROLE = "Role";
        protected const string KEY_V100_CHAN = "Chan";
        protected const string KEY_V100_ADD = "Add";
        protected const string KEY_V100_PMIN = "Pmin";
        protected const string KEY_V100_PMAX = "Pmax";
        protected const string KEY_V100_THRES = "Thres";
        protected const string KEY_V100_BLE_ENABLE = "EB";
        protected const string KEY_V100_BLE_NAME = "Name";
        protected const string KEY_V100_BLE_REC = "Rec";
        protected const string KEY_V100_BLE_POWER = "Pwr";
        protected const string KEY_V101_ENABLE_RTLS = "ENRTLS";

        // ******************************** [ Constructor ] ************************************ 

        public TagWleValues() { }

        //======================== Serialization methodes =============================

        public abstract bool fromJson(string _json);
        /// <summary>
        /// Each subclass decides which keys it writes. In both shown subclasses, fromJson returns
        /// false only for an empty string and true otherwise, whichever keys were found.
        /// </summary>
        public abstract string toJson();

        //==================================================================================
        // ********************************[Properties]*****************************************

        /* V1 properties */
        private string m_name = string.Empty;
        /// <summary>
        /// String properties start as string.Empty rather than null. Bools and ints start at false
        /// and 0, the same values a failed TryParse leaves in fromJson.
        /// </summary>
        public string name { get { return m_name; } set { this.m_name = value; } }

        private bool m_enable;
        public bool enable { get { return m_enable; } set { this.m_enable = value; } }

        private string m_node_role = string.Empty;
        public string node_role { get { return m_node_role; } set { this.m_node_role = value; } }

        private string m_node_role_flag = string.Empty;
        public string node_role_flag { get { return m_node_role_flag; } set { this.m_node_role_flag = value; } }

        private string m_network_channel = string.Empty;
        public string network_channel { get { return m_network_channel; } set { this.m_network_channel = value; } }

        private string m_network_id = string.Empty;
        public string network_id { get { return m_network_id; } set { this.m_network_id = value; } }

        /// <summary>
        /// rtls is filled from the RTLS key. The enableRtls property below is a separate flag keyed
        /// ENRTLS, with its own field and setter.
        /// </summary>
        private bool m_rtls;
        public bool rtls { get { return this.m_rtls; } set { this.m_rtls = value; } }

        private int m_period;
        public int period { get { return m_period; } set { this.m_period = value; } }

        private bool m_longSleepEN;
        public bool longSleepEN { get { return m_longSleepEN; } set { this.m_longSleepEN = value; } }

        private int m_longSleepPeriod;
        public int longSleepPeriod { get { return m_longSleepPeriod; } set { this.m_longSleepPeriod = value; } }

        private bool m_bleAdv;
        public bool bleAdv { get { return m_bleAdv; } set { this.m_bleAdv = value; } }

        private string m_bleName = string.Empty;
        public string bleName { get { return m_bleName; } set { this.m_bleName = value; } }

        private int m_power;
        public int power { get { return m_power; } set { this.m_power = value; } }

        private int m_advRec;
        public int advRec { get { return m_advRec; } set { this.m_advRec = value; } }

        private string m_format = string.Empty;
        public string format { get { return m_format; } set { this.m_format = value; } }

        private string m_accThres = string.Empty;
        public string accThres { get { return m_accThres; } set { this.m_accThres = value; } }

        /* V3 properties */

        private int m_mode;
        public int mode { get { return m_mode; } set { this.m_mode = value; } }

        /* V100 properties */
        private string m_v100_id = string.Empty;
        public string v100_id { get { return m_v100_id; } set { this.m_v100_id = value; } }

        private int m_v100_class;
        public int v100_class { get { return m_v100_class; } set { this.m_v100_class = value; } }

        private string m_v100_role = string.Empty;
        public string v100_role { get { return m_v100_role; } set { this.m_v100_role = value; } }

        private string m_v100_chan = string.Empty;
        public string v100_chan { get { return m_v100_chan; } set { this.m_v100_chan = value; } }

        private string m_v100_add = string.Empty;
        public string v100_add { get { return m_v100_add; } set { this.m_v100_add = value; } }

        private int m_v100_pmin;
        public int v100_pmin { get { return m_v100_pmin; } set { this.m_v100_pmin = value; } }

        private int m_v100_pmax;
        public int v100_pmax { get { return m_v100_pmax; } set { this.m_v100_pmax = value; } }
        private string m_v100_threshold = string.Empty;
        public string v100_threshold { get { return m_v100_threshold; } set { this.m_v100_threshold = value; } }

        /// <summary>
        /// Unlike bleAdv, the V100 BLE enable value is stored as an int.
        /// </summary>
        private int m_v100_ble_enabe;
        public int v100_ble_enabe { get { return m_v100_ble_enabe; } set { this.m_v100_ble_enabe = value; } }

        private string m_v100_ble_name = string.Empty;
        public string v100_ble_name { get { return m_v100_ble_name; } set { this.m_v100_ble_name = value; } }

        private int m_v100_ble_adverting_interval;
        public int v100_ble_adverting_interval { get { return m_v100_ble_adverting_interval; } set { this.m_v100_ble_adverting_interval = value; } }

        private int m_v100_ble_power;
        public int v100_ble_power { get { return m_v100_ble_power; } set { this.m_v100_ble_power = value; } }

        /* V101 properties */
        private bool m_enableRtls;
        public bool enableRtls { get { return m_enableRtls; } set { m_enableRtls = value; } }

        private string m_v101_class = string.Empty;
        public string v101_class { get { return m_v101_class; } set { this.m_v101_class = value; } }


        //******************************[EqualOperator]*****************************************

        public override bool Equals(object o)
        {
            // Both shown subclasses inherit this Equals and the GetHashCode below unchanged.
            return ObjectEquality.ObjectEquals(this, o);
        }

        //**************************************************************************************

        public override int GetHashCode()
        {
            // System.HashCode is seeded randomly per process, so the same settings hash
            // differently across runs. The result must not be stored or sent elsewhere.
            var hash = new HashCode();

            // All 31 backing fields are added first. A newly added field needs its own line here,
            // or it will not affect the hash.
            hash.Add(m_name);
            hash.Add(m_enable);
            hash.Add(m_node_role);
            hash.Add(m_node_role_flag);
            hash.Add(m_network_channel);
            hash.Add(m_network_id);
            hash.Add(m_rtls);
            hash.Add(m_period);
            hash.Add(m_longSleepEN);
            hash.Add(m_longSleepPeriod);
            hash.Add(m_bleAdv);
            hash.Add(m_bleName);
            hash.Add(m_power);
            hash.Add(m_advRec);
            hash.Add(m_format);
            hash.Add(m_accThres);
            hash.Add(m_mode);
            hash.Add(m_v100_id);
            hash.Add(m_v100_class);
            hash.Add(m_v100_role);
            hash.Add(m_v100_chan);
            hash.Add(m_v100_add);
            hash.Add(m_v100_pmin);
            hash.Add(m_v100_pmax);
            hash.Add(m_v100_threshold);
            hash.Add(m_v100_ble_enabe);
            hash.Add(m_v100_ble_name);
            hash.Add(m_v100_ble_adverting_interval);
            hash.Add(m_v100_ble_power);
            hash.Add(m_enableRtls);
            hash.Add(m_v101_class);

            // The properties simply return those same fields, so this block feeds the same 31
            // values a second time. The result changes with the extra rounds, but two instances
            // with equal fields still hash alike.
            hash.Add(name);
            hash.Add(enable);
            hash.Add(node_role);
            hash.Add(node_role_flag);
            hash.Add(network_channel);
            hash.Add(network_id);
            hash.Add(rtls);
            hash.Add(period);
            hash.Add(longSleepEN);
            hash.Add(longSleepPeriod);
            hash.Add(bleAdv);
            hash.Add(bleName);
            hash.Add(power);
            hash.Add(advRec);
            hash.Add(format);
            hash.Add(accThres);
            hash.Add(mode);
            hash.Add(v100_id);
            hash.Add(v100_class);
            hash.Add(v100_role);
            hash.Add(v100_chan);
            hash.Add(v100_add);
            hash.Add(v100_pmin);
            hash.Add(v100_pmax);
            hash.Add(v100_threshold);
            hash.Add(v100_ble_enabe);
            hash.Add(v100_ble_name);
            hash.Add(v100_ble_adverting_interval);
            hash.Add(v100_ble_power);
            hash.Add(enableRtls);
            hash.Add(v101_class);



        return hash.ToHashCode();
        }

        //=================================================================================

    }

    /// <summary>
    /// Reads and writes the six V1 settings under the spaced key names. Every other property keeps
    /// whatever value it already had.
    /// </summary>
    public class TagWleValuesV001 : TagWleValues
    {
        // ********************************[Constructors]******************************************
        public TagWleValuesV001() : base() { }
        // *****************************************************************************************

        //======================== Serialization methodes =============================
        public override bool fromJson(string _json)
        {
            // A null argument throws NullReferenceException at this call. An empty string returns
            // false before any property changes.
            if (_json.Equals(string.Empty)) return false;
            // This read is not guarded. If the lookup throws here, the exception reaches the
            // caller, unlike the guarded boolean reads below.
            name = DrareTo.getValueFromKey(KEY_NAME, _json);
            try
            {
                bool result;
                // TryParse accepts "True" or "false" in any case, with surrounding whitespace. A
                // missing or unparsable value such as "yes" gives false. If the lookup throws, the
                // catch swallows the exception and enable keeps its previous value.
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_ENABLE, _json), out result);
                enable = result;
            }
            catch (Exception) { }

            // The string is stored as returned, with no check that the key was present.
            node_role = DrareTo.getValueFromKey(KEY_NODE_ROLE, _json);

            network_channel = DrareTo.getValueFromKey(KEY_NETWORK_CHANNEL, _json);

            network_id = DrareTo.getValueFromKey(KEY_NETWORK_ID, _json);

            try
            {
                Boolean result;
                bool.TryParse(DrareTo.getValueFromKey(KEY_RTLS, _json), out result);
                rtls = result;
            }
            catch (Exception ) { }

            // Returns true even when none of the six keys was present.
            return true;
        }

        //***********************************************************************************
        public override string toJson()
        {
            string json = String.Empty;
            string attr = String.Empty;

            // Attributes are written in a fixed order: Name, EN, Node Role, Network Channel,
            // Network ID, RTLS. A separator goes between each pair but none after the last.
            attr += DrareTo.concatAsAttribute(KEY_NAME, name);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_ENABLE, enable);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_NODE_ROLE, node_role);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_NETWORK_CHANNEL, network_channel);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_NETWORK_ID, network_id);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_RTLS, rtls);

            // The attribute list is wrapped as a single section with an empty section name.
            json = DrareTo.concatAsSection(string.Empty , attr);

            return json;
        }
    }

    /// <summary>
    /// Adds nothing to TagWleValuesV001, so version 2 uses exactly the same keys, parsing and
    /// output.
    /// </summary>
    public class TagWleValuesV002 : TagWleValuesV001
    {
        public TagWleValuesV002() : base() { }
    }


    /// <summary>
    /// Reads and writes the V1 settings under the compact V3 keys (NodeRole, NetChan, NetId), plus
    /// period, long-sleep, BLE, power and AdvRec values. It has only the implicit default
    /// constructor.
    /// </summary>
    public class TagWleValuesV003 : TagWleValues
    {
        //======================== Serialization methodes =============================
        public override bool fromJson(string _json)
        {
            // This is the same guard as in V001: an empty string returns false and null throws.
            if (_json.Equals(string.Empty)) return false;
            name = DrareTo.getValueFromKey(KEY_NAME, _json);

            try
            {
                bool result;
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_ENABLE, _json), out result);
                enable = result;
            }
            catch (Exception) { }

            // Only these three key names differ from V001. Name, EN and RTLS use the shared keys.
            node_role = DrareTo.getValueFromKey(KEY_NODE_ROLE_V3, _json);

            network_channel = DrareTo.getValueFromKey(KEY_NETWORK_CHANNEL_V3, _json);

            network_id = DrareTo.getValueFromKey(KEY_NETWORK_ID_V3, _json);

            try
            {
                bool result;
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_RTLS, _json), out result);
                rtls = result;
            }
            catch (Exception ) { }

            try
            {
                int result;
                // int.TryParse leaves 0 on failure. For example, "30" gives period = 30, while a
                // missing key, "abc" or an out-of-range "3000000000" all give period = 0.
                int.TryParse(DrareTo.getValueFromKey(KEY_PERIOD, _json), out result);
                period = result;
            }
            catch (Exception) { }

            try
            {
                bool result;
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_LONG_SLEEP_ENABLE, _json), out result);
                longSleepEN = result;
            }
            catch (Exception) { }

            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_LONG_SLEEP_TIME, _json), out result);
                // Parsing follows the same pattern as Period, so the LongSleepTime value falls
                // back to 0 when it is missing or not an integer.
                longSleepPeriod = result;
            }
            catch (Exception) { }

            try
            {
                bool result;
                Boolean.TryParse(DrareTo.getValueFromKey(KEY_BLE_ADV, _json), out result);
                bleAdv = result;
            }
            catch (Exception) { }

            // Like Name, this read is unguarded and stores the looked-up text as is.
            bleName = DrareTo.getValueFromKey(KEY_BLE_NAME, _json);

            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_POWER, _json), out result);
                power = result;
            }
            catch (Exception) { }

            try
            {
                int result;
                int.TryParse(DrareTo.getValueFromKey(KEY_ADV_REC, _json), out result);
                advRec = result;
            }
            catch (Exception) { }


            // Returns true regardless of how many of the thirteen keys were found.
            return true;
        }

        //***********************************************************************************
        public override string toJson()
        {
            string json = String.Empty;
            string attr = String.Empty;

            // The first six attributes match V001 but use the V3 names. They are followed by
            // Period, LSEN, LongSleepTime, BLEadv, BLEname, Power and AdvRec. A separator follows
            // every attribute except AdvRec.
            attr += DrareTo.concatAsAttribute(KEY_NAME, name);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_ENABLE, enable);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_NODE_ROLE_V3, node_role);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_NETWORK_CHANNEL_V3, network_channel);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_NETWORK_ID_V3, network_id);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_RTLS, rtls);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_PERIOD, period);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_LONG_SLEEP_ENABLE, longSleepEN);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_LONG_SLEEP_TIME, longSleepPeriod);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_BLE_ADV, bleAdv);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_BLE_NAME, bleName);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_POWER, power);
            attr += DrareTo.JSON_SEP_INTER_ATTRIBUTE;

            attr += DrareTo.concatAsAttribute(KEY_ADV_REC, advRec);


            // The result is wrapped as one section with an empty name, the same as in V001.
            json = DrareTo.concatAsSection(string.Empty, attr);

            return json;

        }
    }

}
