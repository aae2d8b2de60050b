/*
 * A TagBle extended with production and datalogger sections beside the properties section.
 * fromJson deserializes a temporary TagBleBase200 and passes it to copy, which rebuilds each
 * section the source actually has and leaves the others as they were. setProperty routes a field,
 * sub-property and value by the field's section. Property fields become JsonField entries, and
 * production and datalogger fields set named members while ignoring the sub-property. Any other
 * field goes to TagBle.setProperty. The datalogger list fields are cleared and refilled with
 * parsed numbers, so each call replaces the whole list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using JalnotorSoftwareCommon.Tools.Equality;
using ZalriTix.TorbeRa.Bluetooth.Configuration.DataLogger;
using ZalriTix.TorbeRa.Common.Configuration;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.V200
{
    public class TagBleBase200 : TagBle
    {

        /// <summary>
        /// Null until set by copy or by setProperty for a production field.
        /// </summary>
        public ProductionV200 production { get; set; }
        /// <summary>
        /// Null until set by copy or by setProperty for a datalogger field.
        /// </summary>
        public Datalogger datalogger { get; set; }

        public TagBleBase200() : base()
        { }

        public override bool fromJson(string json)
        {
            try
            {
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.Converters.Add(new ObjectToInferredTypesConverter());

                // If deserialization throws, copy never runs, so this tag is left unchanged and
                // false is returned.
                TagBleBase200 tag = JsonSerializer.Deserialize<TagBleBase200>(json, options);
                this.copy(tag);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public void copy(TagBle tag)
        {
            // Common TagBle fields are copied first; the three sections below are copied only from
            // a TagBleBase200 source.
            base.copy(tag);

            //Property structure population (json "properties" json object)
            if (tag is TagBleBase200 && (tag as TagBleBase200).properties != null)
            {
                // A fresh GenericProperties is created so that fields the source lacks do not
                // survive. Only enum values numerically below 23 are copied, each on its own, and
                // a failing field is skipped without stopping the rest.
                this.properties = new GenericProperties();
                foreach (EnuTagFields tagField in Enum.GetValues(typeof(EnuTagFields)))
                {
                    if ((int)tagField < 23)
                    {
                        try
                        {
                            this.setField(tagField, tag.getField(tagField));
                        }
                        catch
                        {
                        }
                    }
                }
            }

            //Production structure population (json "production" json object)
            if (tag is TagBleBase200 && (tag as TagBleBase200).production != null)
            {
                // Reflection copies every public property of the source's production into a fresh
                // ProductionV200. The copy is shallow, so reference-typed values are shared with
                // the source.
                this.production = new ProductionV200();
                System.Reflection.PropertyInfo[] properties = (tag as TagBleBase200).production.GetType().GetProperties();
                foreach (System.Reflection.PropertyInfo property in properties)
                {
                    property.SetValue(this.production, property.GetValue((tag as TagBleBase200).production));
                }
            }

            //Datalogger structure population (json "datalogger" json object)
            if (tag is TagBleBase200 && (tag as TagBleBase200).datalogger != null)
            {
                // Same shallow reflection copy for the datalogger, so its lists are shared with
                // the source tag, not duplicated.
                this.datalogger = new Datalogger();
                System.Reflection.PropertyInfo[] properties = (tag as TagBleBase200).datalogger.GetType().GetProperties();
                foreach (System.Reflection.PropertyInfo property in properties)
                {
                    property.SetValue(this.datalogger, property.GetValue((tag as TagBleBase200).datalogger));
                }
            }
        }

        /// <summary>
		/// Definit une propriété du tag (init/value) à partir de sa cle definie dans le Json 
		/// </summary>
		/// <param name="field">Definie le champ JSON</param>
		/// <param name="property">Definie une sous propriété du champ JSON</param>
		/// <param name="value">Valeur</param>
		public override void setProperty(EnuTagFields field, EnuJsonProperty property, object value)
        {
            //Properties
            if (field.Equals(EnuTagFields.property_accthresh)
                || field.Equals(EnuTagFields.property_name)
                || field.Equals(EnuTagFields.property_en)
                || field.Equals(EnuTagFields.property_power)
                || field.Equals(EnuTagFields.property_format)
                || field.Equals(EnuTagFields.property_advrec)
                || field.Equals(EnuTagFields.property_uuid)
                || field.Equals(EnuTagFields.property_major)
                || field.Equals(EnuTagFields.property_minor)
                || field.Equals(EnuTagFields.property_nid)
                || field.Equals(EnuTagFields.property_bid)
                || field.Equals(EnuTagFields.property_logen)
                || field.Equals(EnuTagFields.property_logrec)
                || field.Equals(EnuTagFields.property_accthresh)
                || field.Equals(EnuTagFields.property_manufacturer_data)
                || field.Equals(EnuTagFields.property_manufacturer_id)
                || field.Equals(EnuTagFields.property_magLat)   // 2.0.4
                || field.Equals(EnuTagFields.property_movLat)   // 2.0.4
                || field.Equals(EnuTagFields.property_evt_rec)  // 2.0.4
                || field.Equals(EnuTagFields.property_pir_sense_level)
                || field.Equals(EnuTagFields.property_nb_it_frames))
            {
                // The properties container is created on demand, and an existing JsonField is
                // reused, so setting json_value keeps an earlier json_init.
                if (properties == null)
                    properties = new GenericProperties();

                JsonField jsonField;
                if (getField(field) == null)
                    jsonField = new JsonField();
                else
                    jsonField = getField(field);

                if (property.Equals(EnuJsonProperty.json_init))
                    jsonField.init = value;
                if (property.Equals(EnuJsonProperty.json_value))
                    jsonField.value = value;
                if (property.Equals(EnuJsonProperty.json_maximum))
                    jsonField.maximum = value;
                if (property.Equals(EnuJsonProperty.json_minimum))
                    jsonField.minimum = value;
                // A List<object> value replaces the item list, and any other non-null value is
                // appended, so single values given in successive calls accumulate; null leaves the
                // items as they are.
                if (property.Equals(EnuJsonProperty.json_items))
                {
                    if (jsonField.items == null)
                        jsonField.items = new List<object>();

                    if (value is List<object>)
                    {
                        jsonField.items.Clear();
                        foreach (object obj in value as List<object>)
                            jsonField.items.Add(obj);
                    }
                    if (value != null && !(value is List<object>))
                        jsonField.items.Add(value);
                }

                // Writes the JsonField back so that a newly created one is stored.
                setField(field, jsonField);
                // Returning here keeps property fields out of the production, datalogger and base
                // handling below.
                return;
            }

            //Production
            if (field.Equals(EnuTagFields.production_buzz)
                || field.Equals(EnuTagFields.production_cmd)
                || field.Equals(EnuTagFields.production_date)
                || field.Equals(EnuTagFields.production_hw)
                || field.Equals(EnuTagFields.production_led)
                || field.Equals(EnuTagFields.production_pwd)
                || field.Equals(EnuTagFields.production_pr)
                || field.Equals(EnuTagFields.production_sn)
                || field.Equals(EnuTagFields.production_en12830))
            {
                // For production fields the EnuJsonProperty argument is ignored and the raw value
                // is stored. Because the datalogger test below is an else-if, production fields
                // never reach base.setProperty.
                if (production == null)
                    production = new ProductionV200();

                if (field.Equals(EnuTagFields.production_buzz))
                    production.Buzz = value;

                if (field.Equals(EnuTagFields.production_cmd))
                    production.CMD_N = value;

                if (field.Equals(EnuTagFields.production_date))
                    production.Date = value;

                if (field.Equals(EnuTagFields.production_hw))
                    production.HW = value;

                if (field.Equals(EnuTagFields.production_led))
                    production.LED = value;

                if (field.Equals(EnuTagFields.production_pwd))
                    production.PWD = value;

                if (field.Equals(EnuTagFields.production_pr))
                    production.PR = value;

                if (field.Equals(EnuTagFields.production_sn))
                    production.SN = value;

                if (field.Equals(EnuTagFields.production_en12830))
                {
                    if (production != null)
                        production.EN12830_EN = value;
                    else
                        throw new JsonPropertyException();
                }
            }

            //Datalogger
            else if (field.Equals(EnuTagFields.datalogger_report_date)
                || field.Equals(EnuTagFields.datalogger_nb_calib_val)
                || field.Equals(EnuTagFields.datalogger_target_val)
                || field.Equals(EnuTagFields.datalogger_measurement_val)

                || field.Equals(EnuTagFields.datalogger_etal_result)
                || field.Equals(EnuTagFields.datalogger_poly_coeff)
                || field.Equals(EnuTagFields.datalogger_nb_poly_val)
                || field.Equals(EnuTagFields.datalogger_poly_expo)

                || field.Equals(EnuTagFields.datalogger_calib_enable)
                || field.Equals(EnuTagFields.datalogger_calib_date)
                || field.Equals(EnuTagFields.datalogger_calib_hour)
                || field.Equals(EnuTagFields.datalogger_calib_timezone))
            {
                // As for production, the sub-property argument is ignored for datalogger fields.
                if (datalogger == null)
                    datalogger = new Datalogger();

                if (field.Equals(EnuTagFields.datalogger_report_date))
                    datalogger.ReportDate = value;

                // Stored as given; it is not reconciled with the lengths of TargetVal or MeasVal.
                if (field.Equals(EnuTagFields.datalogger_nb_calib_val))
                    datalogger.NbCalibVal = value;

                if (field.Equals(EnuTagFields.datalogger_target_val))
                {
                    if (datalogger.TargetVal == null)
                        datalogger.TargetVal = new List<object>();
                    // Cleared before refilling, so each call replaces the previous target values.
                    datalogger.TargetVal.Clear();
                    // Strings also implement IEnumerable, but a string value is parsed as one
                    // number by the else branch below.
                    if (value is IEnumerable && !(value is string))
                    {
                        foreach (object obj in value as IEnumerable)
                        {
                            double tmpTargetVal;
                            if (double.TryParse(obj.ToString(), out tmpTargetVal))
                            {
                                datalogger.TargetVal.Add(tmpTargetVal);
                            }
                        }
                    }
                    else
                    {
                        double tmpTargetVal;
                        // A null value throws here, because ToString is called on it.
                        if (double.TryParse(value.ToString(), out tmpTargetVal))
                        {
                            datalogger.TargetVal.Add(tmpTargetVal);
                        }
                    }
                }
                else if (field.Equals(EnuTagFields.datalogger_measurement_val))
                {
                    // Measurements follow the same clear-and-refill rules as the targets, stored
                    // as double.
                    if (datalogger.MeasVal == null)
                        datalogger.MeasVal = new List<object>();
                    datalogger.MeasVal.Clear();
                    if (value is IEnumerable && !(value is string))
                    {
                        foreach (object obj in value as IEnumerable)
                        {
                            double tmpTargetVal;
                            if (double.TryParse(obj.ToString(), out tmpTargetVal))
                            {
                                datalogger.MeasVal.Add(tmpTargetVal);
                            }
                        }
                    }
                    else
                    {
                        double tmpTargetVal;
                        if (double.TryParse(value.ToString(), out tmpTargetVal))
                        {
                            datalogger.MeasVal.Add(tmpTargetVal);
                        }
                    }
                }
                else if (field.Equals(EnuTagFields.datalogger_etal_result))
                    datalogger.EtalResult = value;

                else if (field.Equals(EnuTagFields.datalogger_nb_poly_val))
					datalogger.NbPolyVal = value;
				else if (field.Equals(EnuTagFields.datalogger_poly_coeff))
				{
					if (datalogger.PolyCoef == null)
						datalogger.PolyCoef = new List<object>();
					// Coefficients are parsed as short, so fractional text such as "1.5" or
					// anything outside -32768..32767 is dropped.
					datalogger.PolyCoef.Clear();
					if (value is IEnumerable && !(value is string))
					{
						foreach (object obj in value as IEnumerable)
						{
							short tmpPolyCoef;
							if (short.TryParse(obj.ToString(), out tmpPolyCoef))
							{
								datalogger.PolyCoef.Add(tmpPolyCoef);
							}
						}
					}
					else
					{
						short tmpPolyCoef;
						if (short.TryParse(value.ToString(), out tmpPolyCoef))
						{
							datalogger.PolyCoef.Add(tmpPolyCoef);
						}
					}
				}
				else if (field.Equals(EnuTagFields.datalogger_poly_expo))
				{
					if (datalogger.PolyExpo == null)
						datalogger.PolyExpo = new List<object>();
					// Exponents use the same short parse; e.g. "-3" is kept and "40000" is
					// dropped.
					datalogger.PolyExpo.Clear();
					if (value is IEnumerable && !(value is string))
					{
						foreach (object obj in value as IEnumerable)
						{
							short tmpPolyExpo;
							if (short.TryParse(obj.ToString(), out tmpPolyExpo))
							{
								datalogger.PolyExpo.Add(tmpPolyExpo);
							}
						}
					}
					else
					{
						short tmpPolyExpo;
						if (short.TryParse(value.ToString(), out tmpPolyExpo))
						{
							datalogger.PolyExpo.Add(tmpPolyExpo);
						}
					}
				}

				else if (field.Equals(EnuTagFields.datalogger_calib_enable))
					datalogger.CalibEN = value;
				else if (field.Equals(EnuTagFields.datalogger_calib_date))
					datalogger.CalibDate = value;
				else if (field.Equals(EnuTagFields.datalogger_calib_hour))
					datalogger.CalibHour = value;
				else if (field.Equals(EnuTagFields.datalogger_calib_timezone))
					datalogger.CalibTZ = value;

			}
			//Standard methods
			else
                base.setProperty(field, property, value);
        }
    }
}
