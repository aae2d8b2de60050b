/*
 * Describes a Bluetooth advertising protocol configuration on top of the shared app protocol base.
 * It adds nullable settings such as TX channel, null payload count, transmit power and MAC address
 * type. The constructor sets format to BluetoothAdvertising after the base constructor has run.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorBleAppProtocole : JalnotorBaseAppProtocole
    {
        #region Sigfox

        public JalnotorPropertyObject? TxChannel { get; set; } = null;

        public JalnotorPropertyObject? NullPayloadNumber { get; set; } = null;

        public bool? IsBattVoltageInScanResp { get; set; } = null;

        public bool? EnableManufacturerData { get; set; } = null;

        public JalnotorPropertyObject? ProtocolTxPower { get; set; } = null;

        public JalnotorPropertyObject? MacAddressType { get; set; } = null;

        public override bool Equals(object? o)
        {
            return (ObjectEquality.ObjectEquals(this, o));
        }

        public override int GetHashCode()
        {
            // Mixes eight values: the base hash, format and the six local members. A change in any
            // of them changes the hash with high probability.
            HashCode hash = new HashCode();
            hash.Add(base.GetHashCode());
            hash.Add(format);
            hash.Add(TxChannel);
            hash.Add(NullPayloadNumber);
            hash.Add(IsBattVoltageInScanResp);
            hash.Add(EnableManufacturerData);
            hash.Add(ProtocolTxPower);
            hash.Add(MacAddressType);
            return hash.ToHashCode();
        }
        #endregion

        public JalnotorBleAppProtocole() : base()
        {
            format = ProtocolFormat.BluetoothAdvertising;
        }
    }
}
