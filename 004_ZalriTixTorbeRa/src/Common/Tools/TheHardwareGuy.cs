namespace ZalriTix.TorbeRa.Common.Tools
{
    /// <summary>
    /// Bit-level helpers for values read from tag memory.
    /// </summary>
    public static class TheHardwareGuy
    {
        /// <summary>
        /// A 16-bit two's complement value (high byte, low byte) as a signed int: 0xFFFF gives -1.
        /// </summary>
        public static int twosComplement(uint value)
        {
            value &= 0xFFFF;
            return (value & 0x8000) != 0 ? (int)value - 0x10000 : (int)value;
        }
    }
}
