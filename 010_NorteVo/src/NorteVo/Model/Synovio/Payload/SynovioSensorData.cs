/*
 * Decodes one sensor payload into a single SynovioSensorDataItem. The constructor asks
 * ParserFactory for a block layout chosen from the payload itself. Parse then walks those blocks
 * in order, copying each block's bytes from a running offset and letting its ParserItem turn them
 * into a result. Type blocks set the current sensor type, and later value blocks count only when
 * they match it. Values are gathered in locals and copied to SensorResult only after the whole
 * walk succeeds.
 */
using NorteVo.Model.Synovio.Parser;
using NorteVo.Model.Synovio.Payload.DataItems;
using NorteVo.Model.Synovio.Tools;
using System;

namespace NorteVo.Model.Synovio.Payload
{
    /// <summary>
    /// One sensor payload decoded into a single SynovioSensorDataItem; which fields are filled
    /// depends on the type block read first.
    /// </summary>
    public class SynovioSensorData
	{
        /// <summary>
        /// Datastore for sensor results
        /// </summary>
		public SynovioSensorDataItem SensorResult { get; } = new SynovioSensorDataItem();

        /// <summary>
        /// Default object constructor
        /// </summary>
        public SynovioSensorData()
		{
		}

        /// <summary>
        /// Set only by the payload constructor. On an object made with the parameterless
        /// constructor it stays null, so Parse throws a NullReferenceException that its catch turns
        /// into false.
        /// </summary>
        private ParserBlock Parser { get; set; }

        /// <summary>
        /// Object initialisation from binary array. The Parser variable is used for parsing the input data to achieve human readable information.
        /// </summary>
        /// <param name="payload"></param>
        public SynovioSensorData(byte[] payload)
        {
            // Object parser initialisation for sensor data.
            Parser = ParserFactory.getInstance().getSensorData(payload);

            // Payload parsing
            Parse(payload);
        }

        /// <summary>
        /// Parses the binary input array and stores the information in the SynovioSensorData Model object with help of the Parser variable.
        /// </summary>
        /// <param name="_ba">Binary array</param>
        /// <returns>True - successfull parsed, False - failed parsing</returns>
        public bool Parse(byte[] _ba)
        {
            // The try covers the whole walk. A payload shorter than the layout makes
            // Buffer.BlockCopy throw, and Parse returns false with nothing stored.
            try
            {
                // Return false if input is null
                if (null == _ba)
                {
                    return false;
                }

                // Temporarily results of the sensor type, battery info available, voltage information and offset in buffer array
                int offset = 0;
                // Becomes true only when a type block carries the value 1. The battery voltage
                // block is accepted only after that.
                bool _batInfo = false;
                // Starts at 0 and is replaced by the first type block. Any value block reached
                // before a type block is compared against 0.
                uint _type = 0;
                var _bat = UInt32.MinValue;

                // Variables for each sensor type
                uint _len = 0;

                // Each local below starts at 0 and is stored into SensorResult even when no block
                // sets it, so the field of a skipped block comes out 0.
                uint _movDetect = 0;
                uint _movDetect_count = 0;

                // Filled for the SENSOR_TEMPERATURE, SENSOR_TEMPERATURE_HUMIDITY and
                // SENSOR_TEMPERATURE_PROBE types alike.
                double _temp = 0;
                uint _hum = 0;

                uint _dIn_count = 0;
                uint _dIn = 0;
                uint _dOut_count = 0;
                uint _dOut = 0;

                uint _antiT_count = 0;
                uint _antiT = 0;

                uint _mDetect = 0;
                uint _mDetect_count = 0;

                // Signed so that the Int16 casts in the angular branches keep negative readings.
                int _angX = 0;
                int _angY = 0;
                int _angZ = 0;

                double _aIn = 0;

                uint _pir = 0;
                uint _pir_count = 0;

                uint _touch = 0;
                uint _touch_count = 0;

                // Blocks are handled strictly in layout order, and the offset advances only inside
                // a branch that accepts the block. A block no branch accepts (wrong type, null or
                // non-numeric result, or an unlisted name) leaves the offset where it was, so the
                // next block is copied from the same bytes.
                foreach (var _bparser in Parser.Items)
                {
                    // A fresh buffer per block, sized by its ParserItem, so the item sees only its
                    // own bytes.
                    var contentBlock = new Byte[_bparser.blockSize];
                    // Throws ArgumentException if fewer than blockSize bytes remain after offset.
                    // The catch below turns that into a false return.
                    Buffer.BlockCopy(_ba, offset, contentBlock, 0, _bparser.blockSize);

                    // The length check applies to all three angular blocks.
                    if ((_bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_ANG_X) ||
                        _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_ANG_Y) ||
                        _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_ANG_Z)) && (2 == contentBlock.Length))
                    {
                        // Due to an unspecified behavior of the NRF52840 - SLC3, two bytes of the angular data field are always reversed!
                        Array.Reverse(contentBlock, 0, 2);
                    }

