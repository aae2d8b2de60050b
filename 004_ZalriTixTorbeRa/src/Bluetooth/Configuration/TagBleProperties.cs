using ZalriTix.TorbeRa.Common.Items;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration
{
    /// <summary>
    /// Class for content in JSON object, like version, name and values.
    /// </summary>
    public class TagBleProperties
    {
        /// <summary>
        /// Advertising interval object.
        /// </summary>
        public IntegerValue advertising_interval = new IntegerValue();

        /// <summary>
        /// Advertising interval in seconds object.
        /// </summary>
        public DoubleValue d_advertising_value = new DoubleValue();

        /// <summary>
        /// Log interval object.
        /// </summary>
        public IntegerValue log_interval = new IntegerValue();

        /// <summary>
        /// Device name object.
        /// </summary>
        public StringValue name = new StringValue();

        /// <summary>
        /// Device transmitting power object.
        /// </summary>
        public IntegerValue power = new IntegerValue();

        /// <summary>
        /// Advertising packet format object.
        /// </summary>
        public StringValue format = new StringValue();

        /// <summary>
        /// Enable value in JSON object.
        /// </summary>
        public BooleanValue enable = new BooleanValue();

        /// <summary>
        /// Beacon's UUID object.
        /// </summary>
        public StringValue uuid = new StringValue();

        /// <summary>
        /// Beacon's major+miner object.
        /// </summary>
        public StringValue majorminor = new StringValue();

        /// <summary>
        /// Beacon's major object.
        /// </summary>
        public StringValue major = new StringValue();

        /// <summary>
        /// Beacon's minor object.
        /// </summary>
        public StringValue minor = new StringValue();

        /// <summary>
        /// Eddystone UID's NID object.
        /// </summary>
        public StringValue nid = new StringValue();

        /// <summary>
        /// Eddystone UID's BID object.
        /// </summary>
        public StringValue bid = new StringValue();

        /// <summary>
        /// Log enable object.
        /// </summary>
        public BooleanValue log_enable = new BooleanValue();

        /// <summary>
        /// Acceleartion threshold object.
        /// </summary>
        public StringValue acceleration_threshold = new StringValue();
    }
}
