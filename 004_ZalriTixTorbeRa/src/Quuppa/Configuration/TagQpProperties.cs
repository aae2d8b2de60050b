/*
 * Groups six tag settings as public value holders created with each instance: strings for name,
 * macaddr and accthresh, and integers for the rest.
 */
using ZalriTix.TorbeRa.Common.Items;

namespace ZalriTix.TorbeRa.Quuppa.Configuration
{
    public class TagQpProperties
    {
        #region Fields

        public StringValue name = new StringValue();
        public IntegerValue enable = new IntegerValue();
        public StringValue macaddr = new StringValue();
        public IntegerValue accEN = new IntegerValue();
        public StringValue accthresh = new StringValue();
        public IntegerValue storageLS = new IntegerValue();

        #endregion Fields
    }
}
