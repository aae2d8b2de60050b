/*
 * Turns each character into its code as "0xNN", space-separated; getPayloadFromServiceId strips
 * the prefixes and spaces.
 */
using System;
using System.Text;

namespace ZalriTix.TorbeRa.Bluetooth.Data
{
	public static class StringExtensions
	{
		public static string ToHex(this string input)
		{
			StringBuilder sb = new StringBuilder();

			foreach (char c in input)
			{
				sb.AppendFormat("0x{0:X2} ", (int)c);
			}

			return sb.ToString().Trim();
		}
	}
}
