/*
 * Tag reading with an integer counter and level; the copy constructor copies the TagBase data
 * through base(t) and then both integers.
 */
namespace ZalriTix.TorbeRa.Common.Data
{
    public class TagMagnetic : TagBase
    {
        public int counter;
        public int level;

        public TagMagnetic() : base()
        {

        }

        public TagMagnetic(int count, int lev) : base()
        {
            counter = count;
            level = lev;
        }

        // copy
        public TagMagnetic(TagMagnetic t) : base(t)
        {
            counter = t.counter;
            level = t.level;
        }
    }
}
