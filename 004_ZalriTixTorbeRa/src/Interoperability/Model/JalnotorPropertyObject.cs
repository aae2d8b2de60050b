/*
 * Describes one setting: its type and user, untyped value, minimum, maximum and init values, and
 * an optional items list. Comparison goes through ObjectEquality.
 */
using JalnotorSoftwareCommon.Model.Users;
using JalnotorSoftwareCommon.Tools.Equality;
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorPropertyObject
    {
        public PropertyType type { get; set; }
        public object? value { get; set; } = null;
        public object? minimum { get; set; } = null;
        public object? maximum { get; set; } = null;
        public object? init { get; set; } = null;
        public List<object>? items { get; set; } = null;
        public EnuUserType user { get; set; }

        public override bool Equals(object? o)
        {
            return (ObjectEquality.ObjectEquals(this, o));
        }

        public override int GetHashCode()
        {
            // value, minimum, maximum and init use the GetHashCode of whatever object they hold.
            // items, being a List, adds only its reference hash.
            return HashCode.Combine(type, value, minimum, maximum, init, items, user);
        }

    }
}
