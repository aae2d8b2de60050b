/*
 * Holds a localization result: an optional position and a list of raw data points, each naming a
 * provider with rssi, distance, aod and aoa readings. Every class here has a copy constructor.
 * JalnotorLocalizationData copies the point list and clones the position. JalnotorPosition clones
 * its GPS object, and JalnotorLocalizationItem clones its provider.
 */
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorLocalizationData
    {
        public JalnotorPosition? position { get; set; }
        /// <summary>
        /// The list starts empty, so a newly constructed object never has a null rawDataPoints.
        /// </summary>
        public List<JalnotorLocalizationItem> rawDataPoints { get; set; } = new List<JalnotorLocalizationItem>();

        public JalnotorLocalizationData() { }

        public JalnotorLocalizationData(JalnotorLocalizationData other)
        {
            if (other == null) throw new ArgumentNullException(nameof(other));


            if (other.rawDataPoints != null)
            {
                // Only the list is new; its items are the same JalnotorLocalizationItem instances
                // as in other. A null list in other leaves the empty list created by the
                // initializer.
                rawDataPoints = new List<JalnotorLocalizationItem>(other.rawDataPoints);
            }
            if (other.position != null)
            {
                position = new JalnotorPosition(other.position);
            }
        }
    }

    public class JalnotorPosition
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public string floor { get; set; }
        public JalnotorGpsObject? gpsCoords { get; set; }

        public JalnotorPosition() { }

        public JalnotorPosition(JalnotorPosition other)
        {
            X = other.X;
            Y = other.Y;
            Z = other.Z;
            floor = other.floor;
            if (other.gpsCoords != null)
            {
                // The cloned GPS object still shares its coordinate JalnotorDataObject instances
                // with the source.
                gpsCoords = new JalnotorGpsObject(other.gpsCoords);
            }
        }
    }


    public class JalnotorLocalizationItem
    {
        public JalnotorProvider provider { get; set; }
        public int rssi { get; set; }
        public int distance { get; set; }
        public int aod { get; set; }
        public int aoa { get; set; }

        public JalnotorLocalizationItem() { }

        public JalnotorLocalizationItem(JalnotorLocalizationItem other)
        {
            rssi = other.rssi;
            distance = other.distance;
            aod = other.aod;
            aoa = other.aoa;

            if (other.provider != null)
            {
                provider = new JalnotorProvider(other.provider);
            }
        }
    }
}
