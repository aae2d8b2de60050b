/*
 * Unit suffix strings for displaying sensor values: temperature, percent, milli-g, millivolt,
 * millimetre, decimal degree, metre, kilometre per hour and lux.
 */
namespace ZalriTix.TorbeRa.Interoperability.Model
{
	public class SensorUnit
	{
		public static readonly string STR_UNIT_CELSIUS = "°C";
		public static readonly string STR_UNIT_PERCENT = "%";
		public static readonly string STR_UNIT_MILLIG = "mg";
		public static readonly string STR_UNIT_MILLIVOLT = "mV";
		public static readonly string STR_UNIT_MILLIMETER = "mm";
		public static readonly string STR_UNIT_DECIMAL_DEGREE = "°";
		public static readonly string STR_UNIT_METER = "m";
		public static readonly string STR_UNIT_KILOMETER_PER_HOUR = "km/h";

		public static readonly string STR_UNIT_LUX = "lux";
	}
}
