/*
 * Turns tag data into TagTelvovoBase objects and checks single configuration values against rules.
 * String and byte input goes through the TelvovoWrapper singleton. JSON text is first unwrapped
 * into bytes in DisplayParams mode, hex text is decoded into bytes, and either byte array is then
 * wrapped into a tag. A custom frame is instead copied field by field into a new container without
 * the wrapper. matchValue is an if/else chain that compares the key against TagTelvovoConstants
 * and forwards the value, plus min, max or items where that rule takes them, to one method of
 * TagTelvovoRules. The factory holds no state beyond its lazily created single instance, reached
 * through getInstance.
 */
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.CustomFrames;
using ZalriTix.TorbeRa.Telvovo.Configuration;
using ZalriTix.TorbeRa.Telvovo.Configuration.Common;
using ZalriTix.TorbeRa.Telvovo.Rules;
using ZalriTix.TorbeRa.Telvovo.Wrapper;
using System;

namespace ZalriTix.TorbeRa.Telvovo
{
    /// <summary>
    /// Single entry point that turns hex strings, JSON strings, raw bytes or a custom radio frame
    /// into a TagTelvovoBase, and routes each configuration key to its validation rule in
    /// TagTelvovoRules.
    /// </summary>
    public class TagTelvovoFactory
    {
        #region singleton

        /// <summary>
        /// Holds the one shared factory; it stays null until the first getInstance call creates it
        /// and is not reset afterwards.
        /// </summary>
        private static TagTelvovoFactory instance = null;

        /// <summary>
        /// Private, so code outside the class cannot create a factory with new; getInstance is the
        /// only way to obtain one.
        /// </summary>
        private TagTelvovoFactory()
        {
        }

        /// <summary>
        /// Returns the shared factory, creating it on the first call; later calls return that same
        /// object.
        /// </summary>
        public static TagTelvovoFactory getInstance()
        {
            // The first call finds null and builds the factory; later calls go straight to the
            // return.
            if (instance == null)
            {
                instance = new TagTelvovoFactory();
            }
            return instance;
        }


        #endregion

        /// <summary>
        /// Builds a tag from text in one of two encodings chosen by the flag; by default the text
        /// is read as hexadecimal. Both paths end in the same wrap call on the TelvovoWrapper
        /// singleton, so the two differ only in how the string becomes bytes.
        /// </summary>
        public TagTelvovoBase getTag(String string_data, bool isPresentedAsJson = false)
        {
            if (isPresentedAsJson)
            {
                // JSON path: unwrap in DisplayParams mode converts the JSON text into the byte
                // form that wrap expects; these bytes are only an intermediate and are not
                // returned.
                byte[] bytes = TelvovoWrapper.getInstance().unwrap(string_data, TelvovoWrapper.EnuCommandMode.DisplayParams);
                // Wrapping the unwrapped bytes makes JSON input end as the same kind of object as
                // hex or raw byte input.
                return TelvovoWrapper.getInstance().wrap(bytes);
            }
            else
            {
                // Hex path: the text goes straight through ConvertHexadecimal.StringToByteArray,
                // with no unwrap step, before the same wrap call.
                byte[] bytes = ConvertHexadecimal.StringToByteArray(string_data);
                return TelvovoWrapper.getInstance().wrap(bytes);
            }
        }

        /// <summary>
        /// Raw bytes need no conversion and go directly to the wrapper; this is the same end point
        /// that both string paths reach.
        /// </summary>
        public TagTelvovoBase getTag(byte[] datas)
        {
            return TelvovoWrapper.getInstance().wrap(datas);
        }

