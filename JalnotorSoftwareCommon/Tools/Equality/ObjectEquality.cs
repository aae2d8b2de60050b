/*
 * Compares two objects by value through reflection. ObjectEquals settles identity, null and
 * runtime type first, then passes each public instance field and each readable, non-indexed public
 * property to ValueEquals. ValueEquals compares non-string sequences element by element through
 * ValueComparer, which calls back into ValueEquals, and otherwise uses the value's own Equals. A
 * nested object that is not a collection is therefore not compared field by field.
 */
using System.Collections;
using System.Linq;
using System.Reflection;

namespace JalnotorSoftwareCommon.Tools.Equality
{
    /// <summary>
    /// Value equality by reflection: same type, and every public field and readable public property
    /// equal (collections element by element, other values through their own Equals).
    /// </summary>
    public static class ObjectEquality
    {
        public static bool ObjectEquals(object a, object b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            // The types must match exactly, so a derived instance is never equal to a base
            // instance holding the same values.
            if (a is null || b is null || a.GetType() != b.GetType())
            {
                return false;
            }
            foreach (FieldInfo field in a.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!ValueEquals(field.GetValue(a), field.GetValue(b)))
                {
                    return false;
                }
            }
            foreach (PropertyInfo property in a.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers are skipped because GetValue without index arguments cannot read them.
                if (property.CanRead && property.GetIndexParameters().Length == 0
                    && !ValueEquals(property.GetValue(a), property.GetValue(b)))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool ValueEquals(object a, object b)
        {
            if (a is null || b is null)
            {
                return a is null && b is null;
            }
            // The sequence types may differ: a List holding 1, 2 equals an int array holding 1, 2.
            if (a is IEnumerable ea && b is IEnumerable eb && !(a is string))
            {
                return ea.Cast<object>().SequenceEqual(eb.Cast<object>(), new ValueComparer());
            }
            return a.Equals(b);
        }

        private class ValueComparer : System.Collections.Generic.IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) => ValueEquals(x, y);
            /// <summary>
            /// SequenceEqual compares only through Equals, and a constant hash agrees with any
            /// equality.
            /// </summary>
            public int GetHashCode(object obj) => 0;
        }
    }
}
