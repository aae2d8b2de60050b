/*
 * Pairs toJson, which returns a string, with fromJson, which returns a bool.
 */
namespace JalnotorSoftwareCommon.Interfaces
{
    public interface IJson
    {
        string toJson();
        bool fromJson(string json);
    }
}
