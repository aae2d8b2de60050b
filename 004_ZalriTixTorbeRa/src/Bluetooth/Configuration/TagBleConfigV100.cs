using System;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration
{
    /// <summary>
    /// Class for TagBle1 object.
    /// </summary>
    public class TagBleConfigV100 : TagBleConfigV09
    {
        /// <summary>
        /// Version 1.0.0 sign for JSON format
        /// </summary>
        protected const string KEY_TITLE_VERSION_100 = "v1.0.0";

        /// <summary>
        /// Class constructor
        /// </summary>
        public TagBleConfigV100()
        {
            title = KEY_TITLE_VERSION_100;
        }

        /// <summary>
        /// Method for returning class object as JSON string.
        /// </summary>
        /// <returns></returns>
        public override string toJson()
        {
            // The base JSON is built first and then every occurrence of the base version sign in
            // that text, including any inside field values, is replaced with the 1.0.0 sign.
            string json = base.toJson();
            // The title is set only after serialising, so the returned string comes from the base
            // output; the field matters for later Equals and GetHashCode calls.
            title = KEY_TITLE_VERSION_100;
            return json.Replace(KEY_TITLE_VERSION, KEY_TITLE_VERSION_100);
        }

        /// <summary>
        /// Method for checking equality between two objects.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public override bool Equals(object o)
        {
            if (o == null)
            {
                return false;
            }

            // This is an exact type match, so an instance of any subclass is never equal to this
            // one.
            if (!o.GetType().Equals(typeof(TagBleConfigV100)))
            {
                return false;
            }

            TagBleConfigV100 o1 = o as TagBleConfigV100;

            if (!o1.FirmwareVersion.Equals(this.firmwareVersion))
            {
                return false;
            }

            if (!o1.Title.Equals(this.title))
            {
                return false;
            }

            // Two objects count as equal only if their whole serialised text matches, attribute
            // order included.
            if (!this.toJson().Equals(o1.toJson()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Overrides default method for returning hash code value.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The seed is 13 * 7 = 91; each further part is added and then the total is multiplied
            // by 7 again.
            int hash = ((((13 * 7) + this.firmwareVersion.GetHashCode()) * 7) + this.title.GetHashCode()) * 7 + this.toJson().GetHashCode();

            return hash;
        }
    }
}
