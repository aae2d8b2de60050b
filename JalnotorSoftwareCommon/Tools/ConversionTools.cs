using System;
using System.Globalization;
using System.Text;

namespace JalnotorSoftwareCommon.Tools
{
    /// <summary>
    /// Hexadecimal and number conversions.
    /// </summary>
    public static class ConversionTools
    {
        /// <summary>
        /// Bytes to upper-case hexadecimal, two digits a byte, no separator.
        /// </summary>
        public static string ByteArrayToString(byte[] data)
        {
            StringBuilder hex = new StringBuilder(data.Length * 2);
            foreach (byte b in data)
            {
                hex.Append(b.ToString("X2"));
            }
            return hex.ToString();
        }

        /// <summary>
        /// Hexadecimal (two digits a byte) to bytes.
        /// </summary>
        public static byte[] ToByteArray(this string hex)
        {
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return data;
        }

        public static long getLong(object value)
        {
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        public static double getDouble(object value)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }
}
