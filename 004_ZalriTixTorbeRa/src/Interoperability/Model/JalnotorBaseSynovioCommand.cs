/*
 * Pairs a command identifier, held as a property object, with its raw response text. Comparison
 * goes through ObjectEquality, and the hash combines both members.
 */
using JalnotorSoftwareCommon.Tools.Equality;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    /// <summary>
    /// Synovio command with an identifier and the raw response text.
    /// </summary>
    public class JalnotorBaseSynovioCommand
    {
        #region Name Id

        public JalnotorPropertyObject? CommandId { get; set; } = null;
        public string? Response { get; set; } = null;

        public override bool Equals(object? o)
        {
            return (ObjectEquality.ObjectEquals(this, o));
        }

        public override int GetHashCode()
        {
            // CommandId contributes the content hash of JalnotorPropertyObject. A null CommandId
            // or Response hashes as zero.
            return System.HashCode.Combine(CommandId, Response);
        }
        #endregion
    }
}
