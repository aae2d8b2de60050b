/*
 * Describes an emulated Bluetooth protocol configuration on the app protocol base. Its constructor
 * sets format to BluetoothEmulacted, and equality and hashing cover the emulation settings.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorBleEmulatedAppProtocol : JalnotorBaseAppProtocole
    {
        #region Sigfox

        public JalnotorPropertyObject? EnableBleEmulated { get; set; } = null;

        public JalnotorPropertyObject? PeriodBleEmulated { get; set; } = null;

        public List<JalnotorSensorProperty>? FormatBleEmulated { get; set; } = null;

        public JalnotorPropertyObject? ProtocolTxPower { get; set; } = null;

        public override bool Equals(object? o)
        {
            return (ObjectEquality.ObjectEquals(this, o));
        }

        public override int GetHashCode()
        {
            // Six values fit within the eight-argument limit of HashCode.Combine.
            // FormatBleEmulated is a list, so it adds its reference hash and not its entries.
            return HashCode.Combine(base.GetHashCode(), format, EnableBleEmulated, PeriodBleEmulated, FormatBleEmulated, ProtocolTxPower);
        }
        #endregion

        public JalnotorBleEmulatedAppProtocol() : base()
        {
            format = ProtocolFormat.BluetoothEmulacted;
        }
    }
}
