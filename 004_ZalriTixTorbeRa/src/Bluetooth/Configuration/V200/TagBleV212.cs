/*
 * A TagBleV211 subtype whose Equals accepts only an exact TagBleV212 or a plain TagBle. The latter
 * is passed down through the V211 and V210 checks.
 */
using System;
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.V200
{
	public class TagBleV212 : TagBleV211
	{
		public static readonly String KEY_TITLE_VERSION_212 = "2.1.2";

		public TagBleV212() : base() 
		{
		}

		public override bool Equals(object o)
		{
			if (o == null)
				return (false);
			if (!o.GetType().Equals(typeof(TagBleV212)) && !o.GetType().Equals(typeof(TagBle)))
				return (false);
			if (o is TagBleV212)
				return (ObjectEquality.ObjectEquals(this, o));
			else if (o is TagBle)
				return (base.Equals(o));
			return (false);
		}

		public override int GetHashCode()
		{
			// Combines info, title and the re-serialized JSON with multipliers 15 and 2; a null
			// info or title throws.
			return ((15*2 + this.info.GetHashCode())*2 + this.title.GetHashCode())*2 + this.toJson().GetHashCode();
		}
	}
}
