namespace ZalriTix.TorbeRa.Interoperability.ParseCustomFrame.BlockData
{
    using System.Collections.Generic;
    using System;
    using ZalriTix.TorbeRa.Interoperability.Model;
    using JalnotorSoftwareCommon.Tools;

    /// <summary>
    /// Representael bloque de datos para bloques de datos de sensores.
    /// </summary>
    public class BlockDataSensor : BlockDataBase
    {
        /// <summary>
        /// Un identificador del tipo de senosr a computar.
        /// </summary>
        public EnuFrameCustomSensorType SensorType { get; set; }

        /// <summary>
        /// Un identificador de un tipo de datos.
        /// </summary>
        public EnuFrameCustomDataType DataType { get; set; }

        /// <summary>
        /// Representa un multiplicador.
        /// </summary>
        public double DataMultiplier = 1;

        /// <summary>
        /// Representa la resultante de compute()
        /// </summary>
        private double m_internalResult;

        /// <summary>
        /// Representa la resultante de computeComplex()
        /// </summary>
        private bool m_internalLsb;

        /// <summary>
        /// Representa la resultante de computeDot()
        /// </summary>
        private bool m_internalDotMov;

        /// <summary>
        /// Representa la resultante de computeDot()
        /// </summary>
        private bool m_internalDotBrake;

        /// <summary>
        /// Representa la resultante de computeDot()
        /// </summary>
        private uint m_internalDotRssi;

        /// <summary>
        /// Representa la resultante de computeName() e computeId().
        /// </summary>
        private string m_internalId = String.Empty;

