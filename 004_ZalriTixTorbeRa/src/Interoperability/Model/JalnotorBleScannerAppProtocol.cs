/*
 * Describes a Bluetooth scanner protocol configuration on the app protocol base. It holds two sets
 * of scan duration and period, filter settings with a MAC address whitelist, and a hold time after
 * an event. The constructor sets format to BluetoothScanner once the base constructor has run.
 * Each member joins the base hash in GetHashCode.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorBleScannerAppProtocol : JalnotorBaseAppProtocole
    {
        #region Sigfox
        public bool? ScanRequestOnly { get; set; } = null;

        public JalnotorPropertyObject? ScanDuration { get; set; } = null;

        public JalnotorPropertyObject? FilterType { get; set; } = null;

        public JalnotorPropertyObject? CinValue { get; set; } = null;

        public JalnotorPropertyObject? NumMacAddress { get; set; } = null;

        /// <summary>
        /// Whitelist entries are property objects. The list itself hashes by reference, so two
        /// lists with the same entries in different objects give different hashes.
        /// </summary>
        public List<JalnotorPropertyObject>? MacAddressWhiteList { get; set; } = null;

        public JalnotorPropertyObject? SecondFilter { get; set; } = null;

        public JalnotorPropertyObject? ScannerPeriodMs { get; set; } = null;

        public JalnotorPropertyObject? ScanDuration2 { get; set; } = null;

        public JalnotorPropertyObject? ScannerPeriodMs2 { get; set; } = null;

        public JalnotorPropertyObject? ScanHoldDurationAfterEvent { get; set; } = null;

        public override bool Equals(object? o)
        {
            return (ObjectEquality.ObjectEquals(this, o));
        }

        public override int GetHashCode()
        {
            // Thirteen values are mixed, more than the eight that HashCode.Combine accepts, so the
            // incremental Add form is used.
            HashCode hash = new HashCode();
            hash.Add(base.GetHashCode());
            hash.Add(format);
            hash.Add(ScanRequestOnly);
            hash.Add(ScanDuration);
            hash.Add(FilterType);
            hash.Add(CinValue);
            hash.Add(NumMacAddress);
            hash.Add(MacAddressWhiteList);
            hash.Add(SecondFilter);
            hash.Add(ScannerPeriodMs);
            hash.Add(ScanDuration2);
            hash.Add(ScannerPeriodMs2);
            hash.Add(ScanHoldDurationAfterEvent);
            return hash.ToHashCode();
        }
        #endregion

        public JalnotorBleScannerAppProtocol() : base()
        {
            format = ProtocolFormat.BluetoothScanner;
        }
    }
}
