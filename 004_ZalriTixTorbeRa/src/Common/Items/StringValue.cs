/*
 * Value descriptor with type key "str" and a string default.
 */
using JalnotorSoftwareCommon.Tools;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Common.Items
{
    public class StringValue : ObjectValue
    {
        private const string KEY_TYPE = "str";
        public StringValue()
        {
            this.type = KEY_TYPE;
        }

        public void setDefaultValue(string _strValue)
        {
            this.default_value = _strValue;
        }

        /// <summary>
        /// Clears the enumeration and refills it from the given strings in order; the caller's list
        /// itself is not kept.
        /// </summary>
        public void setEnumerationValues(List<string> _liValues)
        {
            this.enumeration.Clear();
            foreach (var item in _liValues)
            {
                this.enumeration.Add(item);
            }
        }
    }
}
