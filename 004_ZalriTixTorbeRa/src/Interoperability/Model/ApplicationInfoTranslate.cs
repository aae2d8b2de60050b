/*
 * Converts ApplicationInfo values to and from two-digit hex text and parses member names, falling
 * back to unknown when hex input names no defined member; JalnotorBaseAlarm groups three LED alarm
 * settings with equality and hashing.
 */
using System.Globalization;
using System.Reflection;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public static class ApplicationInfoTranslate
    {
        public static ApplicationInfo getEnumFromHex(string hex)
        {
            var keyB = hex;
            // Only the first two characters are read, so "1F00" gives 0x1F = 31, while "A" is used
            // whole and gives 10; a null string throws here.
            if (hex.Length >= 2) keyB = hex.Substring(0, 2);
            int.TryParse(keyB, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var result);
            if (System.Enum.IsDefined(typeof(ApplicationInfo), result)) return (ApplicationInfo)result;
            return ApplicationInfo.unknown;
        }

        public static string getEnumValue(ApplicationInfo info)
        {
            // "X2" pads to at least two uppercase digits, so 10 gives "0A"; values above 255 give
            // more digits, which getEnumFromHex would cut back to two.
            return ((int)info).ToString("X2");
        }

        public static ApplicationInfo getEnumFromString(string strInfo)
        {
            var ret = ApplicationInfo.unknown;
            // Names match case-sensitively, and numeric text such as "3" is also accepted.
            System.Enum.TryParse(strInfo, out ret);
            return ret;
        }
    }



    public class JalnotorBaseAlarm
    {
        public JalnotorPropertyObject LedAlarmTimeout { get; set; }
        public JalnotorPropertyObject LedAlarmBlinkPeriod { get; set; }
        public JalnotorPropertyObject LedAlarmTotalTime { get; set; }

        public override bool Equals(object o)
        {
            return JalnotorSoftwareCommon.Tools.Equality.ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(LedAlarmTimeout, LedAlarmBlinkPeriod, LedAlarmTotalTime);
        }
    }
}
