namespace ZalriTix.TorbeRa.Bluetooth.Commands.BleConnected.Diagnostic
{
    /// <summary>
    /// Filled by one of two replies: either version and product, or led and buzzer; the other pair
    /// stays null.
    /// </summary>
    public class BluetoothDiagHardware
    {

        //hw version of the reader
        public string version { get; set; }
        //product type of the reader
        public string product { get; set; }
        //state of the led of the reader
        public string led { get; set; }
        //state of the buzzer of the reader
        public string buzzer { get; set; }

        public BluetoothDiagHardware()
        {

        }


    }
}
