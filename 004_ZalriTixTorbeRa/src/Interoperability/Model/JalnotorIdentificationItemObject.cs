/*
 * Wraps one optional identification string, which can be set directly or through the constructor
 * that takes it.
 */
namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorIdentificationItemObject
    {
        public string? value { get; set; } = null;
        public JalnotorIdentificationItemObject()
        {
        }

        public JalnotorIdentificationItemObject(string? value)
        {
            this.value = value;
        }
    }
}
