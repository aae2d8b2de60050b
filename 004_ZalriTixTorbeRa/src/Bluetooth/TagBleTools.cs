/*
 * Reads a firmware version out of raw tag JSON and reshapes Tag Bluetooth configuration objects in
 * three ways. It computes a change set between two snapshots, fills the gaps of a partial read
 * from an earlier tag, and folds separate value, init, minimum, maximum and enumeration tags into
 * one. Property work always goes through getJsonField, which maps an EnuTagFields key to a
 * JsonField member, and then through substractField or TagTools.mergeJsonField. The class keeps no
 * state between calls. Tag results are newly built, except that merge can return its current
 * argument itself, but their slots may point at the inputs' own JsonField or member objects.
 */
using ZalriTix.TorbeRa.Bluetooth.Configuration;
using ZalriTix.TorbeRa.Bluetooth.Configuration.V200;
using ZalriTix.TorbeRa.Bluetooth.Configuration.V300;
using ZalriTix.TorbeRa.Common;
using ZalriTix.TorbeRa.Common.Configuration;
using ZalriTix.TorbeRa.Common.Json;

namespace ZalriTix.TorbeRa.Bluetooth
{
    /// <summary>
    /// Every member is static. The methods fall into three groups. substract and substractField
    /// shrink a tag to its changes. The two-tag merge and mergeFromLockedTag combine two tags of
    /// the same kind. The five-tag merge overloads combine value and metadata tags into one
    /// annotated tag. getJsonField, mergeProperties, isFullReadTag and incrementCandidate serve
    /// those groups.
    /// </summary>
    public class TagBleTools
    {
        /// <summary>
        /// Sentinel returned by getFirmwareVersion whenever the JSON is null, empty or lacks the
        /// title key. It is public, so callers can compare a result against it to detect that no
        /// version could be read.
        /// </summary>
        public static readonly string STR_NO_VERSION = "v0.0";
        /// <summary>
        /// Key looked up first in the JSON. getFirmwareVersion tests for it with a plain substring
        /// search over the whole text, so the word appearing anywhere in the JSON is enough to
        /// start the lookup.
        /// </summary>
        private static readonly string KEY_TITLE = "title";
        /// <summary>
        /// Marker searched for with Contains, first in the title and then in the v value. A title
        /// such as fw-0.3.1 matches as well as one that is exactly 0.3.
        /// </summary>
        private static readonly string KEY_VERSION_0_3 = "0.3";
        /// <summary>
        /// Fixed spelling returned whenever either the title or the v value contains the 0.3
        /// marker. Callers therefore see one form no matter how the device wrote the version.
        /// </summary>
        private static readonly string STR_VERSION_0_3 = "v0.3";
        /// <summary>
        /// Title text that makes getFirmwareVersion read the secondary v key instead of returning
        /// the title itself.
        /// </summary>
        private static readonly string KEY_VERSION_0_3_TAG_BLE = "Tag Bluetooth";
        /// <summary>
        /// Secondary key, read only when the title contains the Tag Bluetooth marker. Its raw value
        /// becomes the result unless it contains 0.3, in which case the fixed v0.3 spelling is
        /// used.
        /// </summary>
        private static readonly string KEY_VERSION = "v";
        /// <summary>
        /// Threshold for isFullReadTag. A tag counts as a full read only when its score is strictly
        /// greater than 25, so a score of exactly 25 still counts as partial and gets merged.
        /// </summary>
        private static readonly int I_MAX_COUNT_CANDIDATE = 25;

        /// <summary>
        /// Get the firmware version from Tag Bluetooth.
        /// </summary>
        /// <param name="json">The JSON from Tag Bluetooth</param>
        /// <returns>The firmware version of Tag Bluetooth</returns>
        public static string getFirmwareVersion(string json)
        {
            // Firmware version
            string sFwVersion = STR_NO_VERSION;

            // There are three outcomes once a title is found. A title containing 0.3 gives v0.3. A
            // title containing Tag Bluetooth defers to the v key: with v 2.1 the result is 2.1,
            // and with v 0.3 it is v0.3. Any other title is returned as it is. The 0.3 test comes
            // first, so a title holding both markers resolves to v0.3 without reading v at all.
            if (json != null && !json.Equals(string.Empty) && json.Contains(KEY_TITLE))
            {
                // Get the title value
                sFwVersion = DrareTo.getValueFromKey(KEY_TITLE, json);

                // Check the version and set the constant if necessary
                if (sFwVersion.Contains(KEY_VERSION_0_3))
                    sFwVersion = STR_VERSION_0_3;
                else if (sFwVersion.Contains(KEY_VERSION_0_3_TAG_BLE))
                {
                    // Check V0.3
                    sFwVersion = DrareTo.getValueFromKey(KEY_VERSION, json);

                    // Check the version and set the constant if necessary
                    if (sFwVersion.Contains(KEY_VERSION_0_3))
                        sFwVersion = STR_VERSION_0_3;
                }
            }
            // The result is one of three things: the v0.0 sentinel, the normalised v0.3, or a raw
            // string from DrareTo.getValueFromKey. Callers cannot rely on a leading v, because the
            // raw paths pass the device text through unchanged.
            return sFwVersion;
        }

        /// <summary>
        /// Type gate in front of the TagBleBase200 overload. The is tests fail for null as well as
        /// for other TagBle kinds, so a null argument or a mixed pair gives null rather than a
        /// change set. The as casts give both arguments the static type TagBleBase200. That makes
        /// the call bind to the typed overload instead of calling this method again.
        /// </summary>
        public static TagBle? substract(TagBle? instanceTag, TagBle? currentTag)
        {
            if (instanceTag is TagBleBase200 && currentTag is TagBleBase200)
            {
                return substract(instanceTag as TagBleBase200, currentTag as TagBleBase200);
            }
            else
                return null;
        }

