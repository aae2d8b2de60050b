/*
 * Value descriptor with type key "int", an integer minimum, maximum and unit, a typed default and
 * a typed list of allowed values.
 */
using JalnotorSoftwareCommon.Tools;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Common.Items
{
    public class IntegerValue : ObjectValue
    {
        private const string KEY_TYPE = "int";
        public int minimum = 0;
        public int maximum = 0;
        public string unit = string.Empty;
        public IntegerValue()
        {
            this.type = KEY_TYPE;
        }

        public void setDefaultValue(int _iValue)
        {
            this.default_value = _iValue;
        }

        /// <summary>
        /// Clears the enumeration first and then boxes each int into it in order; the caller's list
        /// itself is not kept.
        /// </summary>
        public void setEnumerationValues(List<int> _liValues)
        {
            this.enumeration.Clear();
            foreach (var item in _liValues)
            {
                this.enumeration.Add(item);
            }
        }
    }
}
