/*
 * Holds the BLE password setting as an untyped object, with equality delegated to
 * ObjectEquality.ObjectEquals and a hash taken from that one property.
 */
#region USING_DIRECTIVES
using System;
using System.Text.Json.Serialization;

using JalnotorSoftwareCommon.Tools.Equality;

using ZalriTix.TorbeRa.Common.Json;

#endregion

namespace ZalriTix.TorbeRa.Common.Configuration
{
    public class Security
    {
        #region PROPERTIES

        public Object PasswordBLE { get; set; }

        #endregion

        #region METHODS

        public override bool Equals(Object o)
        {
            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // HashCode.Combine accepts a null PasswordBLE and still returns a hash.
            return HashCode.Combine(PasswordBLE);
        }

        #endregion
    }
}
