/*
 * Adapts the 0.0.5 configuration to 0.0.6 by swapping version marker strings. fromJson rewrites
 * 0.0.6 markers to their 0.0.5 counterparts so the base checkType and parsers accept the text,
 * then stamps the 0.0.6 constant into firmware version and title. toJson rewrites the base output
 * the other way.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;
using System.Linq;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    public class TagWleConfigV006 : TagWleConfigV005
    {
        public TagWleConfigV006() : base() { }

        public override bool fromJson(string _json)
        {
            string json = _json;
            // Only one marker is swapped, the identification one first. Replace changes every
            // occurrence of it in the text.
            if (_json.Contains(TagWleFactory.KEY_VERSION_0_0_6_ID))
            {
                json = _json.Replace(TagWleFactory.KEY_VERSION_0_0_6_ID, TagWleFactory.KEY_VERSION_0_0_5_ID);
            }
            else if (_json.Contains(TagWleFactory.KEY_VERSION_0_0_6_SENSORS))
            {
                json = _json.Replace(TagWleFactory.KEY_VERSION_0_0_6_SENSORS, TagWleFactory.KEY_VERSION_0_0_5_SENSORS);
            }

            Boolean result = base.fromJson(json);

            // The kind is taken again from the rewritten text. An Unknown kind leaves firmware
            // version and title as the base parse left them.
            EnuTagType type = TagWleConfigV005.checkType(json);
            if (type.Equals(EnuTagType.Identification))
            {
                this.FirmwareVersion = TagWleFactory.KEY_VERSION_0_0_6_ID;
                this.title = TagWleFactory.KEY_VERSION_0_0_6_ID;
                return result;
            }
            else if (type.Equals(EnuTagType.Sensors))
            {
                this.FirmwareVersion = TagWleFactory.KEY_VERSION_0_0_6_SENSORS;
                this.title = TagWleFactory.KEY_VERSION_0_0_6_SENSORS;
            }
            return result;
        }




        public override string toJson()
        {
            string json = base.toJson();

            // Each branch also stamps the 0.0.6 constant into firmware version and title, so
            // serialising changes those fields.
            if (json.Contains(TagWleFactory.KEY_VERSION_0_0_5_ID))
            {
                json = json.Replace(TagWleFactory.KEY_VERSION_0_0_5_ID, TagWleFactory.KEY_VERSION_0_0_6_ID);
                this.FirmwareVersion = TagWleFactory.KEY_VERSION_0_0_6_ID;
                this.title = TagWleFactory.KEY_VERSION_0_0_6_ID;
            }
            else if (json.Contains(TagWleFactory.KEY_VERSION_0_0_5_SENSORS))
            {
                json = json.Replace(TagWleFactory.KEY_VERSION_0_0_5_SENSORS, TagWleFactory.KEY_VERSION_0_0_6_SENSORS);
                this.FirmwareVersion = TagWleFactory.KEY_VERSION_0_0_6_SENSORS;
                this.title = TagWleFactory.KEY_VERSION_0_0_6_SENSORS;
            }

            return json;
        }

        public override bool Equals(object o)
        {
            if (o == null) return false;
            // This is an exact type match, so a TagWleConfigV005 or any further subclass is never
            // equal here.
            if (!o.GetType().Equals(typeof(TagWleConfigV006))) return false;


            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // Note that toJson, called here, also resets firmware version and title, so it is
            // called first and every term uses the values held after that call.
            string json = this.toJson();
            // Since h + (2h + x) equals 3h + x, with firmware, title and text hashes f, t and j
            // the hash is 39 + f, then three times that plus t, then three times that plus j.
            int hash = 13 + (13 * 2 + this.firmwareVersion.GetHashCode());
            hash = hash + (hash * 2 + this.title.GetHashCode());
            hash = hash + (hash * 2 + json.GetHashCode());



            return hash;
        }


    





    }
}
