/*
 * Holds a tag's settings as wrapper objects (StringValue, BooleanValue, IntegerValue), with one
 * wrapper per setting. The general settings come first, followed by groups prefixed v100_ and
 * v101_. The members parallel the plain-typed properties of TagWleValues, with a few spelling
 * differences: noderole against node_role, nodeRoleFlag against node_role_flag, and v101_en_rtls
 * against enableRtls.
 */
using ZalriTix.TorbeRa.Common.Items;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    public class TagWleProperties
    {
        /// <summary>
        /// Every backing field starts as a fresh wrapper instance, so a getter returns a non-null
        /// object unless a setter has stored null. A setter replaces the whole wrapper rather than
        /// changing the existing one's contents.
        /// </summary>
        private StringValue m_name = new StringValue();
        public StringValue name { get { return this.m_name; } set { this.m_name = value; } }

        private BooleanValue m_enable = new BooleanValue();
        public BooleanValue enable { get { return this.m_enable; } set { this.m_enable = value; } }

        /// <summary>
        /// This field is spelled in lower case, unlike nodeRoleFlag further down. Both are strings.
        /// </summary>
        private StringValue m_noderole = new StringValue();
        public StringValue noderole { get { return this.m_noderole; } set { this.m_noderole = value; } }

        /// <summary>
        /// The network channel and network id are kept as strings here, even where their text is
        /// numeric.
        /// </summary>
        private StringValue m_networkChannel = new StringValue();
        public StringValue networkChannel { get { return this.m_networkChannel; } set { this.m_networkChannel = value; } }

        private StringValue m_networkID = new StringValue();
        public StringValue networkID { get { return this.m_networkID; } set { this.m_networkID = value; } }

        private BooleanValue m_rtls = new BooleanValue();
        public BooleanValue rtls { get { return this.m_rtls; } set { this.m_rtls = value; } }

        /// <summary>
        /// Its TagWleValues counterpart, period, is filled from the Period key by TagWleValuesV003,
        /// and parse failures there give 0.
        /// </summary>
        private IntegerValue m_period = new IntegerValue();
        public IntegerValue period { get { return this.m_period; } set { this.m_period = value; } }

        private BooleanValue m_longSleepEN = new BooleanValue();
        public BooleanValue longSleepEN { get { return this.m_longSleepEN; } set { this.m_longSleepEN = value; } }

        /// <summary>
        /// This pairs with the longSleepEN flag above. Its TagWleValues counterpart is read from
        /// the LongSleepTime key.
        /// </summary>
        private IntegerValue m_longSleepPeriod = new IntegerValue();
        public IntegerValue longSleepPeriod { get { return this.m_longSleepPeriod; } set { this.m_longSleepPeriod = value; } }

        private BooleanValue m_bleAdv = new BooleanValue();
        public BooleanValue bleAdv { get { return this.m_bleAdv; } set { this.m_bleAdv = value; } }

        private StringValue m_bleName = new StringValue();
        public StringValue bleName { get { return this.m_bleName; } set { this.m_bleName = value; } }

        private IntegerValue m_power = new IntegerValue();
        public IntegerValue power { get { return this.m_power; } set { this.m_power = value; } }

        private StringValue m_format = new StringValue();
        public StringValue format { get { return this.m_format; } set { this.m_format = value; } }

        private IntegerValue m_advRec = new IntegerValue();
        public IntegerValue advRec { get { return this.m_advRec; } set { this.m_advRec = value; } }

        /// <summary>
        /// The acceleration threshold is a StringValue, not an IntegerValue, which matches the
        /// string type of its TagWleValues counterpart.
        /// </summary>
        private StringValue m_accThres = new StringValue();
        public StringValue accThres { get { return this.m_accThres; } set { this.m_accThres = value; } }

        private StringValue m_nodeRoleFlag = new StringValue();
        public StringValue nodeRoleFlag { get { return this.m_nodeRoleFlag; } set { this.m_nodeRoleFlag = value; } }

        /// <summary>
        /// In TagWleValues this value is listed among the V3 properties.
        /// </summary>
        private IntegerValue m_mode = new IntegerValue();
        public IntegerValue mode { get { return this.m_mode; } set { this.m_mode = value; } }

        /// <summary>
        /// The v100_ group uses strings for id, role, channel, address, threshold and BLE name, and
        /// integers for class, pmin, pmax, BLE enable, interval and power.
        /// </summary>
        private StringValue m_v100_id = new StringValue();
        public StringValue v100_id { get { return this.m_v100_id; } set { this.m_v100_id = value; } }

        private IntegerValue m_v100_class = new IntegerValue();
        public IntegerValue v100_class { get { return this.m_v100_class; } set { this.m_v100_class = value; } }

        private StringValue m_v100_role = new StringValue();
        public StringValue v100_role { get { return this.m_v100_role; } set { this.m_v100_role = value; } }

        private StringValue m_v100_chan = new StringValue();
        public StringValue v100_chan { get { return this.m_v100_chan; } set { this.m_v100_chan = value; } }

        private StringValue m_v100_add = new StringValue();
        public StringValue v100_add { get { return this.m_v100_add; } set { this.m_v100_add = value; } }

        private IntegerValue m_v100_pmin = new IntegerValue();
        public IntegerValue v100_pmin { get { return this.m_v100_pmin; } set { this.m_v100_pmin = value; } }

        private IntegerValue m_v100_pmax = new IntegerValue();
        public IntegerValue v100_pmax { get { return this.m_v100_pmax; } set { this.m_v100_pmax = value; } }
        private StringValue m_v100_threshold = new StringValue();
        public StringValue v100_threshold { get { return this.m_v100_threshold; } set { this.m_v100_threshold = value; } }

        /// <summary>
        /// BLE enable is an IntegerValue here, unlike the BooleanValue used for bleAdv and enable.
        /// </summary>
        private IntegerValue m_v100_ble_enabe = new IntegerValue();
        public IntegerValue v100_ble_enabe { get { return this.m_v100_ble_enabe; } set { this.m_v100_ble_enabe = value; } }

        private StringValue m_v100_ble_name = new StringValue();
        public StringValue v100_ble_name { get { return this.m_v100_ble_name; } set { this.m_v100_ble_name = value; } }

        private IntegerValue m_v100_ble_adverting_interval = new IntegerValue();
        public IntegerValue v100_ble_adverting_interval { get { return this.m_v100_ble_adverting_interval; } set { this.m_v100_ble_adverting_interval = value; } }

        private IntegerValue m_v100_ble_power = new IntegerValue();
        public IntegerValue v100_ble_power { get { return this.m_v100_ble_power; } set { this.m_v100_ble_power = value; } }

        /// <summary>
        /// v101_en_rtls is a flag separate from rtls above. Its TagWleValues counterpart is
        /// enableRtls, keyed ENRTLS.
        /// </summary>
        private BooleanValue m_v101_en_rtls = new BooleanValue();
        public BooleanValue v101_en_rtls { get { return this.m_v101_en_rtls; } set { this.m_v101_en_rtls = value; } }

        /// <summary>
        /// v101_class is a StringValue, while v100_class is an IntegerValue.
        /// </summary>
        private StringValue m_v101_class = new StringValue();
        public StringValue v101_class { get { return this.m_v101_class; } set { this.m_v101_class = value; } }

    }
}
