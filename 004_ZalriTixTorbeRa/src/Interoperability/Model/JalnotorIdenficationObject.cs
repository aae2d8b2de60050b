/*
 * Holds the identifiers a device can expose and derives from them which identification formats it
 * carries. format has a protected setter and is recomputed only by ComputeFormat. Merge and the
 * copy constructor run ComputeFormat after copying every field, so a format copied from the source
 * is always replaced by one derived from the copied fields. Setting a property directly does not
 * update format until ComputeFormat is called.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorIdenficationObject
    {
        public SensorFormats format { get; protected set; }
        public string? macaddress { get; set; }
        public string? localname { get; set; }
        public string? uuid { get; set; }
        public string? major { get; set; }
        public string? minor { get; set; }
        public string? nid { get; set; }
        public string? bid { get; set; }
        public string? manufacturerId { get; set; }
        public uint nodeAddress { get; set; } = 0;
        public string? deveui { get; set; }
        public string? hardwareVersion { get; set; }
        public string? firmwareVersion { get; set; }

        public JalnotorIdenficationObject() { }

        public JalnotorIdenficationObject(JalnotorIdenficationObject o)
        {
            Merge(o);
        }

        public void Merge(JalnotorIdenficationObject o)
        {
            format = o.format;
            macaddress = o.macaddress;
            localname = o.localname;
            uuid = o.uuid;
            major = o.major;
            minor = o.minor;
            nid = o.nid;
            bid = o.bid;
            manufacturerId = o.manufacturerId;
            nodeAddress = o.nodeAddress;
            deveui = o.deveui;
            hardwareVersion = o.hardwareVersion;
            firmwareVersion = o.firmwareVersion;
            ComputeFormat();
        }

        /// <summary>
        /// Starts from Unknown and ORs in one flag for each group of set fields. For example, nid,
        /// uuid and localname all set give Eddystone | iBeacon | Id, while no identifiers at all
        /// leave Unknown. macaddress, hardwareVersion and firmwareVersion play no part.
        /// </summary>
        public void ComputeFormat()
        {
            format = SensorFormats.Unknown;
            if (nid != null || bid != null)
            {
                format |= SensorFormats.Eddystone;
            }
            if (uuid != null || major != null || minor != null)
            {
                format |= SensorFormats.iBeacon;
            }
            if (localname != null || manufacturerId != null)
            {
                format |= SensorFormats.Id;
            }
            if (nodeAddress != 0 || deveui != null)
            {
                format |= SensorFormats.None;
            }
        }

        #region equality
        public override bool Equals(object? o)
        {
            return (ObjectEquality.ObjectEquals(this, o));
        }

        /// <summary>
        /// Thirteen members, format included, are added one at a time because HashCode.Combine
        /// takes at most eight.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(format);
            hash.Add(macaddress);
            hash.Add(localname);
            hash.Add(uuid);
            hash.Add(major);
            hash.Add(minor);
            hash.Add(nid);
            hash.Add(bid);
            hash.Add(manufacturerId);
            hash.Add(nodeAddress);
            hash.Add(deveui);
            hash.Add(hardwareVersion);
            hash.Add(firmwareVersion);
            return hash.ToHashCode();
        }
        #endregion
    }
}
