/*
 * Describes a LoRa protocol configuration on the app protocol base. It holds LoRaAppEUI,
 * LoRaAppKey, LoRaClass, LoRaDrMode, LoRaTxAck, GPSRequestOnly and transmit power as property
 * objects. The constructor sets format to LoRa after the base constructor runs.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorLoRaAppProtocole : JalnotorBaseAppProtocole
    {
        #region Lora

        public JalnotorPropertyObject? LoRaAppEUI { get; set; } = null;

        public JalnotorPropertyObject? LoRaAppKey { get; set; } = null;

        public JalnotorPropertyObject? LoRaClass { get; set; } = null;

        public JalnotorPropertyObject? LoRaDrMode { get; set; } = null;

        public JalnotorPropertyObject? LoRaTxAck { get; set; } = null;

        public JalnotorPropertyObject? GPSRequestOnly { get; set; } = null;

        public JalnotorPropertyObject? ProtocolTxPower { get; set; } = null;

        public override bool Equals(object? o)
        {
            return (ObjectEquality.ObjectEquals(this, o));
        }

        public override int GetHashCode()
        {
            // Mixes nine values: the base hash, format and the seven LoRa members. They are added
            // one by one because HashCode.Combine accepts at most eight.
            HashCode hash = new HashCode();
            hash.Add(base.GetHashCode());
            hash.Add(format);
            hash.Add(LoRaAppEUI);
            hash.Add(LoRaAppKey);
            hash.Add(LoRaClass);
            hash.Add(LoRaDrMode);
            hash.Add(LoRaTxAck);
            hash.Add(GPSRequestOnly);
            hash.Add(ProtocolTxPower);
            return hash.ToHashCode();
        }
        #endregion

        public JalnotorLoRaAppProtocole() : base()
        {
            format = ProtocolFormat.LoRa;
        }
    }
}
