/*
 * Carries one custom frame item as settable properties: an int value, description texts, a
 * last-item flag, a list of metadata strings and a compute key, with no logic of its own.
 */
using System.Collections.Generic;

using ZalriTix.TorbeRa.Interoperability.ParseCustomFrame.BlockData;

namespace ZalriTix.TorbeRa.CustomFrames.Syntax
{
    public class FrameCustomItem
	{         
        public int value { get; set; }

        public string description { get; set; }

        public bool isLastInformation { get; set; }

        public List<string> metadata { get; set; }

        public string userDescription { get; set; }

        public string computeKey { get; set; }
    }
}
