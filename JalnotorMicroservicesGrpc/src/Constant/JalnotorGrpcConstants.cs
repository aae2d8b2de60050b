namespace jalnotorMicroservicesGrpc.Constant
{
    /// <summary>
    /// Default names, host and ports of the microservices, and the version of their contracts
    /// (the .proto files of this project). Every value is a default: callers read the real host
    /// and port from their settings.
    /// </summary>
    public static class JalnotorGrpcConstants
    {
        public const string DEFAULT_LOCALHOST = "127.0.0.1";

        public const string DEFAULT_AUTHENTICATION_NAME = "Authentication";
        public const string DEFAULT_BLUETOOTH_BASE_NAME = "Bluetooth";
        public const string DEFAULT_DATAFLOW_BASE_NAME = "DataFlow";
        public const string DEFAULT_SYNOVIO_BASE_NAME = "Synovio";

        // One port per service; the Bluetooth service (007) listens on 50051.
        public const int PORT_AUTHENTICATION_REMOTE_API = 50050;
        public const int PORT_BLUETOOTH_REMOTE_API = 50051;
        public const int PORT_DATAFLOW_BASE_REMOTE_API_DEFAULT = 50052;
        public const int PORT_BLUETOOTH_MASTER_REMOTE_API = 50053;
        public const int PORT_SYNOVIO_REMOTE_API = 50054;
        public const int PORT_POSITIONING_ANCHOR_REMOTE_API = 50055;
        public const int PORT_ERTLS_REMOTE_API = 50056;
        public const int PORT_NFC_REMOTE_API = 50057;
        // The MQTT broker without TLS (the protocol's standard port).
        public const int PORT_MQTT_BROKER_REMOTE_API_UNSECURE = 1883;

        private const string PROTO_VERSION = "1.0.0";

        /// <summary>
        /// Version of the gRPC contracts, sent by each service in its status.
        /// </summary>
        public static string GetVersion()
        {
            return PROTO_VERSION;
        }
    }
}