        /// <summary>
        /// Make a difference between two TagBleBase200 instances.
        /// ZalriTix uses this service to return only the needed
        /// changes of the current Tag before communication with the GUI.
        /// </summary>
        /// <param name="instanceTag">The previous Tag</param>
        /// <param name="currentTag">The current Tag</param>
        /// <returns>A Tag holding only the changed entries</returns>
        public static TagBle? substract(TagBleBase200? instanceTag, TagBleBase200? currentTag)
        {
            // Base instance
            TagBleBase200? oBase = new TagBleBase200();

            #region compute


            /***********************
             * String entries
             ***********************/
            oBase.title = (instanceTag!.title!.Equals(currentTag!.title) ? (string?)null : currentTag.title);
            // Title and info follow one rule: null when the text is unchanged, the current text
            // when it changed. Equals is called on the instance values, so the instance tag, its
            // title and its info must all be non-null, and the current tag must be non-null. When
            // the current text is null but the instance text is set, the result still holds null.
            oBase.info = (instanceTag.info!.Equals(currentTag.info) ? (string?)null : currentTag.info);

            #region Properties

            /*******************
             * Properties fields
             *******************/
            if (instanceTag.properties != null)
            {
                // Records whether every property diff came back empty; any single non-null diff
                // keeps the block. The block is computed only when the instance tag has
                // properties. In that case the current tag's properties are dereferenced without a
                // check, so they must be present too.
                bool canRemoveProperties = true;

                // The result block starts empty. Each of the seventeen fields below receives
                // substractField's output, which is null for a field whose members all match or
                // that is missing on either side.
                oBase.properties = new GenericProperties();

                // Example: suppose only Power changed, from value 0 to value 4. Every assignment
                // except Power's gets null, and canRemoveProperties turns false at Power. The
                // result's properties then hold a Power field carrying value 4, with its other
                // members null and no other field set.
                oBase.properties.Name = substractField(instanceTag.properties!.Name, currentTag!.properties!.Name);
                if (oBase.properties.Name != null)
                    canRemoveProperties = false;

                oBase.properties.EN = substractField(instanceTag.properties.EN, currentTag.properties.EN);
                if (oBase.properties.EN != null)
                    canRemoveProperties = false;

                oBase.properties.Power = substractField(instanceTag.properties.Power, currentTag.properties.Power);
                if (oBase.properties.Power != null)
                    canRemoveProperties = false;

                oBase.properties.Format = substractField(instanceTag.properties.Format, currentTag.properties.Format);
                if (oBase.properties.Format != null)
                    canRemoveProperties = false;

                oBase.properties.AdvRec = substractField(instanceTag.properties.AdvRec, currentTag.properties.AdvRec);
                if (oBase.properties.AdvRec != null)
                    canRemoveProperties = false;

                oBase.properties.LogEN = substractField(instanceTag.properties.LogEN, currentTag.properties.LogEN);
                if (oBase.properties.LogEN != null)
                    canRemoveProperties = false;

                oBase.properties.LogRec = substractField(instanceTag.properties.LogRec, currentTag.properties.LogRec);
                if (oBase.properties.LogRec != null)
                    canRemoveProperties = false;

                oBase.properties.AccThresh = substractField(instanceTag.properties.AccThresh, currentTag.properties.AccThresh);
                if (oBase.properties.AccThresh != null)
                    canRemoveProperties = false;

                oBase.properties.UUID = substractField(instanceTag.properties.UUID, currentTag.properties.UUID);
                if (oBase.properties.UUID != null)
                    canRemoveProperties = false;

                oBase.properties.Major = substractField(instanceTag.properties.Major, currentTag.properties.Major);
                if (oBase.properties.Major != null)
                    canRemoveProperties = false;

                oBase.properties.Minor = substractField(instanceTag.properties.Minor, currentTag.properties.Minor);
                if (oBase.properties.Minor != null)
                    canRemoveProperties = false;

                oBase.properties.NID = substractField(instanceTag.properties.NID, currentTag.properties.NID);
                if (oBase.properties.NID != null)
                    canRemoveProperties = false;

                oBase.properties.BID = substractField(instanceTag.properties.BID, currentTag.properties.BID);
                if (oBase.properties.BID != null)
                    canRemoveProperties = false;

                oBase.properties.MfrID = substractField(instanceTag.properties.MfrID, currentTag.properties.MfrID);
                if (oBase.properties.MfrID != null)
                    canRemoveProperties = false;

                oBase.properties.MfrData = substractField(instanceTag.properties.MfrData, currentTag.properties.MfrData);
                if (oBase.properties.MfrData != null)
                    canRemoveProperties = false;

                oBase.properties.MagLat = substractField(instanceTag.properties.MagLat, currentTag.properties.MagLat);
                if (oBase.properties.MagLat != null)
                    canRemoveProperties = false;

                oBase.properties.MovLat = substractField(instanceTag.properties.MovLat, currentTag.properties.MovLat);
                if (oBase.properties.MovLat != null)
                    canRemoveProperties = false;

                // When all seventeen diffs were null, the empty block is dropped. The change set
                // then carries no properties at all rather than an object full of null fields, so
                // a caller can test properties for null to learn that nothing changed there.
                if (canRemoveProperties)
                    oBase.properties = null;
            }

            #endregion

            /*******************
             * Production
             *******************/
            if (currentTag.production != null)
            {
                // Production is not diffed. Whenever the current tag has a production block, its
                // non-null members are copied as they are. The change set therefore repeats them
                // even when they equal the instance tag's, and the instance tag's production is
                // never read.
                oBase.production = new ProductionV200();

                if (currentTag.production.SN != null)
                    oBase.production.SN = currentTag.production.SN;

                if (currentTag.production.CMD_N != null)
                    oBase.production.CMD_N = currentTag.production.CMD_N;

                if (currentTag.production.Date != null)
                    oBase.production.Date = currentTag.production.Date;

                if (currentTag.production.LED != null)
                    oBase.production.LED = currentTag.production.LED;

                if (currentTag.production.Buzz != null)
                    oBase.production.Buzz = currentTag.production.Buzz;

                if (currentTag.production.HW != null)
                    oBase.production.HW = currentTag.production.HW;

                if (currentTag.production.PWD != null)
                    oBase.production.PWD = currentTag.production.PWD;

                if (currentTag.production.PR != null)
                    oBase.production.PR = currentTag.production.PR;

                // EN12830_EN is copied whatever its value, without the null test the other
                // production members get.
                if (currentTag != null && currentTag.production != null)
                    oBase.production.EN12830_EN = currentTag.production.EN12830_EN;
            }

            /***********************
             * Datalogger
             ***********************/
            if (currentTag!.datalogger != null)
            {
                // Datalogger is copied the same way, from the current tag alone. Only these nine
                // members are carried. CalibDate, CalibHour and CalibTZ are not set here, whereas
                // the five-tag TagBleBase200 merge copies all twelve.
                oBase.datalogger = new Datalogger();

                if (currentTag.datalogger.CalibEN != null)
                    oBase.datalogger.CalibEN = currentTag.datalogger.CalibEN;

                if (currentTag.datalogger.EtalResult != null)
                    oBase.datalogger.EtalResult = currentTag.datalogger.EtalResult;

                if (currentTag.datalogger.MeasVal != null)
                    oBase.datalogger.MeasVal = currentTag.datalogger.MeasVal;

                if (currentTag.datalogger.NbCalibVal != null)
                    oBase.datalogger.NbCalibVal = currentTag.datalogger.NbCalibVal;

                if (currentTag.datalogger.NbPolyVal != null)
                    oBase.datalogger.NbPolyVal = currentTag.datalogger.NbPolyVal;

                if (currentTag.datalogger.PolyCoef != null)
                    oBase.datalogger.PolyCoef = currentTag.datalogger.PolyCoef;

                if (currentTag.datalogger.PolyExpo != null)
                    oBase.datalogger.PolyExpo = currentTag.datalogger.PolyExpo;

                if (currentTag.datalogger.ReportDate != null)
                    oBase.datalogger.ReportDate = currentTag.datalogger.ReportDate;

                if (currentTag.datalogger.TargetVal != null)
                    oBase.datalogger.TargetVal = currentTag.datalogger.TargetVal;
            }

            /***********************
             * Security
             ***********************/
            if (currentTag.security != null)
            {
                // Security, like production and datalogger, comes from the current tag unchanged.
                // A set BLE password is therefore part of every change set built from a current
                // tag that has a security block.
                oBase.security = new Security();

                if (currentTag.security.PasswordBLE != null)
                    oBase.security.PasswordBLE = currentTag.security.PasswordBLE;
            }

            #endregion

            // Worked case: instance and current share title, info and every property, and the
            // current tag has a production block with SN set. The result has null title and info,
            // no properties block, and a production block holding SN. Only title, info and
            // properties are ever compared.
            return oBase;
        }       

