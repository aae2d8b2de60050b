/*
 * Version 1.0.3 of TagLora. The constructor runs after the base constructor and sets the title and
 * the firmware info key; equality, hashing and the text form all rely on TagLora.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;
using System;
using System.Configuration;
using System.Text.Json;

namespace ZalriTix.TorbeRa.Lora.Configuration
{
    public class TagLoraV103 : TagLora
    {
        protected const string KEY_TITLE_VERSION_103 = "1.0.3";

        public TagLoraV103() : base() {
            title = KEY_TITLE_VERSION_103;
            info = TagFactory.KEY_FIRM_LORA;
        }
        public override bool Equals(object? o)
        {
            if (o == null) { return false; }
            // The runtime type must be exactly TagLoraV103 or TagLora. Other versions and any
            // subclass of TagLoraV103 compare unequal.
            if (!(o.GetType().Equals(typeof(TagLoraV103))) && !(o.GetType().Equals(typeof(TagLora)))) { return false; }

            if (o is TagLoraV103)
            {
                return ObjectEquality.ObjectEquals(this, o);
            }
            else if (o is TagLora) 
            {
                return base.Equals(o);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
