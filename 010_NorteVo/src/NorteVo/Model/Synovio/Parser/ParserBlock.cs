/*
 * Describes one payload layout as an ordered list of ParserItem blocks and reports how many data
 * bytes it covers.
 */
using System.Collections.Generic;

namespace NorteVo.Model.Synovio.Parser
{

	public class ParserBlock
	{
		public string parserName = string.Empty;
		public List<ParserItem> Items { get; set; } = new List<ParserItem>();

		#region Constructor
		public ParserBlock()
		{
		}
		#endregion

		#region GetDataLength
		public uint GetDataLength()
		{
			uint dataLength = 0;
			foreach (var item in Items)
			{
				// Ignore Struct Descriptor
				if (item.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_TYPE) || 
                    item.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_LENGTH))
                    continue;

				// Sensor type and length blocks are skipped, so with blocks of 1, 1, 2 and 2 bytes
				// where the first two are those descriptors, the result is 4.
				dataLength += (uint)item.blockSize;
			}

			return dataLength;
		}
		#endregion
	}
}
