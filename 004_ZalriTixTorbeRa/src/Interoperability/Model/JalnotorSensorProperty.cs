/*
 * Pairs one SensorFormats value with active and default switches; equality goes through
 * ObjectEquality.ObjectEquals, and the hash combines all three properties.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
	public class JalnotorSensorProperty
	{
		public SensorFormats sensor { get; set; }
		public bool isActive { get; set; }
		public bool isDefault { get; set; }
		public override bool Equals(object o)
		{
			return ObjectEquality.ObjectEquals(this, o);
		}
		public override int GetHashCode()
		{
			return System.HashCode.Combine(
				this.sensor,
				this.isActive,
				this.isDefault
				);
		}
	}
}
