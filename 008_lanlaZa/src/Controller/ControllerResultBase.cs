/*
 * Base for controller results; it stores the error code given at construction.
 */
namespace lanlaZa.Controller
{
    public abstract class ControllerResultBase
    {
        public uint ErrorCode { get; }

        public ControllerResultBase(uint code)
        {
            ErrorCode = code;
        }
    }
}
