/*
 * Maps text to SensorFormats: an enum name parses directly, "RHT" becomes RH | T, and anything
 * else becomes Unknown.
 */
using System;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
	public static class SensorFormatsTranslate
	{
		public static SensorFormats getEnumFromString(string info)
		{
			if (Enum.TryParse<SensorFormats>(info, out SensorFormats res))
			{
				return res;
			}
			else if (info.Equals("RHT"))
			{
				return SensorFormats.RH | SensorFormats.T;
			}

			return SensorFormats.Unknown;
		}
	}
}
