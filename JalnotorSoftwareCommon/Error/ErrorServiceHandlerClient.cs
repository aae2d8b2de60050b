/*
 * Client-side error codes. Shared codes are aliases of the service constants; the rest are new
 * values whose messages sit in ErrorServiceHandlerBase.
 */
namespace JalnotorSoftwareCommon.Error
{
    /// <summary>
    /// Error codes of the microservice clients; the codes shared with the services keep their values.
    /// </summary>
    public class ErrorServiceHandlerClient
    {
        /// <summary>
        /// These five are compile-time copies, so they always equal the service values.
        /// </summary>
        public const uint ERR_UNHANDLED_EXCEPTION = ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
        public const uint ERR_INVALID_LOGIN = ErrorServiceHandlerBase.ERR_INVALID_LOGIN;
        public const uint ERR_INVALID_PASSWORD = ErrorServiceHandlerBase.ERR_INVALID_PASSWORD;
        public const uint ERR_CLIENT_NOT_CONNECTED = ErrorServiceHandlerBase.ERR_CLIENT_NOT_CONNECTED;
        public const uint ERR_INVALID_HOST_ADDRESS = ErrorServiceHandlerBase.ERR_INVALID_HOST_ADDRESS;
        /// <summary>
        /// Equals the literal 1103 key of the service messages ("Invalid port value").
        /// </summary>
        public const uint ERR_INVALID_PORT_VALUE = 1103;
        public const uint ERR_ERTLS_INVALID_PROJECT_CONFIGURATION = 701;
        public const uint ERR_ERTLS_INVALID_FILE_PATH = 702;
        public const uint ERR_ERTLS_FILE_DOES_NOT_EXIST = 703;
        public const uint ERR_INVALID_LICENCE = 900;
        public const uint ERR_INVALID_FEATURE = 901;
        public const uint ERR_LICENCE_MAX_INSTANCE_REACHED = 902;
    }
}
