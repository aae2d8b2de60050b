/*
 * Adds no fields or parsing: reading, writing and type detection all come from TagWleValuesV005.
 * Only equality and hashing are replaced, so instances match only their own exact type.
 */
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    /// <summary>
    /// Class TagWleValuesV006
    /// </summary>
    public class TagWleValuesV006 : TagWleValuesV005
    {
        public TagWleValuesV006() : base()
        {
            
        }        
        public override bool Equals(object? o)
        {
            if (o == null)
                return false;

            if (!o.GetType().Equals(typeof(TagWleValuesV006)))
                return false;

            return ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // Adds 135 (15 + 15 * 8) to the toJson text hash.
            int aux = 15 + (15 * 8) + toJson().GetHashCode() ;
            return aux;
        }
    }
}
