using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Nfc
{
    /// <summary>
    /// A piece of tag memory that parses its hexadecimal text into named results.
    /// </summary>
    public interface IParsableObject
    {
        bool parse(string buffer);
        List<ParsableResult> getResults();
    }
}
