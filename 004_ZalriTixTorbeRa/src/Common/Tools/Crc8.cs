namespace ZalriTix.TorbeRa.Common.Tools
{
    /// <summary>
    /// CRC-8 of the Telvovo frames. The code base fixes no polynomial: this is the plain CRC-8
    /// (polynomial 0x07, MSB first, no reflection, no final XOR), started from the given seed so
    /// that a checksum can run on over several pieces.
    /// </summary>
    public static class Crc8
    {
        private const byte POLYNOMIAL = 0x07;

        public static byte ComputeChecksum(byte[] bytes, byte seed)
        {
            return ComputeChecksum(bytes, 0, bytes.Length, seed);
        }

        public static byte ComputeChecksum(byte[] bytes, int offset, int length, byte seed)
        {
            byte crc = seed;
            for (int i = offset; i < offset + length; i++)
            {
                crc ^= bytes[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x80) != 0 ? (byte)((crc << 1) ^ POLYNOMIAL) : (byte)(crc << 1);
                }
            }
            return crc;
        }
    }
}
