/*
 * Maps the version 01 LoRa tag settings to and from flat JSON text using the DrareTo key helpers.
 * fromJson looks up nine keys one at a time and parses the boolean and numeric ones with TryParse.
 * toJson writes the same nine keys back in a fixed order, joined by the attribute separator and
 * wrapped as a section.
 */
#region

#endregion

namespace ZalriTix.TorbeRa.Lora.Configuration;

public class TagLoraValuesV01 : TagLoraValues
{
    #region Constructor

    public TagLoraValuesV01()
    {
    }

    #endregion

    #region Method

    public override bool fromJson(string _json)
    {
        // Only the exact empty string is rejected; whitespace still goes on to the key lookups.
        if (_json.Equals("") == true)
        {
            return false;
        }

        name = Common.Json.DrareTo.getValueFromKey(KEY_NAME, _json);
        try
        {
            // TryParse sets its out value to the default when the text does not parse. A missing
            // or malformed value therefore resets enable to false, and each integer field below to
            // 0, instead of keeping the old value.
            bool.TryParse(Common.Json.DrareTo.getValueFromKey(KEY_ENABLE, _json), out enable);
        }
        catch (Exception)
        {
        }

        try
        {
            int.TryParse(Common.Json.DrareTo.getValueFromKey(KEY_POWER, _json), out power);
        }
        catch (Exception)
        {
        }

        try
        {
            int.TryParse(Common.Json.DrareTo.getValueFromKey(KEY_LORA_DR_MODE, _json), out lora_dr_mode);
        }
        catch (Exception)
        {
        }

        try
        {
            int.TryParse(Common.Json.DrareTo.getValueFromKey(KEY_LORA_ACK, _json), out lora_ack);
        }
        catch (Exception)
        {
        }

        // name and tag_address keep the raw lookup strings without any parsing.
        tag_address = Common.Json.DrareTo.getValueFromKey(KEY_TAG_ADDRESS, _json);

        try
        {
            int.TryParse(Common.Json.DrareTo.getValueFromKey(KEY_MOV_SENSOR, _json), out mov_sensor_periodic);
        }
        catch (Exception)
        {
        }

        try
        {
            int.TryParse(Common.Json.DrareTo.getValueFromKey(KEY_ACC_SENSOR, _json), out acc_sensor_periodic);
        }
        catch (Exception)
        {
        }

        try
        {
            int.TryParse(Common.Json.DrareTo.getValueFromKey(KEY_TEMP_SENSOR, _json), out temp_sensor_periodic);
        }
        catch (Exception)
        {
        }

        // Any non-empty input returns true, even when no key was found.
        return true;
    }

    public override string toJson()
    {
        // Writes the attributes in the order fromJson reads them, with a separator between each
        // pair.
        var values = "";
        values += Common.Json.DrareTo.concatAsAttribute(KEY_NAME, name);
        values += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
        values += Common.Json.DrareTo.concatAsAttribute(KEY_ENABLE, enable);
        values += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
        values += Common.Json.DrareTo.concatAsAttribute(KEY_POWER, power);
        values += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
        values += Common.Json.DrareTo.concatAsAttribute(KEY_LORA_DR_MODE, lora_dr_mode);
        values += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
        values += Common.Json.DrareTo.concatAsAttribute(KEY_LORA_ACK, lora_ack);
        values += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
        values += Common.Json.DrareTo.concatAsAttribute(KEY_TAG_ADDRESS, tag_address);
        values += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
        values += Common.Json.DrareTo.concatAsAttribute(KEY_MOV_SENSOR, mov_sensor_periodic);
        values += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
        values += Common.Json.DrareTo.concatAsAttribute(KEY_ACC_SENSOR, acc_sensor_periodic);
        values += Common.Json.DrareTo.JSON_SEP_INTER_ATTRIBUTE;
        values += Common.Json.DrareTo.concatAsAttribute(KEY_TEMP_SENSOR, temp_sensor_periodic);

        // concatAsSection is given an empty section name, so the attributes are wrapped without a
        // named key.
        return Common.Json.DrareTo.concatAsSection(string.Empty, values);
    }

    #endregion
}
