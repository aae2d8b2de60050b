/*
 * Builds the MQTT messages sent to a BLE gateway. Each public method pairs a topic with a JSON
 * payload and returns both in an MqttSubmitObject. The topic is a fixed prefix plus the gateway
 * name, and the payload comes from one of the Gateway message classes. Callers share one factory
 * through getInstance and must set StrGatewayName first, because every topic reads it when the
 * message is built. Scan requests go to the scan topic, GATT commands to a per-device topic, and
 * filters to the filter topic. Each class's toJson drops null properties, so only the fields a
 * method sets reach the gateway.
 */
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Mqtt;
using System.Text.Json;


namespace ZalriTix.TorbeRa.Bluetooth.Commands.Gateway
{
    public class BleMqttMessageFactory
    {
        // private member variables
        private static BleMqttMessageFactory? instance = null;
        // Keys
        private const string STR_KEY_COMMAND = "command";
        private const string STR_KEY_START = "start";
        private const string STR_KEY_TIMESCAN = "time_scan";
        private const string STR_KEY_RESULT_NONE = "none";
        private const string STR_KEY_RESULT_SUMMARY = "summary";
        private const string STR_KEY_RESULT_DEVICES = "devices";
        private const string STR_KEY_STOP = "stop";

        private const string STR_KEY_COMMAND_ALLOW_NOTIF = "allow_notifications";
        private const string STR_KEY_COMMAND_READ = "read";
        private const string STR_KEY_COMMAND_WRITE = "write";
        private const string STR_KEY_COMMAND_DISCOVER = "disconver";

        // Methods
        private BleMqttMessageFactory() { }
        /// <summary>
        /// Creates the instance on the first call and returns that same one afterwards, so the
        /// gateway name set through StrGatewayName is shared by every caller.
        /// </summary>
        public static BleMqttMessageFactory getInstance()
        {
            if (instance == null)
            {
                instance = new BleMqttMessageFactory();
            }
            return instance;
        }

        // Keys

        public static readonly string STR_KEY_TOPIC_SCAN = "scan";
        public static readonly string STR_KEY_TOPIC_ADVERTISEMENT = "advertisement";
        public static readonly string STR_KEY_TOPIC_GATT = "gatt";
        public static readonly string STR_KEY_TOPIC_FILTER = "filter";
        public static readonly string STR_KEY_TOPIC_SENSOR_TEMPERATURE = "temperature";
        public static readonly string STR_KEY_TOPIC_SENSOR_HUMIDITY = "humidity";

        private const string STR_KEY_FILTER_RSSI = "rssi";
        private const string STR_KEY_FILTER_WHITE_LIST = "white_list";
        private const string STR_KEY_FILTER_CONNECTABLE = "connectable";
        private const string STR_KEY_FILTER_START_WITH = "starts_with";
        private const string STR_KEY_FILTER_MANUFACTURER_ID = "mfg_id_eq";

        private const string UUID_NORDIC_UART_RX = "6e400003-b5a3-f393-e0a9-e50e24dcca9e";
        private const string UUID_NORDIC_UART_TX = "6e400002-b5a3-f393-e0a9-e50e24dcca9e";


        /// <summary>
        /// Defaults to empty, in which case the scan topic comes out as "scan/" and a GATT topic as
        /// "gatt//mac1".
        /// </summary>
        private string m_strGatewayName = string.Empty;
        public string StrGatewayName { get => m_strGatewayName; set => m_strGatewayName = value; }


        /// <summary>
        /// Maps the enum to the gateway's result keyword: summary and devices map to their own
        /// strings, and every other value falls back to "none".
        /// </summary>
        private string getScanResultKey(EnuBleScanResult result)
        { 
            if(result == EnuBleScanResult.summary)
            {
                return STR_KEY_RESULT_SUMMARY;
            }
            if(result == EnuBleScanResult.devices)
            {
                return STR_KEY_RESULT_DEVICES;
            }
            return STR_KEY_RESULT_NONE;
        }

        private string getScanTopic() 
        { 
            // With gateway name "gw1" this yields "scan/gw1".
            return string.Format("{0}/{1}", STR_KEY_TOPIC_SCAN, m_strGatewayName);
        }

        /// <summary>
        /// With gateway name "gw1" and address argument "mac1" the topic is "gatt/gw1/mac1", so
        /// each device gets its own command topic.
        /// </summary>
        private string getGattTopic(string macAddress) { return string.Format("{0}/{1}/{2}", STR_KEY_TOPIC_GATT, m_strGatewayName, macAddress); }

        private string getFilterTopic() { return string.Format("{0}/{1}", STR_KEY_TOPIC_FILTER, m_strGatewayName); }

        /// <summary>
        /// Only command is set, so the payload serializes to {"command":"start"}; sub_topics and
        /// the other fields stay null and are omitted.
        /// </summary>
        public MqttSubmitObject getStartScan()
        {
            MqttSubmitObject submitObject = new MqttSubmitObject();
            submitObject.topic = getScanTopic();
            BleMqttMessageScan bleMsgScan = new BleMqttMessageScan();
            bleMsgScan.command = STR_KEY_START;
            submitObject.message = bleMsgScan.toJson();
            return submitObject;
        }

