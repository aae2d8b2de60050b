/*
 * Turns a flat list of parsed frame items into a list of display entries grouped into blocks, each
 * block led by a length entry. wrap walks the input once as a small state machine: a header item
 * opens a block, the information items after it are classified by their description and metadata
 * and appended, and presence labels inside the block set a condition for the whole block. When the
 * next header, a condition marker or the end of input arrives, the open block is closed by writing
 * a computed entry count into the block's first entry. Afterwards an empty trailing length entry
 * is dropped, and the whole STR_ID_COMPLETE_ADV block is removed when it holds either of two
 * advertising type labels.
 */
using ZalriTix.TorbeRa.CustomFrames.Identifiants;
using ZalriTix.TorbeRa.CustomFrames.Syntax;
using ZalriTix.TorbeRa.Interoperability.ParseCustomFrame.BlockData;
using System.Collections.Generic;
using System.Linq;

namespace ZalriTix.TorbeRa.CustomFrames.Wrapper
{
    public class OutputPayloadWrapper
    {

        /// <summary>
        /// Labels that never become display entries of their own: the header identifiers, the
        /// presence labels and the data-size key. Presence labels are still read by wrap to set the
        /// block condition; the filter only stops them being appended.
        /// </summary>
        private static List<string> ITEMS_KEYS_EXCEPT_LIST = new List<string>()
        {
            IDFcMainDefinition.STR_ID_COMPLETE_ADV,
            IDFcMainDefinition.STR_ID_ADV_BLOC_01, IDFcMainDefinition.STR_ID_ADV_BLOC_02, IDFcMainDefinition.STR_ID_ADV_BLOC_03, IDFcMainDefinition.STR_ID_ADV_BLOC_04, IDFcMainDefinition.STR_ID_ADV_BLOC_05,
            IDFcMainDefinition.STR_ID_COMPLETE_SR,
            IDFcMainDefinition.STR_ID_SR_BLOC_01, IDFcMainDefinition.STR_ID_SR_BLOC_02, IDFcMainDefinition.STR_ID_SR_BLOC_03, IDFcMainDefinition.STR_ID_SR_BLOC_04, IDFcMainDefinition.STR_ID_SR_BLOC_05,
            IDFcPresence.STR_ID_NON_PRESENT, IDFcPresence.STR_ID_ALWAYS_PRESENT,
            IDFcPresence.STR_ID_PRESENT_ID_C1_VALID, IDFcPresence.STR_ID_PRESENT_ID_C1_NON_VALID, IDFcPresence.STR_ID_PRESENT_ID_C2_VALID, IDFcPresence.STR_ID_PRESENT_ID_C2_NON_VALID,
            IDFcBlocData.STR_ID_DATA_SIZE
        };

        /// <summary>
        /// Data values whose second-to-last metadata key is in this list are hidden. Unlike the
        /// list above, this is matched against metadata rather than against the final label.
        /// </summary>
        private static List<string> ITEMS_KEYS_N_EXCEPT_LIST = new List<string>()
        {
            IDFcBlocData.STR_ID_DATA_SIZE
        };

        /// <summary>
        /// none means no block has been opened yet, lengthAdded means a header was just taken and
        /// no information item has followed it, and additionnalInformation means at least one
        /// information item came after the header.
        /// </summary>
        private enum PayloadDetecttionState { none, lengthAdded, additionnalInformation }

        /// <summary>
        /// Builds a block's leading entry. DisplayedValue starts at 0 and OriginalValue holds the
        /// header item's own value, and wrap's closing step later overwrites both with the computed
        /// count. The KEY_LENGTH label is what wrap checks at the end to find and drop a leading
        /// entry left with nothing after it.
        /// </summary>
        private static PayloadFrameCustomItem getFormattedBlockLength(EnuCustomCondition blockCondition, int value , string key)
        {
            PayloadFrameCustomItem item = new PayloadFrameCustomItem()
            {
                BlockCondition = blockCondition,
                DataCondition = EnuCustomCondition.none,
                DisplayBlockId = key,
                DisplayedValue = 0,
                DisplayLabel = PayloadFrameCustomItem.KEY_LENGTH,
                OriginalValue = value
            };

            return item;
        }

