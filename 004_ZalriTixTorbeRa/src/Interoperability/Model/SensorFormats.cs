namespace ZalriTix.TorbeRa.Interoperability.Model
{
    /// <summary>
    /// Sensors of a tag, as Telvovo sensor bit flags. Unknown is the empty set (ComputeFormat starts
    /// from it and adds flags); None is a flag of its own, tested with HasFlag.
    /// </summary>
    [System.Flags]
    public enum SensorFormats
    {
        Unknown = 0,
        Id = 1 << 0,
        T = 1 << 1,
        RH = 1 << 2,
        MAG = 1 << 3,
        MOV = 1 << 4,
        ANG = 1 << 5,
        iBeacon = 1 << 6,
        Eddystone = 1 << 7,
        DigiIn = 1 << 8,
        DigiOut = 1 << 9,
        AnalogIn = 1 << 10,
        PIR = 1 << 11,
        TEN = 1 << 12,
        TD = 1 << 13,
        TProbe = 1 << 14,
        TOUCH = 1 << 15,
        PROXIR = 1 << 16,
        DOT = 1 << 17,
        AT = 1 << 18,
        GPS = 1 << 19,
        LUX = 1 << 20,
        SCAN = 1 << 21,
        None = 1 << 30,
    }
}
