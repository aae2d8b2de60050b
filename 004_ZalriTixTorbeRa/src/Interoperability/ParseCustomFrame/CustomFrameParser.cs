/*
 * Matches a payload string, turned into bytes, against an ordered list of PayloadFrameCustomItem
 * blocks, where each block is either a constant byte or a sensor byte, and turns the sensor bytes
 * into a JalnotorBaseData result. getSensorsData walks the items and the bytes together using two
 * condition flags that both start true. When a constant byte disagrees with a conditional block,
 * it clears the matching flag and rescans from the first byte, so blocks guarded by the other
 * branch are used instead. interpret calls getSensorsData and maps each computed BlockDataSensor
 * into sensor, diagnostic or identification fields by its sensor type. GetCustomFrameLength works
 * from the item list alone: it lists the payload lengths and leading constant strings that each
 * combination of the two flags, with or without scan-response blocks, can produce.
 */
using JalnotorSoftwareCommon.Log;
using JalnotorSoftwareCommon.Tools;
using ZalriTix.TorbeRa.Bluetooth.Data;
using ZalriTix.TorbeRa.CustomFrames.Syntax;
using ZalriTix.TorbeRa.Interoperability.ParseCustomFrame.BlockData;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ZalriTix.TorbeRa.Interoperability.ParseCustomFrame
{
    /// <summary>
    /// This class is used to handle a custom frame payload.
    /// </summary>
    public class CustomFrameParser
    {
        #region PRIVATE CONST

        /// <summary>
        /// Lengths handed to getIdentification in interpret, one per identifier type; the Eddystone
        /// and iBeacon values (10, 6, 16, 2, 2) equal the byte sizes those beacon formats define
        /// for namespace, instance, UUID, major and minor.
        /// </summary>
        private const int LENGTH_MANUFACTURER_ID = 6;
        private const int LENGTH_EDDYSTONE_NID = 10;
        private const int LENGTH_EDDYSTONE_BID = 6;
        private const int LENGTH_IBEACON_UUID = 16;

        private const int LENGTH_IBEACON_MAJOR = 2;

        private const int LENGTH_IBEACON_MINOR = 2;

        #endregion

        #region PRIVATE METHOD

        /// <summary>
        /// return true if a the structure received respect the condition of a bloc
        /// </summary>
        /// <param name="condition">condition between frame payload received</param>
        /// <param name="bC1">condition 1</param>
        /// <param name="bC2">condition 2</param>
        /// <returns>true if condition is ok</returns>
        private static bool CheckCOndition(EnuCustomCondition condition, bool bC1, bool bC2)
        {
            // Only never, or a condition whose flag disagrees, yields false: condition1 needs bC1
            // true, not_condition1 needs bC1 false, and likewise for condition2 and not_condition2
            // with bC2. none, and any value not listed, passes. Example: with bC1 false and bC2
            // true, condition1 gives false, while not_condition1 and condition2 give true.
            if ((condition.Equals(EnuCustomCondition.never)) ||
               (condition.Equals(EnuCustomCondition.condition1) && !bC1) ||
               (condition.Equals(EnuCustomCondition.condition2) && !bC2) ||
               (condition.Equals(EnuCustomCondition.not_condition1) && bC1) ||
               (condition.Equals(EnuCustomCondition.not_condition2) && bC2))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when the block id equals one of the five scan-response block identifiers;
        /// GetCustomFrameLength uses this to leave such items out of slots 4 to 7. string.Equals
        /// compares ordinally, so the match is case-sensitive.
        /// </summary>
        private static bool IsScanResponse(string blocId)
        {
            return blocId.Equals(TorbeRa.CustomFrames.Identifiants.IDFcMainDefinition.STR_ID_SR_BLOC_01) ||
                   blocId.Equals(TorbeRa.CustomFrames.Identifiants.IDFcMainDefinition.STR_ID_SR_BLOC_02) ||
                   blocId.Equals(TorbeRa.CustomFrames.Identifiants.IDFcMainDefinition.STR_ID_SR_BLOC_03) ||
                   blocId.Equals(TorbeRa.CustomFrames.Identifiants.IDFcMainDefinition.STR_ID_SR_BLOC_04) ||
                   blocId.Equals(TorbeRa.CustomFrames.Identifiants.IDFcMainDefinition.STR_ID_SR_BLOC_05);
        }

        #endregion

        #region PUBLIC METHOD

        /// <summary>
        /// return a list of sensor with the sensor after a parsing of the payload
        /// </summary>
        /// <param name="payload">payload from the bluetooth frame</param>
        /// <param name="infos">list of the bloc used durring the parsing</param>
        /// <returns>list of sensor object</returns>
        public static List<BlockDataSensor> getSensorsData(string payload, List<PayloadFrameCustomItem> infos)
        {
            // Stays true while another pass over the payload may be needed. It turns false either
            // when a pass succeeds or when a mismatch cannot be blamed on a condition, and either
            // way that ends the outer loop.
            bool bFrameOk = true;
            // Current assumption about the two frame conditions. Both start true and change only
            // after a constant byte mismatch, never because of a sensor byte's value.
            bool bC1 = true;
            bool bC2 = true;
            // Records which condition flags earlier mismatches have already cleared. A later
            // mismatch on a block guarded by the opposite condition can then reject the frame
            // instead of flipping flags again.
            EnuConditionMix bConditionMix = EnuConditionMix.None;
            // One BlockDataSensor per sensor type; every item with the same sensor type feeds its
            // byte into the same entry, in payload order.
            Dictionary<EnuFrameCustomSensorType, BlockDataSensor> finalBlocks = new Dictionary<EnuFrameCustomSensorType, BlockDataSensor>();
            // Each used item consumes exactly one element of this array; the conversion from the
            // string is done by the ToByteArray extension.
            byte[] aByte = payload.ToByteArray();

            // Each pass re-reads the whole payload from its first byte using the current flags. A
            // pass either succeeds, rejects the frame, or changes a flag and leads to another
            // pass.
            while (bFrameOk)
            {
                // Sensor data gathered in an aborted pass was read under the old flags and is
                // dropped, so the returned sensors come only from the pass that succeeds.
                finalBlocks.Clear();

                bool bSensorOk = false;
                bool bFound = false;

                // index_infos walks the item list and index_data walks the bytes. They move
                // together for every item that is used, but skipped items advance only
                // index_infos, so one byte can line up with different items on different passes.
                int index_infos = 0;
                int index_data = 0;

                // The pass ends when the bytes run out, and items after the last byte are not
                // examined. A payload shorter than the item list can therefore still succeed, and
                // an empty payload succeeds at once with no sensors.
                while (index_data < aByte.Length)
                {
                    // An item whose block or data condition fails under the current flags is
                    // absent from this variant of the frame, so move to the next item without
                    // consuming a byte.
                    if (index_infos < infos.Count && !(CheckCOndition(infos[index_infos].BlockCondition, bC1, bC2) && CheckCOndition(infos[index_infos].DataCondition, bC1, bC2)))
                    {
                        index_infos += 1;
                        continue;
                    }

                    // A sensor item takes its byte whatever the value; only constant items can
                    // cause a mismatch.
                    if (infos[index_infos].SensorInfos != null && !infos[index_infos].SensorInfos.Item2.Equals(EnuFrameCustomSensorType.none))
                    {
                        // Created the first time the type is seen; later items of the same type
                        // reuse it.
                        if (!finalBlocks.ContainsKey(infos[index_infos].SensorInfos.Item2))
                        {
                            finalBlocks.Add(infos[index_infos].SensorInfos.Item2, new BlockDataSensor());
                        }

                        // Type, data type and multiplier are rewritten from each item, so the last
                        // item of a type sets them. Each byte of the type is passed to updateData
                        // with the item's data type, in payload order.
                        finalBlocks[infos[index_infos].SensorInfos.Item2].SensorType = infos[index_infos].SensorInfos.Item2;
                        finalBlocks[infos[index_infos].SensorInfos.Item2].DataType = EnuFrameCustomDataTypeHelper.getGenericEnum(infos[index_infos].SensorInfos.Item1);
                        finalBlocks[infos[index_infos].SensorInfos.Item2].DataMultiplier = infos[index_infos].SensorInfos.Item3;
                        finalBlocks[infos[index_infos].SensorInfos.Item2].updateData(infos[index_infos].SensorInfos.Item1, aByte[index_data]);
                    }

                    else if (!infos[index_infos].OriginalValue.Equals(aByte[index_data]))
                    {
                        // A constant byte differs from its expected value, and the item's
                        // conditions decide whether the frame is rejected or a flag is cleared for
                        // a rescan. A constant with no condition at all cannot be explained by any
                        // branch, so the frame is rejected.
                        if (infos[index_infos].BlockCondition.Equals(EnuCustomCondition.none) && infos[index_infos].DataCondition.Equals(EnuCustomCondition.none))
                        {
                            bFrameOk = false;
                        }

                        else if ((infos[index_infos].BlockCondition.Equals(EnuCustomCondition.condition1) && infos[index_infos].DataCondition.Equals(EnuCustomCondition.none)) ||
                            (infos[index_infos].BlockCondition.Equals(EnuCustomCondition.none) && infos[index_infos].DataCondition.Equals(EnuCustomCondition.condition1)))
                        {
                            // A block guarded only by condition1 was present but wrong, so
                            // condition1 is taken as false. Example: with flags true/true and mix
                            // None, a mismatch here gives bC1 false and C1MainKO. The next pass
                            // skips condition1 items and uses not_condition1 items in their place.
                            if (bConditionMix.Equals(EnuConditionMix.None))
                            {
                                bC1 = false;
                                bConditionMix = EnuConditionMix.C1MainKO;
                            }
                            else if (bConditionMix.Equals(EnuConditionMix.C2MainKO))
                            {
                                bC1 = false;
                                bConditionMix = EnuConditionMix.C1MainKOC2MainKO;
                            }
                            else if (bConditionMix.Equals(EnuConditionMix.C1MainC2SecKO))
                            {
                                // From C1MainC2SecKO the blame moves to condition1: bC1 is cleared
                                // and bC2 is set back to true.
                                bC1 = false;
                                bC2 = true;
                                bConditionMix = EnuConditionMix.C1MainKO;
                            }
                        }

                        else if ((infos[index_infos].BlockCondition.Equals(EnuCustomCondition.condition2) && infos[index_infos].DataCondition.Equals(EnuCustomCondition.none)) ||
                            (infos[index_infos].BlockCondition.Equals(EnuCustomCondition.none) && infos[index_infos].DataCondition.Equals(EnuCustomCondition.condition2)))
                        {
                            // Same handling as the condition1 case, with the roles of the two
                            // flags swapped.
                            if (bConditionMix.Equals(EnuConditionMix.None))
                            {
                                bC2 = false;
                                bConditionMix = EnuConditionMix.C2MainKO;
                            }
                            else if (bConditionMix.Equals(EnuConditionMix.C1MainKO))
                            {
                                bC2 = false;
                                bConditionMix = EnuConditionMix.C1MainKOC2MainKO;
                            }
                            else if (bConditionMix.Equals(EnuConditionMix.C2MainC1SecKO))
                            {
                                bC1 = true;
                                bC2 = false;
                                bConditionMix = EnuConditionMix.C2MainKO;
                            }
                        }

                        else if ((infos[index_infos].BlockCondition.Equals(EnuCustomCondition.not_condition1) && infos[index_infos].DataCondition.Equals(EnuCustomCondition.none)) ||
                            (infos[index_infos].BlockCondition.Equals(EnuCustomCondition.none) && infos[index_infos].DataCondition.Equals(EnuCustomCondition.not_condition1)))
                        {
                            // Items guarded by not_condition1 are used only once bC1 is false, so
                            // a mismatch here means neither branch of condition1 fits the payload.
                            // If condition1 was already blamed, the frame is rejected.
                            if (bConditionMix.Equals(EnuConditionMix.C1MainKO) || bConditionMix.Equals(EnuConditionMix.C1MainKOC2MainKO))
                            {
                                bFrameOk = false;
                            }
                            else if (bConditionMix.Equals(EnuConditionMix.C2MainC1SecKO))
                            {
                                bC1 = true;
                                bC2 = false;
                                bConditionMix = EnuConditionMix.C2MainKO;
                            }
                        }

                        else if ((infos[index_infos].BlockCondition.Equals(EnuCustomCondition.not_condition2) && infos[index_infos].DataCondition.Equals(EnuCustomCondition.none)) ||
                            (infos[index_infos].BlockCondition.Equals(EnuCustomCondition.none) && infos[index_infos].DataCondition.Equals(EnuCustomCondition.not_condition2)))
                        {
                            // Mirror of the not_condition1 case, for condition2.
                            if (bConditionMix.Equals(EnuConditionMix.C2MainKO) || bConditionMix.Equals(EnuConditionMix.C1MainKOC2MainKO))
                            {
                                bFrameOk = false;
                            }
                            else if (bConditionMix.Equals(EnuConditionMix.C1MainC2SecKO))
                            {
                                bC1 = false;
                                bC2 = true;
                                bConditionMix = EnuConditionMix.C1MainKO;
                            }
                        }

                        else if (infos[index_infos].BlockCondition.Equals(EnuCustomCondition.not_condition1) && infos[index_infos].DataCondition.Equals(EnuCustomCondition.condition2))
                        {
                            // Reached with bC1 false and bC2 true. Condition1 is already settled
                            // as false, so the mismatch is pinned on condition2, which is cleared
                            // too.
                            if (bConditionMix.Equals(EnuConditionMix.C1MainKO))
                            {
                                bC2 = false;
                                bConditionMix = EnuConditionMix.C1MainKOC2MainKO;
                            }
                            else if (bConditionMix.Equals(EnuConditionMix.C2MainC1SecKO))
                            {
                                bC1 = true;
                                bC2 = false;
                                bConditionMix = EnuConditionMix.C2MainKO;
                            }
                        }

                        else if (infos[index_infos].BlockCondition.Equals(EnuCustomCondition.not_condition2) && infos[index_infos].DataCondition.Equals(EnuCustomCondition.condition1))
                        {
                            // Reached with bC2 false and bC1 true. Condition2 has already been
                            // blamed, so condition1 is cleared as well.
                            if (bConditionMix.Equals(EnuConditionMix.C2MainKO))
                            {
                                bC1 = false;
                                bConditionMix = EnuConditionMix.C1MainKOC2MainKO;
                            }
                            else if (bConditionMix.Equals(EnuConditionMix.C1MainC2SecKO))
                            {
                                bC1 = false;
                                bC2 = true;
                                bConditionMix = EnuConditionMix.C1MainKO;
                            }
                        }

                        else if (infos[index_infos].BlockCondition.Equals(EnuCustomCondition.condition2) && infos[index_infos].DataCondition.Equals(EnuCustomCondition.not_condition1))
                        {
                            // Same pairing as the not_condition1/condition2 case, with block and
                            // data conditions swapped: condition2 is blamed when condition1 was
                            // already cleared.
                            if (bConditionMix.Equals(EnuConditionMix.C1MainKO))
                            {
                                bC2 = false;
                                bConditionMix = EnuConditionMix.C1MainKOC2MainKO;
                            }
                            else if (bConditionMix.Equals(EnuConditionMix.C2MainC1SecKO))
                            {
                                bC1 = true;
                                bC2 = false;
                                bConditionMix = EnuConditionMix.C2MainKO;
                            }
                        }

                        else if (infos[index_infos].BlockCondition.Equals(EnuCustomCondition.condition1) && infos[index_infos].DataCondition.Equals(EnuCustomCondition.not_condition2))
                        {
                            // Mirror of the case above: condition1 is blamed when condition2 was
                            // already cleared.
                            if (bConditionMix.Equals(EnuConditionMix.C2MainKO))
                            {
                                bC1 = false;
                                bConditionMix = EnuConditionMix.C1MainKOC2MainKO;
                            }
                            else if (bConditionMix.Equals(EnuConditionMix.C1MainC2SecKO))
                            {
                                bC1 = false;
                                bC2 = true;
                                bConditionMix = EnuConditionMix.C1MainKO;
                            }
                        }

                        else
                        {
                            // Any other pairing, such as condition1 with condition2 or two
                            // conditions on the same flag, has no rule and rejects the frame.
                            bFrameOk = false;
                        }

                        // Every mismatch ends the pass. If a flag changed and bFrameOk is still
                        // true, the outer loop rescans from the first byte.
                        bFound = true;
                        break;
                    }

                    index_infos += 1;
                    index_data += 1;
                }

                // A pass that reached the end of the bytes without any mismatch succeeds; clearing
                // bFrameOk here also stops the outer loop.
                if (bFrameOk && !bFound)
                {
                    bSensorOk = true;
                    bFrameOk = false;
                }

                if (bSensorOk)
                {
                    List<BlockDataSensor> retour = new List<BlockDataSensor>();

                    foreach (var value in finalBlocks)
                    {
                        // compute is called on each sensor once all of its bytes have been fed in,
                        // before it is handed back.
                        value.Value.compute();
                        retour.Add(value.Value);
                    }

                    return retour;

                }
            }

            // Reached only after a rejection. Callers get the same empty list as for a payload
            // that matched but held no sensor bytes.
            return new List<BlockDataSensor>();

        }
        /// <summary>
        /// Returns null only if an exception is thrown; otherwise the result always carries the
        /// payload string. The sensor, identification and diagnostic objects are created only when
        /// at least one sensor was decoded. Each sensor type writes to a fixed field, and types not
        /// listed below are ignored.
        /// </summary>
        public static JalnotorBaseData interpret(string payload, List<PayloadFrameCustomItem> infos)
        {
            //Preparation des informations à extraire du TAGBLE
            try
            {
                JalnotorBaseData retour = new JalnotorBaseData();

                List<BlockDataSensor> blockDataSensors = getSensorsData(payload, infos);

                retour.payload = payload;

                // With no decoded sensors, sensor, identification and diagnostic are not assigned
                // here and keep whatever JalnotorBaseData gives them.
                if (blockDataSensors.Count > 0)
                {
                    retour.sensor = new Model.JalnotorSensorObject();
                    retour.identification = new Model.JalnotorIdenficationObject();
                    retour.diagnostic = new Model.JalnotorDiagnosticObject();

                    // Every entry comes from getSensorsData as a BlockDataSensor, so the type
                    // check always passes. Entries are handled in list order, which matters where
                    // two types write the same field.
                    foreach (BlockDataBase blockData in blockDataSensors)
                    {
                        if (blockData is BlockDataSensor)
                        {
                            BlockDataSensor data = blockData as BlockDataSensor;

                            // Temperature, humidity and the analog input each get a fresh data
                            // object holding the getData value and a unit constant.
                            if (data.SensorType.Equals(EnuFrameCustomSensorType.temp))
                            {
                                retour.sensor.temperature = new Model.JalnotorDataObject();
                                retour.sensor.temperature.value = data.getData();
                                retour.sensor.temperature.unit = AdvertisingValue.STR_UNIT_TEMPERATURE;
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.rht))
                            {
                                retour.sensor.humidity = new Model.JalnotorDataObject();
                                retour.sensor.humidity.value = data.getData();
                                retour.sensor.humidity.unit = AdvertisingValue.STR_UNIT_HUMIDITY;
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.mag_count_and_state))
                            {
                                // A combined count-and-state type replaces the whole counter
                                // object with getCounterData. Any counter or level set earlier
                                // from the separate mag_count or mag_state types is discarded if
                                // this entry comes later.
                                retour.sensor.magnetic = data.getCounterData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.mov_count_and_state))
                            {
                                retour.sensor.movement = data.getCounterData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.acceleration_x))
                            {
                                // The three axes share one array, created by whichever axis comes
                                // first. Index 0 is x, 1 is y and 2 is z, and an axis missing from
                                // the frame stays a null entry.
                                if (retour.sensor.angular == null)
                                {
                                    retour.sensor.angular = new Model.JalnotorDataObject[3];
                                }
                                retour.sensor.angular[0] = new Model.JalnotorDataObject();
                                retour.sensor.angular[0].value = data.getData();
                                retour.sensor.angular[0].unit = AdvertisingValue.STR_UNIT_ANGULAR;
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.acceleration_y))
                            {
                                if (retour.sensor.angular == null)
                                {
                                    retour.sensor.angular = new Model.JalnotorDataObject[3];
                                }
                                retour.sensor.angular[1] = new Model.JalnotorDataObject();
                                retour.sensor.angular[1].value = data.getData();
                                retour.sensor.angular[1].unit = AdvertisingValue.STR_UNIT_ANGULAR;
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.acceleration_z))
                            {
                                if (retour.sensor.angular == null)
                                {
                                    retour.sensor.angular = new Model.JalnotorDataObject[3];
                                }
                                retour.sensor.angular[2] = new Model.JalnotorDataObject();
                                retour.sensor.angular[2].value = data.getData();
                                retour.sensor.angular[2].unit = AdvertisingValue.STR_UNIT_ANGULAR;
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.di_count_and_state))
                            {
                                retour.sensor.digitalinput = data.getCounterData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.analogic_input))
                            {
                                retour.sensor.analoginput = new Model.JalnotorDataObject();
                                retour.sensor.analoginput.value = data.getData();
                                retour.sensor.analoginput.unit = AdvertisingValue.STR_UNIT_ANALOG;
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.pir_count_and_state))
                            {
                                retour.sensor.pir = data.getCounterData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.battery_voltage))
                            {
                                // Battery voltage is tagged with the analog unit constant.
                                retour.diagnostic.batteryVoltage = new Model.JalnotorDataObject();
                                retour.diagnostic.batteryVoltage.value = data.getData();
                                retour.diagnostic.batteryVoltage.unit = AdvertisingValue.STR_UNIT_ANALOG;
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.battery_capacity))
                            {
                                // Battery percent, transmit powers, frame count and the other
                                // diagnostics store the bare getData value, with no unit object.
                                retour.diagnostic.batteryPercent = data.getData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.tx_power_0m))
                            {
                                retour.diagnostic.txPower0m = data.getData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.tx_power_1m))
                            {
                                retour.diagnostic.txPower1m = data.getData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.mag_count))
                            {
                                // The separate count and state types share one counter object.
                                // Whichever arrives first creates it, and each then sets only its
                                // own field, so mag_count and mag_state together fill both counter
                                // and level.
                                if (retour.sensor.magnetic == null)
                                {
                                    retour.sensor.magnetic = new Model.JalnotorCounterObject();
                                }
                                // getData is cast to UInt32 for the counter; the other count types
                                // below do the same.
                                retour.sensor.magnetic.counter = (UInt32)data.getData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.mag_state))
                            {
                                if (retour.sensor.magnetic == null)
                                {
                                    retour.sensor.magnetic = new Model.JalnotorCounterObject();
                                }
                                // The level is getData passed through Convert.ToBoolean, so a
                                // numeric zero gives false and any other number gives true.
                                retour.sensor.magnetic.level = Convert.ToBoolean(data.getData());
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.mov_count))
                            {
                                if (retour.sensor.movement == null)
                                {
                                    retour.sensor.movement = new Model.JalnotorCounterObject();
                                }
                                retour.sensor.movement.counter = (UInt32)data.getData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.mov_state))
                            {
                                if (retour.sensor.movement == null)
                                {
                                    retour.sensor.movement = new Model.JalnotorCounterObject();
                                }
                                retour.sensor.movement.level = Convert.ToBoolean(data.getData());
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.di_count))
                            {
                                if (retour.sensor.digitalinput == null)
                                {
                                    retour.sensor.digitalinput = new Model.JalnotorCounterObject();
                                }
                                retour.sensor.digitalinput.counter = (UInt32)data.getData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.di_state))
                            {
                                if (retour.sensor.digitalinput == null)
                                {
                                    retour.sensor.digitalinput = new Model.JalnotorCounterObject();
                                }
                                retour.sensor.digitalinput.level = Convert.ToBoolean(data.getData());
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.pir_count))
                            {
                                if (retour.sensor.pir == null)
                                {
                                    retour.sensor.pir = new Model.JalnotorCounterObject();
                                }
                                retour.sensor.pir.counter = (UInt32)data.getData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.pir_state))
                            {
                                if (retour.sensor.pir == null)
                                {
                                    retour.sensor.pir = new Model.JalnotorCounterObject();
                                }
                                retour.sensor.pir.level = Convert.ToBoolean(data.getData());
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.tx_power_raw))
                            {
                                retour.diagnostic.txPowerRaw = data.getData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.touch_count_and_state))
                            {
                                retour.sensor.touch = data.getCounterData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.touch_count))
                            {
                                if (retour.sensor.touch == null)
                                {
                                    retour.sensor.touch = new Model.JalnotorCounterObject();
                                }
                                retour.sensor.touch.counter = (UInt32)data.getData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.touch_state))
                            {
                                if (retour.sensor.touch == null)
                                {
                                    retour.sensor.touch = new Model.JalnotorCounterObject();
                                }
                                retour.sensor.touch.level = Convert.ToBoolean(data.getData());
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.proxir_data_and_integrity))
                            {
                                // Proximity data arrives as a ready object from getIntegrityData.
                                retour.sensor.proxir = data.getIntegrityData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.counter_frames))
                            {
                                retour.diagnostic.frameCount = (UInt32)data.getData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.time_since_boot))
                            {
                                retour.diagnostic.timeSinceBoot = data.getData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.dot_rssi))
                            {
                                if (retour.sensor.dot == null)
                                {
                                    retour.sensor.dot = new Model.JalnotorDotObject();
                                }
                                // dot_rssi, dot_id and dot_full_data all write into one lazily
                                // created dot object. dot_full_data sets rssi again, so whichever
                                // of the two comes later wins.
                                retour.sensor.dot.rssi = (UInt32)data.getData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.dot_id))
                            {
                                if (retour.sensor.dot == null)
                                {
                                    retour.sensor.dot = new Model.JalnotorDotObject();
                                }
                                // The id is written as uppercase hexadecimal with at least two
                                // digits: 10 becomes 0A and 300 becomes 12C.
                                retour.sensor.dot.idActivator = ((UInt32)data.getData()).ToString("X2");
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.dot_full_data))
                            {
                                if (retour.sensor.dot == null)
                                {
                                    retour.sensor.dot = new Model.JalnotorDotObject();
                                }
                                // getDotFullData returns rssi, brake and movement as one tuple,
                                // unpacked in that order.
                                Tuple<UInt32, bool, bool> BeaconBcd = data.getDotFullData();
                                retour.sensor.dot.rssi = BeaconBcd.Item1;
                                retour.sensor.dot.brake = BeaconBcd.Item2;
                                retour.sensor.dot.mov = BeaconBcd.Item3;
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.dtm_timer))
                            {
                                retour.diagnostic.dtmTimer = data.getData();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.name))
                            {
                                // Identification values come from getName, or from
                                // getIdentification given the expected length from the constants
                                // at the top of the class.
                                retour.identification.localname = data.getName();
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.manufacturer_id))
                            {
                                retour.identification.manufacturerId = data.getIdentification(LENGTH_MANUFACTURER_ID);
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.eddystone_bid))
                            {
                                retour.identification.bid = data.getIdentification(LENGTH_EDDYSTONE_BID);
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.eddystone_nid))
                            {
                                retour.identification.nid = data.getIdentification(LENGTH_EDDYSTONE_NID);
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.ibeacon_minor))
                            {
                                retour.identification.minor = data.getIdentification(LENGTH_IBEACON_MINOR);
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.ibeacon_major))
                            {
                                retour.identification.major = data.getIdentification(LENGTH_IBEACON_MAJOR);
                            }
                            else if (data.SensorType.Equals(EnuFrameCustomSensorType.ibeacon_uuid))
                            {
                                retour.identification.uuid = data.getIdentification(LENGTH_IBEACON_UUID);
                            }
                        }
                    }
                }

                return retour;
            }
            catch (Exception e)
            {
                // Any exception while decoding or mapping is logged through the shared logger and
                // turned into a null result, so callers must check for null.
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return null;
            }
        }

        /// <summary>
        /// check the length of a custom frame looking at all the blocs composing it and return the list of all available length
        /// the length of a set of constant can be differente if the frame is setup with some bluetooth data conditional value
        /// </summary>
        /// <param name="items">blocs used to compute the frame payload</param>
        /// <returns>List of all available length</returns>
        public static List<Tuple<int, string>> GetCustomFrameLength(List<PayloadFrameCustomItem> items)
        {
            //reset
            List<int> lengths = new List<int> { 0, 0, 0, 0, 0, 0, 0, 0 };
            // Eight frame variants. Slots 0 to 3 include scan-response items and slots 4 to 7
            // leave them out. Within each group of four, the order is: C1 and C2 true; C1 true and
            // C2 false; C1 false and C2 true; both false. A slot's flag, once set, stops further
            // constants from being added to it.
            List<bool> bUpdateLength = new List<bool> { false, false, false, false, false, false, false, false };
            // Per slot, the hex text of the constant items that come before the first sensor item
            // in that variant.
            List<string> constants = new List<string> { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

            //check each item
            foreach (PayloadFrameCustomItem item in items)
            {
                // An item counts as constant when it has no sensor info or its sensor type is
                // none, the same test getSensorsData uses.
                bool bIsConstant = (item.SensorInfos == null || item.SensorInfos.Item2.Equals(EnuFrameCustomSensorType.none));
                // The item's displayed value as uppercase hexadecimal with at least two digits: 2
                // gives 02 and 171 gives AB.
                string sConstant = item.DisplayedValue.ToString("X2");

                #region None - C1 C2
                // For items with no block condition, the data condition alone picks the slots; a
                // data condition other than the five handled here adds to no slot.
                if (item.BlockCondition.Equals(EnuCustomCondition.none))
                {
                    if (item.DataCondition.Equals(EnuCustomCondition.none))
                    {
                        // Each item adds 2 to a slot's length, the width of one two-digit hex
                        // byte. Its text joins the slot's constants only while no sensor item has
                        // been seen for that slot. The first sensor item sets the flag, and the
                        // prefix stops growing for good.
                        lengths[0] += 2;
                        if (!bUpdateLength[0] && bIsConstant) { constants[0] += sConstant; } else { bUpdateLength[0] = true; }
                        lengths[1] += 2;
                        if (!bUpdateLength[1] && bIsConstant) { constants[1] += sConstant; } else { bUpdateLength[1] = true; }
                        lengths[2] += 2;
                        if (!bUpdateLength[2] && bIsConstant) { constants[2] += sConstant; } else { bUpdateLength[2] = true; }
                        lengths[3] += 2;
                        if (!bUpdateLength[3] && bIsConstant) { constants[3] += sConstant; } else { bUpdateLength[3] = true; }

                        // Scan-response items count only toward slots 0 to 3.
                        if (!IsScanResponse(item.DisplayBlockId))
                        {
                            lengths[4] += 2;
                            if (!bUpdateLength[4] && bIsConstant) { constants[4] += sConstant; } else { bUpdateLength[4] = true; }
                            lengths[5] += 2;
                            if (!bUpdateLength[5] && bIsConstant) { constants[5] += sConstant; } else { bUpdateLength[5] = true; }
                            lengths[6] += 2;
                            if (!bUpdateLength[6] && bIsConstant) { constants[6] += sConstant; } else { bUpdateLength[6] = true; }
                            lengths[7] += 2;
                            if (!bUpdateLength[7] && bIsConstant) { constants[7] += sConstant; } else { bUpdateLength[7] = true; }
                        }
                    }

                    // condition2 items exist only when C2 is true: slots 0 and 2, plus 4 and 6 for
                    // non-scan-response items.
                    if (item.DataCondition.Equals(EnuCustomCondition.condition2))
                    {
                        lengths[0] += 2;
                        if (!bUpdateLength[0] && bIsConstant) { constants[0] += sConstant; } else { bUpdateLength[0] = true; }
                        lengths[2] += 2;
                        if (!bUpdateLength[2] && bIsConstant) { constants[2] += sConstant; } else { bUpdateLength[2] = true; }

                        if (!IsScanResponse(item.DisplayBlockId))
                        {
                            lengths[4] += 2;
                            if (!bUpdateLength[4] && bIsConstant) { constants[4] += sConstant; } else { bUpdateLength[4] = true; }
                            lengths[6] += 2;
                            if (!bUpdateLength[6] && bIsConstant) { constants[6] += sConstant; } else { bUpdateLength[6] = true; }
                        }
                    }

                    // not_condition2 items exist only when C2 is false: slots 1 and 3, plus 5 and
                    // 7.
                    if (item.DataCondition.Equals(EnuCustomCondition.not_condition2))
                    {
                        lengths[1] += 2;
                        if (!bUpdateLength[1] && bIsConstant) { constants[1] += sConstant; } else { bUpdateLength[1] = true; }
                        lengths[3] += 2;
                        if (!bUpdateLength[3] && bIsConstant) { constants[3] += sConstant; } else { bUpdateLength[3] = true; }

                        if (!IsScanResponse(item.DisplayBlockId))
                        {
                            lengths[5] += 2;
                            if (!bUpdateLength[5] && bIsConstant) { constants[5] += sConstant; } else { bUpdateLength[5] = true; }
                            lengths[7] += 2;
                            if (!bUpdateLength[7] && bIsConstant) { constants[7] += sConstant; } else { bUpdateLength[7] = true; }
                        }
                    }

                    // condition1 items exist only when C1 is true: slots 0 and 1, plus 4 and 5.
                    if (item.DataCondition.Equals(EnuCustomCondition.condition1))
                    {
                        lengths[0] += 2;
                        if (!bUpdateLength[0] && bIsConstant) { constants[0] += sConstant; } else { bUpdateLength[0] = true; }
                        lengths[1] += 2;
                        if (!bUpdateLength[1] && bIsConstant) { constants[1] += sConstant; } else { bUpdateLength[1] = true; }

                        if (!IsScanResponse(item.DisplayBlockId))
                        {
                            lengths[4] += 2;
                            if (!bUpdateLength[4] && bIsConstant) { constants[4] += sConstant; } else { bUpdateLength[4] = true; }
                            lengths[5] += 2;
                            if (!bUpdateLength[5] && bIsConstant) { constants[5] += sConstant; } else { bUpdateLength[5] = true; }
                        }
                    }

                    // not_condition1 items exist only when C1 is false: slots 2 and 3, plus 6 and
                    // 7.
                    if (item.DataCondition.Equals(EnuCustomCondition.not_condition1))
                    {
                        lengths[2] += 2;
                        if (!bUpdateLength[2] && bIsConstant) { constants[2] += sConstant; } else { bUpdateLength[2] = true; }
                        lengths[3] += 2;
                        if (!bUpdateLength[3] && bIsConstant) { constants[3] += sConstant; } else { bUpdateLength[3] = true; }

                        if (!IsScanResponse(item.DisplayBlockId))
                        {
                            lengths[6] += 2;
                            if (!bUpdateLength[6] && bIsConstant) { constants[6] += sConstant; } else { bUpdateLength[6] = true; }
                            lengths[7] += 2;
                            if (!bUpdateLength[7] && bIsConstant) { constants[7] += sConstant; } else { bUpdateLength[7] = true; }
                        }
                    }
                }
                #endregion

                #region C1
                // condition1 blocks go to the C1-true slots, and the data condition then narrows
                // by C2: none or condition2 adds slot 0, and none or not_condition2 adds slot 1. A
                // data condition on C1 itself adds nothing.
                if (item.BlockCondition.Equals(EnuCustomCondition.condition1))
                {
                    if (item.DataCondition.Equals(EnuCustomCondition.none) || item.DataCondition.Equals(EnuCustomCondition.condition2))
                    {
                        lengths[0] += 2;
                        if (!bUpdateLength[0] && bIsConstant) { constants[0] += sConstant; } else { bUpdateLength[0] = true; }
                        if (!IsScanResponse(item.DisplayBlockId))
                        {
                            lengths[4] += 2;
                            if (!bUpdateLength[4] && bIsConstant) { constants[4] += sConstant; } else { bUpdateLength[4] = true; }
                        }
                    }

                    if (item.DataCondition.Equals(EnuCustomCondition.none) || item.DataCondition.Equals(EnuCustomCondition.not_condition2))
                    {
                        lengths[1] += 2;
                        if (!bUpdateLength[1] && bIsConstant) { constants[1] += sConstant; } else { bUpdateLength[1] = true; }
                        if (!IsScanResponse(item.DisplayBlockId))
                        {
                            lengths[5] += 2;
                            if (!bUpdateLength[5] && bIsConstant) { constants[5] += sConstant; } else { bUpdateLength[5] = true; }
                        }
                    }
                }
                #endregion

                #region !C1
                // not_condition1 blocks go to the C1-false slots: slot 2 when the data condition
                // allows C2 true, and slot 3 when it allows C2 false.
                if (item.BlockCondition.Equals(EnuCustomCondition.not_condition1))
                {
                    if (item.DataCondition.Equals(EnuCustomCondition.none) || item.DataCondition.Equals(EnuCustomCondition.condition2))
                    {
                        lengths[2] += 2;
                        if (!bUpdateLength[2] && bIsConstant) { constants[2] += sConstant; } else { bUpdateLength[2] = true; }
                        if (!IsScanResponse(item.DisplayBlockId))
                        {
                            lengths[6] += 2;
                            if (!bUpdateLength[6] && bIsConstant) { constants[6] += sConstant; } else { bUpdateLength[6] = true; }
                        }
                    }

                    if (item.DataCondition.Equals(EnuCustomCondition.none) || item.DataCondition.Equals(EnuCustomCondition.not_condition2))
                    {
                        lengths[3] += 2;
                        if (!bUpdateLength[3] && bIsConstant) { constants[3] += sConstant; } else { bUpdateLength[3] = true; }
                        if (!IsScanResponse(item.DisplayBlockId))
                        {
                            lengths[7] += 2;
                            if (!bUpdateLength[7] && bIsConstant) { constants[7] += sConstant; } else { bUpdateLength[7] = true; }
                        }
                    }
                }
                #endregion

                #region C2
                // condition2 blocks go to the C2-true slots, narrowed by the data condition on C1:
                // slot 0 for C1 true and slot 2 for C1 false.
                if (item.BlockCondition.Equals(EnuCustomCondition.condition2))
                {
                    if (item.DataCondition.Equals(EnuCustomCondition.none) || item.DataCondition.Equals(EnuCustomCondition.condition1))
                    {
                        lengths[0] += 2;
                        if (!bUpdateLength[0] && bIsConstant) { constants[0] += sConstant; } else { bUpdateLength[0] = true; }
                        if (!IsScanResponse(item.DisplayBlockId))
                        {
                            lengths[4] += 2;
                            if (!bUpdateLength[4] && bIsConstant) { constants[4] += sConstant; } else { bUpdateLength[4] = true; }
                        }
                    }

                    if (item.DataCondition.Equals(EnuCustomCondition.none) || item.DataCondition.Equals(EnuCustomCondition.not_condition1))
                    {
                        lengths[2] += 2;
                        if (!bUpdateLength[2] && bIsConstant) { constants[2] += sConstant; } else { bUpdateLength[2] = true; }
                        if (!IsScanResponse(item.DisplayBlockId))
                        {
                            lengths[6] += 2;
                            if (!bUpdateLength[6] && bIsConstant) { constants[6] += sConstant; } else { bUpdateLength[6] = true; }
                        }
                    }
                }
                #endregion

                #region !C2
                // not_condition2 blocks go to the C2-false slots: slot 1 for C1 true and slot 3
                // for C1 false.
                if (item.BlockCondition.Equals(EnuCustomCondition.not_condition2))
                {
                    if (item.DataCondition.Equals(EnuCustomCondition.none) || item.DataCondition.Equals(EnuCustomCondition.condition1))
                    {
                        lengths[1] += 2;
                        if (!bUpdateLength[1] && bIsConstant) { constants[1] += sConstant; } else { bUpdateLength[1] = true; }
                        if (!IsScanResponse(item.DisplayBlockId))
                        {
                            lengths[5] += 2;
                            if (!bUpdateLength[5] && bIsConstant) { constants[5] += sConstant; } else { bUpdateLength[5] = true; }
                        }
                    }

                    if (item.DataCondition.Equals(EnuCustomCondition.none) || item.DataCondition.Equals(EnuCustomCondition.not_condition1))
                    {
                        lengths[3] += 2;
                        if (!bUpdateLength[3] && bIsConstant) { constants[3] += sConstant; } else { bUpdateLength[3] = true; }
                        if (!IsScanResponse(item.DisplayBlockId))
                        {
                            lengths[7] += 2;
                            if (!bUpdateLength[7] && bIsConstant) { constants[7] += sConstant; } else { bUpdateLength[7] = true; }
                        }
                    }
                }
                #endregion
            }

            //add to list
            List<Tuple<int, string>> retour = new List<Tuple<int, string>>();
            // Slots are reported in index order, dropping any whose length and constant prefix
            // both equal an earlier entry. A frame with no conditions and no scan-response items
            // therefore yields a single entry.
            for (int i = 0; i < lengths.Count(); i++)
            {
                if (!retour.Any(x => x.Item1.Equals(lengths[i]) && x.Item2.Equals(constants[i])))
                {
                    retour.Add(new Tuple<int, string>(lengths[i], constants[i]));
                }
            }

            // Example: an unconditioned constant 0x02, then a sensor item, then a constant in a
            // scan-response block give (6, 02) for slots 0 to 3 and (4, 02) for slots 4 to 7. An
            // empty item list gives one entry with length 0 and no constants.
            return retour;
        }


        #endregion

    }
}
