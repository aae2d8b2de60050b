/*
 * Gives V09 settings value equality. Two objects are equal only when both are exactly
 * TagBleValuesV100 and all sixteen compared fields match. The hash mixes the same sixteen fields,
 * so equal objects hash alike.
 */
namespace ZalriTix.TorbeRa.Bluetooth.Configuration {
    public class TagBleValuesV100 : TagBleValuesV09 {

        public TagBleValuesV100() : base() {
        }


        /// <summary>
        /// Because of the exact-type test, an instance of a further subclass never equals a
        /// TagBleValuesV100, even with identical fields. The stored layout in type is also
        /// compared, so two objects loaded from the same text can differ once one has a different
        /// layout set by toJson(targetType).
        /// </summary>
        public override bool Equals(object o) {
            if(o == null) {
                return false;
            }

            if (!o.GetType().Equals(typeof(TagBleValuesV100))) return false;
            TagBleValuesV100 temp = o as TagBleValuesV100;

            if (!temp.acceleartionThreshold.Equals(this.acceleartionThreshold)) return false;
            if (!temp.advertising_interval.Equals(this.advertising_interval)) return false;
            if (!temp.bid.Equals(this.bid)) return false;
            if (!temp.d_advertising_interval.Equals(this.d_advertising_interval)) return false;
            if (!temp.enable.Equals(this.enable)) return false;
            if (!temp.format.Equals(this.format)) return false;
            if (!temp.log_enable.Equals(this.log_enable)) return false;
            if (!temp.log_interval.Equals(this.log_interval)) return false;
            if (!temp.major.Equals(this.major)) return false;
            if (!temp.majorminor.Equals(this.majorminor)) return false;
            if (!temp.minor.Equals(this.minor)) return false;
            if (!temp.name.Equals(this.name)) return false;
            if (!temp.nid.Equals(this.nid)) return false;
            if (!temp.power.Equals(this.power)) return false;
            if (!temp.type.Equals(this.type)) return false;
            if (!temp.uuid.Equals(this.uuid)) return false;

            return true;
        }

        public override int GetHashCode() {

            // Each step multiplies the running total by 7 and adds the next field's hash, starting
            // from 13 * 7 = 91. If acceleartionThreshold hashes to 5, the first step gives 96, and
            // the next gives 96 * 7 plus the hash of advertising_interval.
            return
                (((((((((((((((13 * 7 + this.acceleartionThreshold.GetHashCode()) * 7 +
                this.advertising_interval.GetHashCode()) * 7 +
                this.bid.GetHashCode()) * 7 +
                this.d_advertising_interval.GetHashCode()) * 7 +
                this.enable.GetHashCode()) * 7 +
                this.format.GetHashCode()) * 7 +
                this.log_enable.GetHashCode()) * 7 +
                this.log_interval.GetHashCode()) * 7 +
                this.major.GetHashCode()) * 7 +
                this.majorminor.GetHashCode()) * 7 +
                this.minor.GetHashCode()) * 7 +
                this.name.GetHashCode()) * 7 +
                this.nid.GetHashCode()) * 7 +
                this.power.GetHashCode()) * 7 +
                this.type.GetHashCode()) * 7 +
                this.uuid.GetHashCode();
        }
    }
}