                    // For angular blocks the two bytes were already swapped just above, whatever
                    // the current type; for example {0x01, 0x02} becomes {0x02, 0x01}. The
                    // branches below only read the result this call leaves.
                    _bparser.ParseFromBytes(contentBlock);

                    // checks battery information and type and add this information to the corresponding variables.
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_TYPE) && NumberConversion.IsNumber(_bparser.result))
                    {
                        // The type value is cut to 16 bits before any comparison.
                        var _t = (UInt16)NumberConversion.toInt(_bparser.result);
                        // Value 1 marks battery information and sets the type only if none is set
                        // yet. Type blocks 1 then 5 leave _type 5 with _batInfo true, and blocks 5
                        // then 1 also leave _type 5.
                        if (1 == _t)
                        {
                            _batInfo = true;
                            if (0 == _type)
                                _type = (UInt16)NumberConversion.toInt(_bparser.result);
                        }
                        else
                        {
                            // Any type other than 1 replaces the previous one, so the last such
                            // block wins.
                            _type = (UInt16)NumberConversion.toInt(_bparser.result);
                        }

                        // The type block advances the offset whichever branch ran.
                        offset += _bparser.blockSize;
                    }

                    // sensor length field
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_LENGTH) && NumberConversion.IsNumber(_bparser.result))
                    {
                        // Stored as read; Parse never uses it to limit the remaining blocks.
                        _len = (UInt16)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // movement detections
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_MOV_DETECT) && (NorteVoConstant.SENSOR_MOVEMENT == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        // This branch and each later value branch follow one pattern: the name
                        // matches, the current type matches, and the result is numeric, then the
                        // value is stored and the offset advances. Most store the raw value
                        // without scaling.
                        _movDetect = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // movement detections counter
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_MOV_DETECT_COUNT) && (NorteVoConstant.SENSOR_MOVEMENT == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        _movDetect_count = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // temperature
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_TEMP))
                    {
                        // The name test and the type test are split here. When the name matches
                        // but the type does not, the block is skipped and the offset stays.
                        if (((NorteVoConstant.SENSOR_TEMPERATURE == _type) ||
                        (NorteVoConstant.SENSOR_TEMPERATURE_HUMIDITY == _type) ||
                        (NorteVoConstant.SENSOR_TEMPERATURE_PROBE == _type)) && NumberConversion.IsNumber(_bparser.result))
                        {
                            // Casting to Int16 before dividing reads the result as signed 16-bit.
                            // For example, 2350 gives 23.5, and 65436 is taken as -100 and gives
                            // -1.0.
                            _temp = ((Int16)NumberConversion.toInt(_bparser.result)) / 100.0;
                            offset += _bparser.blockSize;
                        }
                    }

                    // humidity
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_HUMI) && (NorteVoConstant.SENSOR_TEMPERATURE_HUMIDITY == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        // Stored without scaling, unlike temperature.
                        _hum = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // digital input - count
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_DIGI_IN_ACT_COUNT) && (NorteVoConstant.SENSOR_DIGITAL_INPUT == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        _dIn_count = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // digital input - value
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_DIGI_IN_ACT) && (NorteVoConstant.SENSOR_DIGITAL_INPUT == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        _dIn = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // digital output - count
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_DIGI_OUT_ACT_COUNT) && (NorteVoConstant.SENSOR_DIGITAL_OUTPUT == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        _dOut_count = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // digital output - value
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_DIGI_OUT_ACT) && (NorteVoConstant.SENSOR_DIGITAL_OUTPUT == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        _dOut = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // anti tearing - count
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_ANTI_TEAR_REMOVED_COUNT) && (NorteVoConstant.SENSOR_ANTI_TEARING == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        _antiT_count = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // anti tearing - value
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_ANTI_TEAR_REMOVED_DETECT) && (NorteVoConstant.SENSOR_ANTI_TEARING == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        _antiT = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // magnetic detection
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_MAG_DETECT) && (NorteVoConstant.SENSOR_MAGNETIC_DETECTION == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        _mDetect = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // magnetic detection - counter
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_MAG_DETECT_COUNT) && (NorteVoConstant.SENSOR_MAGNETIC_DETECTION == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        _mDetect_count = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // angular - x
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_ANG_X) && (NorteVoConstant.SENSOR_ANGULAR == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        // The Int16 cast makes a 16-bit value above 32767 negative before it
                        // widens to int; for example, 65535 becomes -1.
                        _angX = (Int16)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // angular - y
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_ANG_Y) && (NorteVoConstant.SENSOR_ANGULAR == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        // Same signed cast as the x value.
                        _angY = (Int16)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // angular - z
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_ANG_Z) && (NorteVoConstant.SENSOR_ANGULAR == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        // Same signed cast as the x value.
                        _angZ = (Int16)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // analog input
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_ANALOG_INPUT) && (NorteVoConstant.SENSOR_ANALOG_INPUT == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        // Divides by 1000.0 with no signed cast; for example, a result of 3300
                        // gives 3.3.
                        _aIn = NumberConversion.toInt(_bparser.result) / 1000.0;
                        offset += _bparser.blockSize;
                    }

                    // PIR - detection
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_PIR_DETECT) && (NorteVoConstant.SENSOR_PIR == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        _pir = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // PIR - detection count
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_PIR_DETECT_COUNT) && (NorteVoConstant.SENSOR_PIR == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        _pir_count = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // Touch - detection
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_TOUCH_DETECT) && (NorteVoConstant.SENSOR_TOUCH == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        _touch = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // Touch - detection count
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_SENSOR_DATA_TOUCH_DETECT_COUNT) && (NorteVoConstant.SENSOR_TOUCH == _type) && NumberConversion.IsNumber(_bparser.result))
                    {
                        _touch_count = (UInt32)NumberConversion.toInt(_bparser.result);
                        offset += _bparser.blockSize;
                    }

                    // add available battery information
                    if (null != _bparser.result && _bparser.blockName.Equals(ParserFactory.KEY_VOLTBAT_VBAT))
                    {
                        // Accepted only if a type block with value 1 came earlier; otherwise the
                        // block is skipped and _bat stays 0.
                        if (_batInfo && NumberConversion.IsNumber(_bparser.result))
                        {
                            _bat = (UInt32)NumberConversion.toInt(_bparser.result);
                            offset += _bparser.blockSize;
                        }
                    }
                }

                // store parsed results to data store
                SensorResult.battery_info_available = _batInfo;
                // Written without scaling, unlike SynovioVBatDataItem, whose battery_voltage is a
                // double.
                SensorResult.battery_voltage = _bat;

                // Fields are written only here, after the loop ends without an exception, so a
                // failed parse never leaves SensorResult partly filled. Calling Parse again
                // overwrites every field.
                SensorResult.sensor_type = _type;
                SensorResult.length = _len;
                SensorResult.mov_detect = _movDetect;
                SensorResult.mov_detect_counter = _movDetect_count;

                SensorResult.humidity = _hum;
                SensorResult.temperature = _temp;

                SensorResult.digit_in_act_counter = _dIn_count;
                SensorResult.digit_in_act = _dIn;

                SensorResult.digit_out_act_counter = _dOut_count;
                SensorResult.digit_out_act = _dOut;

                SensorResult.tag_removed_counter = _antiT_count;
                SensorResult.tag_removed_detect = _antiT;

                SensorResult.mag_detect = _mDetect;
                SensorResult.mag_detect_counter = _mDetect_count;

                SensorResult.ang_x = _angX;
                SensorResult.ang_y = _angY;
                SensorResult.ang_z = _angZ;

                SensorResult.analog_input = _aIn;

                SensorResult.pir_detect = _pir;
                SensorResult.pir_detect_counter = _pir_count;

                SensorResult.touch_detect = _touch;
                SensorResult.touch_detect_counter = _touch_count;

                return true;
            }
            catch (Exception ex)
            {
                // Every failure ends here, including out-of-range copies and conversion errors.
                // The message goes only to the console, and the constructor ignores the false
                // return, so callers get an object whose SensorResult keeps its default values.
                Console.WriteLine("Parsing sensor data failed: " + ex.Message);
                return false;
            }
        }
    }
}
