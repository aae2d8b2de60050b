/*
 * A result that carries an error code and a message string.
 */
namespace lanlaZa.Controller.Bluetooth
{
    public class BluetoothResults : ControllerResultBase
    {
        public string Message { get; }

        public BluetoothResults(uint code, string message) : base(code)
        {
            Message = message;
        }
    }
}
