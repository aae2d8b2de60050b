/*
 * A TagBleBase200 type whose Equals accepts only an exact TagBleV220 or a plain TagBle, the latter
 * going to base equality.
 */
using System;
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.V200
{
	public class TagBleV220 : TagBleBase200
	{
		public static readonly String KEY_TITLE_VERSION_220 = "2.2.0";

		public TagBleV220() : base() 
		{
		}

		public override bool Equals(object o)
		{
			if (o == null)
				return (false);
			if (!o.GetType().Equals(typeof(TagBleV220)) && !o.GetType().Equals(typeof(TagBle)))
				return (false);
			if (o is TagBleV220)
				return (ObjectEquality.ObjectEquals(this, o));
			else if (o is TagBle)
				return (base.Equals(o));
			return (false);
		}

		public override int GetHashCode()
		{
			// Mixes info, title and the full JSON text with multipliers 11 and 9, recomputing
			// toJson on each call.
			return ((11*9 + this.info.GetHashCode())*9 + this.title.GetHashCode())*9 + this.toJson().GetHashCode();
		}
	}
}
