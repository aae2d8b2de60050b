/*
 * Base for typed value descriptors: a type key string set by the subclass constructors, an untyped
 * default value and a list of allowed values.
 */
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Common.Items
{
    public class ObjectValue
    {
        protected Type objectType;
        public string type = string.Empty;
        public object default_value;
        public IList<object> enumeration = new List<object>();

        public ObjectValue()
        {
        }

        public Type getType()
        {
            return this.objectType;
        }
    }
}