        /// <summary>
        /// Builds a tag without the wrapper, copying only the format, type and buffer of the custom
        /// frame. customFrame itself must not be null, since its members are read without a check
        /// and a null frame would throw a NullReferenceException.
        /// </summary>
        public TagTelvovoBase getTagFromCustomFrame(FrameCustomConfiguration customFrame)
        {
            // A fresh container is made on each call, so successive calls never share properties
            // or fields.
            TagTelvovoBase telvovoContainer = new TagTelvovoBase();
            // properties must exist before sensor_format and ble_frame_type can be set on it. It
            // is created even when format and type are both null, so the returned tag always has a
            // non-null properties object.
            telvovoContainer.properties = new TelvovoGenericProperties();

            // Each member is copied only when present; a null format leaves sensor_format unset
            // rather than holding a JsonField with a null value.
            if (customFrame.format != null)
            {
                telvovoContainer.properties.sensor_format = new TorbeRa.Common.Json.JsonField();
                telvovoContainer.properties.sensor_format.value = customFrame.format;
            }

            // The frame type is stored as ble_frame_type inside properties, next to sensor_format.
            if (customFrame.type != null)
            {
                telvovoContainer.properties.ble_frame_type = new TorbeRa.Common.Json.JsonField();
                telvovoContainer.properties.ble_frame_type.value = customFrame.type;
            }

            // Unlike format and type, the buffer is placed on the container itself as
            // custom_frame, not inside properties.
            if (customFrame.buffer != null)
            {
                telvovoContainer.custom_frame = new TorbeRa.Common.Json.JsonField();
                telvovoContainer.custom_frame.value = customFrame.buffer;
            }

            // For example, a frame with format and buffer set but type null yields
            // properties.sensor_format and custom_frame set, with properties.ble_frame_type left
            // unset.
            return telvovoContainer;
        }

