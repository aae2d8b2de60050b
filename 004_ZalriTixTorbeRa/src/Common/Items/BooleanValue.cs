/*
 * Value descriptor with type key "bool" whose enumeration is preset to true, then false;
 * setDefaultValue stores the boxed bool.
 */
using JalnotorSoftwareCommon.Tools;

namespace ZalriTix.TorbeRa.Common.Items
{
    public class BooleanValue : ObjectValue
    {
        private const string KEY_TYPE = "bool";
        public BooleanValue()
        {
            this.type = KEY_TYPE;
            this.enumeration.Add(true);
            this.enumeration.Add(false);
        }

        public void setDefaultValue(bool _bValue)
        {
            this.default_value = _bValue;
        }
    }
}
