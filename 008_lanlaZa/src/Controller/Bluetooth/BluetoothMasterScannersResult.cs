/*
 * A result that carries an error code and scanner ids; a null list becomes empty, so ScannerIds is
 * never null.
 */
using System.Collections.Generic;

namespace lanlaZa.Controller.Bluetooth
{
    public class BluetoothMasterScannersResult : ControllerResultBase
    {
        public List<string> ScannerIds { get; }

        public BluetoothMasterScannersResult(uint code, List<string> scannerIds = null) : base(code)
        {
            ScannerIds = scannerIds ?? new List<string>();
        }
    }
}
