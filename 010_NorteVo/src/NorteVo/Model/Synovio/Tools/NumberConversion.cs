using System;

namespace NorteVo.Model.Synovio.Tools
{
    /// <summary>
    /// Reads the boxed integers that ParserItem.ParseFromBytes gives (byte, int or long).
    /// </summary>
    public static class NumberConversion
    {
        public static bool IsNumber(object value)
        {
            return value is byte || value is sbyte || value is short || value is ushort ||
                   value is int || value is uint || value is long || value is ulong;
        }

        public static long toInt(object value)
        {
            return Convert.ToInt64(value);
        }
    }
}
