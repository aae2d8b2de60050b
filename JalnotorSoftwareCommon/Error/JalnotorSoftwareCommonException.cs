using System;

namespace JalnotorSoftwareCommon.Error
{
    /// <summary>
    /// An exception that carries one of the error codes.
    /// </summary>
    public class JalnotorSoftwareCommonException : Exception
    {
        public uint ErrorCode { get; }

        public JalnotorSoftwareCommonException(uint code) : base(ErrorServiceHandlerBase.getErrorMessage(code))
        {
            ErrorCode = code;
        }
    }
}