        /// <summary>
        /// Unlike the parameterless overload, both branches set sub_topics, so the payload always
        /// carries it, e.g. {"command":"start","sub_topics":false}. The branches differ only in
        /// that value.
        /// </summary>
        public MqttSubmitObject getStartScan(bool bSubtopicsActivated)
        {
            MqttSubmitObject submitObject = new MqttSubmitObject();
            submitObject.topic = getScanTopic();
            if (bSubtopicsActivated)
            { 
                BleMqttMessageScan bleMsgScan = new BleMqttMessageScan();
                bleMsgScan.command = STR_KEY_START;
                bleMsgScan.sub_topics = true;
                submitObject.message = bleMsgScan.toJson();
            }
            else
            {
                BleMqttMessageScan bleMsgScan = new BleMqttMessageScan();
                bleMsgScan.command = STR_KEY_START;
                bleMsgScan.sub_topics = false;
                submitObject.message = bleMsgScan.toJson();
            }
            return submitObject;
        }

        /// <summary>
        /// Timed scan with a summary result: 30 gives
        /// {"command":"time_scan","timeout":30,"result":"summary"}, with no period key because
        /// period stays null.
        /// </summary>
        public MqttSubmitObject getStartPeriodicScan(int timeout_in_seconds)
        {
            MqttSubmitObject submitObject = new MqttSubmitObject();
            submitObject.topic = getScanTopic();
            BleMqttMessageScan bleMsgScan = new BleMqttMessageScan();
            bleMsgScan.command = STR_KEY_TIMESCAN;
            bleMsgScan.timeout = timeout_in_seconds;
            bleMsgScan.result = STR_KEY_RESULT_SUMMARY;
            submitObject.message = bleMsgScan.toJson();
            return submitObject;
        }

        /// <summary>
        /// Same payload as the timeout-only overload, but sub_topics is always written and takes
        /// the value of the flag.
        /// </summary>
        public MqttSubmitObject getStartPeriodicScan(int timeout_in_seconds, bool bSubtopicsActivated)
        {
            MqttSubmitObject submitObject = new MqttSubmitObject();
            submitObject.topic = getScanTopic();
            if (bSubtopicsActivated)
            { 
                BleMqttMessageScan bleMsgScan = new BleMqttMessageScan();
                bleMsgScan.command = STR_KEY_TIMESCAN;
                bleMsgScan.timeout = timeout_in_seconds;
                bleMsgScan.result = STR_KEY_RESULT_SUMMARY;
                bleMsgScan.sub_topics = true;
                submitObject.message = bleMsgScan.toJson();
            }
            else
            {
                BleMqttMessageScan bleMsgScan = new BleMqttMessageScan();
                bleMsgScan.command = STR_KEY_TIMESCAN;
                bleMsgScan.timeout = timeout_in_seconds;
                bleMsgScan.result = STR_KEY_RESULT_SUMMARY;
                bleMsgScan.sub_topics = false;
                submitObject.message = bleMsgScan.toJson();
            }
            return submitObject;
        }

        /// <summary>
        /// Adds period to the timed scan. Properties serialize in declaration order, so 30 and 5
        /// give {"command":"time_scan","timeout":30,"period":5,"result":"summary"}.
        /// </summary>
        public MqttSubmitObject getStartPeriodicScan(int timeout_in_seconds, int period_in_seconds)
        {
            MqttSubmitObject submitObject = new MqttSubmitObject();
            submitObject.topic = getScanTopic();
            BleMqttMessageScan bleMsgScan = new BleMqttMessageScan();
            bleMsgScan.command = STR_KEY_TIMESCAN;
            bleMsgScan.timeout = timeout_in_seconds;
            bleMsgScan.period = period_in_seconds;
            bleMsgScan.result = STR_KEY_RESULT_SUMMARY;
            submitObject.message = bleMsgScan.toJson();
            return submitObject;
        }

        /// <summary>
        /// The only scan overload where the caller chooses the result key. The key goes through
        /// getScanResultKey, so an enum value other than summary or devices sends "none".
        /// </summary>
        public MqttSubmitObject getStartPeriodicScan(int timeout_in_seconds, int period_in_seconds, EnuBleScanResult result)
        {
            string sResult = getScanResultKey(result);
            MqttSubmitObject submitObject = new MqttSubmitObject();
            submitObject.topic = getScanTopic();
            BleMqttMessageScan bleMsgScan = new BleMqttMessageScan();
            bleMsgScan.command = STR_KEY_TIMESCAN;
            bleMsgScan.timeout = timeout_in_seconds;
            bleMsgScan.period = period_in_seconds;
            bleMsgScan.result = sResult;
            submitObject.message = bleMsgScan.toJson();
            return submitObject;
        }

