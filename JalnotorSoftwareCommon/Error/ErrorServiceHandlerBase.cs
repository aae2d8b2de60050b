/*
 * Maps the uint error codes of the microservices to English messages for logs and exceptions.
 * Named constants cover the codes used by name; other codes appear only as literal keys of one
 * private dictionary, built once when the class is first used. getErrorMessage looks a code up
 * there, and JalnotorSoftwareCommonException takes its Message from it, so a code with no entry
 * still gets a generic text.
 */
using System.Collections.Generic;

namespace JalnotorSoftwareCommon.Error
{
    /// <summary>
    /// Error codes of the microservices, and their messages. 0 is the only "no error".
    /// The numbers that 008's ErrorHandler returns as literals have their message here too.
    /// </summary>
    public class ErrorServiceHandlerBase
    {
        public const uint ERR_OK = 0;
        public const uint ERR_KO = 1;
        /// <summary>
        /// ErrorServiceHandlerClient copies this constant, ERR_INVALID_LOGIN, ERR_INVALID_PASSWORD,
        /// ERR_CLIENT_NOT_CONNECTED and ERR_INVALID_HOST_ADDRESS as its own constants, so changing
        /// a value here changes the matching client code too.
        /// </summary>
        public const uint ERR_UNHANDLED_EXCEPTION = 2;
        /// <summary>
        /// ERR_INVALID_OBJECT (6) is for a missing request object, while ERR_INVALID_REQUEST_OBJECT
        /// (18) below is for a missing base request; they are separate codes with separate
        /// messages.
        /// </summary>
        public const uint ERR_INVALID_OBJECT = 6;
        public const uint ERR_INVALID_LOGIN = 7;
        public const uint ERR_INVALID_CREDENTIAL = 10;
        public const uint ERR_LOGIN_IS_REQUIRED = 11;
        public const uint ERR_ALREADY_LOGOUT = 12;
        public const uint ERR_CANNOT_ADD_USER = 13;
        public const uint ERR_AUTHENTICATION_INTERFACE_NOT_DEFINED = 14;
        public const uint ERR_INVALID_PASSWORD = 15;
        public const uint ERR_INVALID_REQUEST_OBJECT = 18;
        public const uint ERR_INVALID_CLIENT_ID = 19;
        public const uint ERR_INVALID_SESSION_ID = 21;
        public const uint ERR_CLIENT_NOT_CONNECTED = 30;
        public const uint ERR_INVALID_HOST_ADDRESS = 1102;
        public const uint ERR_SYNOVIO_SERVICE_NOT_LISTENING = 1300;

        /// <summary>
        /// The Bluetooth codes run without gaps from 400 to 418, each with its own entry in
        /// messages. A new Bluetooth code needs both a constant here and a dictionary entry, or
        /// getErrorMessage falls back to the generic text.
        /// </summary>
        public const uint ERR_BLUETOOTH_INTERFACE_NON_INIT = 400;
        public const uint ERR_BLUETOOTH_INITIALIZATION_FAILED = 401;
        public const uint ERR_BLUETOOTH_START_SCANNER_FAILED = 402;
        public const uint ERR_BLUETOOTH_START_SCANNER_FAILED_WHILE_CONNECTING = 403;
        public const uint ERR_BLUETOOTH_START_SCANNER_FAILED_WHILE_STREAMING = 404;
        public const uint ERR_BLUETOOTH_START_STREAMING_FAILED_WHILE_CONNECTING = 405;
        public const uint ERR_BLUETOOTH_START_STREAMING_FAILED_WHILE_SCANNING = 406;
        public const uint ERR_BLUETOOTH_STOP_SCANNER_FAILED = 407;
        public const uint ERR_BLUETOOTH_STOP_SCANNER_DURING_START_FAILED = 408;
        public const uint ERR_BLUETOOTH_UNKNOWN_SERVICE_STATE = 409;
        public const uint ERR_BLUETOOTH_GET_DEVICES_ONLY_IN_START_STATE = 410;
        public const uint ERR_BLUETOOTH_CANNOT_STOP_SCANNING_IF_NOT_SCANNING_ALREADY = 411;
        public const uint ERR_BLUETOOTH_STREAMING_NOT_STARTED = 412;
        public const uint ERR_BLUETOOTH_CONNECT_DEVICE_FAILED = 413;
        public const uint ERR_BLUETOOTH_DISCONNECT_DEVICE_FAILED = 414;
        public const uint ERR_BLUETOOTH_SEND_CMD_DEVICE_FAILED = 415;
        public const uint ERR_BLUETOOTH_INVALID_COMMAND_OBJECT = 416;
        public const uint ERR_BLUETOOTH_COMMAND_EMPTY = 417;
        /// <summary>
        /// 418 is the highest Bluetooth code. The client codes 701 to 703 and 900 to 902 are
        /// declared in ErrorServiceHandlerClient, but their messages are kept in this class.
        /// </summary>
        public const uint ERR_BLUETOOTH_NO_CONNECTION_ESTABLISHED = 418;

