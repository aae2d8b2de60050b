/*
 * Records a device's last RSSI, detection time and tag technology, and turns them into a score
 * relative to a given time.
 */
using ZalriTix.TorbeRa;
using System;
using System.Globalization;

namespace lanlaZa.Model.DataFlow
{
    public class ReliabilityInfo
    {
        public int LastRssi { get; }

        public DateTime LastSeen { get; }

        public JalnotorTagTechno Technology { get; }

        public ReliabilityInfo(string techno, int rssi, string timestamp)
        {
            // Enum.TryParse accepts a member name, case-sensitively, or a numeric string; anything
            // else throws ArgumentException.
            if (!Enum.TryParse(techno, out JalnotorTagTechno tech))
            {
                throw new ArgumentException("Could not parse technology " + techno, nameof(techno));
            }
            Technology = tech;

            // The timestamp must match this exact format in the invariant culture, which is the
            // format WrapScanDevicesBase writes; any other layout throws ArgumentException.
            if (!DateTime.TryParseExact(timestamp, "dd/MM/yyyy HH:mm:ss.fff", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
            {
                throw new ArgumentException("Could not parse timestamp " + timestamp, nameof(timestamp));
            }
            LastSeen = date;
            LastRssi = rssi;
        }

        public ReliabilityInfo(JalnotorTagTechno techno, int rssi, string timestamp)
        {
            Technology = techno;

            if (!DateTime.TryParseExact(timestamp, "dd/MM/yyyy HH:mm:ss.fff", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
            {
                throw new ArgumentException("Could not parse timestamp " + timestamp, nameof(timestamp));
            }
            LastSeen = date;
            LastRssi = rssi;
        }

        public int ComputeReliability(DateTime now)
        {
            // Multiplies RSSI by the whole elapsed seconds, truncated by the int cast. RSSI -60
            // seen 2.7 s before now gives -60 × 2 = -120, and anything under one second gives 0.
            return LastRssi * (int)(now - LastSeen).TotalSeconds;
        }
    }
}
