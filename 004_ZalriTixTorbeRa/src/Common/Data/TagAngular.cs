/*
 * Tag reading with three double components x, y and z on top of TagBase; the copy constructor runs
 * the TagBase copy constructor first and then copies the three components.
 */
namespace ZalriTix.TorbeRa.Common.Data
{
    public class TagAngular : TagBase
    {
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }

        public TagAngular() : base()
        {

        }

        public TagAngular(double x, double y, double z) : base()
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        // copy
        public TagAngular(TagAngular t) : base(t)
        {
            this.x = t.x;
            this.y = t.y;
            this.z = t.z;
        }


    }
}