        /// <summary>
        /// Keys must be unique: the collection initializer calls Add, so a repeated code throws
        /// while the static field is set up, and the class then fails on first access with a
        /// TypeInitializationException. Messages need not be unique: 306 and 307 both read "Invalid
        /// port", and 601 and 900 both read "Invalid licence", so a message cannot be mapped back
        /// to one code. The client codes enter through their constants, which are compile-time
        /// values.
        /// </summary>
        private static readonly Dictionary<uint, string> messages = new Dictionary<uint, string>
        {
            { ERR_OK, "No error" },
            { ERR_KO, "The operation failed" },
            { ERR_UNHANDLED_EXCEPTION, "Unhandled exception" },
            { ERR_INVALID_OBJECT, "The request object is missing" },
            { ERR_INVALID_LOGIN, "Invalid login" },
            { 8, "Invalid user" },
            { 9, "Invalid authentication request" },
            { ERR_INVALID_CREDENTIAL, "Invalid credentials" },
            { ERR_LOGIN_IS_REQUIRED, "A login is required" },
            { ERR_ALREADY_LOGOUT, "Already logged out" },
            { ERR_CANNOT_ADD_USER, "The user cannot be added" },
            { ERR_AUTHENTICATION_INTERFACE_NOT_DEFINED, "No authentication interface is defined" },
            { ERR_INVALID_PASSWORD, "Invalid password or certificate" },
            { ERR_INVALID_REQUEST_OBJECT, "The base request is missing" },
            { ERR_INVALID_CLIENT_ID, "Invalid client id" },
            { 20, "Invalid request id" },
            { ERR_INVALID_SESSION_ID, "Invalid session id" },
            { 26, "Invalid client IP address" },
            { ERR_CLIENT_NOT_CONNECTED, "The client is not connected" },
            { 113, "The command is missing" },
            { 114, "The target MAC address is missing" },
            { 301, "The command buffer is empty" },
            { 302, "The MAC address is missing" },
            { 304, "The host is missing" },
            { 305, "The name is missing" },
            { 306, "Invalid port" },
            { 307, "Invalid port" },
            { 308, "The value is missing" },
            { 311, "The file path is missing" },
            { 317, "The password is missing" },
            { 503, "No target service" },
            { 505, "Invalid service identifier" },
            { 601, "Invalid licence" },
            { 602, "Invalid licence signature" },
            { 603, "Invalid licence feature" },
            { 700, "The project is missing" },
            { ERR_INVALID_HOST_ADDRESS, "Invalid host address" },
            { 1103, "Invalid port value" },
            { 1201, "Invalid command" },
            { 1204, "Invalid device filter" },
            { 1205, "Invalid acquisition parameters" },
            { 1206, "The command request id is missing" },
            { 1207, "The command is empty" },
            { 1209, "Invalid target service id" },
            { ERR_SYNOVIO_SERVICE_NOT_LISTENING, "The Synovio service is not listening" },
            { ERR_BLUETOOTH_INTERFACE_NON_INIT, "The Bluetooth interface is not initialized" },
            { ERR_BLUETOOTH_INITIALIZATION_FAILED, "The Bluetooth initialization failed" },
            { ERR_BLUETOOTH_START_SCANNER_FAILED, "The Bluetooth scanner cannot start" },
            { ERR_BLUETOOTH_START_SCANNER_FAILED_WHILE_CONNECTING, "The Bluetooth scanner cannot start while connecting" },
            { ERR_BLUETOOTH_START_SCANNER_FAILED_WHILE_STREAMING, "The Bluetooth scanner cannot start while streaming" },
            { ERR_BLUETOOTH_START_STREAMING_FAILED_WHILE_CONNECTING, "The Bluetooth streaming cannot start while connecting" },
            { ERR_BLUETOOTH_START_STREAMING_FAILED_WHILE_SCANNING, "The Bluetooth streaming cannot start while scanning" },
            { ERR_BLUETOOTH_STOP_SCANNER_FAILED, "The Bluetooth scanner cannot stop" },
            { ERR_BLUETOOTH_STOP_SCANNER_DURING_START_FAILED, "The Bluetooth scanner cannot stop during its start" },
            { ERR_BLUETOOTH_UNKNOWN_SERVICE_STATE, "Unknown Bluetooth service state" },
            { ERR_BLUETOOTH_GET_DEVICES_ONLY_IN_START_STATE, "Devices are available only while scanning" },
            { ERR_BLUETOOTH_CANNOT_STOP_SCANNING_IF_NOT_SCANNING_ALREADY, "The scanner is not scanning" },
            { ERR_BLUETOOTH_STREAMING_NOT_STARTED, "The streaming is not started" },
            { ERR_BLUETOOTH_CONNECT_DEVICE_FAILED, "The device connection failed" },
            { ERR_BLUETOOTH_DISCONNECT_DEVICE_FAILED, "The device disconnection failed" },
            { ERR_BLUETOOTH_SEND_CMD_DEVICE_FAILED, "The command could not be sent to the device" },
            { ERR_BLUETOOTH_INVALID_COMMAND_OBJECT, "Invalid command object" },
            { ERR_BLUETOOTH_COMMAND_EMPTY, "The command is empty" },
            { ERR_BLUETOOTH_NO_CONNECTION_ESTABLISHED, "No connection is established" },
            { ErrorServiceHandlerClient.ERR_INVALID_LICENCE, "Invalid licence" },
            { ErrorServiceHandlerClient.ERR_INVALID_FEATURE, "The feature is not available" },
            { ErrorServiceHandlerClient.ERR_LICENCE_MAX_INSTANCE_REACHED, "The maximum number of instances is reached" },
            { ErrorServiceHandlerClient.ERR_ERTLS_INVALID_PROJECT_CONFIGURATION, "Invalid eRTLS project configuration" },
            { ErrorServiceHandlerClient.ERR_ERTLS_INVALID_FILE_PATH, "Invalid file path" },
            { ErrorServiceHandlerClient.ERR_ERTLS_FILE_DOES_NOT_EXIST, "The file does not exist" },
        };

        /// <summary>
        /// Never returns null. Each code gives either its dictionary text, and no entry holds null,
        /// or a text built from the number itself.
        /// </summary>
        public static string getErrorMessage(uint code)
        {
            // Codes 3, 4 and 5 have no entry, so getErrorMessage(5) gives "Error 5", while
            // getErrorMessage(401) gives "The Bluetooth initialization failed".
            return messages.TryGetValue(code, out string message) ? message : $"Error {code}";
        }
    }
}
