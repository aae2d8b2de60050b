/*
 * Tag reading that adds one double temperature to TagBase; TagHumidityTemperature builds on it and
 * reuses its copy constructor through base(t).
 */
namespace ZalriTix.TorbeRa.Common.Data
{
    public class TagTemperature : TagBase
    {
        public double temperature;

        public TagTemperature() : base()
        {

        }

        public TagTemperature(double temp) : base()
        {
            this.temperature = temp;
        }

        // copy
        public TagTemperature(TagTemperature t) : base(t)
        {
            temperature = t.temperature;
        }
    }
}
