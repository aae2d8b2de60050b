/*
 * Holds one custom frame as a frame-type property plus a buffer string, compared through
 * ObjectEquality and hashed from both values.
 */
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorBaseCustomFrame
    {
        public JalnotorPropertyObject BleFrameType { get; set; }
        public string Buffer { get; set; }

        public override bool Equals(object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(BleFrameType, Buffer);
        }
    }
}
