/*
 * Holds Quuppa-format app protocol settings: two optional flags on top of the base protocol. The
 * constructor fixes format to Quuppa, equality goes through ObjectEquality.ObjectEquals, and the
 * hash also mixes in the base hash.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;
using System.Runtime.CompilerServices;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
	public class JalnotorQuuppaAppProtocole : JalnotorBaseAppProtocole
	{
		public bool? EnableAcc { get; set; }

		public bool? LongSleepStorage { get; set; }

		public override bool Equals(object o)
		{
			return ObjectEquality.ObjectEquals(this, o);
		}

		public override int GetHashCode()
		{
			return System.HashCode.Combine(
				base.GetHashCode(),
				this.format,
				this.EnableAcc,
				this.LongSleepStorage
				);
		}

		public JalnotorQuuppaAppProtocole() : base()
		{
			this.format = ProtocolFormat.Quuppa;
		}

	}
}