        /// <summary>
        /// Test if we have a number type.  To avoid Byte, Double etc.
        /// </summary>
        /// <param name="value">The value to test the typeof</param>
        /// <returns>True if it's a numeric, otherwise false</returns>
        private static bool isNumeric(object? value)
        {
            // True only for the eleven built-in numeric types listed, once boxed. null, bool, char
            // and string give false, and so does an enum: is against a value type matches the
            // exact boxed type, not types that merely convert to it.
            return value is sbyte
                      || value is byte
                      || value is short
                      || value is ushort
                      || value is int
                      || value is uint
                      || value is long
                      || value is ulong
                      || value is float
                      || value is double
                      || value is decimal;
        }

        /// <summary>
        /// Make the difference between two JsonField fields.
        /// </summary>
        /// <param name="instanceField">The previous field</param>
        /// <param name="currentField">The current field</param>
        /// <returns>A modified JsonField</returns>
        public static JsonField? substractField(JsonField? instanceField, JsonField? currentField)
        {
            // A field missing on either side leaves nothing to compare, so the whole field drops
            // out of the change set, even when it is newly present in the current tag.
            if (instanceField == null || currentField == null)
                return null;

            // Starts true and can only flip to false. Each member block keeps it true only while
            // it is already true and that member came out unchanged. Once one member has changed,
            // the field is kept whatever the later members show.
            bool canBeDeleted = true;

            // Json field return
            JsonField? fieldReturn = new JsonField();

            // init, value, minimum and maximum are compared through ToString, so a boxed 5 and the
            // string 5 count as equal. A member present on only one side is left null in the
            // result and does not touch canBeDeleted.
            if (instanceField.init != null && currentField.init != null)
            {
                // When the text differs, the current member object itself goes into the result, so
                // the returned field shares that object with currentField.
                fieldReturn.init = instanceField.init.ToString()!.Equals(currentField.init.ToString())
                    ? null : currentField.init;

                if (canBeDeleted && fieldReturn.init == null)
                    canBeDeleted = true;
                else
                    canBeDeleted = false;
            }
            else
                fieldReturn.init = null;

            // Example: instance value 20 and current value 25 give fieldReturn.value 25 and set
            // canBeDeleted to false. If init, minimum and maximum match, they stay null, and the
            // returned field carries only value 25.
            if (instanceField.value != null && currentField.value != null)
            {
                fieldReturn.value = instanceField.value.ToString()!.Equals(currentField.value.ToString())
                    ? null : currentField.value;

                if (canBeDeleted && fieldReturn.value == null)
                    canBeDeleted = true;
                else
                    canBeDeleted = false;
            }
            else
                fieldReturn.value = null;

            // minimum and maximum follow the same rule. A range change, such as maximum going from
            // 100 to 200, is reported even when value is untouched, and only the changed bound is
            // filled in.
            if (instanceField.minimum != null && currentField.minimum != null)
            {
                fieldReturn.minimum = instanceField.minimum.ToString()!.Equals(currentField.minimum.ToString())
                    ? null : currentField.minimum;

                if (canBeDeleted && fieldReturn.minimum == null)
                    canBeDeleted = true;
                else
                    canBeDeleted = false;
            }
            else
                fieldReturn.minimum = null;

            if (instanceField.maximum != null && currentField.maximum != null)
            {
                fieldReturn.maximum = instanceField.maximum.ToString()!.Equals(currentField.maximum.ToString())
                    ? null : currentField.maximum;

                if (canBeDeleted && fieldReturn.maximum == null)
                    canBeDeleted = true;
                else
                    canBeDeleted = false;
            }
            else
                fieldReturn.maximum = null;

            // items are compared by Count alone. A list going from three entries to three
            // different entries gives null here and leaves canBeDeleted unchanged. Going to four
            // entries puts the whole current list into the result.
            if(instanceField.items != null && currentField.items != null)
            {
                fieldReturn.items = instanceField.items.Count.Equals(currentField.items.Count)
                    ? null : currentField.items;

                if (canBeDeleted && fieldReturn.items == null)
                    canBeDeleted = true;
                else
                    canBeDeleted = false;
            }
            else
                fieldReturn.items = null;

            // null means no compared member changed. Otherwise the returned field holds only the
            // changed members, with every other member null.
            return canBeDeleted ? null : fieldReturn;
        }

        /// <summary>
        /// Fills the gaps of a partial read from an earlier tag. A current tag that isFullReadTag
        /// rates as full is returned as the same reference, so no merge happens and later edits to
        /// the result affect the argument. Otherwise a plain TagBle is built holding only title,
        /// info and properties; production, datalogger and security from either input are not
        /// carried over.
        /// </summary>
        public static TagBle? merge(TagBle? originalTag, TagBle? currentTag)
        {
            if (isFullReadTag(currentTag))
                return currentTag;

            // Return tagBleBase200 instance
            TagBle? tagReturn = new TagBle();

            // Base information
            tagReturn.title = currentTag!.title == null
                ? originalTag!.title == null ? null : originalTag.title
                : currentTag.title;

            // Title and info prefer the current text and fall back to the original's. The inner
            // test amounts to taking originalTag's value, null or not. The original is
            // dereferenced for these two only when the current text is null.
            tagReturn.info = currentTag.info == null
                ? originalTag!.info == null ? null : originalTag.info
                : currentTag.info;

            // originalTag is dereferenced here on every path, so this branch needs a non-null
            // original. The properties block is built when either side has one, and mergeJsonField
            // then decides for each field which side supplies it.
            if (originalTag!.properties != null || currentTag.properties != null)
            {
                // All seventeen property fields are merged, including MagLat and MovLat.
                // mergeFromLockedTag handles fifteen of them and never sets those two.
                tagReturn.properties = new GenericProperties();

                // Properties
                tagReturn.properties.AccThresh = mergeJsonField(originalTag,
                                                                 currentTag,
                                                                 EnuTagFields.property_accthresh);

                tagReturn.properties.AdvRec = mergeJsonField(originalTag,
                                                 currentTag,
                                                 EnuTagFields.property_advrec);

                tagReturn.properties.BID = mergeJsonField(originalTag,
                                                 currentTag,
                                                 EnuTagFields.property_bid);

                tagReturn.properties.EN = mergeJsonField(originalTag,
                                                 currentTag,
                                                 EnuTagFields.property_en);

                tagReturn.properties.Format = mergeJsonField(originalTag,
                                                 currentTag,
                                                 EnuTagFields.property_format);

                tagReturn.properties.LogEN = mergeJsonField(originalTag,
                                                 currentTag,
                                                 EnuTagFields.property_logen);

                tagReturn.properties.LogRec = mergeJsonField(originalTag,
                                                 currentTag,
                                                 EnuTagFields.property_logrec);

                tagReturn.properties.Major = mergeJsonField(originalTag,
                                                 currentTag,
                                                 EnuTagFields.property_major);

                tagReturn.properties.Minor = mergeJsonField(originalTag,
                                                 currentTag,
                                                 EnuTagFields.property_minor);

                tagReturn.properties.Name = mergeJsonField(originalTag,
                                                 currentTag,
                                                 EnuTagFields.property_name);

                tagReturn.properties.NID = mergeJsonField(originalTag,
                                                 currentTag,
                                                 EnuTagFields.property_nid);

                tagReturn.properties.Power = mergeJsonField(originalTag,
                                                 currentTag,
                                                 EnuTagFields.property_power);

                tagReturn.properties.UUID = mergeJsonField(originalTag,
                                                 currentTag,
                                                 EnuTagFields.property_uuid);

                tagReturn.properties.MfrData = mergeJsonField(originalTag,
                                                              currentTag,
                                                              EnuTagFields.property_manufacturer_data);

                tagReturn.properties.MfrID = mergeJsonField(originalTag,
                                                              currentTag,
                                                              EnuTagFields.property_manufacturer_id);

                tagReturn.properties.MagLat = mergeJsonField(originalTag,
                                                              currentTag,
                                                              EnuTagFields.property_magLat);

                tagReturn.properties.MovLat = mergeJsonField(originalTag,
                                                              currentTag,
                                                              EnuTagFields.property_movLat);
            }

            // The result is always a plain TagBle, whatever the inputs' runtime types, and it
            // holds only title, info and properties.
            return tagReturn;
        }

