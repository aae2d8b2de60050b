/*
 * Groups twenty configuration properties, each a JsonField with its own minimum, maximum, items,
 * init and value, into one object. Equality is delegated to ObjectEquality.ObjectEquals, and
 * GetHashCode folds the hash of every property, in declaration order, into one HashCode.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;
using System;

namespace ZalriTix.TorbeRa.Common.Configuration
{
    public class GenericProperties
    {
        /// <summary>
        /// No constructor sets these, so every property stays null until it is assigned.
        /// </summary>
        public ZalriTix.TorbeRa.Common.Json.JsonField  Name { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  EN { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  Power { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  Format { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  AdvRec { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  EvtRec { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  NbITFrames { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  UUID { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  Major { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  Minor { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  NID { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  BID { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  LogEN { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  LogRec { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  AccThresh { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  PirSenseLvl { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  MagLat { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  MovLat { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  MfrData { get; set; }
        public ZalriTix.TorbeRa.Common.Json.JsonField  MfrID { get; set; }

        

        public override bool Equals(object? o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // HashCode.Add is used instead of HashCode.Combine because Combine takes at most eight
            // values and there are twenty here; Add also accepts a null property.
            HashCode hash = new HashCode();
            // Each property's JsonField.GetHashCode is mixed in, and the sequence of these Add
            // calls affects the final value.
            hash.Add(this.Name);
            hash.Add(this.EN);
            hash.Add(this.Power);
            hash.Add(this.Format);
            hash.Add(this.AdvRec);
            hash.Add(this.EvtRec);
            hash.Add(this.NbITFrames);
            hash.Add(this.UUID);
            hash.Add(this.Major);
            hash.Add(this.Minor);
            hash.Add(this.NID);
            hash.Add(this.BID);
            hash.Add(this.LogEN);
            hash.Add(this.LogRec);
            hash.Add(this.AccThresh);
            hash.Add(this.PirSenseLvl);
            hash.Add(this.MagLat);
            hash.Add(this.MovLat);
            hash.Add(this.MfrData);
            hash.Add(this.MfrID);
            return hash.ToHashCode();
        }
    }
}
