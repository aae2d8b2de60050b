using NorteVo.Model.Synovio.Parser;
using NorteVo.Model.Synovio.Payload.DataItems;
using NorteVo.Model.Synovio.Tools;
using System;
using System.Collections.Generic;

namespace NorteVo.Model.Synovio.Payload
{

    /// <summary>
    /// One parsed location payload, read as repeated records of node address followed by RSSI; each
    /// record becomes one entry in LocationResults.
    /// </summary>
    public class SynovioLocation
    {
        /// <summary>
        /// Datastore for location results. Each item in the list represents one location in a known area
        /// </summary>
        public List<SynovioLocationDataItem> LocationResults { get; } = new List<SynovioLocationDataItem>();

        /// <summary>
        /// Default object constructor
        /// </summary>
        public SynovioLocation()
        {
        }

        /// <summary>
        /// Block layout from ParserFactory; each item's blockSize sets how many bytes it consumes,
        /// in list order.
        /// </summary>
        private ParserBlock Parser { get; set; }

        /// <summary>
        /// Object initialisation from binary array. The Parser variable is used for parsing the input data to achieve human readable information.
        /// </summary>
        /// <param name="payload"></param>
        public SynovioLocation(byte[] payload)
        {
            // Object parser initialisation for location diagnostics.
            Parser = ParserFactory.getInstance().getLocationData();

            // Payload parsing
            Parse(payload);
        }

        /// <summary>
        /// Parses the binary input array and stores the information in the SynovioLocation Model object with help of the Parser variable.
        /// </summary>
        /// <param name="_ba">Binary array</param>
        /// <returns>True - successfull parsed, False - failed parsing</returns>
		private bool Parse(byte[] _ba)
		{
			// A payload shorter than the layout throws from BlockCopy and is caught below, so
			// records parsed before the failure stay in LocationResults.
			try
			{
                // Return false if input is null
				if (null == _ba) return false;

                // Offset in input buffer
				var _offsetLoc = 0;

                // Variables for each location
                for (var i = 0; i < (_ba.Length / 4); i++)
                {
                    // Stays at its default when the block is absent or its result is not numeric,
                    // so such a record is still added with address zero.
                    var address = UInt32.MinValue;
                    UInt16 rssi = 0;

                    // Parsing binary input array into wirpas location model
                    foreach (var _bparser in Parser.Items)
					{
						// The offset runs on across records, so each record consumes the full sum
						// of block sizes, not only four bytes.
						var contentBlock = new Byte[_bparser.blockSize];
						Buffer.BlockCopy(_ba, _offsetLoc, contentBlock, 0, _bparser.blockSize);
						_bparser.ParseFromBytes(contentBlock);
						_offsetLoc += _bparser.blockSize;

                        // Store node address
						if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_LOCATION_NODE_ADDRESS) && NumberConversion.IsNumber(_bparser.result))
							address = (UInt32)NumberConversion.toInt(_bparser.result);

                        // Store rssi value
                        if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_LOCATION_RSSI) && NumberConversion.IsNumber(_bparser.result))
                            rssi = (UInt16)NumberConversion.toInt(_bparser.result);
                    }

                    // Store parsed items in datastore
                    var tmpLocation = new SynovioLocationDataItem
                    {
                        node_address = address,
                        rssi = rssi
                    };

                    LocationResults.Add(tmpLocation);
                }

                // An empty payload runs no records and still returns true with an empty list.
                return true;
            }
			catch (Exception ex)
			{
				// Failures are only logged; the constructor does not throw, so callers cannot tell
				// a partial parse from a complete one.
				Console.WriteLine("Parsing location data failed: " + ex.Message);
				return false;
			}
		}
    }
}
