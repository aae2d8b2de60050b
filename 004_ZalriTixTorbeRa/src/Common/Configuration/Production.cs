#region USING_DIRECTIVES
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json.Serialization;

using JalnotorSoftwareCommon.Tools.Equality;

using ZalriTix.TorbeRa.Common.Json;


#endregion

namespace ZalriTix.TorbeRa.Common.Configuration
{
    /// <summary>
    /// Production data read from a tag. Every field is typed object, so the value keeps whatever
    /// runtime type the JSON reader or caller gave it and no conversion happens here.
    /// </summary>
    public class Production
    {
        #region PROPERTIES

        /// <summary>
        /// Serial Number
        /// </summary>
        public object SN { get; set; }

        /// <summary>
        /// Command Number
        /// </summary>
        public object CMD_N { get; set; }

        /// <summary>
        /// Date of Production
        /// </summary>
        public object Date { get; set; }

        /// <summary>
        /// LEDs available
        /// </summary>
        public object LED { get; set; }

        /// <summary>
        /// Buzzer available
        /// </summary>
        public object Buzz { get; set; }

        /// <summary>
        /// Hardware
        /// </summary>
        public object HW { get; set; }

        /// <summary>
        /// Processor
        /// </summary>
        public object PR { get; set; }

        /// <summary>
        /// NFC Password
        /// </summary>
        public object PWD { get; set; }

        #endregion

        #region CONSTRUCTORS

        public Production()
        {
        }

        /// <summary>
        /// Copy constructor for the Production class.
        /// Initializes a new instance of Production by copying values from an existing one.
        /// </summary>
        /// <param name="prod">The Production instance to copy from.</param>
        public Production(Production prod)
        {
            // Shallow copy: reference values are shared with the source object, not cloned. The
            // assignment order differs from the declaration order but makes no difference. A null
            // prod throws NullReferenceException here.
            SN = prod.SN;
            CMD_N = prod.CMD_N;
            Date = prod.Date;
            LED = prod.LED;
            HW = prod.HW;
            PR = prod.PR;
            PWD = prod.PWD;
            Buzz = prod.Buzz;
        }

        #endregion

        #region METHODS

        public override bool Equals(Object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // Uses the same eight fields that are declared above. Any new property must be added
            // both here and to the copy constructor.
            return HashCode.Combine(SN, CMD_N, Date, LED, Buzz, HW, PR, PWD);
        }

        #endregion
    }
}
