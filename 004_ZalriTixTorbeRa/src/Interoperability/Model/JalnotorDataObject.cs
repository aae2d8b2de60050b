/*
 * A numeric value with its unit and bounds, copyable member by member.
 */
namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorDataObject
    {
        public double value { get; set; }
        public string unit { get; set; }
        public double minimum { get; set; }
        public double maximum { get; set; }

        public JalnotorDataObject()
        {
        }

        public JalnotorDataObject(JalnotorDataObject o)
        {
            value = o.value;
            unit = o.unit;
            minimum = o.minimum;
            maximum = o.maximum;
        }

        public override string ToString()
        {
            // Value and unit are joined with no space, and the number is formatted in the current
            // culture. For example, 3.3 and "V" give "3.3V". Minimum and maximum are not shown.
            return $"{value}{unit}";
        }
    }
}
