using NorteVo.Model.Synovio.Parser;
using NorteVo.Model.Synovio.Payload.DataItems;
using NorteVo.Model.Synovio.Tools;
using System;

namespace NorteVo.Model.Synovio.Payload
{
    /// <summary>
    /// One parsed battery voltage payload: type, length and a 2-byte voltage.
    /// </summary>
    public class SynovioBatteryVoltage
    {
        /// <summary>
        /// Datastore for the battery voltage result
        /// </summary>
        public SynovioVBatDataItem BatVoltResult { get; } = new SynovioVBatDataItem();

        private ParserBlock Parser { get; set; }

        /// <summary>
        /// Object initialisation from binary array.
        /// </summary>
        public SynovioBatteryVoltage(byte[] payload)
        {
            Parser = ParserFactory.getInstance().getBatteryVoltage();
            Parse(payload);
        }

        private bool Parse(byte[] _ba)
        {
            try
            {
                if (null == _ba) return false;

                var offset = 0;
                foreach (var _bparser in Parser.Items)
                {
                    var contentBlock = new Byte[_bparser.blockSize];
                    Buffer.BlockCopy(_ba, offset, contentBlock, 0, _bparser.blockSize);
                    _bparser.ParseFromBytes(contentBlock);
                    offset += _bparser.blockSize;

                    if (null == _bparser.result || !NumberConversion.IsNumber(_bparser.result))
                        continue;

                    if (_bparser.blockName.Equals(ParserFactory.KEY_VOLTBAT_TYPE))
                        BatVoltResult.type = (UInt32)NumberConversion.toInt(_bparser.result);
                    else if (_bparser.blockName.Equals(ParserFactory.KEY_VOLTBAT_LENGTH))
                        BatVoltResult.length = (UInt32)NumberConversion.toInt(_bparser.result);
                    else if (_bparser.blockName.Equals(ParserFactory.KEY_VOLTBAT_VBAT))
                        // The code fixes no unit: the raw value is taken as millivolts and stored in volts.
                        BatVoltResult.battery_voltage = (UInt16)NumberConversion.toInt(_bparser.result) / 1000.0;
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Parsing battery voltage failed: " + ex.Message);
                return false;
            }
        }
    }
}
