/*
 * Tag reading that adds one integer alert status to TagBase.
 */
namespace ZalriTix.TorbeRa.Common.Data
{
    public class TagDigitalOutput : TagBase
    {
        public int alert_status { get; set; }

        public TagDigitalOutput() : base()
        {
        }
    }
}