        /// <summary>
        /// Reads infos without changing it and returns a new list. Each displayed information item
        /// must have at least one metadata entry, because metadata[0] becomes its DisplayBlockId,
        /// and a null list throws on infos.Count.
        /// </summary>
        public static List<PayloadFrameCustomItem> wrap(List<FrameCustomItem> infos)
        {
            List<PayloadFrameCustomItem> wrappedInfos = new List<PayloadFrameCustomItem>();

            
            // Block-wide condition taken from presence labels. It is copied into every entry
            // appended after it is set, written into the block's leading entry on close, and reset
            // to none when a new block opens.
            EnuCustomCondition blBlockCondition = EnuCustomCondition.none;
            // Incremented after every Add, so it matches wrappedInfos.Count. It gives the index a
            // newly added leading entry will take.
            int iNbblock = 0;
            // Index of the entry that receives the block's count and condition when the block is
            // closed.
            int iCurrentBlock = 0;

            // Number of information entries appended since the current block opened.
            int iCurrentLength = 0;
            // Counters of conditional data items in the open block. At close, never-present items
            // are subtracted one for one and each condition counter is halved before being
            // subtracted.
            int iNbCondition1 = 0;
            int iNbCondition2 = 0;
            int iNbNoPresence = 0;

            // Starts at none, so information items before the first header are not treated as
            // block content.
            PayloadDetecttionState currentStatement = PayloadDetecttionState.none;

            // Description of the last header accepted. A block header with the same description is
            // ignored, even after information items, until a different header has been accepted.
            string strMemoKey = string.Empty;

            for (int iIterator = 0; iIterator < infos.Count; iIterator++)
            {
                // Per-item values that are reset on every pass so that one item's classification
                // cannot leak into the next.
                EnuCustomCondition blConditionData = EnuCustomCondition.none;
                bool isNFCData = false;

                //s'il s'agit d'une information, on complète le bloc courant
                if (infos[iIterator].isLastInformation == true &&
                    (currentStatement.Equals(PayloadDetecttionState.lengthAdded) || currentStatement.Equals(PayloadDetecttionState.additionnalInformation)))
                {
                    // Reached only after a header has been taken. An information item seen before
                    // any header goes to the header checks in the else branch instead.
                    bool bDisplay = true;
                    // Starts as the item's description. The branches below may rewrite it, and the
                    // final value decides both the exception filter and the entry's DisplayLabel.
                    string label = infos[iIterator].description;
                    EnuFrameCustomDataType DataType = EnuFrameCustomDataType.none;
                    EnuFrameCustomSensorType SensorType = EnuFrameCustomSensorType.none;
                    // Scale factor stored as the third tuple element. It stays 1.0 unless a typed
                    // value's metadata[3] names another unit.
                    double dInfoUnit = 1.0;

                    //s'il s'agit d'une information variable entre config 1 et 2,
                    //elle n'est pas répétée dans la wrapping mais placée au niveau du block
                    if (infos[iIterator].metadata.Count > 1 &&
                        (infos[iIterator].metadata.Contains(IDFcMainDefinition.STR_ID_CONDITION_01) || infos[iIterator].metadata.Contains(IDFcMainDefinition.STR_ID_CONDITION_02)))
                    {
                        // An item whose metadata holds a condition marker and more than one entry
                        // skips all classification below. It is not appended and not counted in
                        // iCurrentLength, but it still moves the state to additionnalInformation.
                        bDisplay = false;
                    } else
                    {
                        //dans le cas où le contenu est une donnée
                        if (label.Equals(new DataValue().description))
                        {

                            // X2 pads to at least two uppercase hex digits, so a value of 10 gives
                            // "data : 0A" and 255 gives "data : FF". Values above 255 produce more
                            // digits.
                            label = "data : " + infos[iIterator].value.ToString("X2");

                            // Hides the value when the key just before the last metadata entry is
                            // the data-size key. Its presence marker below is still counted even
                            // though it is not displayed.
                            if (infos[iIterator].metadata.Count > 1 &&
                                ITEMS_KEYS_N_EXCEPT_LIST.Contains(infos[iIterator].metadata[infos[iIterator].metadata.Count - 2]))
                            {
                                bDisplay = false;
                            }

                            // The presence marker is read only when there are more than four
                            // metadata entries. The checks are substring tests on metadata[3] and
                            // the first match wins. STR_PRESENCE_ALWAYS leaves the condition at
                            // none. Valid and non-valid variants of the same condition both raise
                            // the same counter, so a valid/non-valid pair adds 2, which the close
                            // halves to 1.
                            if (infos[iIterator].metadata.Count > 4)
                            {
                                if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_ALWAYS))
                                {
                                    blConditionData = EnuCustomCondition.none;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_NOT))
                                {
                                    blConditionData = EnuCustomCondition.never;
                                    iNbNoPresence++;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_C1_VALID))
                                {
                                    blConditionData = EnuCustomCondition.condition1;
                                    iNbCondition1++;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_C1_NON_VALID))
                                {
                                    blConditionData = EnuCustomCondition.not_condition1;
                                    iNbCondition1++;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_C2_VALID))
                                {
                                    blConditionData = EnuCustomCondition.condition2;
                                    iNbCondition2++;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_C2_NON_VALID))
                                {
                                    blConditionData = EnuCustomCondition.not_condition2;
                                    iNbCondition2++;
                                }
                            }
                        }
                        else if (label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP24_0_7) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP24_8_15) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP24_16_23) ||
                            label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP32_0_7) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP32_8_15) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP32_16_23) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FP32_24_31) ||
                            label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT16_LSB) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT16_MSB) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT32_0_7) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT32_8_15) ||
                            label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT32_16_23) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT32_24_31) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_INT8) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT16_LSB) ||
                            label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT16_MSB) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT32_0_7) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT32_8_15) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT32_16_23) ||
                            label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT32_24_31) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_UINT8) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FIXED_S7_8_LSB) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_FIXED_S7_8_MSB))
                        {
                            // The data type comes from the label itself. The sensor type comes
                            // from the first metadata key the helper recognises and stays none if
                            // no key is recognised.
                            DataType = EnuFrameCustomDataTypeHelper.getSpecificEnum(label);
                            SensorType = EnuFrameCustomSensorType.none;

                            // The break keeps the first recognised key, so the order of the
                            // metadata entries decides the result when several match.
                            foreach (string strKey in infos[iIterator].metadata)
                            {
                                if (EnuFrameCustomSensorTypeHelper.isFrameCustomSensorType(strKey))
                                {
                                    SensorType = EnuFrameCustomSensorTypeHelper.getSpecificEnum(strKey);
                                    break;
                                }
                            }

                            // The unit needs only more than three metadata entries, while the
                            // presence marker in the same slot needs more than four. Each marker
                            // is therefore read only when the list is long enough for it.
                            if (infos[iIterator].metadata.Count > 3)
                            {
                                // Substring tests run in this order and the first hit wins, so
                                // reordering them can change the scale picked when one marker text
                                // contains another. For example, STR_UNIT_HUNDREDTH gives 0.01 and
                                // STR_UNIT_THOUTHAND gives 1000.0.
                                if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_UNIT_THOUTHANDTH))
                                {
                                    dInfoUnit = 1.0 / 1000.0;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_UNIT_HUNDREDTH))
                                {
                                    dInfoUnit = 1.0 / 100.0;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_UNIT_TENTH))
                                {
                                    dInfoUnit = 1.0 / 10.0;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_UNIT_TEN))
                                {
                                    dInfoUnit = 10.0;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_UNIT_HUNDRED))
                                {
                                    dInfoUnit = 100.0;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_UNIT_THOUTHAND))
                                {
                                    dInfoUnit = 1000.0;
                                }
                            }

                            // The displayed label is rebuilt from the last two metadata entries.
                            // For example, a list ending in "A", "B" gives "A (B)". With fewer
                            // than two entries the label stays the type identifier.
                            if (infos[iIterator].metadata.Count >= 2)
                            {
                                label = infos[iIterator].metadata[infos[iIterator].metadata.Count - 2] + " (" + infos[iIterator].metadata[infos[iIterator].metadata.Count - 1] + ")";
                            }

                            // Same presence mapping and counters as for plain data values, so a
                            // typed value can be conditional too.
                            if (infos[iIterator].metadata.Count > 4)
                            {
                                if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_ALWAYS))
                                {
                                    blConditionData = EnuCustomCondition.none;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_NOT))
                                {
                                    blConditionData = EnuCustomCondition.never;
                                    iNbNoPresence++;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_C1_VALID))
                                {
                                    blConditionData = EnuCustomCondition.condition1;
                                    iNbCondition1++;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_C1_NON_VALID))
                                {
                                    blConditionData = EnuCustomCondition.not_condition1;
                                    iNbCondition1++;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_C2_VALID))
                                {
                                    blConditionData = EnuCustomCondition.condition2;
                                    iNbCondition2++;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_C2_NON_VALID))
                                {
                                    blConditionData = EnuCustomCondition.not_condition2;
                                    iNbCondition2++;
                                }
                            }
                        }
                        else if (label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_00) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_01) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_02) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_03) ||
                            label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_04) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_05) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_06) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_07) ||
                            label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_08) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_09) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_10) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_11) ||
                            label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_12) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_13) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_14) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_15) ||
                            label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_16) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_17) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_18) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_19) ||
                            label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_20) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_21) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_22) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_23) ||
                            label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_24) || label.Equals(IDFcDataSensor.DataSizePosI.STR_ID_byte_25))
                        {
                            // Byte-position labels are marked as NFC data, and their data type is
                            // derived from the byte label.
                            isNFCData = true;

                            DataType = EnuFrameCustomDataTypeHelper.getSpecificEnum(label);
                            SensorType = EnuFrameCustomSensorType.none;

                            // The sensor field here is filled through isFrameCustomDataType rather
                            // than isFrameCustomSensorType, again keeping the first metadata key
                            // that matches.
                            foreach (string strKeyDataType in infos[iIterator].metadata)
                            {
                                if (EnuFrameCustomSensorTypeHelper.isFrameCustomDataType(strKeyDataType))
                                {
                                    SensorType = EnuFrameCustomSensorTypeHelper.getSpecificEnum(strKeyDataType);
                                    break;
                                }
                            }

                            if (infos[iIterator].metadata.Count >= 2)
                            {
                                label = infos[iIterator].metadata[infos[iIterator].metadata.Count - 2] + " (" + infos[iIterator].metadata[infos[iIterator].metadata.Count - 1] + ")";
                            }

                            // For byte items the presence marker is read only with more than five
                            // metadata entries.
                            if (infos[iIterator].metadata.Count > 5)
                            {
                                if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_ALWAYS))
                                {
                                    blConditionData = EnuCustomCondition.none;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_NOT))
                                {
                                    blConditionData = EnuCustomCondition.never;
                                    iNbNoPresence++;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_C1_VALID))
                                {
                                    blConditionData = EnuCustomCondition.condition1;
                                    iNbCondition1++;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_C1_NON_VALID))
                                {
                                    blConditionData = EnuCustomCondition.not_condition1;
                                    iNbCondition1++;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_C2_VALID))
                                {
                                    blConditionData = EnuCustomCondition.condition2;
                                    iNbCondition2++;
                                }
                                else if (infos[iIterator].metadata[3].Contains(IDFcDataX.STR_PRESENCE_C2_NON_VALID))
                                {
                                    blConditionData = EnuCustomCondition.not_condition2;
                                    iNbCondition2++;
                                }
                            }
                        }
                        else if (label.Equals(IDFcPresence.STR_ID_ALWAYS_PRESENT))
                        {
                            // Presence labels change only the block-wide condition. Because they
                            // are in ITEMS_KEYS_EXCEPT_LIST, they add no entry and do not raise
                            // iCurrentLength.
                            blBlockCondition = EnuCustomCondition.none;
                        }
                        else if (label.Equals(IDFcPresence.STR_ID_NON_PRESENT))
                        {
                            blBlockCondition = EnuCustomCondition.never;
                        }
                        else if (label.Equals(IDFcPresence.STR_ID_PRESENT_ID_C1_VALID))
                        {
                            blBlockCondition = EnuCustomCondition.condition1;
                        }
                        else if (label.Equals(IDFcPresence.STR_ID_PRESENT_ID_C1_NON_VALID))
                        {
                            blBlockCondition = EnuCustomCondition.not_condition1;
                        }
                        else if (label.Equals(IDFcPresence.STR_ID_PRESENT_ID_C2_VALID))
                        {
                            blBlockCondition = EnuCustomCondition.condition2;
                        }
                        else if (label.Equals(IDFcPresence.STR_ID_PRESENT_ID_C2_NON_VALID))
                        {
                            blBlockCondition = EnuCustomCondition.not_condition2;
                        }
                    }
                    //dans tous les cas, on ajoute l'information contenue à la suite du block courant
                    if (!ITEMS_KEYS_EXCEPT_LIST.Contains(label))
                    {
                        // Items that matched none of the branches keep their description as the
                        // label and are appended unless that label is in the exception list.
                        if (bDisplay)
                        {
                            // Both value fields start as the raw item value. Only a block's
                            // leading entry is later overwritten with the count.
                            wrappedInfos.Add(new PayloadFrameCustomItem()
                            {
                                BlockCondition = blBlockCondition,
                                DataCondition = blConditionData,
                                DisplayBlockId = infos[iIterator].metadata[0],
                                DisplayedValue = infos[iIterator].value,
                                DisplayLabel = label,
                                OriginalValue = infos[iIterator].value,
                                NfcData = isNFCData,
                                SensorInfos = new System.Tuple<EnuFrameCustomDataType, EnuFrameCustomSensorType, double>(DataType, SensorType, dInfoUnit)
                            });

                            // Both counters rise together. iNbblock keeps matching the list size,
                            // and iCurrentLength adds to the open block's count.
                            iNbblock++;
                            iCurrentLength++;
                        }
                    }

                    //cette information devient la dernière du block
                    currentStatement = PayloadDetecttionState.additionnalInformation;
                }
                else
                {
                    // This header is accepted in any state and is not compared with strMemoKey. It
                    // closes the open block but adds no leading entry of its own.
                    if ((infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_COMPLETE_SR)))
                    {
                        // The close formula is the count minus (never-present + condition1 / 2 +
                        // condition2 / 2), using integer division. For example, 6 entries with 1
                        // never-present, 3 condition-1 and 2 condition-2 items give 6 - (1 + 1 +
                        // 1) = 3. The Count > iCurrentBlock guard skips the write when no entry
                        // exists at that index.
                        if (wrappedInfos.Count > 0 && wrappedInfos.Count > iCurrentBlock)
                        {
                            //preceding((sr block)) block was not ended, we complete it with last data
                            iCurrentLength = iCurrentLength - (iNbNoPresence + (iNbCondition1 / 2) + (iNbCondition2 / 2));
                            wrappedInfos[iCurrentBlock].DisplayedValue = iCurrentLength;
                            wrappedInfos[iCurrentBlock].OriginalValue = iCurrentLength;

                            wrappedInfos[iCurrentBlock].BlockCondition = blBlockCondition;
                        }

                        // Since no leading entry was added, this is the index the next appended
                        // entry will take, and the next close writes the count into that entry.
                        iCurrentBlock = iNbblock;

                        //reset length for simple block
                        iCurrentLength = 0;
                        //reset length for complementary condition data
                        iNbNoPresence = 0;
                        iNbCondition1 = 0;
                        iNbCondition2 = 0;

                        //le bloc devient le current statement.
                        currentStatement = PayloadDetecttionState.lengthAdded;
                        // Remembering this header lets a following block header with a different
                        // description still open a new block, because strMemoKey no longer matches
                        // it.
                        strMemoKey = infos[iIterator].description;

                        // The condition is reset after the close has used it, so the previous
                        // block keeps its own condition.
                        blBlockCondition = EnuCustomCondition.none;
                    }
                    else if ((infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_COMPLETE_ADV))
                        || (infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_ADV_BLOC_01))
                        || (infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_ADV_BLOC_02))
                        || (infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_ADV_BLOC_03))
                        || (infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_ADV_BLOC_04))
                        || (infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_ADV_BLOC_05))
                        || (infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_SR_BLOC_01))
                        || (infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_SR_BLOC_02))
                        || (infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_SR_BLOC_03))
                        || (infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_SR_BLOC_04))
                        || (infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_SR_BLOC_05)))
                    {
                        //si une longueur n'a pas déjà été posée pour un bloc, on le pose
                        if (!strMemoKey.Equals(infos[iIterator].description))
                        {
                            // A new block opens only when the previous item was not itself a
                            // header. A second different block header right after a header is
                            // ignored, and the open block continues.
                            if ((currentStatement.Equals(PayloadDetecttionState.none)) || (currentStatement.Equals(PayloadDetecttionState.additionnalInformation)))
                            {
                                //si le précédent bloc n'a pas été fermé, alors on le ferme en renseignant les infos manquantes

                                //si on a déjà rencontré une information pour l'itération en cours
                                if (wrappedInfos.Count > 0)
                                {
                                    // Closes the previous block before the new leading entry is
                                    // added, while iCurrentBlock still points at the old block.
                                    if (wrappedInfos.Count > iCurrentBlock)
                                    {
                                        //preceding((last)) block was not ended, we complete it
                                        iCurrentLength = iCurrentLength - (iNbNoPresence + (iNbCondition1 / 2) + (iNbCondition2 / 2));
                                        wrappedInfos[iCurrentBlock].DisplayedValue = iCurrentLength;
                                        wrappedInfos[iCurrentBlock].OriginalValue = iCurrentLength;

                                        wrappedInfos[iCurrentBlock].BlockCondition = blBlockCondition;
                                    }
                                }
                                
                                //on ajoute une PayloadFrameCustomItem de longueur à la collection
                                wrappedInfos.Add(getFormattedBlockLength(blBlockCondition, infos[iIterator].value, infos[iIterator].description));
                                // iNbblock has not been incremented yet, so it equals the index of
                                // the leading entry just added. For example, with 4 entries the
                                // entry lands at index 4, iCurrentBlock becomes 4, and iNbblock
                                // then becomes 5.
                                iCurrentBlock = iNbblock;

                                //reset length for simple block
                                iCurrentLength = 0;
                                //reset length for complementary condition data
                                iNbNoPresence = 0;
                                iNbCondition1 = 0;
                                iNbCondition2 = 0;

                                // Keeps iNbblock equal to the list size after the leading entry
                                // was added.
                                iNbblock++;

                                //le bloc devient le current statement.
                                currentStatement = PayloadDetecttionState.lengthAdded;
                                // The header description is remembered for the repeat check and is
                                // also the DisplayBlockId of the leading entry.
                                strMemoKey = infos[iIterator].description;
                                blBlockCondition = EnuCustomCondition.none;
                            }
                            else
                            {
                                //additionnal adv bloc, do nothing
                            }
                        }
                    }
                    else if ((infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_CONDITION_01)) || (infos[iIterator].description.Equals(IDFcMainDefinition.STR_ID_CONDITION_02)))
                    {
                        //si le current statement n'est pas un bloc, on met à jour la longueur du précédent bloc
                        if ((currentStatement.Equals(PayloadDetecttionState.none)) || (currentStatement.Equals(PayloadDetecttionState.additionnalInformation)))
                        {
                            // A condition marker writes the current count into the block but
                            // resets neither the counters, iCurrentBlock nor the state. Items
                            // after it keep adding to the same block, and a later close rewrites
                            // its leading entry.
                            if (wrappedInfos.Count > 0 && wrappedInfos.Count > iCurrentBlock)
                            {
                                //preceding((last)) block was not ended, we complete it
                                iCurrentLength = iCurrentLength - (iNbNoPresence + (iNbCondition1 / 2) + (iNbCondition2 / 2));
                                wrappedInfos[iCurrentBlock].DisplayedValue = iCurrentLength;
                                wrappedInfos[iCurrentBlock].OriginalValue = iCurrentLength;

                                wrappedInfos[iCurrentBlock].BlockCondition = blBlockCondition;
                            }
                        }
                    }
                }
            }

            //pour la dernière fois
            if (wrappedInfos.Count > 0 && wrappedInfos.Count > iCurrentBlock)
            {
                // Closes whatever block is still open after the last item, using the same formula
                // as inside the loop.
                iCurrentLength = iCurrentLength - (iNbNoPresence + (iNbCondition1 / 2) + (iNbCondition2 / 2));
                wrappedInfos[iCurrentBlock].DisplayedValue = iCurrentLength;
                wrappedInfos[iCurrentBlock].OriginalValue = iCurrentLength;

                wrappedInfos[iCurrentBlock].BlockCondition = blBlockCondition;
            }

            // A block whose header had no displayed items after it ends the list with its leading
            // entry, which just received a count of 0. That entry is removed here.
            if(wrappedInfos.Count > 0)
            {
                // The KEY_LENGTH label set by getFormattedBlockLength is what marks the entry as a
                // leading entry.
                if(wrappedInfos[wrappedInfos.Count - 1].DisplayLabel.Equals(PayloadFrameCustomItem.KEY_LENGTH))
                {
                    wrappedInfos.RemoveAt(wrappedInfos.Count - 1);
                }
            }

            //dans le cas d'un exemple de la liste des exceptions
            if (wrappedInfos.Any(x=>x.DisplayBlockId.Equals(IDFcMainDefinition.STR_ID_COMPLETE_ADV) && (x.DisplayLabel.Equals(IDFcAdvTypes.STR_ID_NONCONNECT_SCANABLE_UNNDIRECT) || x.DisplayLabel.Equals(IDFcAdvTypes.STR_ID_NONCONNECT_NONSCANABLE_UNNDIRECT))))
            {
                // When the STR_ID_COMPLETE_ADV block holds either advertising type label, every
                // entry with that block id is removed. This covers its leading entry, whose id is
                // the header description, and its items, whose id is metadata[0].
                wrappedInfos.RemoveAll(x=>x.DisplayBlockId.Equals(IDFcMainDefinition.STR_ID_COMPLETE_ADV));
            }

            // The returned list is built fresh on each call, so callers can change it without
            // affecting later calls.
            return wrappedInfos;
        }
    }
}
