using ZalriTix.TorbeRa.CustomFrames.Identifiants;

namespace ZalriTix.TorbeRa.CustomFrames.Interface
{
    /// <summary>
    /// A custom-frame code table: the label and next table of one byte value.
    /// </summary>
    public interface ICustomFrame
    {
        IDFcCommonInfo get(int value);
    }
}
