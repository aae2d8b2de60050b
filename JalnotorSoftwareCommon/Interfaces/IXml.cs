/*
 * Pairs serialize, which returns a string, with deserialize, which returns a bool.
 */
namespace JalnotorSoftwareCommon.Interfaces
{
    public interface IXml
    {
        string serialize();
        bool deserialize(string xml);
    }
}
