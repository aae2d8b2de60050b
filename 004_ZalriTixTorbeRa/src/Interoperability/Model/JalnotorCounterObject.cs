/*
 * Holds a counter and a level flag, each with optional info text, plus a copy constructor that
 * copies member by member.
 */
namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorCounterObject
    {
        public uint counter { get; set; }
        public string? infoCounter { get; set; } = null;

        public bool level { get; set; }
        public string? infoLevel { get; set; } = null;

        public JalnotorCounterObject()
        {
        }

        public JalnotorCounterObject(JalnotorCounterObject o)
        {
            counter = o.counter;
            infoCounter = o.infoCounter;
            level = o.level;
            infoLevel = o.infoLevel;
        }

        public override string ToString()
        {
            // For level true and counter 5 this gives "level: True, count: 5"; the info texts are
            // left out.
            return $"level: {level}, count: {counter}";
        }
    }
}