        /// <summary>
        /// Merge a Tag BLE with all entry initialized and the current Tag.  It's used by an user
        /// to write a value without read.
        /// </summary>
        /// <param name="lockedTag">The Tag which lock currentTag fields</param>
        /// <param name="updateTagEntries">The tag to lock to read</param>
        /// <returns>A TagBleBase200 if both tags are TagBleBase200, otherwise null</returns>
        public static TagBle? mergeFromLockedTag(TagBle? lockedTag, TagBle? updateTagEntries)
        {
            // execute action
            if (lockedTag is TagBleBase200 && updateTagEntries is TagBleBase200)
                return mergeFromLockedTag(lockedTag as TagBleBase200, updateTagEntries as TagBleBase200);
            else
                return null;
        }

        /// <summary>
        /// Merge a Tag BLE with all entry initialized and the current Tag.  It's used by an user
        /// to write a value without read.
        /// </summary>
        /// <param name="lockedTag">The Tag which lock currentTag fields</param>
        /// <param name="updateTagEntries">The tag to lock to read</param>
        /// <returns>A TagBleBase200 holding the merged entries</returns>
        public static TagBle? mergeFromLockedTag(TagBleBase200? lockedTag, TagBleBase200? updateTagEntries)
        {
            // Base information
            TagBleBase200? oBase = new TagBleBase200();

            /***********************
            * String entries
            ***********************/
            oBase.title = updateTagEntries!.title == null
                ? lockedTag!.title == null
                    ? null
                    : lockedTag.title
                : updateTagEntries.title;

            // Title and info prefer updateTagEntries and fall back to lockedTag, mirroring merge.
            // updateTagEntries must be non-null, while lockedTag is dereferenced for these two
            // only when the update lacks the text.
            oBase.info = updateTagEntries.info == null
                ? lockedTag!.info == null
                    ? null
                    : lockedTag.info
                : updateTagEntries.info;

            /***********************
            * Properties
            ***********************/
            if (lockedTag!.properties != null && updateTagEntries!.properties != null)
            {
                // Properties are built only when both tags have them, whereas merge needs just
                // one. Each field is merged only when lockedTag has it, so the locked tag decides
                // which fields exist in the result; a field set only in updateTagEntries is left
                // out.
                oBase.properties = new GenericProperties();

                // mergeJsonField receives lockedTag as the original and updateTagEntries as the
                // current. Both have properties on this path, so it always reaches
                // TagTools.mergeJsonField with the two fields, of which the update's may be null.
                if (lockedTag.properties!.AccThresh != null)
                    oBase.properties.AccThresh = mergeJsonField(lockedTag,
                                                                     updateTagEntries,
                                                                     EnuTagFields.property_accthresh);

                if (lockedTag.properties.AdvRec != null)
                    oBase.properties.AdvRec = mergeJsonField(lockedTag,
                                                         updateTagEntries,
                                                         EnuTagFields.property_advrec);

                if (lockedTag.properties.BID != null)
                    oBase.properties.BID = mergeJsonField(lockedTag,
                                                         updateTagEntries,
                                                         EnuTagFields.property_bid);

                if (lockedTag.properties.EN != null)
                    oBase.properties.EN = mergeJsonField(lockedTag,
                                                         updateTagEntries,
                                                         EnuTagFields.property_en);

                if (lockedTag.properties.Format != null)
                    oBase.properties.Format = mergeJsonField(lockedTag,
                                                         updateTagEntries,
                                                         EnuTagFields.property_format);

                if (lockedTag.properties.LogEN != null)
                    oBase.properties.LogEN = mergeJsonField(lockedTag,
                                                         updateTagEntries,
                                                         EnuTagFields.property_logen);

                if (lockedTag.properties.LogRec != null)
                    oBase.properties.LogRec = mergeJsonField(lockedTag,
                                                         updateTagEntries,
                                                         EnuTagFields.property_logrec);

                if (lockedTag.properties.Major != null)
                    oBase.properties.Major = mergeJsonField(lockedTag,
                                                         updateTagEntries,
                                                         EnuTagFields.property_major);

                if (lockedTag.properties.Minor != null)
                    oBase.properties.Minor = mergeJsonField(lockedTag,
                                                         updateTagEntries,
                                                         EnuTagFields.property_minor);

                if (lockedTag.properties.Name != null)
                    oBase.properties.Name = mergeJsonField(lockedTag,
                                                         updateTagEntries,
                                                         EnuTagFields.property_name);

                if (lockedTag.properties.NID != null)
                    oBase.properties.NID = mergeJsonField(lockedTag,
                                                         updateTagEntries,
                                                         EnuTagFields.property_nid);

                if (lockedTag.properties.Power != null)
                    oBase.properties.Power = mergeJsonField(lockedTag,
                                                         updateTagEntries,
                                                         EnuTagFields.property_power);

                if (lockedTag.properties.UUID != null)
                    oBase.properties.UUID = mergeJsonField(lockedTag,
                                                         updateTagEntries,
                                                         EnuTagFields.property_uuid);

                if (lockedTag.properties.MfrData != null)
                    oBase.properties.MfrData = mergeJsonField(lockedTag,
                                                              updateTagEntries,
                                                              EnuTagFields.property_manufacturer_data);

                // MfrID is the last field handled here. MagLat and MovLat are never assigned by
                // this method, so they stay null in its result even when lockedTag has them.
                if (lockedTag.properties.MfrID != null)
                    oBase.properties.MfrID = mergeJsonField(lockedTag,
                                                              updateTagEntries,
                                                              EnuTagFields.property_manufacturer_id);
            }

            /***********************
            * Production
            ***********************/
            if (lockedTag.production != null)
            {
                // Production is taken wholly from lockedTag, null members included, and never from
                // updateTagEntries. Datalogger and security are not carried from either tag.
                oBase.production = new ProductionV200();

                oBase.production.Buzz = lockedTag.production.Buzz;
                oBase.production.CMD_N = lockedTag.production.CMD_N;
                oBase.production.Date = lockedTag.production.Date;
                oBase.production.HW = lockedTag.production.HW;
                oBase.production.LED = lockedTag.production.LED;
                oBase.production.PR = lockedTag.production.PR;
                oBase.production.PWD = lockedTag.production.PWD;
                oBase.production.SN = lockedTag.production.SN;

                if (oBase.production != null && lockedTag.production != null)
                    oBase.production.EN12830_EN = lockedTag.production.EN12830_EN;
            }

            // The returned object is a TagBleBase200 even though the declared return type is
            // TagBle.
            return oBase;
        }

