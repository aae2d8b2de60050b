/*
 * Protocol settings holding five network and battery-period property objects on top of the base
 * protocol. The constructor sets format to Synovio. Equality is delegated to
 * ObjectEquality.ObjectEquals, and the hash mixes the base hash, format and the five properties.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;
using System.Runtime.CompilerServices;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
	public class RenroRioAppProtocole : JalnotorBaseAppProtocole
	{
		public JalnotorPropertyObject NetworkAddress { get; set; }
		public JalnotorPropertyObject NetworkChannel { get; set; }
		public JalnotorPropertyObject NetworkClass { get; set; }
		public JalnotorPropertyObject NetworkRole { get; set; }
		public JalnotorPropertyObject BattVoltagePeriod { get; set; }
		public override bool Equals(object o)
		{
			return ObjectEquality.ObjectEquals(this, o);
		}

		public override int GetHashCode()
		{
			return System.HashCode.Combine(
				base.GetHashCode(),
				this.format,
				this.NetworkAddress,
				this.NetworkChannel,
				this.NetworkClass,
				this.NetworkRole,
				this.BattVoltagePeriod
				);
		}

		public RenroRioAppProtocole() : base()
		{
			this.format = ProtocolFormat.Synovio;
		}
	}
}
