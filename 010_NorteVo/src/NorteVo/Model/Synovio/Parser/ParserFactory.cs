/*
 * Describes the byte layouts of the payload blocks read from nodes, so that a parser can walk a
 * payload one field at a time. A single, lazily created instance hands out a new ParserBlock on
 * each call. Its Items list holds one ParserItem per field, in payload order, each with a display
 * name from the shared key strings, a byte count and the Int32 type that ParserItem.ParseFromBytes
 * uses to pick a numeric conversion. Battery, location and the traffic, neighbour, node and boot
 * diagnostics have fixed layouts. Sensor data has three forms: every sensor field at once, the
 * fields of one sensor type, or a layout derived from the record headers of an actual payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorteVo.Model.Synovio.Parser
{
    /// <summary>
    /// Lớp này dùng để xác định 1 block sẽ được parser như thế nào.
    /// 
    /// </summary>
    public class ParserFactory
    {

        // thuộc tính dùng chung
        public static readonly string KEY_LOCATION_NODE_ADDRESS = "Node Address";
        /// <summary>
        /// Key strings name fields; they do not fix positions. Several constants hold the same
        /// text, such as "Type", "Length", "Access cycles", "Cluster channel" and "Cost". So a
        /// block can carry items with equal names, and only their order in Items tells them apart.
        /// </summary>
        public static readonly string KEY_LOCATION_RSSI = "RSSI value";
        public static readonly string KEY_SENSOR_DATA_TYPE = "Type";
        public static readonly string KEY_SENSOR_DATA_LENGTH = "Length";
        public static readonly string KEY_SENSOR_DATA_MOV_DETECT = "Motion Detection";
        public static readonly string KEY_SENSOR_DATA_MOV_DETECT_COUNT = "Motion detection counter";
        public static readonly string KEY_SENSOR_DATA_TEMP = "Temperature";
        public static readonly string KEY_SENSOR_DATA_HUMI = "Humidity";
        public static readonly string KEY_SENSOR_DATA_DIGI_IN_ACT_COUNT = "Digital Input Activation Counter";
        public static readonly string KEY_SENSOR_DATA_DIGI_IN_ACT = "Digital Input Activation";
        public static readonly string KEY_SENSOR_DATA_DIGI_OUT_ACT_COUNT = "Digital Output Activation Counter";
        public static readonly string KEY_SENSOR_DATA_DIGI_OUT_ACT = "Digital Output Activation";
        public static readonly string KEY_SENSOR_DATA_ANTI_TEAR_REMOVED_COUNT = "Tag Removed Counter";
        public static readonly string KEY_SENSOR_DATA_ANTI_TEAR_REMOVED_DETECT = "Tag Removed Detection";
        public static readonly string KEY_SENSOR_DATA_MAG_DETECT = "Magnet detection";
        public static readonly string KEY_SENSOR_DATA_MAG_DETECT_COUNT = "Magnet detection Counter";
        public static readonly string KEY_SENSOR_DATA_ANG_X = "Angular X";
        public static readonly string KEY_SENSOR_DATA_ANG_Y = "Angular Y";
        public static readonly string KEY_SENSOR_DATA_ANG_Z = "Angular Z";
        public static readonly string KEY_SENSOR_DATA_ANALOG_INPUT = "Analog Input";
        public static readonly string KEY_SENSOR_DATA_PIR_DETECT = "PIR Detection";
        public static readonly string KEY_SENSOR_DATA_PIR_DETECT_COUNT = "PIR detection counter";
        public static readonly string KEY_SENSOR_DATA_TOUCH_DETECT = "Touch Detection";
        public static readonly string KEY_SENSOR_DATA_TOUCH_DETECT_COUNT = "Touch detection counter";
        /// <summary>
        /// These battery keys hold the same text as the sensor Type and Length keys, and
        /// KEY_VOLTBAT_VBAT matches KEY_NAME_BATTERY_VOLTAGE. A battery record inside a sensor
        /// payload therefore produces the same item names as a stand-alone battery block.
        /// </summary>
        public static readonly string KEY_VOLTBAT_TYPE = "Type";
        public static readonly string KEY_VOLTBAT_LENGTH = "Length";
        public static readonly string KEY_VOLTBAT_VBAT = "Battery Voltage";

        /// <summary>
        /// Traffic keys. "Access cycles" also appears as KEY_NODE_ACCESS_CYCLE, and "Cluster
        /// channel" as KEY_NEIGHBOUR_CLUSTERCHANNEL, with identical text.
        /// </summary>
        public static readonly string KEY_TRAFFIC_ACCESS_CYCLE = "Access cycles";
        public static readonly string KEY_TRAFFIC_CLUSTER_CHANNEL = "Cluster channel";
        public static readonly string KEY_TRAFFIC_CHANNEL_RELIABILITY = "Channel reliability";
        public static readonly string KEY_TRAFFIC_RX_AMOUNT = "Rx amount";
        public static readonly string KEY_TRAFFIC_TX_AMOUNT = "Tx amount";
        public static readonly string KEY_TRAFFIC_ALOHA_RX_RATIO = "Aloha Rx ratio";
        public static readonly string KEY_TRAFFIC_RESERVED_RX_SUCCESS_RATIO = "Reserved Rx success ratio";
        public static readonly string KEY_TRAFFIC_DATA_RX_RATIO = "Data rx ratio";
        public static readonly string KEY_TRAFFIC_RX_DUPLICATE_RATIO = "Rx duplicate ratio";
        public static readonly string KEY_TRAFFIC_CCA_SUCCESS_RATIO = "CCA success ratio";
        public static readonly string KEY_TRAFFIC_CB_MAC_LOAD = "CB-MAC load";
        public static readonly string KEY_TRAFFIC_FAILED_UNICAST_RATIO = "Failed unicast ratio";
        public static readonly string KEY_TRAFFIC_MAX_RESERVED_SLOT_USAGE = "Max reserved slot usage";
        public static readonly string KEY_TRAFFIC_AVERAGE_RESERVED_SLOT_USAGE = "Average reserved slot usage";
        public static readonly string KEY_TRAFFIC_MAX_ALOHA_SLOT_USAGE = "Max aloha slot usage";

        /// <summary>
        /// Neighbour keys, used in order by getNeighbourDiagnostics.
        /// </summary>
        public static readonly string KEY_NEIGHBOUR_ADDRESS = "Address";
        public static readonly string KEY_NEIGHBOUR_CLUSTERCHANNEL = "Cluster channel";
        public static readonly string KEY_NEIGHBOUR_RATIO_POWER = "Radio power";
        public static readonly string KEY_NEIGHBOUR_NODE_INFO = "Node info";
        public static readonly string KEY_NEIGHBOUR_RSSI = "RSSI";

        /// <summary>
        /// Boot keys, used in order by getBootDiagnostics.
        /// </summary>
        public static readonly string KEY_BOOT_BOOT_COUNT = "Boot count";
        public static readonly string KEY_BOOT_NODE_ROLE = "Node role";
        public static readonly string KEY_BOOT_SW_DEV_VERSION = "SW dev version";
        public static readonly string KEY_BOOT_SW_MAIN_VERSION = "SW Main version";
        public static readonly string KEY_BOOT_SW_MINOR_VERSION = "SW Minor version";
        public static readonly string KEY_BOOT_SW_MAJOR_VERSION = "SW Major version";
        public static readonly string KEY_BOOT_SCRATCHPAD_SEQUENCE = "Scratchpad sequence";
        public static readonly string KEY_BOOT_HW_MAGIC = "HW Magic";
        public static readonly string KEY_BOOT_STACK_PROFILES = "Stack profile";
        public static readonly string KEY_BOOT_OTAP_ENABLED = "Otap enabled";
        public static readonly string KEY_BOOT_BOOT_LINE_NUMBER = "Boot line number";
        public static readonly string KEY_BOOT_FILE_HASH = "File hash";
        public static readonly string KEY_BOOT_STACK_TRACE = "Stack trace";


        /// <summary>
        /// Node keys, used in order by getNodeDiagnostics.
        /// </summary>
        public static readonly string KEY_NODE_ACCESS_CYCLE = "Access cycles";
        public static readonly string KEY_NODE_ROLE = "Role";
        public static readonly string KEY_NODE_VOLTAGE = "Voltage";
        public static readonly string KEY_NODE_MAX_BUFFER_USAGE = "Max buffer usage";
        public static readonly string KEY_NODE_AVERAGE_BUFFER_USAGE = "Average buffer usage";
        public static readonly string KEY_NODE_MEM_ALLOC_FAILS = "Mem alloc fails";
        public static readonly string KEY_NODE_NORMAL_PRIORITY_BUF_DELAY = "Normal Priority buf delay";
        public static readonly string KEY_NODE_ROUTER_IN_NEIGHBOURGOOD = "Routers in neighborhood";
        public static readonly string KEY_NODE_SCANS = "Scans";
        /// <summary>
        /// The _1 and _2 keys describe two groups of delay statistics with matching text, except
        /// the maximum-delay pair, whose strings differ by a space. getNodeDiagnostics therefore
        /// yields repeated item names that only position separates.
        /// </summary>
        public static readonly string KEY_NODE_AVERAGE_DELAY_FROM_SINK_1 = "Average Delay from sink";
        public static readonly string KEY_NODE_MAXIMUM_DELAY_FROM_SINC_1 = "MaximumDelay from sink";
        public static readonly string KEY_NODE_MINIMUM_DELAY_FROM_SINC_1 = "Minimum Delay from sink";
        public static readonly string KEY_NODE_SAMPLES_RECEIVED_1 = "Samples received";
        public static readonly string KEY_NODE_AVERAGE_DELAY_FROM_SINC_2 = "Average Delay from sink";
        public static readonly string KEY_NODE_MAXIMUM_DELAY_FROM_SINC_2 = "Maximum Delay from sink";
        public static readonly string KEY_NODE_MINIMUM_DELAY_FROM_SINC_2 = "Minimum Delay from sink";
        public static readonly string KEY_NODE_SAMPLES_RECEIVED_2 = "Samples received";
        public static readonly string KEY_NODE_DROPPED_PACKETS = "Dropped packets";
        public static readonly string KEY_NODE_SINC_ADDRESS = "Sink Address";
        /// <summary>
        /// Next hop, Cost and Link quality repeat with the same text for the second route entry, as
        /// the delay keys above do.
        /// </summary>
        public static readonly string KEY_NODE_NEXT_HOP_ADDRESS_1 = "Next hop address";
        public static readonly string KEY_NODE_COST_1 = "Cost";
        public static readonly string KEY_NODE_LINK_QUALITY_1 = "Link quality";
        public static readonly string KEY_NODE_NEXT_HOP_ADDRESS_2 = "Next hop address";
        public static readonly string KEY_NODE_COST_2 = "Cost";
        public static readonly string KEY_NODE_LINK_QUALITY_2 = "Link quality";
        public static readonly string KEY_NODE_EVENTS = "Events";
        public static readonly string KEY_NODE_DUTY_CYCLE = "Duty cycle";
        public static readonly string KEY_NODE_ANTENNA = "Antenna";

        /// <summary>
        /// These are block names assigned to ParserBlock.parserName, not item names, and the get
        /// methods use each of them.
        /// </summary>
        public static readonly string KEY_NAME_BATTERY_VOLTAGE = "Battery Voltage";
        public static readonly string KEY_NAME_LOCATION_PAYLOAD = "Location Payload";
        public static readonly string KEY_NAME_TRAFFIC_DIAGNOSTIC = "Traffic Diagnostics";
        public static readonly string KEY_NAME_NEIGHBOUR_DIAGNOSTIC = "Neighbour Diagnostic";
        public static readonly string KEY_NAME_NODE_DIAGNOSTIC = "Node Diagnostics";
        public static readonly string KEY_NAME_BOOT_DIAGNOSTIC = "Boot Diagnostics";
        public static readonly string KEY_NAME_SENSOR_DATA = "Sensor Data";

        /// <summary>
        /// The constructor is private, so instances come only from getInstance.
        /// </summary>
        private ParserFactory() { }

        /// <summary>
        /// Holds the single instance once getInstance has run. The factory keeps no other state, so
        /// every get method depends only on its argument and returns a fresh block each time.
        /// </summary>
        private static ParserFactory instance = null;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static ParserFactory getInstance()
        {
            if (instance == null)
            {
                instance = new ParserFactory();                
            }
            return instance;
        }


        /// <summary>
        /// Battery block: Type (1 byte), Length (1 byte), voltage (2 bytes), 4 bytes in all. Under
        /// Int32, ParseFromBytes returns a 1-byte field as the byte itself. It zero-pads a 2-byte
        /// field to four bytes and reads it with BitConverter.ToInt32 in machine byte order.
        /// </summary>
        public ParserBlock getBatteryVoltage()
        {
            ParserBlock b = new ParserBlock { parserName = KEY_NAME_BATTERY_VOLTAGE };
            b.Items.Add(new ParserItem(KEY_VOLTBAT_TYPE, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_VOLTBAT_LENGTH, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_VOLTBAT_VBAT, 2, typeof(Int32)));
            return b;
        }

        /// <summary>
        /// Location block: a 3-byte node address, then a 1-byte RSSI, 4 bytes in all.
        /// ParseFromBytes pads the 3-byte address with one zero byte to four and reads it as an
        /// Int32.
        /// </summary>
        public ParserBlock getLocationData()
        {
            ParserBlock b = new ParserBlock { parserName = KEY_NAME_LOCATION_PAYLOAD };
            b.Items.Add(new ParserItem(KEY_LOCATION_NODE_ADDRESS, 3, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_LOCATION_RSSI, 1, typeof(Int32)));
            return b;
        }


        /// <summary>
        /// Traffic block, 18 bytes. Access cycles, Rx amount and Tx amount take 2 bytes each.
        /// Cluster channel, channel reliability and the ten ratio, load and slot-usage fields take
        /// 1 byte each (6 + 12 = 18).
        /// </summary>
        public ParserBlock getTrafficDiagnostics()
        {
            ParserBlock b = new ParserBlock { parserName = KEY_NAME_TRAFFIC_DIAGNOSTIC };
            b.Items.Add(new ParserItem(KEY_TRAFFIC_ACCESS_CYCLE, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_CLUSTER_CHANNEL, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_CHANNEL_RELIABILITY, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_RX_AMOUNT, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_TX_AMOUNT, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_ALOHA_RX_RATIO, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_RESERVED_RX_SUCCESS_RATIO, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_DATA_RX_RATIO, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_RX_DUPLICATE_RATIO, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_CCA_SUCCESS_RATIO, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_CB_MAC_LOAD, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_FAILED_UNICAST_RATIO, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_MAX_RESERVED_SLOT_USAGE, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_AVERAGE_RESERVED_SLOT_USAGE, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_TRAFFIC_MAX_ALOHA_SLOT_USAGE, 1, typeof(Int32)));
            return b;
        }

        /// <summary>
        /// Neighbour block: a 3-byte address followed by four 1-byte fields, 7 bytes in all.
        /// </summary>
        public ParserBlock getNeighbourDiagnostics()
        {
            ParserBlock b = new ParserBlock { parserName = KEY_NAME_NEIGHBOUR_DIAGNOSTIC };
            b.Items.Add(new ParserItem(KEY_NEIGHBOUR_ADDRESS, 3, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NEIGHBOUR_CLUSTERCHANNEL, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NEIGHBOUR_RATIO_POWER, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NEIGHBOUR_NODE_INFO, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NEIGHBOUR_RSSI, 1, typeof(Int32)));
            return b;
        }

        /// <summary>
        /// Node block, 59 bytes. Access cycles is 2 bytes, then eight 1-byte fields (10). Two
        /// groups of four 2-byte delay fields add 16 (26), dropped packets adds 2 (28) and the sink
        /// address adds 3 (31). Two route entries of 3+1+1 add 10 (41), events add 15 (56), duty
        /// cycle adds 2 (58) and antenna adds 1 (59).
        /// </summary>
        public ParserBlock getNodeDiagnostics()
        {
            ParserBlock b = new ParserBlock { parserName = KEY_NAME_NODE_DIAGNOSTIC };
            b.Items.Add(new ParserItem(KEY_NODE_ACCESS_CYCLE, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_ROLE, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_VOLTAGE, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_MAX_BUFFER_USAGE, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_AVERAGE_BUFFER_USAGE, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_MEM_ALLOC_FAILS, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_NORMAL_PRIORITY_BUF_DELAY, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_ROUTER_IN_NEIGHBOURGOOD, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_SCANS, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_AVERAGE_DELAY_FROM_SINK_1, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_MAXIMUM_DELAY_FROM_SINC_1, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_MINIMUM_DELAY_FROM_SINC_1, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_SAMPLES_RECEIVED_1, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_AVERAGE_DELAY_FROM_SINC_2, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_MAXIMUM_DELAY_FROM_SINC_2, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_MINIMUM_DELAY_FROM_SINC_2, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_SAMPLES_RECEIVED_2, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_DROPPED_PACKETS, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_SINC_ADDRESS, 3, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_NEXT_HOP_ADDRESS_1, 3, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_COST_1, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_LINK_QUALITY_1, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_NEXT_HOP_ADDRESS_2, 3, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_COST_2, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_LINK_QUALITY_2, 1, typeof(Int32)));
            // Events spans 15 bytes but is still typed Int32. For eight or more bytes,
            // ParseFromBytes converts only the first eight with ToInt64, so the remaining seven
            // bytes do not reach result.
            b.Items.Add(new ParserItem(KEY_NODE_EVENTS, 15, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_DUTY_CYCLE, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_NODE_ANTENNA, 1, typeof(Int32)));
            return b;
        }

        /// <summary>
        /// Boot block, 29 bytes. Six 1-byte fields (6), three 2-byte fields (12), the 1-byte otap
        /// flag (13), 2-byte line number and file hash (17), then a 12-byte stack trace (29).
        /// </summary>
        public ParserBlock getBootDiagnostics()
        {
            ParserBlock b = new ParserBlock { parserName = KEY_NAME_BOOT_DIAGNOSTIC };
            b.Items.Add(new ParserItem(KEY_BOOT_BOOT_COUNT, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_BOOT_NODE_ROLE, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_BOOT_SW_DEV_VERSION, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_BOOT_SW_MAIN_VERSION, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_BOOT_SW_MINOR_VERSION, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_BOOT_SW_MAJOR_VERSION, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_BOOT_SCRATCHPAD_SEQUENCE, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_BOOT_HW_MAGIC, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_BOOT_STACK_PROFILES, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_BOOT_OTAP_ENABLED, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_BOOT_BOOT_LINE_NUMBER, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_BOOT_FILE_HASH, 2, typeof(Int32)));
            // The 12-byte stack trace, like Events, yields only a ToInt64 of its first eight bytes
            // under ParseFromBytes.
            b.Items.Add(new ParserItem(KEY_BOOT_STACK_TRACE, 12, typeof(Int32)));
            return b;
        }

        /// <summary>
        /// Union layout with every sensor field after a single Type and Length header: 2 + 54 = 56
        /// bytes. It ignores any payload. Here the digital input, digital output and tag-removed
        /// counters come before their detection fields, while the per-type overloads put detection
        /// first.
        /// </summary>
        public ParserBlock getSensorData()
        {
            ParserBlock b = new ParserBlock { parserName = KEY_NAME_SENSOR_DATA };
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TYPE, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_LENGTH, 1, typeof(Int32)));

            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_MOV_DETECT, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_MOV_DETECT_COUNT, 4, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_HUMI, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TEMP, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_DIGI_IN_ACT_COUNT, 4, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_DIGI_IN_ACT, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_DIGI_OUT_ACT_COUNT, 4, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_DIGI_OUT_ACT, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANTI_TEAR_REMOVED_COUNT, 4, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANTI_TEAR_REMOVED_DETECT, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_MAG_DETECT, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_MAG_DETECT_COUNT, 4, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANG_X, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANG_Y, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANG_Z, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANALOG_INPUT, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_PIR_DETECT, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_PIR_DETECT_COUNT, 4, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TOUCH_DETECT, 2, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TOUCH_DETECT_COUNT, 4, typeof(Int32)));

            return b;
        }

        /// <param name="sensorType">loại sensor</param>
        public ParserBlock getSensorData(uint sensorType)
        {
            // Builds the Type and Length header, then compares sensorType against the
            // NorteVoConstant values in turn, and the first match adds that sensor's fields. A
            // type that matches nothing leaves a block holding only the two header items (2
            // bytes). Example: the temperature-humidity constant gives Type, Length, Humidity (2)
            // and Temperature (2), 6 bytes.
            ParserBlock b = new ParserBlock();
            b.parserName = KEY_NAME_SENSOR_DATA;
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TYPE, 1, typeof(Int32)));
            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_LENGTH, 1, typeof(Int32)));
            // Temperature and temperature-probe sensors share one 2-byte temperature field.
            if (NorteVoConstant.SENSOR_TEMPERATURE == sensorType || NorteVoConstant.SENSOR_TEMPERATURE_PROBE == sensorType)
            {
                b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TEMP, 2, typeof(Int32)));
            }
            else
                if (NorteVoConstant.SENSOR_TEMPERATURE_HUMIDITY == sensorType)
                {
                    // Humidity comes before temperature, the same order as in the union layout and
                    // the payload-driven overload.
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_HUMI, 2, typeof(Int32)));
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TEMP, 2, typeof(Int32)));
                }
                else
                    if (NorteVoConstant.SENSOR_DIGITAL_INPUT == sensorType)
                    {
                        // From here on, two-field sensors list a 2-byte detection field before a
                        // 4-byte counter, 6 bytes of body each.
                        b.Items.Add(new ParserItem(KEY_SENSOR_DATA_DIGI_IN_ACT, 2, typeof(Int32)));
                        b.Items.Add(new ParserItem(KEY_SENSOR_DATA_DIGI_IN_ACT_COUNT, 4, typeof(Int32)));
                    }
                    else
                        if (NorteVoConstant.SENSOR_DIGITAL_OUTPUT == sensorType)
                        {
                            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_DIGI_OUT_ACT, 2, typeof(Int32)));
                            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_DIGI_OUT_ACT_COUNT, 4, typeof(Int32)));
                        }
                        else
                            if (NorteVoConstant.SENSOR_ANTI_TEARING == sensorType)
                            {
                                b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANTI_TEAR_REMOVED_DETECT, 2, typeof(Int32)));
                                b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANTI_TEAR_REMOVED_COUNT, 4, typeof(Int32)));
                            }
                            else
                                if (NorteVoConstant.SENSOR_MAGNETIC_DETECTION == sensorType)
                                {
                                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_MAG_DETECT, 2, typeof(Int32)));
                                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_MAG_DETECT_COUNT, 4, typeof(Int32)));
                                }
                                else
                                    if (NorteVoConstant.SENSOR_MOVEMENT == sensorType)
                                    {
                                        b.Items.Add(new ParserItem(KEY_SENSOR_DATA_MOV_DETECT, 2, typeof(Int32)));
                                        b.Items.Add(new ParserItem(KEY_SENSOR_DATA_MOV_DETECT_COUNT, 4, typeof(Int32)));
                                    }
                                    else
                                        if (NorteVoConstant.SENSOR_ANGULAR == sensorType)
                                        {
                                            // Angular sensors carry three 2-byte axes, X then Y
                                            // then Z, 6 bytes of body.
                                            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANG_X, 2, typeof(Int32)));
                                            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANG_Y, 2, typeof(Int32)));
                                            b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANG_Z, 2, typeof(Int32)));
                                        }
                                        else
                                            if (NorteVoConstant.SENSOR_ANALOG_INPUT == sensorType)
                                            {
                                                // Analog input has a fixed 2 bytes here, whereas the
                                                // payload-driven overload sizes it from the record's
                                                // length byte.
                                                b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANALOG_INPUT, 2, typeof(Int32)));
                                            }
                                            else
                                                if (NorteVoConstant.SENSOR_PIR == sensorType)
                                                {
                                                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_PIR_DETECT, 2, typeof(Int32)));
                                                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_PIR_DETECT_COUNT, 4, typeof(Int32)));
                                                }
                                                else
                                                    if (NorteVoConstant.SENSOR_TOUCH == sensorType)
                                                    {
                                                        b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TOUCH_DETECT, 2, typeof(Int32)));
                                                        b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TOUCH_DETECT_COUNT, 4, typeof(Int32)));
                                                    }


            // For an unmatched type, the block returned contains only the header items added
            // before the chain.
            return b;
        }

        /// <summary>
        /// Lấy parser thông qua gói tin
        /// Payload
        /// </summary>
        /// <param name="payload"></param>
        /// <returns></returns>
        public ParserBlock getSensorData(byte[] payload)
        {

            // Derives the layout from a payload of back-to-back records, each made of a type byte,
            // a length byte and length body bytes. For each record it appends Type and Length
            // items and then that type's fields, so the block follows the payload in order. A null
            // payload throws on payload.Length. An empty or one-byte payload yields a block with
            // no items.
            ParserBlock b = new ParserBlock();
            b.parserName = KEY_NAME_SENSOR_DATA;
            // Offset of the current record's type byte, starting at the first byte.
            int currentIndex = 0;
            do
            {
                // Stops when fewer than two bytes remain for a header. A single trailing byte is
                // therefore left out of the layout.
                if (currentIndex + 1 >= payload.Length)
                {
                    break;
                }
                byte type = payload[currentIndex];
                byte length = payload[currentIndex + 1];
                // The header items are added before the type is checked. A record of unknown type
                // still leaves these two items at the end of the block (see the final else).
                b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TYPE, 1, typeof(Int32)));
                b.Items.Add(new ParserItem(KEY_SENSOR_DATA_LENGTH, 1, typeof(Int32)));
                // voltbat
                if (1 == type)
                {
                    // Type 1, battery voltage, takes its size from the length byte. For example, a
                    // length of 2 gives a 2-byte voltage item.
                    b.Items.Add(new ParserItem(KEY_VOLTBAT_VBAT, length, typeof(Int32)));
                }
                // temp
                else if (2 == type || 11 == type)
                {
                    // Types 2 and 11 share the temperature field, sized by the length byte.
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TEMP, length, typeof(Int32)));
                }
                // temp/humi
                else if (3 == type)
                {
                    // Type 3 always adds 2 + 2 bytes whatever the length byte says. The block
                    // lines up with the payload only when that length is 4, because the cursor
                    // still advances by length.
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_HUMI, 2, typeof(Int32)));
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TEMP, 2, typeof(Int32)));
                }
                // digi in
                else if (4 == type)
                {
                    // Types 4 to 8, 12 and 13 add a fixed 2-byte detection field and a 4-byte
                    // counter. The layout lines up when their length byte is 6.
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_DIGI_IN_ACT, 2, typeof(Int32)));
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_DIGI_IN_ACT_COUNT, 4, typeof(Int32)));
                }
                // digi out 
                else if (5 == type)
                {
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_DIGI_OUT_ACT, 2, typeof(Int32)));
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_DIGI_OUT_ACT_COUNT, 4, typeof(Int32)));
                }
                // anti_tear
                else if (6 == type)
                {
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANTI_TEAR_REMOVED_DETECT, 2, typeof(Int32)));
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANTI_TEAR_REMOVED_COUNT, 4, typeof(Int32)));
                }
                // magnetic Detect
                else if (7 == type)
                {
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_MAG_DETECT, 2, typeof(Int32)));
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_MAG_DETECT_COUNT, 4, typeof(Int32)));
                }
                // movement detect
                else if (8 == type)
                {
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_MOV_DETECT, 2, typeof(Int32)));
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_MOV_DETECT_COUNT, 4, typeof(Int32)));
                }
                // angular detect
                else if (9 == type)
                {
                    // Type 9 adds three fixed 2-byte axes, matching a length byte of 6.
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANG_X, 2, typeof(Int32)));
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANG_Y, 2, typeof(Int32)));
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANG_Z, 2, typeof(Int32)));
                }
                // analog input
                else if (10 == type)
                {
                    // Type 10, analog input, is sized by the length byte, unlike the fixed 2 bytes
                    // in the sensorType overload.
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_ANALOG_INPUT, length, typeof(Int32)));
                }
                // pir
                else if (12 == type)
                {
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_PIR_DETECT, 2, typeof(Int32)));
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_PIR_DETECT_COUNT, 4, typeof(Int32)));
                }
                // touch 
                else if (13 == type)
                {
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TOUCH_DETECT, 2, typeof(Int32)));
                    b.Items.Add(new ParserItem(KEY_SENSOR_DATA_TOUCH_DETECT_COUNT, 4, typeof(Int32)));
                }
                else
                {
                    // An unrecognised type ends the walk. Records after it get no items, and this
                    // record contributes only its header items.
                    break;
                }
                // Skips the two header bytes and length body bytes, whatever sizes the items above
                // received. Example: payload [2, 2, t, t, 1, 2, v, v]. The first record (type 2,
                // length 2) adds Type, Length and Temperature(2), and the index becomes 4. The
                // second (type 1, length 2) adds Type, Length and Battery Voltage(2), and the
                // index becomes 8, the payload length, so the loop ends with six items.
                currentIndex = currentIndex + 2 + length;
            }
            while (currentIndex < payload.Length);


            // The block's items cover the records up to the first unknown type or the last
            // complete header.
            return b;
        }
    }
}
