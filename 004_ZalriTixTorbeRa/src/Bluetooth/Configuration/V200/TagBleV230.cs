/*
 * A TagBleBase200 type whose Equals accepts only an exact TagBleV230 or a plain TagBle, the latter
 * going to base equality.
 */
using System;
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Bluetooth.Configuration;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.V200
{
	public class TagBleV230 : TagBleBase200
	{
		public static readonly String KEY_TITLE_VERSION_230 = "2.3.0";

		public TagBleV230() : base() 
		{
		}

		public override bool Equals(object o)
		{
			if (o == null)
				return (false);
			if (!o.GetType().Equals(typeof(TagBleV230)) && !o.GetType().Equals(typeof(TagBle)))
				return (false);
			if (o is TagBleV230)
				return (ObjectEquality.ObjectEquals(this, o));
			else if (o is TagBle)
				return (base.Equals(o));
			return (false);
		}

		public override int GetHashCode()
		{
			// Mixes info, title and the full JSON text with multipliers 14 and 11, recomputing
			// toJson on each call; a null info or title throws.
			return ((14*11 + this.info.GetHashCode())*11 + this.title.GetHashCode())*11 + this.toJson().GetHashCode();
		}
	}
}