        //*************************************************************************************************************
        /// <summary>
        /// Merge base.
        /// </summary>
        public static TagBleBase200? merge(TagBleBase200? value, TagBleBase200? init, TagBleBase200? min, TagBleBase200? max, TagBleBase200? enu)
        {
            // Tag to return
            TagBleBase200? tagReturn = new TagBleBase200();

            // value supplies title and info directly, and the other four tags contribute only to
            // properties. value must be non-null, since it is dereferenced here without a check.
            tagReturn.title = value!.title;
            tagReturn.info = value.info;

            // The condition stops at the first tag that has properties, but the block dereferences
            // min, max, init and enu regardless. Entering it therefore needs all five tags
            // non-null. When no tag has properties, the block is skipped and the four metadata
            // tags are never touched.
            if(value.properties != null
                    || init!.properties != null
                    || min!.properties != null
                    || max!.properties != null
                    || enu!.properties != null)
            {

                // Argument order matters. mergeProperties takes value, min, max, init and enu, and
                // passes their fields on to TagTools.mergeJsonField as value, min, max, init and
                // items. Swapping min and max in these calls would swap the range bounds of the
                // merged field.
                tagReturn.properties = new GenericProperties();

                // ACC Threshold
                tagReturn.properties.AccThresh = mergeProperties(EnuTagFields.property_accthresh,
                        value.properties,
                        min!.properties,
                        max!.properties,
                        init!.properties,
                        enu!.properties);

                // Advertisement record
                tagReturn.properties.AdvRec = mergeProperties(EnuTagFields.property_advrec,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // iBeacon BID
                tagReturn.properties.BID = mergeProperties(EnuTagFields.property_bid,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // Bluetooth Enable
                tagReturn.properties.EN = mergeProperties(EnuTagFields.property_en,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // Advertisement format
                tagReturn.properties.Format = mergeProperties(EnuTagFields.property_format,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // Log enable
                tagReturn.properties.LogEN = mergeProperties(EnuTagFields.property_logen,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // Log record
                tagReturn.properties.LogRec = mergeProperties(EnuTagFields.property_logrec,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // iBeacon Major
                tagReturn.properties.Major = mergeProperties(EnuTagFields.property_major,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // iBeacon Minor
                tagReturn.properties.Minor = mergeProperties(EnuTagFields.property_minor,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // Name
                tagReturn.properties.Name = mergeProperties(EnuTagFields.property_name,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // Eddystone NID
                tagReturn.properties.NID = mergeProperties(EnuTagFields.property_nid,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // TX Power
                tagReturn.properties.Power = mergeProperties(EnuTagFields.property_power,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // iBeacon UUID
                tagReturn.properties.UUID = mergeProperties(EnuTagFields.property_uuid,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // MFR Data
                tagReturn.properties.MfrData = mergeProperties(EnuTagFields.property_manufacturer_data,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // MFR ID
                tagReturn.properties.MfrID = mergeProperties(EnuTagFields.property_manufacturer_id,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // MagLat
                tagReturn.properties.MagLat = mergeProperties(EnuTagFields.property_magLat,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);

                // MovLat
                tagReturn.properties.MovLat = mergeProperties(EnuTagFields.property_movLat,
                        value.properties,
                        min.properties,
                        max.properties,
                        init.properties,
                        enu.properties);
            }

            // Production
            /////////////////////
            if(value.production != null)
            {
                // Production, datalogger and security come only from value. Each ternary yields
                // the member itself whether it is null or not, so these are straight copies of
                // references.
                tagReturn.production = new ProductionV200();

                tagReturn.production.SN = (value.production.SN == null
                                ? null
                                : value.production.SN);

                tagReturn.production.CMD_N = (value.production.CMD_N == null
                                ? null
                                : value.production.CMD_N);

                tagReturn.production.Date = (value.production.Date == null
                                ? null
                                : value.production.Date);

                tagReturn.production.LED = (value.production.LED == null
                                ? null
                                : value.production.LED);

                tagReturn.production.Buzz = (value.production.Buzz == null
                                ? null
                                : value.production.Buzz);

                tagReturn.production.HW = (value.production.HW == null
                                ? null
                                : value.production.HW);

                tagReturn.production.PR = (value.production.PR == null
                                ? null
                                : value.production.PR);

                tagReturn.production.PWD = (value.production.PWD == null
                                ? null
                                : value.production.PWD);

                if (value != null && value.production != null)
                    tagReturn.production.EN12830_EN = value.production.EN12830_EN;
            }

            // Datalogger
            /////////////////////
            if(value!.datalogger != null)
            {
                // This copy includes CalibDate, CalibHour and CalibTZ, twelve members in all,
                // where substract carries nine.
                tagReturn.datalogger = new Datalogger();

                tagReturn.datalogger.CalibEN = (value.datalogger.CalibEN == null
                                ? null
                                : value.datalogger.CalibEN);

                tagReturn.datalogger.EtalResult = (value.datalogger.EtalResult == null
                                ? null
                                : value.datalogger.EtalResult);

                tagReturn.datalogger.MeasVal = (value.datalogger.MeasVal == null
                                ? null
                                : value.datalogger.MeasVal);

                tagReturn.datalogger.NbCalibVal = (value.datalogger.NbCalibVal == null
                                ? null
                                : value.datalogger.NbCalibVal);

                tagReturn.datalogger.NbPolyVal = (value.datalogger.NbPolyVal == null
                                ? null
                                : value.datalogger.NbPolyVal);

                tagReturn.datalogger.PolyCoef = (value.datalogger.PolyCoef == null
                                ? null
                                : value.datalogger.PolyCoef);

                tagReturn.datalogger.PolyExpo = (value.datalogger.PolyExpo == null
                                ? null
                                : value.datalogger.PolyExpo);

                tagReturn.datalogger.ReportDate = (value.datalogger.ReportDate == null
                                ? null
                                : value.datalogger.ReportDate);

                tagReturn.datalogger.TargetVal = (value.datalogger.TargetVal == null
                                ? null
                                : value.datalogger.TargetVal);

                tagReturn.datalogger.CalibDate = (value.datalogger.CalibDate == null
                                ? null
                                : value.datalogger.CalibDate);

                tagReturn.datalogger.CalibHour = (value.datalogger.CalibHour == null
                                ? null
                                : value.datalogger.CalibHour);

                tagReturn.datalogger.CalibTZ = (value.datalogger.CalibTZ == null
                                ? null
                                : value.datalogger.CalibTZ);
            }

            // Security
            /////////////////////
            if(value.security != null)
            {
                // PasswordBLE is copied as is. A null password leaves the new security block in
                // place with a null password rather than dropping the block.
                tagReturn.security = new Security();

                tagReturn.security.PasswordBLE = (value.security.PasswordBLE == null
                                ? null
                                : value.security.PasswordBLE);
            }

            // The result has no init, minimum, maximum or enumeration tags of its own. That
            // information survives only inside the merged JsonField objects under properties.
            return tagReturn;
        }

        /// <summary>
        /// Merge base.
        /// </summary>
        public static TagBleBase300? merge(TagBleBase300? value, TagBleBase300? init, TagBleBase300? min, TagBleBase300? max, TagBleBase300? enu)
        {
            // Tag to return
            TagBleBase300? tagReturn = new TagBleBase300();

            // Same contract as the TagBleBase200 overload, but every result is written through
            // setField or setProperty keyed by EnuTagFields instead of being assigned to members.
            // value must be non-null.
            tagReturn.title = value!.title;
            tagReturn.info = value.info;

            // The test calls getProperties() while the merges below read the properties member. As
            // in the TagBleBase200 overload, the block dereferences min, max, init and enu, so all
            // five tags must be non-null once it is entered. Twenty-three fields are merged: the
            // seventeen base ones plus six keys such as property_pir_sense_level and
            // property_nfc_fast_connect_time, which only the GenericProperties300 overload of
            // getJsonField resolves.
            if(value.getProperties() != null
                    || init!.getProperties() != null
                    || min!.getProperties() != null
                    || max!.getProperties() != null
                    || enu!.getProperties() != null)
            {
                // ACC Threshold
                tagReturn.setField(EnuTagFields.property_accthresh,
                        mergeProperties(EnuTagFields.property_accthresh,
                                value.properties,
                                min!.properties,
                                max!.properties,
                                init!.properties,
                                enu!.properties));

                // Advertisement record
                tagReturn.setField(EnuTagFields.property_advrec,
                        mergeProperties(EnuTagFields.property_advrec,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // iBeacon BID
                tagReturn.setField(EnuTagFields.property_bid,
                        mergeProperties(EnuTagFields.property_bid,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // Bluetooth Enable
                tagReturn.setField(EnuTagFields.property_en,
                        mergeProperties(EnuTagFields.property_en,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // Advertisement format
                tagReturn.setField(EnuTagFields.property_format,
                        mergeProperties(EnuTagFields.property_format,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // Log enable
                tagReturn.setField(EnuTagFields.property_logen,
                        mergeProperties(EnuTagFields.property_logen,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // Log record
                tagReturn.setField(EnuTagFields.property_logrec,
                        mergeProperties(EnuTagFields.property_logrec,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // iBeacon Major
                tagReturn.setField(EnuTagFields.property_major,
                        mergeProperties(EnuTagFields.property_major,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // iBeacon Minor
                tagReturn.setField(EnuTagFields.property_minor,
                        mergeProperties(EnuTagFields.property_minor,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // Name
                tagReturn.setField(EnuTagFields.property_name,
                        mergeProperties(EnuTagFields.property_name,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // Eddystone NID
                tagReturn.setField(EnuTagFields.property_nid,
                        mergeProperties(EnuTagFields.property_nid,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // TX Power
                tagReturn.setField(EnuTagFields.property_power,
                        mergeProperties(EnuTagFields.property_power,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // iBeacon UUID
                tagReturn.setField(EnuTagFields.property_uuid,
                        mergeProperties(EnuTagFields.property_uuid,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // MFR Data
                tagReturn.setField(EnuTagFields.property_manufacturer_data,
                        mergeProperties(EnuTagFields.property_manufacturer_data,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));
                // MFR ID
                tagReturn.setField(EnuTagFields.property_manufacturer_id,
                        mergeProperties(EnuTagFields.property_manufacturer_id,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // MagLat
                tagReturn.setField(EnuTagFields.property_magLat,
                        mergeProperties(EnuTagFields.property_magLat,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // MovLat
                tagReturn.setField(EnuTagFields.property_movLat,
                        mergeProperties(EnuTagFields.property_movLat,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // PIR sense level
                tagReturn.setField(EnuTagFields.property_pir_sense_level,
                        mergeProperties(EnuTagFields.property_pir_sense_level,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // nb_it_frames
                tagReturn.setField(EnuTagFields.property_nb_it_frames,
                        mergeProperties(EnuTagFields.property_nb_it_frames,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // Evt Rec
                tagReturn.setField(EnuTagFields.property_evt_rec,
                        mergeProperties(EnuTagFields.property_evt_rec,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // Batt Volt SR
                tagReturn.setField(EnuTagFields.property_batt_volt_sr,
                        mergeProperties(EnuTagFields.property_batt_volt_sr,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // NFC Fast Connect Enable
                tagReturn.setField(EnuTagFields.property_nfc_fast_connect_enable,
                        mergeProperties(EnuTagFields.property_nfc_fast_connect_enable,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));

                // NFC Fast Connect Time
                tagReturn.setField(EnuTagFields.property_nfc_fast_connect_time,
                        mergeProperties(EnuTagFields.property_nfc_fast_connect_time,
                                value.properties,
                                min.properties,
                                max.properties,
                                init.properties,
                                enu.properties));
            }

            // Production
            /////////////////////
            if(value.production != null)
            {
                // Each production member is stored as the json_value part of its field through
                // setProperty. EN12830_EN is not among these eight members and is never set by
                // this overload.
                tagReturn.setProperty(EnuTagFields.production_sn,
                        EnuJsonProperty.json_value,
                        (value.production.SN == null
                                ? null
                                : value.production.SN));

                tagReturn.setProperty(EnuTagFields.production_cmd,
                        EnuJsonProperty.json_value,
                        (value.production.CMD_N == null
                                ? null
                                : value.production.CMD_N));

                tagReturn.setProperty(EnuTagFields.production_date,
                        EnuJsonProperty.json_value,
                        (value.production.Date == null
                                ? null
                                : value.production.Date));

                tagReturn.setProperty(EnuTagFields.production_led,
                        EnuJsonProperty.json_value,
                        (value.production.LED == null
                                ? null
                                : value.production.LED));

                tagReturn.setProperty(EnuTagFields.production_buzz,
                        EnuJsonProperty.json_value,
                        (value.production.Buzz == null
                                ? null
                                : value.production.Buzz));

                tagReturn.setProperty(EnuTagFields.production_hw,
                        EnuJsonProperty.json_value,
                        (value.production.HW == null
                                ? null
                                : value.production.HW));

                tagReturn.setProperty(EnuTagFields.production_pr,
                        EnuJsonProperty.json_value,
                        (value.production.PR == null
                                ? null
                                : value.production.PR));

                tagReturn.setProperty(EnuTagFields.production_pwd,
                        EnuJsonProperty.json_value,
                        (value.production.PWD == null
                                ? null
                                : value.production.PWD));
            }

            // Datalogger
            /////////////////////
            if(value.datalogger != null)
            {
                // Datalogger here covers eight members. CalibEN, NbPolyVal, PolyCoef and PolyExpo
                // are not read from datalogger but from the separate calibration block below.
                tagReturn.setProperty(EnuTagFields.datalogger_etal_result,
                        EnuJsonProperty.json_value,
                        (value.datalogger.EtalResult == null
                                ? null
                                : value.datalogger.EtalResult));

                tagReturn.setProperty(EnuTagFields.datalogger_measurement_val,
                        EnuJsonProperty.json_value,
                        (value.datalogger.MeasVal == null
                                ? null
                                : value.datalogger.MeasVal));

                tagReturn.setProperty(EnuTagFields.datalogger_nb_calib_val,
                        EnuJsonProperty.json_value,
                        (value.datalogger.NbCalibVal == null
                                ? null
                                : value.datalogger.NbCalibVal));

                tagReturn.setProperty(EnuTagFields.datalogger_report_date,
                        EnuJsonProperty.json_value,
                        (value.datalogger.ReportDate == null
                                ? null
                                : value.datalogger.ReportDate));

                tagReturn.setProperty(EnuTagFields.datalogger_target_val,
                        EnuJsonProperty.json_value,
                        (value.datalogger.TargetVal == null
                                ? null
                                : value.datalogger.TargetVal));

                tagReturn.setProperty(EnuTagFields.datalogger_calib_date,
                        EnuJsonProperty.json_value,
                        (value.datalogger.CalibDate == null
                                ? null
                                : value.datalogger.CalibDate));

                tagReturn.setProperty(EnuTagFields.datalogger_calib_hour,
                        EnuJsonProperty.json_value,
                        (value.datalogger.CalibHour == null
                                ? null
                                : value.datalogger.CalibHour));

                tagReturn.setProperty(EnuTagFields.datalogger_calib_timezone,
                        EnuJsonProperty.json_value,
                        (value.datalogger.CalibTZ == null
                                ? null
                                : value.datalogger.CalibTZ));
            }

            // Calibration
            /////////////////////
            if(value.calibration != null)
            {
                // The calibration block is read only in this overload. It supplies the four enable
                // and polynomial members that the TagBleBase200 layout keeps under datalogger.
                tagReturn.setProperty(EnuTagFields.calibration_calib_enable,
                        EnuJsonProperty.json_value,
                        (value.calibration.CalibEN == null
                                ? null
                                : value.calibration.CalibEN));

                tagReturn.setProperty(EnuTagFields.calibration_nb_poly_val,
                        EnuJsonProperty.json_value,
                        (value.calibration.NbPolyVal == null
                                ? null
                                : value.calibration.NbPolyVal));

                tagReturn.setProperty(EnuTagFields.calibration_poly_coeff,
                        EnuJsonProperty.json_value,
                        (value.calibration.PolyCoef == null
                                ? null
                                : value.calibration.PolyCoef));

                tagReturn.setProperty(EnuTagFields.calibration_poly_expo,
                        EnuJsonProperty.json_value,
                        (value.calibration.PolyExpo == null
                                ? null
                                : value.calibration.PolyExpo));
            }

            // Security
            /////////////////////
            if(value.security != null)
            {
                tagReturn.setProperty(EnuTagFields.security_ble_password,
                        EnuJsonProperty.json_value,
                        (value.security.PasswordBLE == null
                                ? null
                                : value.security.PasswordBLE));
            }

            // Blocks whose source in value is null are never passed to setField or setProperty, so
            // the returned tag holds only what value and the merged properties provided.
            return tagReturn;
        }

        //*************************************************************************************************************
        /// <summary>
        /// Merge Json field with another.
        /// </summary>
        /// <param name="originalTag">The last step tag</param>
        /// <param name="currentTag">The current tag</param>
        /// <param name="eField">The field to merge</param>
        /// <returns>One modified JSonField by fields comparison.</returns>
        private static JsonField? mergeJsonField(TagBle? originalTag, TagBle? currentTag, EnuTagFields eField)
        {
            // Check errors
            if (originalTag == null && currentTag == null)
                return null;

            // Past the first check, originalTag is dereferenced, so callers must pass a non-null
            // original. merge and mergeFromLockedTag both dereference it before reaching here, so
            // they satisfy this.
            if (originalTag!.properties == null && currentTag!.properties == null)
                return null;

            // Return the field from one Tag
            if (originalTag.properties == null && currentTag!.properties != null)
                return getJsonField(eField, currentTag.properties);

            // When only one side has properties, that side's field is returned as it is: the same
            // JsonField object, with no merge run, so the result shares it with the source tag.
            if (originalTag.properties != null && currentTag!.properties == null)
                return getJsonField(eField, originalTag.properties);

            // Merge fields
            JsonField? originalField = getJsonField(eField, originalTag.properties);
            // Both sides have properties. The two fields, either of which may still be null when
            // unset on its side, go to TagTools.mergeJsonField with the original first.
            JsonField? currentField = getJsonField(eField, currentTag!.properties);

            // Merge Field
            return TagTools.mergeJsonField(originalField, currentField);
        }

        /// <summary>
        /// Get JsonField from properties field
        /// </summary>
        /// <param name="field">The field preferred</param>
        /// <param name="properties">Properties which contains the field</param>
        /// <returns>The field from GenericProperties class</returns>
        public static JsonField? getJsonField(EnuTagFields field, GenericProperties300? properties)
        {
            // Handles the six keys that exist only on GenericProperties300 and hands every other
            // key to the base lookup. A null properties gives null before any key is tested.
            if (properties == null)
                return null;

            // Return the field
            if (field.Equals(EnuTagFields.property_pir_sense_level))
                return properties.PirSenseLvl;
            if (field.Equals(EnuTagFields.property_nb_it_frames))
                return properties.NbITFrames;
            if (field.Equals(EnuTagFields.property_evt_rec))
                return properties.EvtRec;
            if (field.Equals(EnuTagFields.property_batt_volt_sr))
                return properties.BattVoltSR;
            if (field.Equals(EnuTagFields.property_nfc_fast_connect_enable))
                return properties.NfcFastConnectEnable;
            if (field.Equals(EnuTagFields.property_nfc_fast_connect_time))
                return properties.NfcFastConnectTime;

            // The cast makes this call bind to the GenericProperties overload. Without it,
            // overload resolution would pick this more specific method again and recurse without
            // end.
            return getJsonField(field, (GenericProperties)properties);
        }

        /// <summary>
        /// Get JsonField from properties field
        /// </summary>
        /// <param name="field">The field preferred</param>
        /// <param name="properties">Properties which contains the field</param>
        /// <returns>The field from GenericProperties class</returns>
        public static JsonField? getJsonField(EnuTagFields field, GenericProperties? properties)
        {
            // A chain of Equals tests over the seventeen base keys. Any key not listed, including
            // the six GenericProperties300-only keys, falls through to null. A new base property
            // needs a branch here and in each method that lists fields one by one.
            if (properties == null)
                return null;

            // Return the field
            if (field.Equals(EnuTagFields.property_accthresh))
                return properties.AccThresh;
            if (field.Equals(EnuTagFields.property_advrec))
                return properties.AdvRec;
            if (field.Equals(EnuTagFields.property_bid))
                return properties.BID;
            if (field.Equals(EnuTagFields.property_en))
                return properties.EN;
            if (field.Equals(EnuTagFields.property_format))
                return properties.Format;
            if (field.Equals(EnuTagFields.property_logen))
                return properties.LogEN;
            if (field.Equals(EnuTagFields.property_logrec))
                return properties.LogRec;
            if (field.Equals(EnuTagFields.property_major))
                return properties.Major;
            if (field.Equals(EnuTagFields.property_minor))
                return properties.Minor;
            if (field.Equals(EnuTagFields.property_name))
                return properties.Name;
            if (field.Equals(EnuTagFields.property_nid))
                return properties.NID;
            if (field.Equals(EnuTagFields.property_power))
                return properties.Power;
            if (field.Equals(EnuTagFields.property_uuid))
                return properties.UUID;
            if (field.Equals(EnuTagFields.property_manufacturer_data))
                return properties.MfrData;
            if (field.Equals(EnuTagFields.property_manufacturer_id))
                return properties.MfrID;
            if (field.Equals(EnuTagFields.property_magLat))
                return properties.MagLat;
            if (field.Equals(EnuTagFields.property_movLat))
                return properties.MovLat;

            // null is also returned for a known key whose field is unset, so callers cannot tell
            // an unknown key from an absent field.
            return null;
        }

        /// <summary>
        /// Merge properties
        /// </summary>
        /// <param name="field">The field who represents properties</param>
        /// <param name="value">The JSon to mere</param>
        /// <param name="min">The minimum value of the field</param>
        /// <param name="max">The maximum value of the field</param>
        /// <param name="init">The default value of the field</param>
        /// <param name="items">List of values of the field</param>
        /// <returns>A JsonField class.</returns>
        private static JsonField? mergeProperties(EnuTagFields field, GenericProperties300? value, GenericProperties300? min, GenericProperties300? max,
                                      GenericProperties300? init, GenericProperties300? items)
        {
            JsonField? jfValue = new JsonField();

            // Value
            JsonField? jfv = getJsonField(field, value);
            // The same key is looked up in all five property sets, and a null set gives a null
            // slot rather than an error. The lookups are taken as value, init, max, min and items,
            // then passed on in the order value, min, max, init, items.
            JsonField? jfi = getJsonField(field, init);
            JsonField? jfx = getJsonField(field, max);
            JsonField? jfm = getJsonField(field, min);
            JsonField? jfc = getJsonField(field, items);

            // merge
            return TagTools.mergeJsonField(jfv, jfm, jfx, jfi, jfc);
        }

        /// <summary>
        /// Merge properties
        /// </summary>
        /// <param name="field">The field who represents properties</param>
        /// <param name="value">The JSon to mere</param>
        /// <param name="min">The minimum value of the field</param>
        /// <param name="max">The maximum value of the field</param>
        /// <param name="init">The default value of the field</param>
        /// <param name="items">List of values of the field</param>
        /// <returns>A JsonField class</returns>
        private static JsonField? mergeProperties(EnuTagFields field, GenericProperties? value, GenericProperties? min, GenericProperties? max,
                                      GenericProperties? init, GenericProperties? items)
        {
            JsonField? jfValue = new JsonField();

            // Value
            JsonField? jfv = getJsonField(field, value);
            // Same lookups as the GenericProperties300 overload, but through the base
            // getJsonField. The six GenericProperties300-only keys therefore always give null
            // slots here.
            JsonField? jfi = getJsonField(field, init);
            JsonField? jfx = getJsonField(field, max);
            JsonField? jfm = getJsonField(field, min);
            JsonField? jfc = getJsonField(field, items);

            // merge
            return TagTools.mergeJsonField(jfv, jfm, jfx, jfi, jfc);
        }

        /// <summary>
        /// Say if the given tag is a full Tag : full means that more than
        /// I_MAX_COUNT_CANDIDATE members are not null.
        /// </summary>
        /// <param name="tag">The tag to check</param>
        /// <returns>True if the tag is full</returns>
        public static bool isFullReadTag(TagBle? tag)
        {
            // Score: one point each for title, info and properties, then incrementCandidate for
            // each of the seventeen base property fields at up to six each. The top score is 2 + 1
            // + 102 = 105.
            int count = 0;

            // Example: title, info and properties give 3, and twelve fields each holding only
            // value add 12 × 2 = 24, for a total of 27 > 25, so the tag is full. With eleven such
            // fields the total is 25 and the tag is not full. Production, datalogger and security
            // never add to the score, and a null tag is never full.
            if(tag != null)
            {
                if (tag.title != null)
                    count++;

                if (tag.info != null)
                    count++;

                // Without properties the score can reach only 2, so such a tag is never full and
                // merge always combines it with the original.
                if (tag.properties != null)
                {
                    count++;

                    // Name
                    count += incrementCandidate(tag.properties.Name); 

                    // EN
                    count += incrementCandidate(tag.properties.EN);

                    // Power
                    count += incrementCandidate(tag.properties.Power);

                    // Format
                    count += incrementCandidate(tag.properties.Format);

                    // Adv rec
                    count += incrementCandidate(tag.properties.AdvRec);

                    // UUID
                    count += incrementCandidate(tag.properties.UUID);

                    // Major
                    count += incrementCandidate(tag.properties.Major);

                    // Minor
                    count += incrementCandidate(tag.properties.Minor);

                    // NID
                    count += incrementCandidate(tag.properties.NID);

                    // BID
                    count += incrementCandidate(tag.properties.BID);

                    // LOG EN
                    count += incrementCandidate(tag.properties.LogEN);

                    // LOG record
                    count += incrementCandidate(tag.properties.LogRec);

                    // Acc threshold
                    count += incrementCandidate(tag.properties.AccThresh);

                    // MFR data
                    count += incrementCandidate(tag.properties.MfrData);

                    // MFR ID
                    count += incrementCandidate(tag.properties.MfrID);

                    // MagLat
                    count += incrementCandidate(tag.properties.MagLat);

                    // MovLat
                    count += incrementCandidate(tag.properties.MovLat);
                }

                // Check
                if (count > I_MAX_COUNT_CANDIDATE)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Method increment the count to go to the maximum on the candidates
        /// </summary>
        /// <param name="field">Field whose set members are counted</param>
        /// <returns>The number of set members, the field included</returns>
        private static int incrementCandidate(JsonField? field)
        {
            // Count candidate
            int count = 0;

            // A present field scores 1 plus one for each non-null member among init, items,
            // maximum, minimum and value. The result is 0 for null and otherwise 1 to 6; for
            // example, a field holding value and init scores 3.
            if (field != null)
            {
                count++;

                //init
                if (field.init != null)
                    count++;

                // items
                if (field.items != null)
                    count++;

                // maximum
                if (field.maximum != null)
                    count++;

                // minimum
                if (field.minimum != null)
                    count++;

                // value
                if (field.value != null)
                    count++;
            }

            return count;
        }
    }
}
