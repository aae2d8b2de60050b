namespace ZalriTix.TorbeRa.Interoperability.Model
{
    /// <summary>
    /// Tag application, as the two leading hex digits of info_app. The default records give 0A (BLE 4.0.0),
    /// 11 (BLE 3.x), 22 and 23 (Synovio 3.x); the other codes follow the same family digit.
    /// </summary>
    public enum ApplicationInfo
    {
        bluetoothApp400S132 = 0x0A,
        bluetoothApp1 = 0x11,
        bluetoothApp2 = 0x12,
        bluetoothAppS132 = 0x13,
        synovioApp1 = 0x21,
        synovioAppStack4 = 0x22,
        synovioAppStack5 = 0x23,
        synovioAppStack54 = 0x24,
        loraApp1 = 0x31,
        quuppaApp1 = 0x41,
        unknown = 0xFF,
    }
}
