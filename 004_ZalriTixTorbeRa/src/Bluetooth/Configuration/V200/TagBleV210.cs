/*
 * A TagBleBase200 type whose Equals accepts only an exact TagBleV210 or an exact TagBle, and whose
 * hash mixes info, title and the full JSON text.
 */
using System;
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.V200
{
	public class TagBleV210 : TagBleBase200
	{
		public static readonly String KEY_TITLE_VERSION_210 = "2.1.0";

		public TagBleV210() : base() 
		{
		}

		public override bool Equals(object o)
		{
			if (o == null)
				return (false);
			if (!o.GetType().Equals(typeof(TagBleV210)) && !o.GetType().Equals(typeof(TagBle)))
				return (false);
			if (o is TagBleV210)
				return (ObjectEquality.ObjectEquals(this, o));
			else if (o is TagBle)
				return (base.Equals(o));
			return (false);
		}

		public override int GetHashCode()
		{
			// toJson runs on every call, so the hash changes whenever any serialized field
			// changes; a null info or title throws.
			return ((16*4 + this.info.GetHashCode())*4 + this.title.GetHashCode())*7 + this.toJson().GetHashCode();
		}
	}
}
