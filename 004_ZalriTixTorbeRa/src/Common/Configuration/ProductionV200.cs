#region USING_DIRECTIVES
using System;
using System.Linq;
using System.Text.Json.Serialization;

using JalnotorSoftwareCommon.Tools.Equality;

using ZalriTix.TorbeRa.Common.Json;

#endregion

namespace ZalriTix.TorbeRa.Common.Configuration
{
    /// <summary>
    /// Production data that adds the EN12830_EN field.
    /// </summary>
    public class ProductionV200 : Production
    {
        #region PROPERTIES

        /// <summary>
        /// En12830 Certification available
        /// </summary>
        public Object EN12830_EN { get; set; }

        #endregion

        #region CONSTRUCTORS

        public ProductionV200() : base()
        {
        }

        /// <summary>
        /// Copy constructor for the ProductionV200 class.
        /// Initializes a new instance of ProductionV200 by copying values from an existing one.
        /// </summary>
        /// <param name="prod">The Production instance to copy from.</param>
        public ProductionV200(Production prod) : base(prod)
        {
        }

        /// <summary>
        /// Copy constructor for the ProductionV200 class.
        /// Initializes a new instance of ProductionV200 by copying values from an existing one.
        /// </summary>
        /// <param name="prod">The ProductionV200 instance to copy from.</param>
        public ProductionV200(ProductionV200 prod) : base(prod)
        {
            // Set only when the source is a ProductionV200. Passing a ProductionV200 typed as
            // Production picks the other overload, and this field is not copied.
            EN12830_EN = prod.EN12830_EN;
        }

        #endregion

        #region METHODS

        public override bool Equals(Object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();

            // The base hash already covers the eight inherited fields, and they are added again
            // below. Only EN12830_EN adds anything new.
            hashCode.Add(base.GetHashCode());
            hashCode.Add(SN);
            hashCode.Add(CMD_N);
            hashCode.Add(Date);
            hashCode.Add(LED);
            hashCode.Add(Buzz);
            hashCode.Add(HW);
            hashCode.Add(PR);
            hashCode.Add(PWD);
            hashCode.Add(EN12830_EN);

            return hashCode.ToHashCode();
        }

        #endregion
    }
}
