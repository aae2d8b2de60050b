/*
 * Adds nothing to TagBleConfigV07 and reuses its JSON reading and writing as they are.
 */
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration
{
    public class TagBleConfigV08 : TagBleConfigV07
    {
        public TagBleConfigV08()
            : base()
        {

        }
    }
}
