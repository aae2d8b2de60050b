/*
 * Decodes one BLE advertising payload from a sensor tag into a reading the program can show.
 * Single-value sensors fill a name, a unit and a text value, and sensors that report several
 * values at once add labelled doubles to a list. There are three entry points: dash-separated hex
 * text (or bytes converted to it), separate UUID and value hex strings, or manufacturer data made
 * of nibble-tagged records. The first two read a little-endian 16-bit id from the first two bytes
 * and pass control to an update routine, and every routine reads its payload from index 2 onward.
 * After a successful update the detected id is stored and the text value is reparsed into a
 * double, which DValue and the is* helpers then expose.
 */
using ZalriTix.TorbeRa.Bluetooth;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ZalriTix.TorbeRa.Bluetooth.Data
{
    /// <summary>
    /// 외부 통신으로부터 수신된 Advertising Packet 정보(UUID, Value)
    /// </summary>
    public class AdvertisingValue
    {
        /// <summary>
        /// setManufacturerData rejects any input whose text does not contain this literal, and it
        /// strips everything up to the first space before parsing records.
        /// </summary>
        private const string KEY_JALNOTOR_MFR_ID = "0x757"; // Mfr Key "0x" 16진수 표기법  
        private const int KEY_MFR_ELAID = 0x0;         // 사용되지 않음 
        /// <summary>
        /// Type codes sit in the high nibble of a manufacturer record header and the low nibble
        /// holds the record's payload length. Each code is therefore a multiple of 0x10 and is
        /// matched only after masking with 0xF0.
        /// </summary>
        private const int KEY_MFR_T     = 0x10;        // 온도
        private const int KEY_MFR_RH    = 0x20;        // 습도
        private const int KEY_MFR_MAG   = 0x30;        // 자기장
        private const int KEY_MFR_MOV   = 0x40;        // 움직임
        private const int KEY_MFR_ANG   = 0x50;        // 각도
        private const int KEY_MFR_DI    = 0x60;        // 디지털 입력
        private const int KEY_MFR_AI    = 0x70;        // 아날로그 입력
        private const int KEY_MFR_DO    = 0x80;        // 디지털 출력 존재하지 않음
        private const int KEY_MFR_PIR   = 0x90;        // 적외선
        private const int KEY_MFR_PROXIR= 0xA0;        // 적외선
        private const int KEY_MFR_TOUCH = 0xB0;        // 터치

        #region ###################### Member Variable ##############################
        
        /// <summary>
        /// Hex id formatted with X4. Only the battery, thermometer, voltage, current and time
        /// routines set it, so humidity, tag type and the multi-value routines leave the previous
        /// id in place.
        /// </summary>
        private string m_strDataId = string.Empty;
        private string m_strDataName = string.Empty;
        private string m_strDataUnit = string.Empty;
        /// <summary>
        /// Text form of the last single reading and the only source for m_dValue. Routines that
        /// only fill the tuple list leave the earlier text, and so the earlier double, unchanged.
        /// </summary>
        private string m_strDataValue = string.Empty;

        /// <summary>
        /// Cache of m_strDataValue parsed as a double. updateDoubleValue rewrites it, and so does
        /// every read of DValue.
        /// </summary>
        private double m_dValue;

        /// <summary>
        /// BLE로부터 수신된 Raw 데이터
        /// </summary>
        private string m_strRawDate = string.Empty;

        /// <summary>
        /// 멀티데이터 처리를 위해서 추가됨
        /// 디지털센서모듈은 UUID는 1개지만, 두 개의 데이터가 Value로 날아옴 
        /// 이러한 처리를 위해 추가
        /// </summary>
        private List<Tuple<string, string, double>> m_ltValues = new List<Tuple<string, string, double>>();

        #region added because multi- data
        /// <summary>
        /// Holds the 16-bit id from either setRawData overload, or the masked type code (0x10,
        /// 0x20, ...) from setManufacturerData. The is* helpers compare it with
        /// JalnotorServiceConstant values.
        /// </summary>
        private int m_iDetectedUUID;
        #endregion

        #endregion
        #region ############################ Property #################################
        /// <summary>
        /// 수신된 Advertising 데이터의 Service UUID
        /// </summary>
        public string StrDataId
        {
            get { return m_strDataId; }
            set { m_strDataId = value; }
        }
        /// <summary>
        /// 수신된 Advertising 데이터의 Service Name
        /// </summary>
        public string StrDataName
        {
            get { return m_strDataName; }
            set { m_strDataName = value; }
        }
        /// <summary>
        /// 수신된 Advertising 데이터의 센싱 단위
        /// </summary>
        public string StrDataUnit
        {
            get { return m_strDataUnit; }
            set { m_strDataUnit = value; }
        }
        /// <summary>
        /// 수신된 Advertising 데이터의 측정된 센서 값
        /// </summary>
        public string StrDataValue
        {
            get { return m_strDataValue; }
            set { m_strDataValue = value; }
        }
        /// <summary>
        /// 실수형 변환 시킨 센서 값 
        /// </summary>
        public double DValue
        {
            get 
            {
                // The getter reparses StrDataValue on every read, so a number assigned through the
                // setter is replaced by the parsed text, or by 0, the next time it is read.
                updateDoubleValue();
                return m_dValue; 
            }
            set { m_dValue = value; }
        }

        /// <summary>
        /// 자기장 센서, 움직임 센서, 순간 가속도 센서, 적외선 센서와 같이 여러개의 값이 날아오는 녀석들을 체크하기 위한 리스트 값 
        /// </summary>
        public List<Tuple<string, string, double>> LtValues
        {
            // The multi-value routines append entries, and nothing in this class clears the list.
            // Parsing several records or packets with one instance therefore accumulates tuples in
            // arrival order.
            get { return m_ltValues; }
        }

        #region added because multi-data
        public int IDetectedUUID
        {
            get { return m_iDetectedUUID; }
            set { m_iDetectedUUID = value; }
        }
        #endregion

        #endregion ############################## Property ##################################

        #region ############################ Method #################################

        /// <summary>
        /// 값을 Raw Data를 기준으로 읽은 것인지에 대한 유뮤 반환 
        /// </summary>
        /// <returns>유뮤</returns>
        public bool isMultipledata()
        {
            // Becomes true as soon as any multi-value routine has appended a tuple, whether or not
            // a single value was also set.
            if (m_ltValues.Count > 0)
                return true;

            return false;
        }


        /// <summary>
        /// Raw 값 기준 "스캔데이터" 파싱 
        /// 이전 버전은 Array 형식 파라미터를 전달받아서 String 으로 변환 후 처리함
        /// </summary>
        /// <param name="_b">Array Type Value</param>
        /// <returns></returns>
        public bool setRawData(byte[] _b)
        {
            // BitConverter produces uppercase hex pairs joined by dashes, so {0x2A,0x1B,0x64}
            // becomes "2A-1B-64". That is exactly the format the string overload splits.
            string strTargetValue = BitConverter.ToString(_b); // "-" 구분자로 분리되어 있음

            return setRawData(strTargetValue);
        }

        /// <summary>
        /// Raw 값 기준 "스캔데이터" 파싱
        /// </summary>
        /// <param name="_strInputRawData">String Type Value</param>
        /// <returns></returns>
        public bool setRawData(string _strInputRawData)
        {
            bool bSetFlag = false;
            // The raw text is recorded before any validation, so it changes even when parsing then
            // fails.
            m_strRawDate = _strInputRawData;                        // Raw 값 갱신 

            // Split always returns at least one element, so the effective guard is the length
            // check that follows. A single byte or an empty string returns false.
            string[] arrString2 = _strInputRawData.Split('-');     // 구분자 "-" 로 자르기
            if (arrString2.Length == 0)
                return false;

            int iServiceUUID = 0;
            if (arrString2.Length >= 2)
            {
                // The two leading bytes form a little-endian id: "2A-1B" gives 0x2A + (0x1B << 8)
                // = 0x1B2A. Convert.ToInt32 with base 16 throws FormatException on a non-hex pair,
                // and nothing here catches it.
                int i_element2 = Convert.ToInt32(arrString2[1], 16);
                iServiceUUID = Convert.ToInt32(arrString2[0], 16) + (i_element2 << 8);
            }
            else
                return false;

            // Chooses an update routine by id. Each routine checks its own minimum array length
            // and reads payload bytes from index 2. Some ids share a routine (analog and voltage;
            // alert level and rainfall), the sensor-location id always fails, and an unlisted id
            // leaves bSetFlag false without changing any field.
            if (iServiceUUID == JalnotorServiceConstant.ID_BATTERY_SERVICE)
                bSetFlag = updateBatteryData(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_HEALTH_THERMOMETER_SERVICE)
                bSetFlag = updateThermometer(arrString2, LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_HealthThermo"));
            else if (iServiceUUID == JalnotorServiceConstant.ID_TEMPERATURE_charAC)
                bSetFlag = updateThermometer(arrString2, LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Thermometer"));
            else if (iServiceUUID == JalnotorServiceConstant.ID_HUMIDITY_charAC)
                bSetFlag = updatehumidity(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_SENSOR_LOCATION_SERVICE)
                bSetFlag = false;
            else if (iServiceUUID == JalnotorServiceConstant.ID_ALERT_LEVEL_charAC)
                bSetFlag = updateMagMov(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_MAGNETIC_3D_CHRAC)
                bSetFlag = updateAngle(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_ALERT_STATUS)
                bSetFlag = updateTagType(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_ANALOG)
                bSetFlag = updateVoltage(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_RAINFALL)
                bSetFlag = updateMagMov(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_HEIGHT_charAC)
                bSetFlag = updateProxir(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_ALTITUDE_charAC)
                bSetFlag = updateTouch(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_ALERT_NOTIFICATION_charAC)
                bSetFlag = updateDot(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_VOLTAGE_charAC)
                bSetFlag = updateVoltage(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_ELECTRIC_CURRENT_charAC)
                bSetFlag = updateCurrent(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_TIME_S_32_charAC)
                bSetFlag = updateTime(arrString2);

            // UUID 설정 
            if (bSetFlag)
            {
                // Only a successful decode records the id and refreshes the double, so a failed
                // packet keeps the previous detection state.
                this.m_iDetectedUUID = iServiceUUID;
                updateDoubleValue();
            }
            // false means no id was recorded, although a routine such as updateTagType may already
            // have changed some fields before failing.
            return bSetFlag;
        }

        /// <summary>
        /// 문자열을 2글자씩 분리하여 String 배열로 리턴
        /// 참조 : http://stackoverflow.com/questions/2950207/c-sharp-split-string-into-an-array-of-two-character-words
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static IEnumerable<string> SplitChuck2(string str)
        {
           // Takes character pairs from the start: "2A1B64" gives "2A", "1B", "64". An odd
           // trailing character would be dropped, which splittedData prevents by checking the
           // length first.
           return Enumerable.Range(0, str.Length / 2).Select(i => str.Substring(i * 2, 2));
        }

        /// <summary>
        /// UUID 문자열과 Value 문자열이 전달될 경우, 이를 1-1-1-1 형식으로 재배열
        /// 2015.10.08 오픈 API 작업 중 추가
        /// </summary>
        /// <param name="_strUuid"></param>
        /// <param name="_strValue"></param>
        /// <returns></returns>
        private string[] splittedData(string _strUuid, string _strValue)
        {
            // The joined text must have an even length. Otherwise an empty array is returned and
            // the caller fails its length check.
            if ((_strUuid.Length + _strValue.Length) % 2 == 0)
                return SplitChuck2(_strUuid + _strValue).ToArray();
            
            return new string[0];
        }
        /// <summary>
        /// UUID 값과 투츨 Value가 분류가 되어서 날아오는 경우 사용되는 함수 (주로 PC에서 스캔해온 경우)
        /// </summary>
        /// <param name="_strUuid">Bluetooth UUID</param>
        /// <param name="_strValue">Bluetooth Service Characteristic Data</param>
        /// <returns>true, setting successfully , false, setting fail</returns>
        public bool setRawData(string _strUuid, string _strValue)
        {
            bool bSetFlag = false;
            // Stored as one string without dashes, unlike the dash-separated text stored by the
            // other overload.
            m_strRawDate = _strUuid + _strValue;   // Raw 값 갱신 

            // Joins UUID and value so that "2A1B" and "64" give the same array as "2A-1B-64". This
            // lets the same dispatch and update routines serve both input forms.
            string[] arrString2 = splittedData(_strUuid, _strValue);     // UUID, Value 합친 형태 PC에서 날아오므로 1 - 1 - 1- 1 형태로 Splitted

            // Either part being empty fails, even when the other part alone would produce enough
            // pairs.
            if (_strUuid.Equals(string.Empty) || _strValue.Equals(string.Empty))
                return false;

            // At least three pairs are needed, meaning one payload byte after the two id bytes.
            // Individual update routines may require more.
            if (arrString2.Length <= 2)
                return false;
                     

            int iServiceUUID = 0;
            int i_element2 = Convert.ToInt32(arrString2[1], 16);
            // Same little-endian id rule as the dash-separated overload; non-hex text throws
            // FormatException.
            iServiceUUID = Convert.ToInt32(arrString2[0], 16) + (i_element2 << 8);


            // This dispatch matches the single-string overload entry for entry. Both must stay in
            // step for PC-scanned and dash-formatted input to decode the same way.
            if (iServiceUUID == JalnotorServiceConstant.ID_BATTERY_SERVICE)
                bSetFlag = updateBatteryData(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_HEALTH_THERMOMETER_SERVICE)
                bSetFlag = updateThermometer(arrString2, LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_HealthThermo"));
            else if (iServiceUUID == JalnotorServiceConstant.ID_TEMPERATURE_charAC)
                bSetFlag = updateThermometer(arrString2, LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Thermometer"));
            else if (iServiceUUID == JalnotorServiceConstant.ID_HUMIDITY_charAC)
                bSetFlag = updatehumidity(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_SENSOR_LOCATION_SERVICE)
                bSetFlag = false;
            else if (iServiceUUID == JalnotorServiceConstant.ID_ALERT_LEVEL_charAC)
                bSetFlag = updateMagMov(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_MAGNETIC_3D_CHRAC)
                bSetFlag = updateAngle(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_ALERT_STATUS)
                bSetFlag = updateTagType(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_ANALOG)
                bSetFlag = updateVoltage(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_RAINFALL)
                bSetFlag = updateMagMov(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_HEIGHT_charAC)
                bSetFlag = updateProxir(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_ALTITUDE_charAC)
                bSetFlag = updateTouch(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_ALERT_NOTIFICATION_charAC)
                bSetFlag = updateDot(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_VOLTAGE_charAC)
                bSetFlag = updateVoltage(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_ELECTRIC_CURRENT_charAC)
                bSetFlag = updateCurrent(arrString2);
            else if (iServiceUUID == JalnotorServiceConstant.ID_TIME_S_32_charAC)
                bSetFlag = updateTime(arrString2);

            // UUID 설정 
            if (bSetFlag)
            {
                this.m_iDetectedUUID = iServiceUUID;
                updateDoubleValue();
            }
            return bSetFlag;
        }

        /// <summary>
        /// Raw 값 기준 "매뉴팩처" 데이터 디코드 
        /// </summary>
        /// <param name="_strInputMfrData">Manufacturer Data</param>
        /// <returns></returns>
        public bool setManufacturerData(string _strInputMfrData)
        {
            // flag holds the result of the most recent record that ran a decoder. Unused and DO
            // records leave it unchanged, so the return value reflects the last record that
            // actually decoded or failed.
            bool flag = false;
            m_strRawDate = _strInputMfrData;


            // 검색된 값이 등록된 단말이 날리는 값이 아닐 경우 패스함.
            if (_strInputMfrData.Contains(KEY_JALNOTOR_MFR_ID) == false)
                return false;

            //업체 키 이후 값을 잘라 냄 
            string[] arrString2 = _strInputMfrData.Remove(0, _strInputMfrData.IndexOf(' ') + 1).Split('-');

            // Each pass consumes one record: a header byte (type in the high nibble, length in the
            // low nibble) followed by that many bytes. For "0x757 12-29-09-21-40", header 0x12 is
            // temperature with bytes 29,09 (23.45), then 0x21 is humidity with byte 40 (64). The
            // loop ends when the array is empty, when a length exceeds what remains, or at an
            // unknown type.
            while (arrString2.Length > 0)
            {
                // 레벨 값, 데이터 길이 값 분리 
                int iTypeValue = Convert.ToInt32(arrString2[0], 16) & 0xF0;
                // The length is 0 to 15. A record that claims more bytes than remain stops parsing
                // and returns the flag so far, and the rest of the input is discarded.
                int iLength = Convert.ToInt32(arrString2[0], 16) & 0x0F;

                // 남은 데이터가 길이 값보다 짧을 경우 파싱 중단
                if (iLength > arrString2.Length - 1)
                    return flag;

                // Slots 0 and 1 stay null so the payload lands at index 2. That is the offset the
                // update routines use for service-data packets, where those two slots hold the id
                // bytes.
                string[] splittedString = new string[iLength + 2 ];
               
                // 배열 복사 
                // 참고 :  https://msdn.microsoft.com/ko-kr/library/system.array.copy(v=vs.110).aspx
                Array.Copy(arrString2, 1, splittedString, 2, iLength );

                // 파싱 데이터 삭제(제일 앞에 항목으로 넣어 줌)
                arrString2 = arrString2.Skip(iLength+1).ToArray();

                
                // Magnetic, movement, digital input and infrared records all go through
                // updateMagMov and produce the same level/counter tuple pair. A later single-value
                // record overwrites an earlier one's name, unit and text.
                switch (iTypeValue)
                {
                    // Unused and DO records are consumed and skipped without changing flag.
                    case KEY_MFR_ELAID:
                        break;
                    case KEY_MFR_T:
                        flag = updateThermometer(splittedString, LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Thermometer"));
                        break;
                    case KEY_MFR_RH:
                        flag = updatehumidity(splittedString);
                        break;
                    case KEY_MFR_MAG:
                    case KEY_MFR_MOV:
                    case KEY_MFR_DI:
                    case KEY_MFR_PIR:
                        flag = updateMagMov(splittedString);
                        break;
                    case KEY_MFR_ANG:
                        flag = updateAngle(splittedString);
                        break;
                    case KEY_MFR_AI:
                        flag = updateVoltage(splittedString);
                        break;
                    case KEY_MFR_PROXIR:
                        flag = updateProxir(splittedString);
                        break;
                    case KEY_MFR_TOUCH:
                        flag = updateTouch(splittedString);
                        break;
                    case KEY_MFR_DO:
                        break;
                    // An unrecognised type returns at once, leaving any following records
                    // unparsed.
                    default:                        
                        return flag;                        
                }

                // UUID 설정 
                if (flag)
                {
                    // Stores the masked type code, not a 16-bit id, and reparses the text value
                    // after each successful record.
                    this.m_iDetectedUUID = iTypeValue;
                    updateDoubleValue();
                }
            }

            return flag;
        }
        #region Private 함수들
        /// <summary>
        /// 센서 모듈에 따라 Raw 데이터 분류
        /// </summary>
        #region Added 2013 12.26 For Tag Convert
        public bool isThermometer()
        {
            // Both the health-thermometer id and the temperature id count as thermometer.
            return (this.m_iDetectedUUID == JalnotorServiceConstant.ID_HEALTH_THERMOMETER_SERVICE || this.m_iDetectedUUID == JalnotorServiceConstant.ID_TEMPERATURE_charAC);
        }
        public bool isHumidity()
        {
            return this.m_iDetectedUUID == JalnotorServiceConstant.ID_HUMIDITY_charAC;
        } 
        public bool isMag()
        {
            // isMag and isMov test the same id, so they always return true together.
            return this.m_iDetectedUUID == JalnotorServiceConstant.ID_ALERT_LEVEL_charAC;
        }
        public bool isMov()
        {
            return this.m_iDetectedUUID == JalnotorServiceConstant.ID_ALERT_LEVEL_charAC; 
        }
        public bool isAngular()
        { 
            return this.m_iDetectedUUID == JalnotorServiceConstant.ID_MAGNETIC_3D_CHRAC; 
        }
        public bool isAnalog()
        {
            // Both ids decoded by updateVoltage count as analog.
            return this.m_iDetectedUUID == JalnotorServiceConstant.ID_ANALOG || this.m_iDetectedUUID == JalnotorServiceConstant.ID_VOLTAGE_charAC; 
        }

        public bool isBattery()
        {
            return this.m_iDetectedUUID == JalnotorServiceConstant.ID_BATTERY_SERVICE; 
        }

        /// <summary>
        /// 적외선         
        /// </summary>
        /// <returns></returns>
        public bool isProxir()
        {
            // The height id is the one routed to updateProxir.
            return this.m_iDetectedUUID == JalnotorServiceConstant.ID_HEIGHT_charAC;
        }


        public bool isTouch()
        { 
            // The altitude id is the one routed to updateTouch.
            return this.m_iDetectedUUID == JalnotorServiceConstant.ID_ALTITUDE_charAC; 
        }

        public bool isDot()
        {
            // The alert-notification id is the one routed to updateDot.
            return this.m_iDetectedUUID == JalnotorServiceConstant.ID_ALERT_NOTIFICATION_charAC;
        }

        public bool isCurrent()
        {
            return this.m_iDetectedUUID == JalnotorServiceConstant.ID_ELECTRIC_CURRENT_charAC;
        }

        public bool isDTMTime()
        {
            // The 32-bit time id is the one routed to updateTime.
            return this.m_iDetectedUUID == JalnotorServiceConstant.ID_TIME_S_32_charAC;
        }



        #endregion
        #endregion ############################## Method ##################################

        #region ############################ Unit ##################################
        // 단위 
        public static readonly string STR_UNIT_TEMPERATURE = "°C";
        /// <summary>
        /// Battery readings also use this percent unit.
        /// </summary>
        public static readonly string STR_UNIT_HUMIDITY = "%";
        /// <summary>
        /// Angle readings use this unit. updateAngle also stores " mg" with a leading space as the
        /// unit of each axis tuple.
        /// </summary>
        public static readonly string STR_UNIT_ANGULAR = "mg";

        public static readonly string STR_UNIT_ANALOG = "mV";
        public static readonly string STR_UNIT_CURRENT = "mA";

        #endregion

        #region 실수형 값 변환
        
        /// <summary>
        /// Raw 값 기준 Value 갱신 후 호출하여 값 강제 갱신 
        /// </summary>
        private void updateDoubleValue()
        {
            // VB6.0 Tag 특수 문자 , .으로 변경 
            if (!double.TryParse(this.m_strDataValue, NumberStyles.Float, CultureInfo.InvariantCulture, out m_dValue))
            {
                // The fallback turns a decimal comma into a point, so "23,45" parses as 23.45.
                // Text that still fails, including empty text, gives 0 rather than an exception.
                if (!double.TryParse(this.m_strDataValue.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out m_dValue))
                {
                    m_dValue = 0;
                }
            }
        }    
        #endregion

        #region Raw 데이터 갱신 함수들 
        /// <summary>
        /// 배터리 상태 데이터 값 갱신 
        /// </summary>
        /// <param name="splitted"></param>
        /// <returns></returns>
        private bool updateBatteryData(string[] splitted)
        {
            bool flag = false;            
            // Needs one payload byte after the two id bytes, read as an unsigned whole number:
            // "64" gives "100".
            if (splitted.Length >= 3)
            {
                this.m_strDataId = JalnotorServiceConstant.ID_BATTERY_SERVICE.ToString("X4");
                this.m_strDataName = LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Battery");

                this.m_strDataUnit = AdvertisingValue.STR_UNIT_HUMIDITY;

                this.m_strDataValue = Convert.ToInt32(splitted[2], 16).ToString();              

                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// 온도 센서 데이터 값 갱신 
        /// 인체 측정기의 온도 표현과 온도센서의 온도 표현 방식이 서로 다름 
        /// </summary>
        /// <param name="splitted"></param>
        /// <returns></returns>
        private bool updateThermometer(string[] splitted, string translatedstring)
        {
            bool flag = false;
            
            // Requires two payload bytes, the low byte at index 2 and the high byte at index 3.
            if (splitted.Length >= 4)
            {
                // The id is chosen by comparing the label with the two localized names. A label
                // that matches neither leaves m_strDataId unchanged.
                if (translatedstring.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_HealthThermo")))
                {
                    this.m_strDataId = JalnotorServiceConstant.ID_HEALTH_THERMOMETER_SERVICE.ToString("X4");
                }
                else if (translatedstring.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Thermometer")))
                {
                    this.m_strDataId = JalnotorServiceConstant.ID_TEMPERATURE_charAC.ToString("X4");
                }

                this.m_strDataName = translatedstring;
                this.m_strDataUnit = AdvertisingValue.STR_UNIT_TEMPERATURE;

                // 오프셋 추가 
                if (splitted[3].Substring(0, 1).Equals("F") || splitted[3].Substring(0, 1).Equals("f") || splitted[3].Substring(0, 1).Equals("E") || splitted[3].Substring(0, 1).Equals("e") ||
                    splitted[3].Substring(0, 1).Equals("D") || splitted[3].Substring(0, 1).Equals("d") || splitted[3].Substring(0, 1).Equals("C") || splitted[3].Substring(0, 1).Equals("c") ||
                    splitted[3].Substring(0, 1).Equals("B") || splitted[3].Substring(0, 1).Equals("b") || splitted[3].Substring(0, 1).Equals("A") || splitted[3].Substring(0, 1).Equals("a") ||
                    splitted[3].Substring(0, 1).Equals("9") || splitted[3].Substring(0, 1).Equals("8") )
                {
                    // A first hex digit of 8 to F on the high byte means the sign bit is set, so
                    // the value is negated by two's complement. High "FF" and low "38" give
                    // 0xFF38, and ~0xFF38 + 1 = 0x00C8 = 200. Substring(0,1) needs a non-empty
                    // high-byte string.
                    ushort iTempRaw = (ushort)(~Convert.ToUInt16(splitted[3] + splitted[2], 16) + 1);

                    // Reformatting the magnitude as hex and parsing it as Int16 turns it back into
                    // an int, 200 in the example.
                    int i_integer = Convert.ToInt16(string.Format("{0:X}", iTempRaw), 16);
                    double d_test = i_integer / 100d;
                    // Dividing by 100 gives hundredths of a degree. Current-culture formatting may
                    // produce a comma, which is replaced, and whole values lose their decimals, so
                    // 2.0 becomes "-2".
                    this.m_strDataValue = "-" + d_test.ToString().Replace(",", ".");

                    flag = true;
                   
                }
                else
                {                    
                    int i_element3 = Convert.ToInt32(splitted[3], 16);
                    int i_temp = Convert.ToInt32(splitted[2], 16) + (i_element3 << 8);

                    // Positive branch: the unsigned little-endian pair is in hundredths. 0x0929 =
                    // 2345 gives "23.45"; 500 pads to "0500" and gives "05.00".
                    string str_test = i_temp.ToString("0000");                  
                    int index = 2;

                    if (str_test.Length > 4)
                    {
                        // A five-digit value moves the point so that two decimals remain: 12345
                        // gives "123.45".
                        index = str_test.Length - 2;
                    }
                    string str_test1 = str_test.Substring(0, index) + "." + str_test.Substring(index, 2);

                    this.m_strDataValue = str_test1;

                    flag = true;
                }
                // Any array of four or more entries reports success, whichever branch ran.
                flag = true;
            }
            return flag;
        }


        /// <summary>
        /// 아날로그 전압 센서 데이터 값 갱신 
        /// </summary>
        /// <param name="splitted"></param>
        /// <returns></returns>
        private bool updateVoltage(string[] splitted)
        {
            bool flag = false;
               
            // Two payload bytes, little-endian and unsigned, stored without scaling: "E8","03"
            // gives 0x03E8 = 1000.
            if (splitted.Length >= 4)
            {
                // The id is always the analog one, even when the call came from the voltage
                // characteristic or a manufacturer AI record.
                this.m_strDataId = JalnotorServiceConstant.ID_ANALOG.ToString("X4");
                this.m_strDataName = LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Voltage");
                this.m_strDataUnit = AdvertisingValue.STR_UNIT_ANALOG;

                int i_element3 = Convert.ToInt32(splitted[3], 16);
                int i_result = Convert.ToInt32(splitted[2], 16) + (i_element3 << 8);

                // VB6.0과 동일하게 동작하도록 2015.09.18 수정 (특수문자 처리)
                this.m_strDataValue = i_result.ToString();

                flag = true;
            }
            return flag;
        }


        /// <summary>
        /// 온습도 센서 데이터 값 갱신
        /// 습도 
        /// </summary>
        /// <param name="splitted"></param>
        /// <returns></returns>
        private bool updatehumidity(string[] splitted)
        {
            bool flag = false;            
            // Only the byte at index 2 is read, as a whole percent: "40" gives "64". The id field
            // is not touched.
            if (splitted.Length >= 3)
            {
                this.m_strDataName = LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Humidity");
                this.m_strDataUnit = AdvertisingValue.STR_UNIT_HUMIDITY;


                int i_RH = Convert.ToInt32(splitted[2], 16);
                        
                // VB6.0과 형식 동일하도록 0126 수정             
                this.m_strDataValue = i_RH.ToString();

                flag = true;
            }
            return flag;
        }


        /// <summary>
        /// 자기장, 모션 센서 데이터 값 갱신 
        /// </summary>
        /// <param name="splitted"></param>
        /// <returns></returns>
        private bool updateMagMov(string[] splitted)
        {
            bool flag = false;
            if (splitted.Length >= 4)
            {
                // byte 0
                int low = Convert.ToInt16(splitted[2], 16);

                // byte 1
                short high = Convert.ToInt16(splitted[3], 16);

                int i_dTemp = low & 1;
                // Bit 0 of the low byte is the level and the remaining 15 bits of the pair form
                // the counter. With low "05" and high "00", the level is 5 & 1 = 1 and the counter
                // is 0x0005 >> 1 = 2.
                double i_dCount = ((high << 8) + low) >> 1;

                // 동시에 날아오는 정보 누적 
                this.m_ltValues.Add(new Tuple<string, string, double>(LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_MagOrMov_Level"), string.Empty, (double)i_dTemp));
                // Only tuples are written. Name, unit and text stay as they were, so DValue still
                // reflects the previous single reading.
                this.m_ltValues.Add(new Tuple<string, string, double>(LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_MagOrMov_Counter"), string.Empty,  i_dCount));

                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// 각속도 센서 데이터 값 갱신 최초 6바이트 
        /// </summary>
        /// <param name="splitted"></param>
        /// <returns></returns>
        private bool updateAngle(string[] splitted)
        {
            bool flag = false;   
         
            // Needs six payload bytes, three little-endian pairs for X, Y and Z in that order.
            if (splitted.Length >= 8)
            {
                double d_x=0, d_y=0, d_z=0;

                short low = Convert.ToInt16(splitted[2], 16);             // 첫 번째 Byte 
                short high = Convert.ToInt16(splitted[3], 16);            // 두 번째 Byte

                // The cast to short reads the pair as signed: low "18" and high "FC" give 0xFC18,
                // which is -1000.
                d_x = (short)(low + (high << 8)); // X 축 

                low = Convert.ToInt16(splitted[4], 16);       // 세 번재 Byte
                high = Convert.ToInt16(splitted[5], 16);      // 네 번째 Byte
            
                d_y = (short)(low + (high << 8)); // Y축 
                
                low = Convert.ToInt16(splitted[6], 16);       // 다섯 번째 Byte
                high = Convert.ToInt16(splitted[7], 16);      // 여섯번째 Byte
                        
                d_z = (short)(low + (high << 8));

                // 센서 모듈 종류
                this.m_strDataName = LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Ang");
                // Name and unit are set but not the text value, so DValue keeps the previous
                // reading and the axes exist only as tuples.
                this.m_strDataUnit = AdvertisingValue.STR_UNIT_ANGULAR;

                // 3축 중권 값 
                this.m_ltValues.Add( new Tuple<string, string, double> (string.Format("{0} {1}", m_strDataName, "X Raw"), " mg", d_x));
                this.m_ltValues.Add( new Tuple<string, string, double> (string.Format("{0} {1}", m_strDataName, "Y Raw"), " mg", d_y));
                this.m_ltValues.Add( new Tuple<string, string, double> (string.Format("{0} {1}", m_strDataName, "Z Raw"), " mg", d_z));

                flag = true;
            }
            return flag;
        }


        private bool updateProxir(string[] splitted)
        {
            bool flag = false;           
            // Same bit layout as updateMagMov: bit 0 of the low byte goes into the integrity tuple
            // and the upper 15 bits into the distance tuple.
            if (splitted.Length >= 4)
            {
                // byte 0
                int low = Convert.ToInt16(splitted[2], 16);

                // byte 1
                short high = Convert.ToInt16(splitted[3], 16);

                int i_dTemp = low & 1;
                double i_dCount = ((high << 8) + low) >> 1;

                // 동시에 날아오는 정보 누적 
                this.m_ltValues.Add(new Tuple<string, string, double>(LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Proxir_Integrity"), string.Empty, (double)i_dTemp));
                this.m_ltValues.Add(new Tuple<string, string, double>(LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Proxir_Distance"), string.Empty, i_dCount));

                flag = true;
            }

            return flag;
        }




        private bool updateTouch(string[] splitted)
        {
            bool flag = false;           
            // Decodes exactly like updateMagMov and reuses its level and counter labels. Callers
            // must tell the two apart by IDetectedUUID, not by tuple label.
            if (splitted.Length >= 4)
            {
                // byte 0
                int low = Convert.ToInt16(splitted[2], 16);

                // byte 1
                short high = Convert.ToInt16(splitted[3], 16);

                int i_dTemp = low & 1;
                double i_dCount = ((high << 8) + low) >> 1;

                // 동시에 날아오는 정보 누적 
                this.m_ltValues.Add(new Tuple<string, string, double>(LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_MagOrMov_Level"), string.Empty, (double)i_dTemp));
                this.m_ltValues.Add(new Tuple<string, string, double>(LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_MagOrMov_Counter"), string.Empty, i_dCount));

                flag = true;
            }

            return flag;
            
        }


        /// <summary>
        /// 순간 가속도 센서 데이터 값 갱신 
        /// </summary>
        /// <param name="splitted"></param>
        /// <returns></returns>
        private bool updateDot(string[] splitted)
        {
            bool flag = false;           
            // Needs three payload bytes: a flag byte at index 2 and a little-endian pair at
            // indexes 3 and 4.
            if (splitted.Length >= 5)
            {
                short i_iRawValue = Convert.ToInt16(splitted[2], 16);

                // 동시에 날아오는 정보 누적
                double i_dMove = (i_iRawValue & 0x40) == 0x40 ? 1 : 0;
                // For flag byte 0x53, bit 0x40 gives move 1, bit 0x10 gives stop 1, and the low
                // five bits give 0x13 = 19. Because 0x10 falls inside the 0x1F mask, it counts in
                // both values.
                double i_dStop = (i_iRawValue & 0x10) == 0x10 ? 1 : 0;

                // 0x0001 1111, 기울기
                double i_dRssi = (double)(i_iRawValue & 0x1F);


                // byte 1
                short low = Convert.ToInt16(splitted[3], 16);
                int high = Convert.ToInt16(splitted[4], 16);                       // Intensity 값 


                // The pair is read as signed: "30","F8" gives 0xF830 = -2000. Four tuples follow
                // in a fixed order: move, stop, the five-bit value, then this number.
                double i_dActivator = (short)(low + (high << 8));
                
                // 동시에 날아오는 정보 누적 
                this.m_ltValues.Add(new Tuple<string, string, double>(LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Dot_Mov"), string.Empty, i_dMove));
                this.m_ltValues.Add(new Tuple<string, string, double>(LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Dot_Brake"), string.Empty, i_dStop));
                this.m_ltValues.Add(new Tuple<string, string, double>(LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Dot_Rssi"), string.Empty, i_dRssi));
                this.m_ltValues.Add(new Tuple<string, string, double>(LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Dot_ACTIVATOR"), string.Empty, i_dActivator));

                flag = true;
            }
            return flag;
        }


        /// <summary>
        ///  전류 센서 데이터 값 갱신 
        /// </summary>
        /// <param name="splitted"></param>
        /// <returns></returns>
        private bool updateCurrent(string[] splitted)
        {
            bool flag = false;          
            // Uses the same unsigned little-endian pair as updateVoltage, stored without scaling,
            // but with its own id and the mA unit.
            if (splitted.Length >= 4)
            {
                this.m_strDataId = JalnotorServiceConstant.ID_ELECTRIC_CURRENT_charAC.ToString("X4");          
                this.m_strDataName = LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Current");
                this.m_strDataUnit = AdvertisingValue.STR_UNIT_CURRENT;


                int i_element3 = Convert.ToInt32(splitted[3], 16);
                int i_temp = Convert.ToInt32(splitted[2], 16) + (i_element3 << 8);

                // VB6.0과 동일하도록 수정 
                this.m_strDataValue = i_temp.ToString();
                
                flag = true;
            }

            return flag;
        }


        /// <summary>
        /// DTM 시간 측정 센서 데이터 값 갱신
        /// </summary>
        /// <param name="splitted"></param>
        /// <returns></returns>
        private bool updateTime(string[] splitted)
        {
            bool flag = false;
            if (splitted.Length >= 6)
            {
                this.m_strDataId = JalnotorServiceConstant.ID_TIME_S_32_charAC.ToString("X4");
                this.m_strDataName = LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_DTM_Time");
                this.m_strDataUnit = "s";
                

                    uint i_element5 = Convert.ToUInt32(splitted[5], 16);
                    uint i_element4 = Convert.ToUInt32(splitted[4], 16);
                    uint i_element3 = Convert.ToUInt32(splitted[3], 16);

                    // Four payload bytes form an unsigned 32-bit little-endian count:
                    // "10","0E","00","00" gives 0x00000E10 = 3600. uint arithmetic keeps values
                    // above 0x7FFFFFFF positive.
                    uint i_temp = (Convert.ToUInt32(splitted[2], 16)) + (i_element3 << 8) + (i_element4 << 16) + (i_element5 << 24);

                    this.m_strDataValue = i_temp.ToString();
                    
                    flag = true;
            }
            return flag;
        }
       

        private bool updateTagType(string[] splitted)
        {
            bool flag = false;

            if (splitted.Length >= 3)
            {
                int iAlertResult = 0;

                // int.TryParse reads the pair as decimal text, not hex: "01" gives 1. A pair
                // containing A to F fails and leaves every field unchanged.
                if (int.TryParse(splitted[2], out iAlertResult))
                {
                    if (JalnotorServiceConstant.ID_ALERT_STATUS_MAG == iAlertResult)
                    {
                        // The stored text is this key string, so DValue reads 0 whenever the key
                        // is not numeric.
                        this.m_strDataValue = TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MAG;
                        flag = true;
                    }
                    else if (JalnotorServiceConstant.ID_ALERT_STATUS_MOV == iAlertResult)
                    {
                        this.m_strDataValue = TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MOV;
                        flag = true;
                    }
                    else if (JalnotorServiceConstant.ID_ALERT_STATUS_DIGI_IN == iAlertResult)
                    {
                        this.m_strDataValue = TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IN_DI;
                        flag = true;
                    }
                    else if (JalnotorServiceConstant.ID_ALERT_STATUS_DIGI_OUT == iAlertResult)
                    {
                        this.m_strDataValue = TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_OUT_DO;
                        flag = true;
                    }

                    // Reached for any code that parsed. A code that matches none of the four
                    // statuses still sets the name and an empty unit, but returns false, so no id
                    // is recorded.
                    this.m_strDataName = LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_TagType");
                    this.m_strDataUnit = string.Empty;

                }
            }

            return flag;
        }
        #endregion Raw 데이터 갱신 함수들       
        #endregion  #### Unit ####
    }
}
