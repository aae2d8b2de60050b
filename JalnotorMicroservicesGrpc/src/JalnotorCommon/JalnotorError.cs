namespace JalnotorCommon
{
    /// <summary>
    /// Adds to the generated message (JalnotorCommon.proto) the code that means "no error".
    /// </summary>
    public sealed partial class JalnotorError
    {
        public const uint NO_ERROR = 0;
    }
}
