/*
 * Tag reading that adds a single analog measurement to the TagBase data, either set directly or
 * copied from another reading.
 */
namespace ZalriTix.TorbeRa.Common.Data
{
    public class TagAnalogInput : TagBase
    {
        public double analog_measurement_mv;

        public TagAnalogInput() : base()
        {

        }

        public TagAnalogInput(double ana) : base()
        {
            analog_measurement_mv = ana;
        }

        // copy
        public TagAnalogInput(TagAnalogInput t) : base(t)
        {
            analog_measurement_mv = t.analog_measurement_mv;
        }
    }
}
