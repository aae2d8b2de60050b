/*
 * Tag reading with an integer counter and level; its copy constructor takes a TagMagnetic source
 * and copies that reading's TagBase data, counter and level.
 */
namespace ZalriTix.TorbeRa.Common.Data
{
    public class TagMovement : TagBase
    {
        public int counter;
        public int level;

        public TagMovement() : base()
        {

        }

        public TagMovement(int count, int lev) : base()
        {
            counter = count;
            level = lev;
        }

        // copy
        public TagMovement(TagMagnetic t) : base(t)
        {
            counter = t.counter;
            level = t.level;
        }
    }
}
