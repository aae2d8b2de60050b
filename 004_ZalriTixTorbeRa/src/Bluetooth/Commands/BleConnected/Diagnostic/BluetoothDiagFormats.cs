using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Bluetooth.Commands.BleConnected.Diagnostic
{
    /// <summary>
    /// Formats reported by the tag, filled from either of the two formats replies.
    /// </summary>
    public class BluetoothDiagFormats
    {

        //is AvailaibleFormats is >0 it means that there are other messages to come
        public bool bAnotherInfosAvailable { get; set; }

        //message 1, p11
        public string currentFormat { get; set; }

        //message 2, p17
        public List<string> availableFormats { get; set; }

        public BluetoothDiagFormats()
        {
            bAnotherInfosAvailable = false;
            // Created empty so callers can add or enumerate without a null check.
            availableFormats = new List<string>();
        }


    }
}
