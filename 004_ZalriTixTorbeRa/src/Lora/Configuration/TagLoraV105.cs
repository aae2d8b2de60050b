/*
 * Version 1.0.5 of TagLora. The constructor runs after the base constructor and sets the title and
 * the firmware info key; equality, hashing and the text form all rely on TagLora.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;
using System;
using System.Configuration;
using System.Text.Json;

namespace ZalriTix.TorbeRa.Lora.Configuration
{
    public class TagLoraV105 : TagLora
    {
        /// <summary>
        /// Public static readonly rather than a protected const, so code outside the hierarchy can
        /// read this version string.
        /// </summary>
        public static readonly string KEY_TITLE_VERSION_105 = "1.0.5";

        public TagLoraV105() : base() {
            title = KEY_TITLE_VERSION_105;
            info = TagFactory.KEY_FIRM_LORA;
        }
        public override bool Equals(object? o)
        {
            if (o == null) { return false; }
            // The runtime type must be exactly TagLoraV105 or TagLora. Other versions and any
            // subclass compare unequal.
            if (!(o.GetType().Equals(typeof(TagLoraV105))) && !(o.GetType().Equals(typeof(TagLora)))) { return false; }

            if (o is TagLoraV105)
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
