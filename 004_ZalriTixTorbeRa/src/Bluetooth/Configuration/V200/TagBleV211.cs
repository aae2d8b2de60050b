/*
 * A TagBleV210 subtype with the same exact-type Equals rule. A plain TagBle is passed through
 * TagBleV210.Equals down to the base.
 */
using System;
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.V200
{
	public class TagBleV211 : TagBleV210
	{
		public static readonly String KEY_TITLE_VERSION_211 = "2.1.1";

		public TagBleV211() : base() 
		{
		}

		public override bool Equals(object o)
		{
			if (o == null)
				return (false);
			if (!o.GetType().Equals(typeof(TagBleV211)) && !o.GetType().Equals(typeof(TagBle)))
				return (false);
			if (o is TagBleV211)
				return (ObjectEquality.ObjectEquals(this, o));
			else if (o is TagBle)
				return (base.Equals(o));
			return (false);
		}

		public override int GetHashCode()
		{
			// Same pattern as TagBleV210 with multipliers 12 and 3, so equal JSON still gives a
			// different hash than a TagBleV210.
			return ((12*3 + this.info.GetHashCode())*3 + this.title.GetHashCode())*3 + this.toJson().GetHashCode();
		}
	}
}
