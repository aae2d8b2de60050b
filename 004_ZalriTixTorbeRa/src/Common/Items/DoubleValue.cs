/*
 * Value descriptor with type key "float", a double minimum, maximum and unit that start at 0, 0
 * and empty, and a typed default.
 */
using JalnotorSoftwareCommon.Tools;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Common.Items
{
    public class DoubleValue : ObjectValue
    {
        private const string KEY_TYPE = "float";
        public double minimum = 0;
        public double maximum = 0;
        public string unit = string.Empty;
        public DoubleValue()
        {
            this.type = KEY_TYPE;
        }

        public void setDefaultValue(double _dValue)
        {
            this.default_value = _dValue;
        }

        /// <summary>
        /// Replaces rather than extends the allowed values: each double is boxed into the
        /// enumeration, and the caller's list itself is not kept.
        /// </summary>
        public void setEnumerationValues(List<double> _liValues)
        {
            this.enumeration.Clear();
            foreach (var item in _liValues)
            {
                this.enumeration.Add(item);
            }
        }
    }
}
