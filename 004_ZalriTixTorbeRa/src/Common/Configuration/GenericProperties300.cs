/*
 * Adds three JsonField settings, BattVoltSR, NfcFastConnectTime and NfcFastConnectEnable, to the
 * ones inherited from GenericProperties, and overrides Equals to delegate to
 * ObjectEquality.ObjectEquals and GetHashCode to mix the base hash with the inherited and added
 * properties.
 */
#region USING_DIRECTIVES
using System;
using System.Text.Json.Serialization;

using JalnotorSoftwareCommon.Tools.Equality;

using ZalriTix.TorbeRa.Common.Json;

#endregion

namespace ZalriTix.TorbeRa.Common.Configuration
{
    public class GenericProperties300 : GenericProperties
    {
        #region PROPERTIES

        public JsonField BattVoltSR { get; set; }
        public JsonField NfcFastConnectTime { get; set; }
        public JsonField NfcFastConnectEnable { get; set; }
        
        

        #endregion

        #region CONSTRUCTORS

        public GenericProperties300() : base()
        {
        }

        #endregion

        #region METHODS

        public override bool Equals(Object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        /// <summary>
        /// System.HashCode mixes values in the order they are added, so reordering these Add calls
        /// changes every result, and it is seeded per process, so these hashes must not be stored
        /// or compared across runs.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();

            hashCode.Add(base.GetHashCode());
            hashCode.Add(Name);
            hashCode.Add(EN);
            hashCode.Add(Power);
            hashCode.Add(Format);
            hashCode.Add(AdvRec);
            hashCode.Add(EvtRec);
            hashCode.Add(NbITFrames);
            hashCode.Add(UUID);
            hashCode.Add(Major);
            hashCode.Add(Minor);
            hashCode.Add(NID);
            hashCode.Add(BID);
            hashCode.Add(LogEN);
            hashCode.Add(LogRec);
            hashCode.Add(AccThresh);
            hashCode.Add(PirSenseLvl);
            hashCode.Add(MagLat);
            hashCode.Add(MovLat);
            hashCode.Add(MfrData);
            hashCode.Add(MfrID);
            hashCode.Add(BattVoltSR);
            hashCode.Add(NfcFastConnectTime);
            hashCode.Add(NfcFastConnectEnable);

            return hashCode.ToHashCode();
        }

        #endregion
    }  
}