        /// <summary>
        /// Método para computar los datos a modo estandar.
        /// </summary>
        /// <returns></returns>
        public bool compute()
        {
            // A none sensor or data type ends early and leaves the last result unchanged.
            if(SensorType.Equals(EnuFrameCustomSensorType.none))
            {
                return false;
            }

            if(DataType.Equals(EnuFrameCustomDataType.none))
            {
                return false;
            }

            if (DataType.Equals(EnuFrameCustomDataType.type_int8))
            {
                m_internalResult = (sbyte)Data[0];
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_uint8))
            {
                m_internalResult = (byte)Data[0];
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_int16))
            {
                // The whole 26-byte buffer is converted to text; only its leading bytes are
                // decoded.
                string o1 = ConversionTools.ByteArrayToString(Data);
                m_internalResult = DataDecode.decodeInt16(o1);
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_uint16))
            {
                string o2 = ConversionTools.ByteArrayToString(Data);
                m_internalResult = DataDecode.decodeUInt16(o2);
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_int32))
            {
                string o3 = ConversionTools.ByteArrayToString(Data);
                m_internalResult = DataDecode.decodeInt32(o3);
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_uint32))
            {
                string o4 = ConversionTools.ByteArrayToString(Data);
                m_internalResult = DataDecode.decodeUInt32(o4);
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_fp24))
            {
                string o5 = ConversionTools.ByteArrayToString(Data);
                m_internalResult = DataDecode.decocdeFp24(o5);
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_fp32))
            {
                string o6 = ConversionTools.ByteArrayToString(Data);
                m_internalResult = DataDecode.decocdeFp32(o6);
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_fixed_s7_8))
            {
                string o7 = ConversionTools.ByteArrayToString(Data);
                m_internalResult = DataDecode.decodeFixedS78(o7);
            }
            else
            {
                // Types with no decoder here, including the per-byte ones used by updateData,
                // reset the result to 0 and mark it invalid.
                m_internalResult = 0;
                return false;
            }

            /**
            * Muliplicador estandar.
            */
            m_internalResult *= DataMultiplier;

            return true;
        }

        /// <summary>
        /// Método para computar los datos a modo complejo.
        /// </summary>
        /// <returns></returns>
        /*
         * SU HACE 2x y se le agrega al final un LSB
         */
        public bool computeComplex()
        {
            if(SensorType.Equals(EnuFrameCustomSensorType.none))
            {
                return false;
            }

            if (DataType.Equals(EnuFrameCustomDataType.none))
            {
                return false;
            }

            if (DataType.Equals(EnuFrameCustomDataType.type_int8))
            {
                // The low bit of the single byte is the flag; the value is halved, so raw 7 gives
                // 3.5 with the flag set.
                m_internalLsb = ((Data[0] & 0x01) > 0);
                m_internalResult = (sbyte)Data[0] / 2.0;
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_uint8))
            {
                m_internalLsb = ((Data[0] & 0x01) > 0);
                m_internalResult = (byte)Data[0] / 2.0;
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_int16))
            {
                // For wider types the flag is also the low bit of the value, which is decoded
                // little-endian, so it stands in Data[0].
                m_internalLsb = ((Data[0] & 0x01) > 0);

                string o1 = ConversionTools.ByteArrayToString(Data);
                m_internalResult = DataDecode.decodeInt16(o1) / 2.0;
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_uint16))
            {
                m_internalLsb = ((Data[0] & 0x01) > 0);

                string o2 = ConversionTools.ByteArrayToString(Data);
                m_internalResult = DataDecode.decodeUInt16(o2) / 2.0;
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_int32))
            {
                m_internalLsb = ((Data[0] & 0x01) > 0);

                string o3 = ConversionTools.ByteArrayToString(Data);
                m_internalResult = DataDecode.decodeInt32(o3) / 2.0;
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_uint32))
            {
                m_internalLsb = ((Data[0] & 0x01) > 0);

                string o4 = ConversionTools.ByteArrayToString(Data);
                m_internalResult = DataDecode.decodeUInt32(o4) / 2.0;
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_fp24))
            {
                // Floating and fixed-point types have no flag form; they return false without
                // touching the last result.
                return false;
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_fp32))
            {
                return false;
            }
            else if (DataType.Equals(EnuFrameCustomDataType.type_fixed_s7_8))
            {
                return false;
            }
            else
            {
                m_internalResult = 0;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Método para computar los datos a modo de DOT.
        /// </summary>
        /// <returns></returns>
        public bool computeDot()
        {
            // Only dot_full_data is accepted, unlike the other modes, which reject only none.
            if(!SensorType.Equals(EnuFrameCustomSensorType.dot_full_data))
            {
                return false;
            }

            if (DataType.Equals(EnuFrameCustomDataType.none))
            {
                return false;
            }

            if (DataType.Equals(EnuFrameCustomDataType.type_int8)
                || DataType.Equals(EnuFrameCustomDataType.type_uint8))
            {
                // One byte holds bit 6 motion, bit 5 brake and bits 0-4 signal strength (0-31);
                // e.g. 0x65 gives motion, brake and 5.
                m_internalDotMov = ((Data[0] & 0x40) == 0x40);
                m_internalDotBrake = ((Data[0] & 0x20) == 0x20);
                m_internalDotRssi = (uint)(Data[0] & 0x1f);
            }
            else
            {
                // A failure leaves the stored DOT flags from the last call, so getDotFullData
                // returns those again.
                m_internalResult = 0;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Método para computar los datos a modo de ASCCI.
        /// </summary>
        /// <returns></returns>
        public bool computeName()
        {
            List<byte> _readData = new List<byte>();

            // Zero bytes are skipped wherever they are, not only at the end, so "A\0B" reads as
            // "AB".
            for (int z = 0; z < MAX_DATA_SIZE; z++)
            {
                if (Data[z] != 0)
                {
                    _readData.Add(Data[z]);
                }
            }

            if (_readData.Count > 0)
            {
                m_internalId = System.Text.Encoding.ASCII.GetString(_readData.ToArray());
                return true;
            }

            // With an all-zero buffer the last name or id stays in place and Valid becomes false.
            return false;
        }

        /// <summary>
        /// Método para computar los datos a modo HEXASTR.
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public bool computeId(int length)
        {
            // length must lie between 0 and the buffer size of 26, or Array.Copy throws; the
            // result is two lowercase hex digits per byte.
            byte[] d = new byte[length];
            Array.Copy(Data, d, length);
            m_internalId = BitConverter.ToString(d).Replace("-", "").ToLower();
            return true;
        }

        /// <summary>
        /// Método para obtener el estado del cálculo.
        /// </summary>
        /// <returns></returns>
        public override double getData()
        {
            // Every get call recomputes and sets Valid, so Valid reflects only the latest call.
            Valid = compute();
            return m_internalResult;
        }

        /// <summary>
        /// Método para obtener el estado de cálculo Complex.
        /// </summary>
        /// <returns></returns>
        public override JalnotorCounterObject getCounterData()
        {
            // The cast to uint drops the half left by the division, so the counter equals the raw
            // value shifted right by one.
            Valid = computeComplex();
            JalnotorCounterObject counto = new JalnotorCounterObject()
            {
                counter = (uint)m_internalResult,
                level = m_internalLsb
            };

            return counto;
        }

        /// <summary>
        /// Método para obtener el estado de cálculo complex.
        /// </summary>
        /// <returns></returns>
        public override JalnotorIntegrityObject getIntegrityData()
        {
            Valid = computeComplex();
            JalnotorIntegrityObject integrity = new JalnotorIntegrityObject()
            {
                value = new JalnotorDataObject()
                {
                    value = m_internalResult
                },
                integrity = m_internalLsb

            };
            return integrity;
        }

        /// <summary>
        /// Método para obtener el estado de la funcional DOT.
        /// </summary>
        /// <returns></returns>
        public override Tuple<uint, bool, bool> getDotFullData()
        {
            Valid = computeDot();
            // The tuple order is signal strength, brake, motion, the reverse of the order the
            // flags are extracted.
            Tuple<uint, bool, bool> data = new Tuple<uint, bool, bool>(m_internalDotRssi, m_internalDotBrake, m_internalDotMov);
            return data;
        }

        /// <summary>
        /// Método para obtener la cadena de caracteres de un buffer de datos en codificación ASCII.
        /// </summary>
        /// <returns></returns>
        public override string getName()
        {
            Valid = computeName();
            return m_internalId;
        }

        /// <summary>
        /// Método para obtener la cadena de caracteres de un buffer de datos en codificación HEXASTR.
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public override string getIdentification(int length)
        {
            Valid = computeId(length);
            return m_internalId;
        }

        /// <summary>
        /// Method for update de byte arrays.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        public void updateData(EnuFrameCustomDataType type, byte value)
        {
            // Each byte-part type writes one byte; the parts named 0to7 or lsb go first, so the
            // buffer holds low-first order for the decoders.
            if (type.Equals(EnuFrameCustomDataType.type_fp24_0to7)
                || type.Equals(EnuFrameCustomDataType.type_fp32_0to7)
                || type.Equals(EnuFrameCustomDataType.type_int16_lsb)
                || type.Equals(EnuFrameCustomDataType.type_int32_0to7)
                || type.Equals(EnuFrameCustomDataType.type_int8)
                || type.Equals(EnuFrameCustomDataType.type_uint8)
                || type.Equals(EnuFrameCustomDataType.type_uint16_lsb)
                || type.Equals(EnuFrameCustomDataType.type_uint32_0to7)
                || type.Equals(EnuFrameCustomDataType.type_fixed_s7_8_lsb)
                )
            {
                Data[0] = value;
            }
            else if (type.Equals(EnuFrameCustomDataType.type_fp24_8to15)
                || type.Equals(EnuFrameCustomDataType.type_fp32_8t15)
                || type.Equals(EnuFrameCustomDataType.type_int32_8to15)
                || type.Equals(EnuFrameCustomDataType.type_int16_msb)
                || type.Equals(EnuFrameCustomDataType.type_uint16_msb)
                || type.Equals(EnuFrameCustomDataType.type_uint32_8to15)
                || type.Equals(EnuFrameCustomDataType.type_fixed_s7_8_msb)
                )
            {
                Data[1] = value;
            }
            else if (type.Equals(EnuFrameCustomDataType.type_fp24_16to23)
                || type.Equals(EnuFrameCustomDataType.type_fp32_16to23)
                || type.Equals(EnuFrameCustomDataType.type_int32_16to23)
                || type.Equals(EnuFrameCustomDataType.type_uint32_16to23)
                )
            {
                Data[2] = value;
            }
            else if (type.Equals(EnuFrameCustomDataType.type_uint32_24to31)
                || type.Equals(EnuFrameCustomDataType.type_fp32_24to31)
                || type.Equals(EnuFrameCustomDataType.type_int32_24to31)
                )
            {
                Data[3] = value;
            }
            else if (type >= EnuFrameCustomDataType.dot_byte0 
                && type <= EnuFrameCustomDataType.type_country_code_original)
            {
                Data[(int)type - (int)EnuFrameCustomDataType.dot_byte0] = value;
            }
        }

        /// <summary>
        /// Metodo para realizar un match entre una cadena o texto con un tipo enumerado.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public EnuFrameCustomDataType matchDatatype(string key)
        {
            return EnuFrameCustomDataTypeHelper.getGenericEnum(key);
        }
    }
}
