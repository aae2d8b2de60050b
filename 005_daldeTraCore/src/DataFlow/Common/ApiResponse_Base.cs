namespace daldeTra.Core.DataFlow.Common
{
    /// <summary>
    /// Base of the API response objects: the error code (0 when the call succeeded) and its message.
    /// </summary>
    public class ApiResponse_Base
    {
        public uint ErrorCode { get; set; }
        public string Message { get; set; }

        public ApiResponse_Base()
        {
        }

        public ApiResponse_Base(uint errorCode, string message)
        {
            ErrorCode = errorCode;
            Message = message;
        }
    }
}
