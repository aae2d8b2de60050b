/*
 * Error codes and messages the device manager service returns when processing a request fails.
 * Codes are grouped by hundreds: 0 to 8 for generic connection and MQTT broker errors, then 100s
 * for enrollment, 200s for application start, 300s for application stop, 400s for configuration
 * submit and 500s for send-request and gRPC errors. The STR_ constants are the matching readable
 * texts, but not every code has one and one text has no code. All are static readonly rather than
 * const, so they cannot serve as switch case labels.
 */
namespace DmCommonClassLibrary.Error
{
    /// <summary>
    /// Code erreur renvoyé par le serveur lors d'une erreur de traitement
    /// (Connexion erreur prefexée par ERROR_CONNECTION_)
    /// </summary>
    public class ConnectionErrors
    {
        /// <summary>
        /// Instances hold no state; every member is static.
        /// </summary>
        public ConnectionErrors()
        {

        }

        //////////////////// GENERIC ERRORS //////////////////////

        /// <summary>
        /// The connection is working as expected
        /// </summary>
        public static readonly int ERROR_CONNECTION_OK = 0;
        /// <summary>
        /// Zero means success (ERROR_CONNECTION_OK), so any nonzero value here and below marks a
        /// failure.
        /// </summary>
        public static readonly int ERROR_CONNECTION_KO = 1;
        public static readonly int ERROR_CONNECTION_INVALID_OBJECT = 2;
        public static readonly int ERROR_CONNECTION_EXCEPTION = 3;
        public static readonly int ERROR_UNKNOWN_SERVICE_FUNCTION = 4;
        /// <summary>
        /// Codes 5 to 8 cover MQTT broker connect and disconnect failures within the generic range.
        /// </summary>
        public static readonly int ERROR_MQTT_BROKER_CONNECTION_EXCEPTION = 5;
        public static readonly int ERROR_MQTT_BROKER_CONNECT_FAILED = 6;
        public static readonly int ERROR_MQTT_BROKER_DISCONNECT_FAILED = 7;
        public static readonly int ERROR_MQTT_BROKER_DISCONNECT_CLIEND_UNEXIST = 8;


        ////////////////// ENROLLEMENT ERRORS //////////////////
        public static readonly int ERROR_ENROLLEMENT_EXCEPTION = 100;
        /// <summary>
        /// Messages for 101 and 102 are STR_ERROR_CLIENT_ALREADY_ENROLLED and
        /// STR_ERROR_CLIENT_NOT_ENROLLED, whose names drop the ENROLLEMENT part.
        /// </summary>
        public static readonly int ERROR_ENROLLEMENT_CLIENT_ALREADY_ENROLLED = 101;
        public static readonly int ERROR_ENROLLEMENT_CLIENT_NOT_ENROLLED = 102;

        ///////////////// START APPLICATION /////////////
        public static readonly int ERROR_START_APP_EXCEPTION = 200;
        /// <summary>
        /// Paired with STR_ERROR_START_APP_UNKNOWN below.
        /// </summary>
        public static readonly int ERROR_START_APP_UNKNOWN = 201;
        public static readonly int ERROR_START_APP_BLUETOOTH_CANNOT_START = 202;

        //////////////// STOP APPLICATION /////////////
        public static readonly int ERROR_STOP_APP_EXCEPTION = 300;
        public static readonly int ERROR_STOP_APP_BLUETOOTH_CANNOT_STOP = 301;


        //////////////////// CONFIG SUBMIT  ////////////
        public static readonly int ERROR_SUBMIT_CONFIG_EXCEPTION = 400;
        public static readonly int ERROR_SUBMIT_NOT_AVAILABLE = 401;
        public static readonly int ERROR_SUBMIT_MQTT_CONFIGURATION_FAILED = 402;

        //////////////////// SEND REQUEST CONFIG  ////////////
        public static readonly int ERROR_SEND_REQUEST_CONFIG_EXCEPTION = 500;
        public static readonly int ERROR_SEND_REQUEST_UNKNOWN_COMMAND = 501;
        public static readonly int ERROR_SEND_REQUEST_CFG_TOPIC_UNFOUND_HOST = 502;
        public static readonly int ERROR_SEND_REQUEST_CFG_TOPIC_REMOVE_EXCEPTION = 503;
        /// <summary>
        /// The gRPC codes share the 500 range with the send-request errors instead of having a
        /// range of their own.
        /// </summary>
        public static readonly int ERROR_GRPC_CONNECTION_EXCEPTION = 504;
        public static readonly int ERROR_GRPC_SEND_REQUEST_COMMAND_FAILED = 505;


        //////////////////// ERROR MESSAGE ///////////////////////
        public static readonly string STR_ERROR_CONNECTION_EXCEPTION = "An exception occurs inso Device Manager Service during the function execution";
        /// <summary>
        /// Text for ERROR_UNKNOWN_SERVICE_FUNCTION, code 4.
        /// </summary>
        public static readonly string STR_ERROR_UNKNOWN_SERVICE_FUNCTION = "There is no target function defined";

        public static readonly string STR_ERROR_CLIENT_ALREADY_ENROLLED = "The client has aleady be enrolled";
        public static readonly string STR_ERROR_CLIENT_NOT_ENROLLED = "The client is not enrolled";


        //// START APP ///
        public static readonly string STR_ERROR_START_APP_UNKNOWN = "Start unknown application";
        public static readonly string STR_ERROR_START_APP_BLUETOOTH_CANNOT_START = "Cannot start bluetooth application on the windows stack";
        /// <summary>
        /// No numeric code in this class matches this message.
        /// </summary>
        public static readonly string STR_ERROR_START_APP_MULTIPLE_ERROR_MQTT_START = "Several errors happens whilse starting MQTT process";
        //// STOP APP ///
        public static readonly string STR_ERROR_STOP_APP_BLUETOOTH_CANNOT_STOP = "Cannot stop bluetooth application on the windows stack";


        //// CONFIG SUBMIT ///
        public static readonly string STR_ERROR_SUBMIT_NOT_AVAILABLE = "Submitting a new configuration is not available for this application";
        /// <summary>
        /// Text for ERROR_SUBMIT_MQTT_CONFIGURATION_FAILED, code 402; unlike most texts its name
        /// has no ERROR_ prefix.
        /// </summary>
        public static readonly string STR_SUBMIT_MQTT_CONFIGURATION_FAILED = "Submitting a lead to an error";

        //// GENERIC REQUET ///
        public static readonly string STR_ERROR_SEND_REQUEST_UNKNOWN_COMMAND = "The target request is unknown";
        /// <summary>
        /// Used with the send-request codes; no code in this class has a name that matches it
        /// exactly.
        /// </summary>
        public static readonly string STR_ERROR_SEND_REQUEST_COMMAND = "Sending command through the synovio network failed";
    }
}
