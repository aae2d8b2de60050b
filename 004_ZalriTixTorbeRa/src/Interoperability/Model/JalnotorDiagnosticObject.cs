/*
 * Collects optional device health readings such as battery, transmit power, frame and reboot
 * counts, timers and temperature. The copy constructor copies every member and gives
 * batteryVoltage its own JalnotorDataObject, so the copy does not share it. The other members are
 * nullable value types and are copied by value. Equals goes through ObjectEquality, and
 * GetHashCode mixes all thirteen members.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using System;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorDiagnosticObject
    {
        /// <summary>
        /// Carries its unit and bounds along with the value. It is the only reference-typed member,
        /// so it is the only one that needs a copy of its own.
        /// </summary>
        public JalnotorDataObject? batteryVoltage { get; set; } = null;

        public double? batteryPercent { get; set; } = null;

        public double? txPower0m { get; set; } = null;

        public double? txPower1m { get; set; } = null;

        public double? txPowerRaw { get; set; } = null;
        public uint? frameCount { get; set; } = null;

        //Retourne le temps écoulé depuis l’initialisation de l’a nchor en ms
        public double? timeSinceBoot { get; set; } = null;

        //Correspond a la version Synovio
        public int? sratchpadSequenceNumber { get; set; } = null;

        //Correspond au temps actif de l’anchor (en s)
        public double? dtmTimer { get; set; } = null;

        public uint? rebootCount { get; set; } = null;

        public uint? batteryResistance { get; set; } = null;

        public double? ucTemperature { get; set; } = null;

        public bool? securedConnection { get; set; } = null;

        public JalnotorDiagnosticObject() { }

        /// <summary>
        /// other is read without a null check, so a null argument throws NullReferenceException at
        /// its first member.
        /// </summary>
        public JalnotorDiagnosticObject(JalnotorDiagnosticObject other)
        {
            // A null batteryVoltage leaves the field at its null default.
            if (other.batteryVoltage != null)
            {
                batteryVoltage = new(other.batteryVoltage);
            }
            batteryPercent = other.batteryPercent;
            txPower0m = other.txPower0m;
            txPower1m = other.txPower1m;
            txPowerRaw = other.txPowerRaw;
            frameCount = other.frameCount;
            timeSinceBoot = other.timeSinceBoot;
            sratchpadSequenceNumber = other.sratchpadSequenceNumber;
            dtmTimer = other.dtmTimer;
            rebootCount = other.rebootCount;
            batteryResistance = other.batteryResistance;
            ucTemperature = other.ucTemperature;
            securedConnection = other.securedConnection;
        }

        public override bool Equals(object? o)
        {
            return (ObjectEquality.ObjectEquals(this, o));
        }

        /// <summary>
        /// Every member is hashed. batteryVoltage hashes by reference because JalnotorDataObject
        /// does not override GetHashCode.
        /// </summary>
        public override int GetHashCode()
        {
            // Thirteen members exceed the eight arguments of HashCode.Combine, so they are added
            // one at a time.
            HashCode hash = new HashCode();
            hash.Add(batteryVoltage);
            hash.Add(batteryPercent);
            hash.Add(txPower0m);
            hash.Add(txPower1m);
            hash.Add(txPowerRaw);
            hash.Add(frameCount);
            hash.Add(timeSinceBoot);
            hash.Add(sratchpadSequenceNumber);
            hash.Add(dtmTimer);
            hash.Add(rebootCount);
            hash.Add(batteryResistance);
            hash.Add(ucTemperature);
            hash.Add(securedConnection);
            return hash.ToHashCode();
        }
    }
}
