/*
 * Pairs a value with a validity flag. When the source has a value, the copy constructor gives the
 * copy its own JalnotorDataObject, so the two do not share it.
 */
namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorIntegrityObject
    {
        /** 
        * valeur du CRC
        */
        public JalnotorDataObject value { get; set; } = null;

        /** 
        * Indique si l'integrité est valide, vrai ou faux
        */
        public bool integrity { get; set; }

        public JalnotorIntegrityObject() { }

        public JalnotorIntegrityObject(JalnotorIntegrityObject o)
        {
            if (o.value != null)
            {
                value = new(o.value);
            }
            integrity = o.integrity;
        }
    }
}
