/*
 * Temperature reading that adds an integer humidity; each single-value constructor leaves the
 * other value at 0.
 */
namespace ZalriTix.TorbeRa.Common.Data
{
    public class TagHumidityTemperature : TagTemperature
    {
        public int humidity;

        public TagHumidityTemperature() : base()
        {
        }

        public TagHumidityTemperature(double temp) : base()
        {
            this.temperature = temp;
        }


        public TagHumidityTemperature(int rh) : base()
        {
            this.humidity = rh;
        }

        public TagHumidityTemperature(double temp, int rh) : base()
        {
            this.temperature = temp;
            this.humidity = rh;
        }

        // copy
        public TagHumidityTemperature(TagTemperature t) : base(t)
        {
        }

        /// <summary>
        /// Overload resolution picks this constructor for a TagHumidityTemperature argument and the
        /// TagTemperature one otherwise, where humidity stays 0; base(t) already copies the
        /// temperature.
        /// </summary>
        public TagHumidityTemperature(TagHumidityTemperature t) : base(t)
        {
            this.temperature = t.temperature;
            this.humidity = t.humidity;
        }
    }
}
