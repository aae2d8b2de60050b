namespace ZalriTix.TorbeRa.Interoperability.ParseCustomFrame
{
    using JalnotorSoftwareCommon.Tools;
    using System;

    /// <summary>
    /// Representa la clase de codificación y decodificación de data del celular hacia la etiqueta.
    /// </summary>
    public class DataDecode
    {
        /// <summary>
        /// Decodificador a tipo entero con signo int16.
        /// </summary>
        /// <param name="data">data de entrada.</param>
        /// <returns></returns>
        public static double decodeInt16(string data)
        {
            // BitConverter uses the machine's byte order, which on the usual little-endian hosts
            // means the first byte is the least significant; an empty array from getbyte makes it
            // throw.
            return BitConverter.ToInt16(getbyte(data), 0);
        }

        /// <summary>
        /// Decodificador a tipo entero int16 sin signo.
        /// </summary>
        /// <param name="data">data de entrada.</param>
        /// <returns></returns>
        public static double decodeUInt16(string data)
        {
            return BitConverter.ToUInt16(getbyte(data), 0);
        }

        /// <summary>
        /// Decodificador a tipo de entero int32 con signo.
        /// </summary>
        /// <param name="data">data de entrada.</param>
        /// <returns></returns>
        public static double decodeInt32(string data)
        {
            return BitConverter.ToInt32(getbyte(data), 0);
        }

        /// <summary>
        /// Decodificador a tipo de entero int32 sin signo.
        /// </summary>
        /// <param name="data">data de entrada.</param>
        /// <returns></returns>
        public static double decodeUInt32(string data)
        {
            return BitConverter.ToUInt32(getbyte(data), 0);
        }

        /// <summary>
        /// Decodificador a tipo punto flotante de 24 bits no soportada por el framework.
        /// </summary>
        /// <param name="data">data de entrada.</param>
        /// <returns></returns>
        public static double decocdeFp24(string data)
        {
            byte[] tmp = getbyte(data);

            // The three bytes become the top of a 32-bit word whose low byte is zero, so on a
            // little-endian host tmp[2] carries the sign and exponent, as in a float32 with the
            // last 8 mantissa bits cleared.
            uint value32 = BitConverter.ToUInt32(new byte[] { 0, tmp[0], tmp[1], tmp[2] }, 0);

            // Sign 1 bit, exponent 8 bits, mantissa 23 bits, IEEE 754 single layout.
            int sign = ((int)value32 >> 31) & 0x01;
            int expo = ((int)value32 >> 23) & 0xFF;
            int mant = ((int)value32 >> 0) & 0x7FFFFF;
            float sizn = (float)((sign == 0) ? 1 : -1);
            float mans;
            if (expo != 0)
            {
                // Removes the bias of 127; e.g. exponent 0x80 gives 1, and mantissa 0 then gives
                // 1.0 * 2^1 = 2.0.
                expo -= 0x7f;
                mans = 1.0f + (float)mant * (float)Math.Pow(2, -23);
            }
            else if (mant != 0)
            {
                // A zero exponent field with a nonzero mantissa gives the scale 2^-126.
                expo -= (0x7f - 0x01);
                // Only the smallest step 2^-23 is used here; the mantissa bits are not taken into
                // account.
                mans = 1 * (float)Math.Pow(2, -23);
            }
            else
            {
                // Exponent and mantissa both zero give 0 whatever the sign; expo stays 0, so the
                // scale below is 1.
                mans = (float)0.0;
            }

            // An exponent field of 0xFF gives 2^128, which overflows float to infinity, so those
            // values come out as infinity, not NaN.
            float dec32 = (float)Math.Pow(2, expo);

            return sizn * mans * dec32;
        }

        /// <summary>
        /// Codificador a tipo punto flotante de 32 bits soportada por el framework. 
        /// </summary>
        /// <param name="data">data de entrada.</param>
        /// <returns></returns>
        public static double decocdeFp32(string data)
        {
            byte[] tmp = getbyte(data);

            // Only the first four bytes are read; at least four are needed or the indexing throws.
            uint value32 = BitConverter.ToUInt32(new byte[] { tmp[0], tmp[1], tmp[2], tmp[3] }, 0);

            int sign = ((int)value32 >> 31) & 0x01;
            int expo = ((int)value32 >> 23) & 0xFF;
            int mant = ((int)value32 >> 0) & 0x7FFFFF;
            float sizn = (float)((sign == 0) ? 1 : -1);
            float mans;
            if (expo != 0)
            {
                expo -= 0x7f;
                mans = 1.0f + (float)mant * (float)Math.Pow(2, -23);
            }
            else if (mant != 0)
            {
                expo -= (0x7f - 0x01);
                mans = 1 * (float)Math.Pow(2, -23);
            }
            else
            {
                mans = (float)0.0;
            }

            float dec32 = (float)Math.Pow(2, expo);

            return sizn * mans * dec32;
        }

        /// <summary>
        /// Decodificador a tipo entero con signo de codificación 7.8.
        /// </summary>
        /// <param name="data">data de entrada.</param>
        /// <returns></returns>
        public static double decodeFixedS78(string data)
        {
            // Signed 7.8 fixed point: the 16-bit value over 256; e.g. raw 0x0180 (384) gives 1.5.
            return BitConverter.ToInt16(getbyte(data), 0) / 256.0;
        }

        /// <summary>
        /// Convierte un caracter hexadecimal en su representación byte.
        /// </summary>
        /// <param name="data">data de entrada.</param>
        /// <returns></returns>
        private static byte[] getbyte(string data)
        {
            byte[] value;

            // Null, empty or unconvertible input all yield an empty array, so callers get an
            // exception from BitConverter rather than from here.
            if (String.IsNullOrEmpty(data))
            {
                return new byte[0];
            }

            try
            {
                value = ConversionTools.ToByteArray(data);
            }
            catch
            {
                value = new byte[0];
            }

            return value;
        }
    }
}
