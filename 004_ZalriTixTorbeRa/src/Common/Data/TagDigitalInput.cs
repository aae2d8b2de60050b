/*
 * Tag reading with an integer counter and level, which can also be built from a TagMagnetic by
 * copying its TagBase data, counter and level.
 */
namespace ZalriTix.TorbeRa.Common.Data
{
    public class TagDigitalInput : TagBase
    {
        public int counter;
        public int level;

        public TagDigitalInput() : base()
        {

        }

        public TagDigitalInput(int count, int lev) : base()
        {
            counter = count;
            level = lev;
        }

        public TagDigitalInput(TagMagnetic t) : base(t)
        {
            counter = t.counter;
            level = t.level;
        }
    }
}
