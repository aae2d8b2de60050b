/*
 * Holds serial number and command number strings parsed from a diagnostic production answer.
 */
namespace ZalriTix.TorbeRa.Bluetooth.Commands.BleConnected.Diagnostic
{
    public class BluetoothDiagProduction
    {

        public string cmd_number { get; set; }
        public string sn { get; set; }

        public BluetoothDiagProduction()
        {

        }

    }
}
