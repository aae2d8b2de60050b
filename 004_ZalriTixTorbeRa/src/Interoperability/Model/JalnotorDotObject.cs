/*
 * Holds optional mov, brake, rssi and activator id values. The copy constructor copies all four
 * members and does not null-check its source.
 */
namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorDotObject
    {
        public bool? mov { get; set; } = null;
        public bool? brake { get; set; } = null;
        public uint? rssi { get; set; } = null;
        public string? idActivator { get; set; } = null;

        public JalnotorDotObject()
        {
        }

        public JalnotorDotObject(JalnotorDotObject o)
        {
            mov = o.mov;
            brake = o.brake;
            rssi = o.rssi;
            idActivator = o.idActivator;
        }
    }
}
