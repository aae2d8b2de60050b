namespace NorteVo.Model.Synovio
{
    /// <summary>
    /// Constants shared by the Synovio payload models and their users.
    /// </summary>
    public static class NorteVoConstant
    {
        // Sensor types: the TLV type codes of a sensor payload (ParserFactory.getSensorData(byte[])).
        public const uint SENSOR_TEMPERATURE = 2;
        public const uint SENSOR_TEMPERATURE_HUMIDITY = 3;
        public const uint SENSOR_DIGITAL_INPUT = 4;
        public const uint SENSOR_DIGITAL_OUTPUT = 5;
        public const uint SENSOR_ANTI_TEARING = 6;
        public const uint SENSOR_MAGNETIC_DETECTION = 7;
        public const uint SENSOR_MOVEMENT = 8;
        public const uint SENSOR_ANGULAR = 9;
        public const uint SENSOR_ANALOG_INPUT = 10;
        public const uint SENSOR_TEMPERATURE_PROBE = 11;
        public const uint SENSOR_PIR = 12;
        public const uint SENSOR_TOUCH = 13;

        // Destination endpoints of received packets. The code fixes no numbers: each sensor
        // endpoint takes its sensor's TLV type code, the battery endpoint the battery TLV code (1),
        // and location and diagnostics the next two free numbers.
        public const uint DESTINATION_ENDPOINT_BATTERY = 1;
        public const uint DESTINATION_ENDPOINT_TEMPERATURE = SENSOR_TEMPERATURE;
        public const uint DESTINATION_ENDPOINT_TEMPERATURE_HUMIDITY = SENSOR_TEMPERATURE_HUMIDITY;
        public const uint DESTINATION_ENDPOINT_DIGITAL_INPUT = SENSOR_DIGITAL_INPUT;
        public const uint DESTINATION_ENDPOINT_DIGITAL_OUTPUT = SENSOR_DIGITAL_OUTPUT;
        public const uint DESTINATION_ENDPOINT_ANTI_TEARING = SENSOR_ANTI_TEARING;
        public const uint DESTINATION_ENDPOINT_MAGNETIC_DETECTION = SENSOR_MAGNETIC_DETECTION;
        public const uint DESTINATION_ENDPOINT_MOVEMENT = SENSOR_MOVEMENT;
        public const uint DESTINATION_ENDPOINT_ANGULAR = SENSOR_ANGULAR;
        public const uint DESTINATION_ENDPOINT_ANALOG_INPUT = SENSOR_ANALOG_INPUT;
        public const uint DESTINATION_ENDPOINT_TPROBE = SENSOR_TEMPERATURE_PROBE;
        public const uint DESTINATION_ENDPOINT_PIR = SENSOR_PIR;
        public const uint DESTINATION_ENDPOINT_TOUCH = SENSOR_TOUCH;
        public const uint DESTINATION_ENDPOINT_LOCATION = 14;
        public const uint DESTINATION_ENDPOINT_DIAGNOSTIC = 15;

        // Source endpoints that tell which diagnostics layout a diagnostic packet holds. The code
        // fixes no numbers: 1 to 4 in the order ParserFactory declares the layouts.
        public const uint SOURCE_ENDPOINT_DIAGNOSTIC_TRAFFIC = 1;
        public const uint SOURCE_ENDPOINT_DIAGNOSTIC_NEIGHBOUR = 2;
        public const uint SOURCE_ENDPOINT_DIAGNOSTIC_NODE = 3;
        public const uint SOURCE_ENDPOINT_DIAGNOSTIC_BOOT = 4;

        // Kind of the last data merged into a node's packet (RenroRioDataPacket.LastUpdatedDataType).
        public const string DATA_TYPE_LOCATION = "Location";
        public const string DATA_TYPE_BAT_VOLT = "BatteryVoltage";
        public const string DATA_TYPE_SENSOR = "Sensor";
        public const string DATA_TYPE_DIAGNOSTICS = "Diagnostics";

        // Node types (RenroRioNodeItem.NodeType).
        public const string NODE_TYPE_NODE = "Node";
        public const string NODE_TYPE_SINK = "Sink";
    }
}