        /// <summary>
        /// Validates one configuration value by choosing, from the key, the TagTelvovoRules method
        /// for that setting and returning its answer. min and max are passed only to rules that
        /// take bounds, and items only to rules that take a list of options; the other rules get
        /// the value alone. key must not be null, because key.Equals is called on it. Branches are
        /// tested in order, and the first equal key wins.
        /// </summary>
        public bool matchValue(String key, object value, object min = null, object max = null, object items = null)
        {
            // Default answer: a key that matches no branch below returns false without any rule
            // being called.
            bool result = false;

            // key.Equals compares the key with each constant in turn; when the constants are
            // strings, this is an exact, case-sensitive match.
            if (key.Equals(TagTelvovoConstants.KEY_TAG_NAME))
            {
                // The name rule receives the value only; min, max and items do not reach it.
                result = TagTelvovoRules.matchName(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_ID_SYNOVIO))
            {
                result = TagTelvovoRules.matchSynovioIdentifier(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_VIRTUAL_MAC_ADD))
            {
                result = TagTelvovoRules.matchVirtualMacAddress(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_MANUFACTURER_DATA_NUM))
            {
                result = TagTelvovoRules.matchManufacturerID(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_MAC_ADDRESS_TYPE))
            {
                // Settings chosen from a list, such as the MAC address type, receive items while
                // min and max are dropped.
                result = TagTelvovoRules.matchMacAddressType(value, items);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_WP_NETWORK_ADDR))
            {
                result = TagTelvovoRules.matchSynovioAddress(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_WP_NETWORK_CHANNEL))
            {
                result = TagTelvovoRules.matchTagChannel(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_WP_NETWORK_CLASS))
            {
                // Range settings receive min and max unchanged and drop items; every branch below
                // that calls a rule with min and max follows the same pattern.
                result = TagTelvovoRules.matchTagClassInteger(value, min, max);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_LORA_DEVEUI))
            {
                result = TagTelvovoRules.matchLoraDEVEUI(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_LORA_APPEUI))
            {
                result = TagTelvovoRules.matchLoraAPPEUI(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_LORA_APPKEY))
            {
                result = TagTelvovoRules.matchLoraAPPKEY(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_IBEACON_UUID))
            {
                result = TagTelvovoRules.matchiBeaconUUID(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_IBEACON_MAJOR))
            {
                result = TagTelvovoRules.matchiBeaconMajor(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_IBEACON_MINOR))
            {
                result = TagTelvovoRules.matchiBeaconMinor(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_EDDYSTONE_NID))
            {
                result = TagTelvovoRules.matchEddyNID(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_EDDYSTONE_BID))
            {
                result = TagTelvovoRules.matchEddyBID(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_ENABLE_TAG))
            {
                result = TagTelvovoRules.matchEnable(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_MAIN_TX_POWER))
            {
                result = TagTelvovoRules.matchTagPower(value, items);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_LORACLASS))
            {
                result = TagTelvovoRules.matchLoRaClass(value, items);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_LORA_DR_MODE))
            {
                result = TagTelvovoRules.matchLoRaDrMode(value, items);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_LORA_TX_ACQ))
            {
                result = TagTelvovoRules.matchLoRaTxAck(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_WP_ROLE))
            {
                result = TagTelvovoRules.matchSynovioRole(value, items);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_QP_STORAGE_LONGSLEEP))
            {
                result = TagTelvovoRules.matchQuuppaLongSleepEnable(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_TX_EMIT_PERIOD_1))
            {
                // Both emission period keys use matchEmitTxPeriod, so the two periods are checked
                // by the same rule against whatever min and max the caller supplies.
                result = TagTelvovoRules.matchEmitTxPeriod(value, min, max);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_TX_EMIT_PERIOD_2))
            {
                result = TagTelvovoRules.matchEmitTxPeriod(value, min, max);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_BLE_FRAME_TYPE))
            {
                result = TagTelvovoRules.matchBleFrameType(value, items);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_BLE_TX_CHANNELS))
            {
                result = TagTelvovoRules.matchBleTxChannels(value, items);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_EMUL_BLE_FRAME_TYPE))
            {
                result = TagTelvovoRules.matchEmulBleFrameType(value, items);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_EMULATED_BLE_ENABLE))
            {
                result = TagTelvovoRules.matchWpEmulatedBleEnable(value, items);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_EMULATED_BLE_PERIOD))
            {
                result = TagTelvovoRules.matchWpEmulatedBlePeriod(value, min, max);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD))
            {
                result = TagTelvovoRules.matchWpSendBattVoltagePeriod(value, min, max);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_BATT_VOLTAGE_IN_SCANRESP))
            {
                result = TagTelvovoRules.matchBatteryVoltageSR(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_MANUFACTURER_DATA_ENABLE))
            {
                result = TagTelvovoRules.matchManufacturerData(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_DATA_TRANSMIT_MODE))
            {
                result = TagTelvovoRules.matchBleDataTransmitMode(value, items);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_EVENT_TX))
            {
                result = TagTelvovoRules.matchEventTx(value, min, max);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01))
            {
                result = TagTelvovoRules.matchBleSensorDetect01(value, items);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_EDGE_DETECT_02))
            {
                result = TagTelvovoRules.matchBleSensorDetect02(value, items);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_DT_SENSOR_INFO_DETECT))
            {
                result = TagTelvovoRules.matchBleSensorInfoDetect(value, items);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER))
            {
                result = TagTelvovoRules.matchNullPayloadFrame(value, min, max);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_DTM_TIMER_COUNTER_ENABLE))
            {
                result = TagTelvovoRules.matchDtmTimerCounterEnable(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_DTM_TIMER_DATALOG_MIN_PERIOD))
            {
                result = TagTelvovoRules.matchDtmTimerDatalogMinPeriod(value, min, max);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_FORMAT))
            {
                result = TagTelvovoRules.matchSensorFormat(value, items);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_NUM_USED_SENSOR))
            {
                result = TagTelvovoRules.matchLoRaMatchNumSensor(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SIMULTANEOUS_SENSOR_CFG))
            {
                result = TagTelvovoRules.matchLoRaSensorConfig(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS))
            {
                result = TagTelvovoRules.matchSensorMeasurementPeriod(value, min, max);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_THRESHOLD_01))
            {
                // The two sensor thresholds share one rule, so they differ only in the bounds the
                // caller passes for each key.
                result = TagTelvovoRules.matchSensorThreshold(value, min, max);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_THRESHOLD_02))
            {
                result = TagTelvovoRules.matchSensorThreshold(value, min, max);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_DATALOG_ENABLE))
            {
                result = TagTelvovoRules.matchDataloggerEnable(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_MS))
            {
                result = TagTelvovoRules.matchDataloggerPeriod(value, min, max);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_GPS_REQUEST_ONLY))
            {
                result = TagTelvovoRules.matchGpsRequestOnly(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_2_MS))
            {
                // The second datalogger period reuses the rule of the first, just as the second
                // measurement period below reuses matchSensorMeasurementPeriod.
                result = TagTelvovoRules.matchDataloggerPeriod(value, min, max);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_2_MS))
            {
                result = TagTelvovoRules.matchSensorMeasurementPeriod(value, min, max);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_BINARYSENSOR_HOLD_ENABLE))
            {
                // Hold enable and minimal-signal enable below share matchBinarySensorEnable.
                result = TagTelvovoRules.matchBinarySensorEnable(value);
            }
            
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_BINARYSENSOR_HOLD_DURATION_MS))
            {
                result = TagTelvovoRules.matchBinarySensorDuration(value ,min, max);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_ENABLE))
            {
                result = TagTelvovoRules.matchBinarySensorEnable(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS))
            {
                // Here null is passed for min and max instead of the caller's values, so bounds
                // given with this key are ignored, unlike the hold duration above.
                result = TagTelvovoRules.matchBinarySensorDuration(value ,null, null);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SENSOR_AVERAGE_DEPTH))
            {
                // The average depth also receives null bounds whatever min and max are given, and
                // items is not forwarded either.
                result = TagTelvovoRules.matchAverageDepth(value, null, null);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_QP_ENABLE_ACC))
            {
                result = TagTelvovoRules.matchQuuppaEnableAcc(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_ACC_LATENCY))
            {
                result = TagTelvovoRules.matchAccLatency(value, items);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_MAG_LATENCY))
            {
                result = TagTelvovoRules.matchMagLatency(value, items);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_PIR_SENSITIVITY_LEVEL))
            {
                result = TagTelvovoRules.matchPirSensitivity(value, items);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_TD_RANGE_MODE))
            {
                result = TagTelvovoRules.matchTdRangeMode(value, items);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_DOT_RSSI_LEVEL))
            {
                result = TagTelvovoRules.matchDotRssiLevel(value, min, max);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_DOT_ACTIVATION_DELAY))
            {
                // Activation delay and disable delay below share matchDotDelay with the caller's
                // bounds.
                result = TagTelvovoRules.matchDotDelay(value, min, max);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_DOT_DISABLE_DELAY))
            {
                result = TagTelvovoRules.matchDotDelay(value, min, max);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_DOT_RESET_TIME))
            {
                result = TagTelvovoRules.matchDoResetTime(value, min, max);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_T_ENABLE))
            {
                result = TagTelvovoRules.matchCalibrationState(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_T_POLY_NUM))
            {
                result = TagTelvovoRules.matchCalibrationPolynomialNumber(value, items);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_T_POLY_COEF))
            {
                // Coefficients and exponents of the temperature polynomial go through the same
                // check; the relative-humidity pair below shares its own rule in the same way.
                result = TagTelvovoRules.matchCalibrationPolynomialValues(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_T_POLY_EXPO))
            {
                result = TagTelvovoRules.matchCalibrationPolynomialValues(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_RH_ENABLE))
            {
                result = TagTelvovoRules.matchCalibrationState(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_RH_COEF_POLY))
            {
                result = TagTelvovoRules.matchCalibrationRhPolynomialValues(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_CALIBRATION_RH_EXPO_POLY))
            {
                result = TagTelvovoRules.matchCalibrationRhPolynomialValues(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_EN12830_CALIB_DATE))
            {
                result = TagTelvovoRules.matchDataloggerCalibDate(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_EN12830_REPORT_DATE))
            {
                result = TagTelvovoRules.matchDataloggerReportDate(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_EN12830_REPORT_NUM_VALUES))
            {
                // The number, target and measured value lists of the report all share
                // matchDataloggerCalibrationValues.
                result = TagTelvovoRules.matchDataloggerCalibrationValues(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_EN12830_REPORT_TARGET_VALUES))
            {
                result = TagTelvovoRules.matchDataloggerCalibrationValues(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_EN12830_REPORT_MEAS_VALUES))
            {
                result = TagTelvovoRules.matchDataloggerCalibrationValues(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_EN12830_REPORT_REPORT_RESULT))
            {
                result = TagTelvovoRules.matchDataloggerEnablereportResult(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_FAST_CONNECT_AFTER_NFC_TIME))
            {
                result = TagTelvovoRules.matchFastNfcTime(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_FAST_CONNECT_AFTER_NFC_ENABLE))
            {
                result = TagTelvovoRules.matchFastNfcEnable(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_WP_COMMAND_ID))
            {
                result = TagTelvovoRules.matchWPCommandId(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_SERIAL_NUMBER))
            {
                // Serial number and command number share matchProductionIds, and LED and buzzer
                // presence below share matchProductionOptionValid.
                result = TagTelvovoRules.matchProductionIds(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_COMMAND_NUMBER))
            {
                result = TagTelvovoRules.matchProductionIds(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_MANUFECTURING_DATE))
            {
                result = TagTelvovoRules.matchManufacturingDate(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_LED_PRESENT))
            {
                result = TagTelvovoRules.matchProductionOptionValid(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_BUZZER_PRESENT))
            {
                result = TagTelvovoRules.matchProductionOptionValid(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_BOARD_SENSOR_DETECTION))
            {
                result = TagTelvovoRules.matchBoardSensordetection(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_DIAG_FLAGS))
            {
                result = TagTelvovoRules.matchDiagnosticFlags(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_PRODUCT_RANGE))
            {
                result = TagTelvovoRules.matchProductRange(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_DATALOGGER_BLOC_SIZE))
            {
                result = TagTelvovoRules.matchDataloggerBlocSize(value, min, max);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_COLD_CHAIN_MODE))
            {
                result = TagTelvovoRules.matchColdChainMode(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_PRODUCTION_MINI_DATALOGGER_SIZE))
            {
                // Null bounds again: the caller's min and max are not used for the mini datalogger
                // size.
                result = TagTelvovoRules.matchMiniDataloggerSize(value, null, null);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_ON_REQUEST))
            {
                result = TagTelvovoRules.matchScannerOnRequest(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_DURATION_MS))
            {
                result = TagTelvovoRules.matchScannerDurationMs(value, min, max);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_TYPE))
            {
                result = TagTelvovoRules.matchScanTypeFilter(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_CIN_VALUE))
            {
                result = TagTelvovoRules.matchScanCinValue(value);
            }
           
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_NB_USED_MAC_ADDRESS))
            {
                result = TagTelvovoRules.matchNumberUsedMacAddress(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_01) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_02) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_03) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_04) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_05) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_06) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_07) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_08) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_FILTER_MAC_09) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_SECOND_FILTER))
            {
                // Any of the nine filter MAC slots, or the second filter key, is checked with the
                // same MAC address rule; the || chain stops at the first key that matches.
                result = TagTelvovoRules.matchMacAddress(value);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SCANNER_PERIOD_MS))
            {
                // The scanner period uses the duration rule with the caller's min and max, so the
                // two settings differ only in the bounds supplied.
                result = TagTelvovoRules.matchScannerDurationMs(value, min, max);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_LED_ALARM_TIMEOUT))
            {
                result = TagTelvovoRules.matchLedAlarmTimeout(value, min, max);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_LED_ALARM_BLINK_PERIOD))
            {
                result = TagTelvovoRules.matchLedAlarmBlinkPeriod(value, min, max);
            }
            else if (key.Equals(TagTelvovoConstants.KEY_TAG_LED_ALARM_TOTAL_TIME))
            {
                result = TagTelvovoRules.matchLedAlarmTotalTime(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_NFC_FIRM_PASSWORD))
            {
                result = TagTelvovoRules.matchNfcPassword(value);
            }


            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_PASSWORD_BLE) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_PASSWORD_BLE_LVL1) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_PASSWORD_BLE_LVL2) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_PASSWORD_BLE_LVL3)
               )
            {
                // All four BLE password keys, the base key and its three levels, go through
                // matchPasswordBle.
                result = TagTelvovoRules.matchPasswordBle(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_AES_ECB_128) ||
                key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_AES_ECB_128_2))
            {
                // Both AES ECB 128 keys share matchPasswordAes128.
                result = TagTelvovoRules.matchPasswordAes128(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SECURITY_MODE))
            {
                result = TagTelvovoRules.matchSecurityMode(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_SUPER_USER_AUTHENTICATE))
            {
                result = TagTelvovoRules.matchPasswordSuperUser(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_PASSWORD_AUTHENTICATION))
            {
                result = TagTelvovoRules.matchPasswordAuthenticate(value);
            }

            else if (key.Equals(TagTelvovoConstants.KEY_TAG_CUSTOM_FRAME))
            {
                // This is the last branch; any key that is still unmatched keeps the false set at
                // the start.
                result = TagTelvovoRules.matchCustomFrame(value);
            }

            // Returns the rule's answer for a recognised key, or false for an unknown one. An
            // unknown key throws nothing, so callers cannot tell an unknown key from a rejected
            // value.
            return result;
        }
    }
}
