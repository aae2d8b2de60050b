/*
 * Holds one configurable field as untyped minimum, maximum, init and value plus an optional list
 * of items, with a copy constructor and equality delegated to ObjectEquality.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Common.Json
{

    public class JsonField
    {
        public object minimum { get; set; }
        public object maximum { get; set; }
        public List<object> items { get; set; }
        public object init { get; set; }
        public object value { get; set; }

        public JsonField()
        {

        }

        /// <summary>
        /// A null source leaves every member null. Scalars are shared by reference, and items gets
        /// a new list only when the source has at least one item, so an empty source list leaves
        /// items null. Any failure is rethrown wrapped in JsonPropertyException.
        /// </summary>
        public JsonField(JsonField field) 
        {
            if (field != null) 
            {
                try
                {
                    this.minimum = field.minimum;
                    this.maximum = field.maximum;
                    this.init = field.init;
                    this.value = field.value;
                    if (this.items != null)
                    {
                        this.items.Clear();
                    }
                    if (field.items != null && field.items.Count > 0)
                    {
                        this.items = new List<object>();
                        foreach (var item in field.items)
                        {
                            this.items.Add(item);
                        }
                    }
                }
                catch (Exception e) 
                {
                    throw new JsonPropertyException(e);
                }
            }
        }

        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // The items list enters the hash by reference, not by its contents.
            return HashCode.Combine(this.minimum, this.maximum, this.items, this.init, this.value);
        }
    }
}
