using System;
using System.Globalization;

namespace JalnotorSoftwareCommon.Model.Users
{
    /// <summary>
    /// Dates as the authentication service carries them: round-trip text.
    /// </summary>
    public static class UserTranslateTools
    {
        public static string getStringDate(DateTime date)
        {
            return date.ToString("o", CultureInfo.InvariantCulture);
        }

        public static DateTime getDate(string date)
        {
            return DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }
    }
}
