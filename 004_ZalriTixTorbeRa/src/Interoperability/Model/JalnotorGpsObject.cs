/*
 * Holds a GPS fix with coordinates, altitude, speed, satellite count and fix flag, plus a copy
 * constructor.
 */
namespace ZalriTix.TorbeRa.Interoperability.Model
{
    /// <summary>
    /// GPS fix data. Coordinates carry their unit and bounds as JalnotorDataObject.
    /// </summary>
    public class JalnotorGpsObject
    {
        public JalnotorDataObject? longitude { get; set; } = null;
        public JalnotorDataObject? latitude { get; set; } = null;
        public JalnotorDataObject? altitude { get; set; } = null;
        public JalnotorDataObject? speed { get; set; } = null;
        public int? satelliteNumber { get; set; } = null;
        public bool? fix { get; set; } = null;

        public JalnotorGpsObject()
        {
        }

        /// <summary>
        /// Coordinate objects are assigned, not cloned, so the copy shares them with o. When a
        /// member of o is null, the field keeps its null default. satelliteNumber and fix are
        /// copied as values.
        /// </summary>
        public JalnotorGpsObject(JalnotorGpsObject o)
        {
            if (o.longitude != null)
            {
                longitude = o.longitude;
            }
            if (o.latitude != null)
            {
                latitude = o.latitude;
            }
            if (o.altitude != null)
            {
                altitude = o.altitude;
            }
            if (o.speed != null)
            {
                speed = o.speed;
            }
            satelliteNumber = o.satelliteNumber;
            fix = o.fix;
        }
    }
}
