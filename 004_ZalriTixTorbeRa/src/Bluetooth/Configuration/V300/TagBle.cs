/*
 * Holds a wireless tag's configuration in four nullable sections: generic properties, production
 * data, datalogger settings and calibration settings, on top of the members inherited from
 * V200.TagBle. setProperty is the single entry point for writing a value by enum field: it picks
 * the section the field belongs to and creates that section on first use. Property fields are
 * handled differently from the other sections: each is read as a JsonField through getField,
 * changed in one sub-property, and stored back through setField. fromJson deserializes into a
 * temporary object and hands it to copy, which rebuilds the properties by walking the enum through
 * the same getField/setField pair. TagBleV300 is the concrete subclass and supplies its own
 * equality and hash.
 */
using ZalriTix.TorbeRa.Common;
using ZalriTix.TorbeRa.Common.Configuration;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.V300
{
    /// <summary>
    /// Base class for bluetooth wireless tags with 3.X.X firmware version
    /// </summary>
    public class TagBleBase300 : V200.TagBle
    {
        /// <summary>
        /// Last configuration properties
        /// </summary>
        public GenericProperties300? properties { get; set; }
        /// <summary>
        /// Date and serial number of the tag
        /// </summary>
        public Production production { get; set; }

        /// <summary>
        /// Datalogger configuration parameters
        /// </summary>
        public DataLoggerV300 datalogger { get; set; }
        /// <summary>
        /// Calibration config returned by the configuration report
        /// </summary>
        public Calibration calibration { get; set; }

        /// <summary>
        /// Returns the last configuration properties (null if no scan)
        /// </summary>
        /// <returns>GenericProperties300 object</returns>
        public override GenericProperties getProperties()
        {
            // Returned through the base GenericProperties type; stays null until setProperty,
            // setField or copy creates it.
            return properties;
        }

        /// <summary>
        /// Puts the tag object in a json format
        /// </summary>
        /// <returns>serialized object</returns>
        public string toJson()
        {
            // Null members are left out of the output, so a section that was never created does
            // not appear in the JSON at all.
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
            };

            // Serializing with the runtime type rather than TagBleBase300 makes members declared
            // on a subclass such as TagBleV300 part of the output.
            string res = JsonSerializer.Serialize(this,this.GetType(), options);

            res = res.Replace("\\u002B", "+");

            // Without a properties section the rewrite step has nothing to act on, so the plain
            // serialized text is returned.
            if (properties == null)
                return res;

            // Post-processes the text through ConverterInJson.WriteAsDouble, passing the reflected
            // public properties of the properties object together with the instance they are read
            // from.
            res = ConverterInJson.WriteAsDouble(res, properties.GetType().GetProperties(), properties);

            return res;
        }

        /// <summary>
        /// Puts the content of json to the tag object
        /// </summary>
        /// <param name="json">content</param>
        /// <returns>true if success</returns>
        public override bool fromJson(string json)
        {
            try
            {
                // The ObjectToInferredTypesConverter is registered here for deserialization only;
                // toJson does not register it.
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.Converters.Add(new ObjectToInferredTypesConverter());
                // Always deserializes as TagBleBase300, whatever the runtime type of this instance
                // is, and the result is then merged into this instance by copy.
                TagBleBase300 tmp = JsonSerializer.Deserialize<TagBleBase300>(json, options);

                copy(tmp);
                return true;
            }
            catch { }

            // Any exception from parsing or from copy is swallowed and reported only as a false
            // result.
            return false;
        }

        /// <summary>
        /// Sets a property of a field
        /// </summary>
        /// <param name="field">field to set</param>
        /// <param name="property">the sub-property</param>
        /// <param name="value">the value of the property</param>
        public override void setProperty(EnuTagFields field, EnuJsonProperty property, object value)
        {
            // Fields of the properties section. property_accthresh is listed twice; the duplicate
            // has no effect on the outcome.
            if (field.Equals(EnuTagFields.property_accthresh) ||
                field.Equals(EnuTagFields.property_name) ||
                field.Equals(EnuTagFields.property_en) ||
                field.Equals(EnuTagFields.property_power) ||
                field.Equals(EnuTagFields.property_format) ||
                field.Equals(EnuTagFields.property_advrec) ||
                field.Equals(EnuTagFields.property_uuid) ||
                field.Equals(EnuTagFields.property_major) ||
                field.Equals(EnuTagFields.property_minor) ||
                field.Equals(EnuTagFields.property_nid) ||
                field.Equals(EnuTagFields.property_bid) ||
                field.Equals(EnuTagFields.property_logen) ||
                field.Equals(EnuTagFields.property_logrec) ||
                field.Equals(EnuTagFields.property_accthresh) ||
                field.Equals(EnuTagFields.property_manufacturer_data) ||
                field.Equals(EnuTagFields.property_manufacturer_id) ||
                field.Equals(EnuTagFields.property_magLat) ||
                field.Equals(EnuTagFields.property_movLat) ||
                field.Equals(EnuTagFields.property_evt_rec) ||
                field.Equals(EnuTagFields.property_pir_sense_level) ||
                field.Equals(EnuTagFields.property_nb_it_frames) ||
                field.Equals(EnuTagFields.property_batt_volt_sr) ||
                field.Equals(EnuTagFields.property_nfc_fast_connect_time) ||
                field.Equals(EnuTagFields.property_nfc_fast_connect_enable))
            {
                // properties must exist before getField runs, because getField dereferences it for
                // the three fields it handles itself.
                if (getProperties() == null)
                    properties = new GenericProperties300();

                JsonField val = getField(field);
                // A field that has never been set comes back null, so editing starts from an empty
                // JsonField.
                if (val == null)
                    val = new JsonField();

                // Only the sub-property selected by property changes; the other sub-properties of
                // the JsonField keep the values they already had.
                if (property.Equals(EnuJsonProperty.json_init))
                    val.init = value;
                else if (property.Equals(EnuJsonProperty.json_value))
                    val.value = value;
                else if (property.Equals(EnuJsonProperty.json_maximum))
                    val.maximum = value;
                else if (property.Equals(EnuJsonProperty.json_minimum))
                    val.minimum = value;
                else if (property.Equals(EnuJsonProperty.json_items))
                {
                    // items is created lazily, so the first json_items write on a new field always
                    // has a list to work with.
                    if (val.items == null)
                        val.items = new();

                    // A List<object> replaces the whole item list. With items [a], setting List{c,
                    // d} leaves [c, d].
                    if (value is List<object>)
                    {
                        val.items.Clear();
                        foreach (object o in value as List<object>)
                            val.items.Add(o);
                    }
                    // Any other non-null value is appended instead. With items [a], setting "b"
                    // leaves [a, b]; a null value changes nothing.
                    if (value != null && !(value is List<object>))
                        val.items.Add(value);
                }

                // The field is written back even when property matched none of the branches. In
                // that case the stored JsonField is simply the one that was read.
                setField(field, val);
            }

            #region Calibration config
            else if (field.Equals(EnuTagFields.calibration_calib_enable) ||
                 field.Equals(EnuTagFields.datalogger_calib_enable) ||
                 field.Equals(EnuTagFields.calibration_nb_poly_val) ||
                 field.Equals(EnuTagFields.datalogger_nb_poly_val) ||
                 field.Equals(EnuTagFields.calibration_poly_coeff) ||
                 field.Equals(EnuTagFields.datalogger_poly_coeff) ||
                 field.Equals(EnuTagFields.calibration_poly_expo) ||
                 field.Equals(EnuTagFields.calibration_poly_expo))
            {
                // Each calibration_* field has a datalogger_* counterpart that writes the same
                // Calibration member, so the last write through either name wins.
                if (calibration == null)
                    calibration = new Calibration();

                if (field.Equals(EnuTagFields.calibration_calib_enable) ||
                    field.Equals(EnuTagFields.datalogger_calib_enable))
                    calibration.CalibEN = value;
                else if (field.Equals(EnuTagFields.calibration_nb_poly_val) ||
                        field.Equals(EnuTagFields.datalogger_nb_poly_val))
                    calibration.NbPolyVal = value;
                else if (field.Equals(EnuTagFields.calibration_poly_coeff) ||
                        field.Equals(EnuTagFields.datalogger_poly_coeff))
                {
                    if (calibration.PolyCoef == null)
                        calibration.PolyCoef = new();

                    // Previous coefficients are always discarded first. Entries that do not parse
                    // as a short are dropped silently: ["3", "x", "70000"] yields [3], because
                    // 70000 is above 32767. A string is parsed as a single value.
                    calibration.PolyCoef.Clear();
                    // string is tested for separately because it is itself IEnumerable, and it
                    // would otherwise be walked character by character.
                    if (value is System.Collections.IEnumerable && !(value is string))
                    {
                        foreach (object o in value as System.Collections.IEnumerable)
                        {
                            if (short.TryParse(o.ToString(), out short val))
                                calibration.PolyCoef.Add(val);
                        }
                    }
                    else
                    {
                        if (short.TryParse(value.ToString(), out short val))
                            calibration.PolyCoef.Add(val);
                    }
                }
                else if (field.Equals(EnuTagFields.calibration_poly_expo))
                {
                    // PolyExpo follows the same rules as PolyCoef. ["2", "-1"] yields [2, -1],
                    // while "40000" is dropped because it does not fit in a short.
                    if (calibration.PolyExpo == null)
                        calibration.PolyExpo = new();

                    calibration.PolyExpo.Clear();
                    if (value is System.Collections.IEnumerable && !(value is string))
                    {
                        foreach (object o in value as System.Collections.IEnumerable)
                        {
                            if (short.TryParse(o.ToString(), out short val))
                                calibration.PolyExpo.Add(val);
                        }
                    }
                    else
                    {
                        if (short.TryParse(value.ToString(), out short val))
                            calibration.PolyExpo.Add(val);
                    }
                }
            }
            #endregion

            #region Datalogger config
            else if (field.Equals(EnuTagFields.datalogger_report_date) ||
                    field.Equals(EnuTagFields.datalogger_nb_calib_val) ||
                    field.Equals(EnuTagFields.datalogger_target_val) ||
                    field.Equals(EnuTagFields.datalogger_measurement_val) ||
                    field.Equals(EnuTagFields.datalogger_etal_result) ||
                    field.Equals(EnuTagFields.datalogger_calib_date) ||
                    field.Equals(EnuTagFields.datalogger_calib_hour) ||
                    field.Equals(EnuTagFields.datalogger_calib_timezone))
            {
                // The datalogger section is created on first use. Its scalar members take value as
                // given, with no conversion.
                if (datalogger == null)
                    datalogger = new DataLoggerV300();

                if (field.Equals(EnuTagFields.datalogger_report_date))
                    datalogger.ReportDate = value;
                else if (field.Equals(EnuTagFields.datalogger_nb_calib_val))
                    datalogger.NbCalibVal = value;
                else if (field.Equals(EnuTagFields.datalogger_target_val))
                {
                    if (datalogger.TargetVal == null)
                        datalogger.TargetVal = new();

                    // TargetVal is replaced, not appended to. Each entry is parsed as a double
                    // with the current culture's number format. With '.' as the decimal separator,
                    // [2, "abc", "3.5"] yields [2, 3.5].
                    datalogger.TargetVal.Clear();
                    if (value is System.Collections.IEnumerable && !(value is string))
                    {
                        foreach (object o in value as System.Collections.IEnumerable)
                        {
                            if (double.TryParse(o.ToString(), out double val))
                                datalogger.TargetVal.Add(val);
                        }
                    }
                    else
                    {
                        if (double.TryParse(value.ToString(), out double val))
                            datalogger.TargetVal.Add(val);
                    }
                }
                else if (field.Equals(EnuTagFields.datalogger_measurement_val))
                {
                    if (datalogger.MeasVal == null)
                        datalogger.MeasVal = new();

                    // MeasVal uses the same replace-and-parse rules as TargetVal. Entries that do
                    // not parse are dropped without an error.
                    datalogger.MeasVal.Clear();
                    if (value is System.Collections.IEnumerable && !(value is string))
                    {
                        foreach (object o in value as System.Collections.IEnumerable)
                        {
                            if (double.TryParse(o.ToString(), out double val))
                                datalogger.MeasVal.Add(val);
                        }
                    }
                    else
                    {
                        if (double.TryParse(value.ToString(), out double val))
                            datalogger.MeasVal.Add(val);
                    }
                }
                else if (field.Equals(EnuTagFields.datalogger_etal_result))
                    datalogger.EtalResult = value;
                else if (field.Equals(EnuTagFields.datalogger_calib_date))
                    datalogger.CalibDate = value;
                else if (field.Equals(EnuTagFields.datalogger_calib_hour))
                    datalogger.CalibHour = value;
                else if (field.Equals(EnuTagFields.datalogger_calib_timezone))
                    datalogger.CalibTZ = value;
            }
            #endregion

            #region Production
            else if (field.Equals(EnuTagFields.production_buzz) ||
                    field.Equals(EnuTagFields.production_cmd) ||
                    field.Equals(EnuTagFields.production_date) ||
                    field.Equals(EnuTagFields.production_sn) ||
                    field.Equals(EnuTagFields.production_hw) ||
                    field.Equals(EnuTagFields.production_led) ||
                    field.Equals(EnuTagFields.production_pr) ||
                    field.Equals(EnuTagFields.production_pwd))
            {
                // Production values are stored exactly as passed; nothing is parsed or checked
                // here.
                if (production == null)
                    production = new Production();

                if (field.Equals(EnuTagFields.production_buzz))
                    production.Buzz = value;
                else if (field.Equals(EnuTagFields.production_cmd))
                    production.CMD_N = value;
                else if (field.Equals(EnuTagFields.production_date))
                    production.Date = value;
                else if (field.Equals(EnuTagFields.production_hw))
                    production.HW = value;
                else if (field.Equals(EnuTagFields.production_led))
                    production.LED = value;
                else if (field.Equals(EnuTagFields.production_pr))
                    production.PR = value;
                else if (field.Equals(EnuTagFields.production_pwd))
                    production.PWD = value;
                else if (field.Equals(EnuTagFields.production_sn))
                    production.SN = value;
            }
            #endregion

            else
                base.setProperty(field, property, value);
        }

        /// <summary>
        /// Sets a field of the tag
        /// </summary>
        /// <param name="field">field to set</param>
        /// <param name="p">object to set</param>
        public override void setField(EnuTagFields field, JsonField? p)
        {
            //prevent null
            if (p == null)
                return;
            //prevent null
            if (getProperties() == null)
                properties = new GenericProperties300();

            //properties
            if (field.Equals(EnuTagFields.property_name))
                properties.Name = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_en))
                properties.EN = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_format))
                properties.Format = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_power))
                properties.Power = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_advrec))
                properties.AdvRec = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_uuid))
                properties.UUID = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_major))
                properties.Major = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_minor))
                properties.Minor = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_bid))
                properties.BID = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_nid))
                properties.NID = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_logen))
                properties.LogEN = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_logrec))
                properties.LogRec = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_accthresh))
                properties.AccThresh = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_manufacturer_data))
                properties.MfrData = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_manufacturer_id))
                properties.MfrID = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_movLat))
                properties.MovLat = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_magLat))
                properties.MagLat = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_evt_rec))
                properties.EvtRec = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_nb_it_frames))
                properties.NbITFrames = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_pir_sense_level))
                properties.PirSenseLvl = new JsonField(p);
            else if (field.Equals(EnuTagFields.property_batt_volt_sr))
                properties.BattVoltSR = new JsonField(p);
            else if (field.Equals( EnuTagFields.property_nfc_fast_connect_time))
                properties.NfcFastConnectTime = new JsonField(p);
            else if (field.Equals( EnuTagFields.property_nfc_fast_connect_enable))
                properties.NfcFastConnectEnable = new JsonField(p);
            else
                throw new JsonPropertyException();
        }

        /// <summary>
        /// Gets the field object of the tag
        /// </summary>
        /// <param name="field">field</param>
        /// <returns>JsonField object</returns>
        public override JsonField? getField(EnuTagFields field)
        {
            // Only these three fields are resolved here; every other field is passed on to the
            // base implementation.
            if (field.Equals(EnuTagFields.property_batt_volt_sr) ||
                field.Equals(EnuTagFields.property_nfc_fast_connect_time)||
                field.Equals(EnuTagFields.property_nfc_fast_connect_enable))
            {
                // properties must be non-null here, because the cast result is dereferenced
                // directly. setProperty and copy both make sure of this before calling.
                if (field.Equals(EnuTagFields.property_batt_volt_sr))
                    return (getProperties() as GenericProperties300).BattVoltSR;
                else if (field.Equals(EnuTagFields.property_nfc_fast_connect_time))
                    return (getProperties() as GenericProperties300).NfcFastConnectTime;
                else if (field.Equals(EnuTagFields.property_nfc_fast_connect_enable))
                    return (getProperties() as GenericProperties300).NfcFastConnectEnable;
                else
                    throw new JsonPropertyException();
            }
            else
                return base.getField(field);
        }

        /// <summary>
        /// Copy the tag content into another
        /// </summary>
        /// <param name="tag">tag object to copy</param>
        public void copy(TagBleBase300 tag)
        {
            // Inherited members are copied first by the base class, then the sections declared in
            // this class.
            base.copy(tag);

            // A null source leaves every section declared here unchanged.
            if (tag != null)
            {
                if (tag.properties != null)
                {
                    // properties is rebuilt from scratch, so a field the source does not have ends
                    // up unset here rather than keeping an old value.
                    properties = new();

                    // Enum values below 23 are treated as property fields, and each one is read
                    // from the source and written here.
                    foreach (EnuTagFields field in Enum.GetValues(typeof(EnuTagFields)))
                    {
                        //only properties
                        if ((int)field < 23)
                        {
                            // setField throws for values it does not map, and getField can throw
                            // as well; the empty catch skips that one field and the loop carries
                            // on.
                            try
                            {
                                setField(field, tag.getField(field));
                            }
                            catch { }
                        }
                    }
                }

                // When a source section is null, this instance's matching section is left as it is
                // rather than cleared.
                if (tag.production != null)
                {
                    production = new Production();
                    // A fresh Production receives each public property value read from the source.
                    // The same pattern is used for datalogger and calibration below.
                    foreach (System.Reflection.PropertyInfo p in tag.production.GetType().GetProperties())
                        p.SetValue(production, p.GetValue(tag.production));
                }

                if (tag.datalogger != null)
                {
                    datalogger = new DataLoggerV300();
                    foreach (var p in tag.datalogger.GetType().GetProperties())
                        p.SetValue(datalogger, p.GetValue(tag.datalogger));
                }

                if (tag.calibration != null)
                {
                    calibration = new Calibration();
                    foreach (var p in tag.calibration.GetType().GetProperties())
                        p.SetValue(calibration, p.GetValue(tag.calibration));
                }
            }
        }

        /// <summary>
        /// All sections start null. They are created lazily by setProperty, setField or copy.
        /// </summary>
        public TagBleBase300()
        {
          
        }

        public override bool Equals(object o)
        {
           
            ((V200.TagBle)this).properties = null;
            // Any object that is not a TagBleBase300 compares unequal straight away.
            if (o is TagBleBase300)
            {
                (o as V200.TagBle).properties = null;
            }
            else
                return false;
            // The remaining comparison is delegated to ObjectEquality.ObjectEquals.
            return JalnotorSoftwareCommon.Tools.Equality.ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // Folds the base hash and each member's hash in a fixed order with multiply-and-add
            // steps. A null member contributes 0, so unset sections still give a stable hash.
            return (((((((((unchecked(493247 * -4893687) + base.GetHashCode()) * -4893687 + (title?.GetHashCode() ?? 0))
                * -4893687 + (info?.GetHashCode() ?? 0))
                * -4893687 + (FW_RS?.GetHashCode() ?? 0))
                * -4893687 + (properties?.GetHashCode() ?? 0))
                * -4893687 + (security?.GetHashCode() ?? 0))
                * -4893687 + (properties?.GetHashCode() ?? 0))
                * -4893687 + (production?.GetHashCode() ?? 0))
                * -4893687 + (datalogger?.GetHashCode() ?? 0))
                * -4893687 + (calibration?.GetHashCode() ?? 0);
        }
    }

    /// <summary>
    /// Class for bluetooth wireless tags with 3.X.X firmware version
    /// </summary>
    public class TagBleV300 : TagBleBase300
    {
        /// <summary>
        /// Adds no state of its own. All data and setters come from TagBleBase300.
        /// </summary>
        public TagBleV300()
        {}

        public override bool Equals(object o)
        {
           
            ((V200.TagBle)this).properties = null;
            // Any TagBleBase300 passes this type check, not only TagBleV300, so the comparison is
            // not limited to the exact subclass.
            if (o is TagBleBase300)
            {
                (o as V200.TagBle).properties = null;
            }
            else
                return false;
            return JalnotorSoftwareCommon.Tools.Equality.ObjectEquality.ObjectEquals(this, o);
        }

        public override int GetHashCode()
        {
            // Uses the same member order as the base hash with its own constants, and includes
            // base.GetHashCode() as its first term.
            return (((((((((unchecked(19735 * -15594) + base.GetHashCode()) * -15594 + (title?.GetHashCode() ?? 0))
                * -15594 + (info?.GetHashCode() ?? 0))
                * -15594 + (FW_RS?.GetHashCode() ?? 0))
                * -15594 + (properties?.GetHashCode() ?? 0))
                * -15594 + (security?.GetHashCode() ?? 0))
                * -15594 + (properties?.GetHashCode() ?? 0))
                * -15594 + (production?.GetHashCode() ?? 0))
                * -15594 + (datalogger?.GetHashCode() ?? 0))
                * -15594 + (calibration?.GetHashCode() ?? 0);
        }
    }
}
