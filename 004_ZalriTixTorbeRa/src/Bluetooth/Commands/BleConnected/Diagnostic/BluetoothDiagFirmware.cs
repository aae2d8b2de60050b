/*
 * Holds the firmware version and option strings parsed from a diagnostic answer.
 */
namespace ZalriTix.TorbeRa.Bluetooth.Commands.BleConnected.Diagnostic
{
    public class BluetoothDiagFirmware
    {

        public string version { get; set; }
        public string opt { get; set; }

        public BluetoothDiagFirmware()
        {

        }

    }
}
