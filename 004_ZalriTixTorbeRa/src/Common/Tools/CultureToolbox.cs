using System.Globalization;

namespace ZalriTix.TorbeRa.Common.Tools
{
    /// <summary>
    /// Decimal numbers whatever the decimal separator of the text and of the current culture.
    /// </summary>
    public static class CultureToolbox
    {
        public static string getCultureSeparator()
        {
            return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }

        /// <summary>
        /// Reads "12.5" and "12,5" alike. Throws on text that is no number.
        /// </summary>
        public static double getDouble(string value)
        {
            return double.Parse(value.Trim().Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