        /// <summary>
        /// Combines period with an explicit sub_topics value; result stays fixed to summary.
        /// </summary>
        public MqttSubmitObject getStartPeriodicScan(int timeout_in_seconds, int period_in_seconds, bool bSubtopicsActivated)
        {
            MqttSubmitObject submitObject = new MqttSubmitObject();
            submitObject.topic = getScanTopic();
            if (bSubtopicsActivated)
            {
                BleMqttMessageScan bleMsgScan = new BleMqttMessageScan();
                bleMsgScan.command = STR_KEY_TIMESCAN;
                bleMsgScan.timeout = timeout_in_seconds;
                bleMsgScan.period = period_in_seconds;
                bleMsgScan.result = STR_KEY_RESULT_SUMMARY;
                bleMsgScan.sub_topics = true;
                submitObject.message = bleMsgScan.toJson();
            }
            else
            {
                BleMqttMessageScan bleMsgScan = new BleMqttMessageScan();
                bleMsgScan.command = STR_KEY_TIMESCAN;
                bleMsgScan.timeout = timeout_in_seconds;
                bleMsgScan.period = period_in_seconds;
                bleMsgScan.result = STR_KEY_RESULT_SUMMARY;
                bleMsgScan.sub_topics = false;
                submitObject.message = bleMsgScan.toJson();
            }
            return submitObject;
        }

        /// <summary>
        /// Sends {"command":"stop"} on the same scan topic the start requests use.
        /// </summary>
        public MqttSubmitObject getStopScan()
        {
            MqttSubmitObject submitObject = new MqttSubmitObject();
            submitObject.topic = getScanTopic();
            BleMqttMessageScan bleMsgScan = new BleMqttMessageScan();
            bleMsgScan.command = STR_KEY_STOP;
            submitObject.message = bleMsgScan.toJson();
            return submitObject;
        }


        /// <summary>
        /// Builds an allow_notifications request on the device's GATT topic with two action-set
        /// entries. The first names the RX characteristic with no value, and the second names the
        /// TX characteristic with strCommand as its value. Both entries use action type 3.
        /// </summary>
        public MqttSubmitObject getUartCommand(string tagMacAddress, string strCommand)
        {
            MqttSubmitObject mqttSubmitObject = new MqttSubmitObject();
            mqttSubmitObject.topic = getGattTopic(tagMacAddress);
            BleMqttMessageCommand bleMqttMessageCommand = new BleMqttMessageCommand();
            bleMqttMessageCommand.command = STR_KEY_COMMAND_ALLOW_NOTIF;
            bleMqttMessageCommand.keep = 10;
            // The null value is dropped by toJson, so this entry serializes with only
            // characteristic and type.
            bleMqttMessageCommand.addcharacteristic(UUID_NORDIC_UART_RX, 3, null);
            bleMqttMessageCommand.addcharacteristic(UUID_NORDIC_UART_TX, 3, strCommand);


            mqttSubmitObject.message = bleMqttMessageCommand.toJson();
            return mqttSubmitObject;
        }

        /// <summary>
        /// Wraps a single starts_with filter in a filter list and sends it in the gateway's
        /// bare-array form. The list holds only this one filter.
        /// </summary>
        public MqttSubmitObject getFilterStartWith(string strFilterStartWith)
        {
            MqttSubmitObject mqttSubmitObject = new MqttSubmitObject();
            mqttSubmitObject.topic = getFilterTopic();
            BleMqttMessageFilter bleMqttMessageFilter = new BleMqttMessageFilter();
            bleMqttMessageFilter.type = STR_KEY_FILTER_START_WITH;
            bleMqttMessageFilter.match_string = strFilterStartWith;
            BleMqttMessageFilters bleMqttMesFilters = new BleMqttMessageFilters();
            bleMqttMesFilters.addFilter(bleMqttMessageFilter);

            // toJsonGatewayFormatted strips the "filters" key and the outer braces, so
            // {"filters":[{"type":"starts_with","match_string":"TG"}]} becomes
            // [{"type":"starts_with","match_string":"TG"}].
            mqttSubmitObject.message = bleMqttMesFilters.toJsonGatewayFormatted();
            return mqttSubmitObject;
        }


        /// <summary>
        /// Same bare-array form as getFilterStartWith, with min_rssi set instead: -70 gives
        /// [{"type":"rssi","min_rssi":-70}].
        /// </summary>
        public MqttSubmitObject getFilterRssi(int iRssiValue)
        {
            MqttSubmitObject mqttSubmitObject = new MqttSubmitObject();
            mqttSubmitObject.topic = getFilterTopic();
            BleMqttMessageFilter bleMqttMessageFilter = new BleMqttMessageFilter();
            bleMqttMessageFilter.type = STR_KEY_FILTER_RSSI;
            bleMqttMessageFilter.min_rssi = iRssiValue;
            BleMqttMessageFilters bleMqttMesFilters = new BleMqttMessageFilters();
            bleMqttMesFilters.addFilter(bleMqttMessageFilter);

            mqttSubmitObject.message = bleMqttMesFilters.toJsonGatewayFormatted();
            return mqttSubmitObject;
        }
    }
}
