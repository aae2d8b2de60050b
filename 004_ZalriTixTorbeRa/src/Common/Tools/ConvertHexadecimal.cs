using System;
using JalnotorSoftwareCommon.Tools;

namespace ZalriTix.TorbeRa.Common.Tools
{
    /// <summary>
    /// Numbers to bytes and hexadecimal text to bytes. The bool of each method is the byte order:
    /// true gives the low byte first (Telvovo values, read back little-endian by TelvovoWrapper),
    /// false the high byte first (Telvovo identifiers and long lengths, read back big-endian).
    /// </summary>
    public static class ConvertHexadecimal
    {
        public static byte[] StringToByteArray(string hex)
        {
            return hex.ToByteArray();
        }

        public static byte[] getInterger16ToByteArray(short value, bool littleEndian)
        {
            return order(BitConverter.GetBytes(value), littleEndian);
        }

        public static byte[] getUnsignedInterger8ToByteArray(byte value)
        {
            return new byte[] { value };
        }

        public static byte[] getUnsignedInterger16ToByteArray(ushort value, bool littleEndian)
        {
            return order(BitConverter.GetBytes(value), littleEndian);
        }

        public static byte[] getUnsignedInterger32ToByteArray(uint value, bool littleEndian)
        {
            return order(BitConverter.GetBytes(value), littleEndian);
        }

        private static byte[] order(byte[] bytes, bool littleEndian)
        {
            if (BitConverter.IsLittleEndian != littleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }
    }
}
