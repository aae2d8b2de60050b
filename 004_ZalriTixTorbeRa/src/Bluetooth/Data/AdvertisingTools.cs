/*
 * Turns Bluetooth advertising frames and decoded tag data into typed tag objects and into flat
 * lists of display values. A raw frame is a string of dash-separated hex bytes; getUUID reads its
 * first two bytes as a little-endian 16-bit identifier and keeps it only if it equals one of the
 * JalnotorServiceConstant identifiers it checks, otherwise it yields 0. getTagbase builds a tag
 * from one or two such frames, getTagFormat maps that tag to an EnuTagBleFormat, and the is...
 * predicates test the identifier of a single frame. getAvailableData and getAvailableMfrData
 * flatten frames or a JalnotorBaseData into AdvertisingValue rows named by the KEY_ constants or
 * by strings from LorneLinLocalization. The class holds no mutable state: every member is static
 * and every field is a read-only string.
 */
using ZalriTix.TorbeRa.Common.Data;
using ZalriTix.TorbeRa.Interoperability;

using System.Text;

using static ZalriTix.TorbeRa.Bluetooth.TagBleFormatTranslate;


namespace ZalriTix.TorbeRa.Bluetooth.Data;

/// <summary>
/// This class provides all tools to manage bluetooth advertising data.
/// </summary>
public class AdvertisingTools
{
	/// <summary>
	/// This complementary key is intended to make a difference between raw X Y and Z magnetic.
	/// </summary>
	private static readonly string KEY_X_ANG = "X Raw";

	/// <summary>
	/// This complementary key is intended to make a difference between raw X Y and Z magnetic.
	/// </summary>
	private static readonly string KEY_Y_ANG = "Y Raw";

	/// <summary>
	/// This complementary key is intended to make a difference between raw X Y and Z magnetic.
	/// </summary>
	private static readonly string KEY_Z_ANG = "Z Raw";

	/// <summary>
	/// This key is intended to display the received RSSI value.
	/// </summary>
	private static readonly string KEY_RSSI = "RSSI";

	/// <summary>
	/// This complementary key is intended to make a difference between uuid major and minor
	/// </summary>
	public static readonly string KEY_IBEACON_UUID = "UUID (iBeacon)";

	/// <summary>
	/// This complementary key is intended to make a difference between uuid major and minor
	/// </summary>
	public static readonly string KEY_IBEACON_MAJOR = "Major (iBeacon)";

	/// <summary>
	/// This complementary key is intended to make a difference between uuid major and minor
	/// </summary>
	public static readonly string KEY_IBEACON_MINOR = "Minor (iBeacon)";

	/// <summary>
	/// This complementary key is intended to make a difference between Eddystone NID and BID
	/// </summary>
	public static readonly string KEY_EDDYSTONE_NID = "NID (Eddystone)";

	/// <summary>
	/// This complementary key is intended to make a difference between Eddystone NID and BID
	/// </summary>
	public static readonly string KEY_EDDYSTONE_BID = "BID (Eddystone)";

	/// <summary>
	/// This key is intended to display the manufacturer identifier
	/// </summary>
	public static readonly string KEY_MANUF_ID = "ID (Manufacturer ID)";

	/// <summary>
	/// Display names for the rows that getAvailableData(JalnotorBaseData) builds from sensor data;
	/// getKeyCounter and getKeyLevelCounter join the counter and level names into one
	/// space-separated string.
	/// </summary>
	public static readonly string KEY_DO = "Digital Output";

	public static readonly string KEY_MAG_COUNTER = "MAG Counter";

	public static readonly string KEY_MAG_LEVEL = "MAG Level";

	public static readonly string KEY_MOV_COUNTER = "MOV Counter";

	public static readonly string KEY_MOV_LEVEL = "MOV Level";

	public static readonly string KEY_DIGI_IN_COUNTER = "DIGI IN Counter";

	public static readonly string KEY_DIGI_IN_LEVEL = "DIGI IN Level";

	public static readonly string KEY_PIR_COUNTER = "PIR Counter";

	public static readonly string KEY_PIR_LEVEL = "PIR Level";

	/// <summary>
	/// Proxir rows are tagged with the height identifier, touch rows with the altitude identifier
	/// and dot rows with the alert notification identifier.
	/// </summary>
	public static readonly string KEY_PROXIR_INTEGRITY = "PROXIR Integrity";

	public static readonly string KEY_PROXIR_DISTANCE = "PROXIR Distance";

	public static readonly string KEY_TOUCH_COUNTER = "TOUCH Counter";

	public static readonly string KEY_TOUCH_LEVEL = "TOUCH Level";

	public static readonly string KEY_DOT_MOV = "DOT MOV";

	public static readonly string KEY_DOT_BRAKE = "DOT BRAKE";

	public static readonly string KEY_DOT_RSSI = "DOT RSSI";

	public static readonly string KEY_DOT_ACTIVATOR = "DOT ACTIVATOR";

	/// <summary>
	/// Names for the diagnostic rows; these rows carry no IDetectedUUID.
	/// </summary>
	public static readonly string KEY_BATT_VOLTAGE = "BATT Voltage";

	public static readonly string KEY_BATT_PERCENT = "BATT Percent";

	public static readonly string KEY_POWER_0M = "Power 0M";

	public static readonly string KEY_POWER_1M = "Power 1M";

	public static readonly string KEY_POWER_RAW = "Power Raw";

	public static readonly string KEY_FRAME_COUNT = "Frame Count";

	public static readonly string KEY_TIME_SINCE_BOOT = "Time Since Boot";

	public static readonly string KEY_DTM_TIMER = "DTM Time";

    /// <summary>
    /// Parses each frame with getUUID and keeps only recognized identifiers, so the result can be
    /// shorter than the input. Input order is kept and duplicates stay; for example, frames
    /// [temperature, unknown, humidity] give a two-item list with temperature first, which is the
    /// order getTagbase relies on.
    /// </summary>
    private static List<int> getUUIDs(List<string> suuids)
	{
		List<int> liste = new();

		foreach (string strInput in suuids)
		{
			int uuid = AdvertisingTools.getUUID(strInput);
			// getUUID returns 0 for frames that are too short or carry an unlisted identifier, and
			// 0 is never a listed identifier, so it works as the "not recognized" marker.
			if (uuid != 0)
				liste.Add(uuid);
		}

		return liste;
	}

	/// <summary>
	/// Returns the first frame whose parsed identifier equals uuid, or string.Empty when none does.
	/// Every call parses the frames again from the start. If a list holds two frames with the same
	/// identifier, only the first can ever be returned.
	/// </summary>
	public static string getDataFrame(int uuid, List<string> frames)
	{
		foreach (string strInput in frames)
		{
			int uuidFrame = AdvertisingTools.getUUID(strInput);
            if (uuidFrame == uuid)
				return strInput;
		}

		// Callers pass this empty string straight to setRawData, so how an empty frame is handled
		// depends on AdvertisingValue.
		return string.Empty;
	}

	/// <summary>
	/// Builds the tag with getTagbase and classifies it by runtime type, checking in the order
	/// written, so the first matching type wins. A null tag, or a tag of a type not listed here
	/// (analog input, digital input or digital output), falls through to Identification.
	/// </summary>
	public static EnuTagBleFormat getTagFormat(List<string> suuids)
	{
		TagBase tagBase = getTagbase(suuids);

		if (tagBase is TagHumidityTemperature)
			return EnuTagBleFormat.Rht;

		if (tagBase is TagTemperature)
			return EnuTagBleFormat.Temperature;

		if (tagBase is TagMagnetic)
			return EnuTagBleFormat.Mag;

		if (tagBase is TagMovement)
			return EnuTagBleFormat.Mov;

		if (tagBase is TagAngular)
			return EnuTagBleFormat.Ang;

		return EnuTagBleFormat.Identification;
	}

	/// <summary>
	/// Transforms identification values into TagBase object.
	/// </summary>
	/// <param name="suuids">collect of 16 bits filtered identification values</param>
	/// <returns>filled TagBase object or null object</returns>
	public static TagBase? getTagbase(List<string> suuids)
	{
		// Stays null unless one of the identifier patterns below matches, so the method returns
		// null for lists with zero or more than two recognized frames, and for combinations it
		// does not handle.
		TagBase? tagBase = default;

		// One AdvertisingValue is reused for every frame parsed in this call, so each field must
		// be read right after the setRawData call that filled it.
		AdvertisingValue advertisingValue = new();

		// Unrecognized frames are dropped here, so the counts tested below refer to recognized
		// frames only.
		List<int> liste = getUUIDs(suuids);

		// With a single recognized frame, its identifier alone decides the tag type. The tag is
		// created even when parsing the payload fails; in that case it keeps its default reading.
		if (1 == liste.Count)
		{
            if (JalnotorServiceConstant.ID_TEMPERATURE_charAC == liste[0])
            {
                tagBase = new TagTemperature();

                // getDataFrame looks the frame up by identifier again; it always finds one,
                // because the identifier came from these frames.
                if (advertisingValue.setRawData(getDataFrame(JalnotorServiceConstant.ID_TEMPERATURE_charAC, suuids)))
                    (tagBase as TagTemperature)!.temperature = advertisingValue.DValue;
            }
            else if (JalnotorServiceConstant.ID_ANALOG == liste[0])
            {
                tagBase = new TagAnalogInput();

                if (advertisingValue.setRawData(getDataFrame(JalnotorServiceConstant.ID_ANALOG, suuids)))
                    (tagBase as TagAnalogInput)!.analog_measurement_mv = advertisingValue.DValue;
            }
            else if (JalnotorServiceConstant.ID_ALERT_STATUS == liste[0])
            {
                tagBase = new TagDigitalOutput();

                // The alert status reading is stored as an int by casting DValue, which drops any
                // fractional part (for example 1.9 becomes 1).
                if (advertisingValue.setRawData(getDataFrame(JalnotorServiceConstant.ID_ALERT_STATUS, suuids)))
                    (tagBase as TagDigitalOutput)!.alert_status = (int)advertisingValue.DValue;
            }
            else if (JalnotorServiceConstant.ID_MAGNETIC_3D_CHRAC == liste[0])
            {
                tagBase = new TagAngular();

                // The three axes are taken from the first three entries of LtValues, in X, Y, Z
                // order. With fewer than three entries the tag stays at its default axis values.
                if (advertisingValue.setRawData(getDataFrame(JalnotorServiceConstant.ID_MAGNETIC_3D_CHRAC, suuids)) && advertisingValue.LtValues.Count >= 3)
                {
                    (tagBase as TagAngular)!.x = advertisingValue.LtValues[0].Item3;
                    (tagBase as TagAngular)!.y = advertisingValue.LtValues[1].Item3;
                    (tagBase as TagAngular)!.z = advertisingValue.LtValues[2].Item3;
                }
            }

			// Only tags created by a matching branch get the Bluetooth technology and a local
			// timestamp.
			if (tagBase != null)
				tagBase.ETechnoEmission = JalnotorTagTechno.Bluetooth;

            if (tagBase != null)
                tagBase.timestamp = DateTime.Now;
        }
		else if (2 == liste.Count)
		{
			// The pair is matched by position: temperature must be the first recognized frame and
			// humidity the second. The same two frames in the opposite order produce no tag.
			if (JalnotorServiceConstant.ID_TEMPERATURE_charAC == liste[0] && JalnotorServiceConstant.ID_HUMIDITY_charAC == liste[1])
			{
				tagBase = new TagHumidityTemperature();

                if (advertisingValue.setRawData(getDataFrame(JalnotorServiceConstant.ID_TEMPERATURE_charAC, suuids)))
					(tagBase as TagHumidityTemperature)!.temperature = advertisingValue.DValue;

                // Humidity goes through an int cast, so 45.7 becomes 45, while temperature keeps
                // its double value.
                if (advertisingValue.setRawData(getDataFrame(JalnotorServiceConstant.ID_HUMIDITY_charAC, suuids)))
					(tagBase as TagHumidityTemperature)!.humidity = (int)advertisingValue.DValue;
            }

            // This pattern needs the alert level frame first and the alert status frame second.
            // The status frame decides the tag type and the level frame supplies the readings.
            if (JalnotorServiceConstant.ID_ALERT_LEVEL_charAC == liste[0] && JalnotorServiceConstant.ID_ALERT_STATUS == liste[1])
			{
                // If the status frame does not parse, no tag is created and the method returns
                // null for this pattern.
                if (advertisingValue.setRawData(getDataFrame(JalnotorServiceConstant.ID_ALERT_STATUS, suuids)))
                {
                    // The status frame's text value is compared with the firmware key strings from
                    // TagBleFormatTranslate. A value that matches none of them leaves tagBase
                    // null.
                    if (advertisingValue.StrDataValue.Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MAG))
                    {
                        tagBase = new TagMagnetic();

                        // Reloading the shared AdvertisingValue with the level frame replaces the
                        // status data. This is safe only because StrDataValue was already compared
                        // above. Level is taken from LtValues[0] and counter from LtValues[1].
                        if (advertisingValue.setRawData(getDataFrame(JalnotorServiceConstant.ID_ALERT_LEVEL_charAC, suuids)) && advertisingValue.LtValues.Count >= 2)
                        {
                            (tagBase as TagMagnetic)!.level = (int)advertisingValue.LtValues[0].Item3;
                            (tagBase as TagMagnetic)!.counter = (int)advertisingValue.LtValues[1].Item3;
                        }
                    }
                    else if (advertisingValue.StrDataValue.Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MOV))
                    {
                        tagBase = new TagMovement();

                        if (advertisingValue.setRawData(getDataFrame(JalnotorServiceConstant.ID_ALERT_LEVEL_charAC, suuids)) && advertisingValue.LtValues.Count >= 2)
                        {
                            (tagBase as TagMovement)!.level = (int)advertisingValue.LtValues[0].Item3;
                            (tagBase as TagMovement)!.counter = (int)advertisingValue.LtValues[1].Item3;
                        }
                    }
                    else if (advertisingValue.StrDataValue.Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IN_DI))
                    {
                        tagBase = new TagDigitalInput();

                        if (advertisingValue.setRawData(getDataFrame(JalnotorServiceConstant.ID_ALERT_LEVEL_charAC, suuids)) && advertisingValue.LtValues.Count >= 2)
                        {
                            (tagBase as TagDigitalInput)!.level = (int)advertisingValue.LtValues[0].Item3;
                            (tagBase as TagDigitalInput)!.counter = (int)advertisingValue.LtValues[1].Item3;
                        }
                    }
                }
            }

			// Only the two-frame patterns reach this point, so the technology and timestamp are
			// set here once for whichever tag was built.
			if (tagBase != null)
			{
				tagBase.ETechnoEmission = JalnotorTagTechno.Bluetooth;
                tagBase.timestamp = DateTime.Now;
            }
		}

		// Can be null. getTagFormat maps a null result to Identification.
		return tagBase;
	}

	/// <summary>
	/// Converts a frame to a known 16-bit identifier or 0. Only the first two dash-separated fields
	/// are read; the rest of the frame is ignored.
	/// </summary>
	private static int getUUID(string _strInputRawData)
	{
		int uuid = 0;
		int uuidFinal = 0;

		// Split on '-' puts each hex byte in its own field. A frame with no dash gives a single
		// field, and the method returns 0.
		string[] incommingData = _strInputRawData.Split('-');

		if (incommingData.Length > 1)
		{
			// The first byte is the low byte and the second the high byte: "0A-1B-..." gives 0x0A
			// + (0x1B << 8) = 0x1B0A. Convert.ToInt32 with base 16 throws FormatException on a
			// non-hex field, and that exception reaches the caller.
			uuid = Convert.ToInt32(incommingData[0], 16) + (Convert.ToInt32(incommingData[1], 16) << 8);

            // Each branch copies the matching constant into uuidFinal. An identifier that matches
            // no branch leaves uuidFinal at 0, so only the identifiers listed here are ever
            // returned.
            if (JalnotorServiceConstant.ID_BATTERY_SERVICE == uuid)
                uuidFinal = JalnotorServiceConstant.ID_BATTERY_SERVICE;
            else if (JalnotorServiceConstant.ID_HEALTH_THERMOMETER_SERVICE == uuid)
                uuidFinal = JalnotorServiceConstant.ID_HEALTH_THERMOMETER_SERVICE;

            else if (JalnotorServiceConstant.ID_TEMPERATURE_charAC == uuid)
                uuidFinal = JalnotorServiceConstant.ID_TEMPERATURE_charAC;
            else if (JalnotorServiceConstant.ID_HUMIDITY_charAC == uuid)
                uuidFinal = JalnotorServiceConstant.ID_HUMIDITY_charAC;
            else if (JalnotorServiceConstant.ID_ALERT_STATUS == uuid)
                uuidFinal = JalnotorServiceConstant.ID_ALERT_STATUS;
            else if (JalnotorServiceConstant.ID_ALERT_LEVEL_charAC == uuid)
                uuidFinal = JalnotorServiceConstant.ID_ALERT_LEVEL_charAC;
            else if (JalnotorServiceConstant.ID_ANALOG == uuid)
                uuidFinal = JalnotorServiceConstant.ID_ANALOG;
            else if (JalnotorServiceConstant.ID_RAINFALL == uuid)
                uuidFinal = JalnotorServiceConstant.ID_RAINFALL;
            else if (JalnotorServiceConstant.ID_MAGNETIC_3D_CHRAC == uuid)
                uuidFinal = JalnotorServiceConstant.ID_MAGNETIC_3D_CHRAC;
            else if (JalnotorServiceConstant.ID_HEIGHT_charAC == uuid)
                uuidFinal = JalnotorServiceConstant.ID_HEIGHT_charAC;
            else if (JalnotorServiceConstant.ID_ALTITUDE_charAC == uuid)
                uuidFinal = JalnotorServiceConstant.ID_ALTITUDE_charAC;
            else if (JalnotorServiceConstant.ID_ALERT_NOTIFICATION_charAC == uuid)
                uuidFinal = JalnotorServiceConstant.ID_ALERT_NOTIFICATION_charAC;
            else if (JalnotorServiceConstant.ID_VOLTAGE_charAC == uuid)
                uuidFinal = JalnotorServiceConstant.ID_VOLTAGE_charAC;
            else if (JalnotorServiceConstant.ID_ELECTRIC_CURRENT_charAC == uuid)
                uuidFinal = JalnotorServiceConstant.ID_ELECTRIC_CURRENT_charAC;
            else if (JalnotorServiceConstant.ID_TIME_S_32_charAC == uuid)
                uuidFinal = JalnotorServiceConstant.ID_TIME_S_32_charAC;

        }

		// Either a listed identifier or 0; nothing else can come back.
		return uuidFinal;
	}

	/// <summary>
	/// Check the given data is an identification information of TorbeRa emitters.
	/// </summary>
	/// <param name="sections">to check</param>
	/// <returns>true, if uuid of information is known</returns>
	public static bool isKnownInformations(List<string> sections)
	{
		// True as soon as one frame has a recognized identifier. An empty list gives false.
		foreach (string strInput in sections)
			if (isKnownInformations(strInput))
				return true;

		return false;
	}

	/// <summary>
	/// Check the given decoded data holds at least one known sensor information.
	/// </summary>
	/// <param name="ebo">to check</param>
	/// <returns>true, if a sensor information is present</returns>
	public static bool isKnownInformations(JalnotorBaseData ebo)
	{
		// A null ebo or a null sensor block counts as unknown. Identification and diagnostic
		// blocks are not considered, so an ebo carrying only those returns false.
		if (ebo != null && ebo.sensor != null)
		{
			if (ebo.sensor.analoginput != null)
				return true;

			if (ebo.sensor.angular != null)
				return true;

			if (ebo.sensor.digitalinput != null)
				return true;

			if (ebo.sensor.digitaloutput != null)
				return true;

			if (ebo.sensor.humidity != null)
				return true;

			if (ebo.sensor.magnetic != null)
				return true;

			if (ebo.sensor.movement != null)
				return true;

			if (ebo.sensor.pir != null)
				return true;

			if (ebo.sensor.temperature != null)
				return true;

			if (ebo.sensor.proxir != null)
				return true;

			if (ebo.sensor.touch != null)
				return true;

			if (ebo.sensor.dot != null)
				return true;

			// These checks cover the same sensor fields that getAvailableData(JalnotorBaseData)
			// turns into values.
			return false;
		}

		return false;
	}

	/// <summary>
	/// Check the given raw frame has a known uuid.
	/// </summary>
	public static bool isKnownInformations(string _strInputRawData)
	{
		// Any value above 0 means one of the identifiers listed in getUUID was found. Like
		// getUUID, this can throw on non-hex input.
		return getUUID(_strInputRawData) > 0;
	}

	public static bool isBatteryInformations(string _strInputRawData)
	{
		// The is... predicates each parse the frame again with getUUID and compare the result with
		// one constant, so a frame that does not parse gives false for all of them.
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_BATTERY_SERVICE;
	}

	public static bool isHealthThermometer(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_HEALTH_THERMOMETER_SERVICE;
	}

	public static bool isThermometer(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_TEMPERATURE_charAC;
	}

	public static bool isHumidity(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_HUMIDITY_charAC;
	}

	/// <summary>
	/// isMag and isMov compare with the same identifier and always agree. In getTagbase, the alert
	/// status frame is what tells magnetic and movement apart.
	/// </summary>
	public static bool isMag(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_ALERT_LEVEL_charAC;
	}

	public static bool isMov(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_ALERT_LEVEL_charAC;
	}

	public static bool isAngle(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_MAGNETIC_3D_CHRAC;
	}

	public static bool isAnalog(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_ANALOG;
	}

	public static bool isRainfall(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_RAINFALL;
	}

	/// <summary>
	/// These three predicates match the identifiers that getAvailableData(JalnotorBaseData) assigns
	/// to proxir, touch and dot rows.
	/// </summary>
	public static bool isJalnotorIntegrity(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_HEIGHT_charAC;
	}

	public static bool isJalnotorTouch(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_ALTITUDE_charAC;
	}

	public static bool isJalnotorDot(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_ALERT_NOTIFICATION_charAC;
	}

	public static bool isJalnotorVoltage(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_VOLTAGE_charAC;
	}

	public static bool isJalnotorCurrent(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_ELECTRIC_CURRENT_charAC;
	}

	public static bool isJalnotorTime(string _strInputRawData)
	{
		return getUUID(_strInputRawData) == JalnotorServiceConstant.ID_TIME_S_32_charAC;
	}

    /// <summary>
    /// Provides a converted telemetry parsing string from identification AdvertisingValue information.
    /// </summary>
    /// <param name="sections">All identification/telemetry raw frames</param>
    /// <returns>None or several available readable identification/telemetry information</returns>
    public static List<AdvertisingValue> getAvailableData(List<string> sections)
    {
        // Each frame that parses adds one row, or one row per LtValues entry when it holds several
        // values. Frames that fail setRawData add nothing, so the result can be empty.
        List<AdvertisingValue> liste = new();

        foreach (string strInput in sections)
        {
			AdvertisingValue advertisingValue = new();

            // Frames are parsed independently with a fresh AdvertisingValue, so a bad frame does
            // not affect the ones after it.
            if (advertisingValue.setRawData(strInput))
            {
                // For a multi-value frame, the parent AdvertisingValue is not added; only the rows
                // expanded from it are added.
                if (advertisingValue.isMultipledata())
                {
                    // Tuple fields are name, unit and value. The value becomes both the numeric
                    // DValue and its text in StrDataValue.
                    foreach (Tuple<string, string, double> tupleDada in advertisingValue.LtValues)
                    {
                        AdvertisingValue iadvertisingValue = new()
                        {
                            IDetectedUUID = advertisingValue.IDetectedUUID,
                            StrDataName = tupleDada.Item1,
                            StrDataUnit = tupleDada.Item2,
                            StrDataValue = tupleDada.Item3.ToString(),
                            DValue = tupleDada.Item3
                        };

                        // A frame with three tuples adds three rows, all sharing the frame's
                        // IDetectedUUID.
                        liste.Add(iadvertisingValue);

                    }
                }
                else
                    liste.Add(advertisingValue);
            }
        }

        return liste;
    }

	/// <summary>
	/// Rows are added in a fixed order: sensor readings, then identification, then diagnostics.
	/// Within each block the order of the checks below is kept, so callers can depend on that
	/// order.
	/// </summary>
	public static List<AdvertisingValue> getAvailableData(JalnotorBaseData ebo)
	{
		List<AdvertisingValue> d = new();
		
        // ebo is dereferenced without a null check, unlike isKnownInformations, so callers must
        // pass a non-null object.
        if (ebo.sensor != null)
		{
			if (ebo.sensor.analoginput != null)
            {
				d.Add(new AdvertisingValue()
				{
					StrDataValue = ebo.sensor.analoginput.value.ToString(),
					StrDataUnit = "mV",
					StrDataName = "Voltage",
					IDetectedUUID = JalnotorServiceConstant.ID_BATTERY_SERVICE
				});
			}

            if (ebo.sensor.angular != null)
            {
                // Each axis row is added only if the array holds that index, so an array of length
                // 2 gives X and Y rows and no Z row.
                if (ebo.sensor.angular.Length >= 1)
                {
                    d.Add(new AdvertisingValue()
                    {
                        StrDataValue = ebo.sensor.angular[0].value.ToString(),
                        StrDataUnit = "mg",
                        StrDataName = $"{LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Ang")} X Raw",
                        IDetectedUUID = JalnotorServiceConstant.ID_MAGNETIC_3D_CHRAC
                    });
                }

                if (ebo.sensor.angular.Length >= 2)
                {
                    d.Add(new AdvertisingValue()
                    {
                        StrDataValue = ebo.sensor.angular[1].value.ToString(),
                        StrDataUnit = "mg",
                        StrDataName = $"{LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Ang")} Y Raw",
                        IDetectedUUID = JalnotorServiceConstant.ID_MAGNETIC_3D_CHRAC
                    });
                }

                if (ebo.sensor.angular.Length >= 3)
                {
                    d.Add(new AdvertisingValue()
                    {
                        StrDataValue = ebo.sensor.angular[2].value.ToString(),
                        StrDataUnit = "mg",
                        StrDataName = $"{LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Ang")} Z Raw",
                        IDetectedUUID = JalnotorServiceConstant.ID_MAGNETIC_3D_CHRAC
                    });
                }
            }

            if (ebo.sensor.digitalinput != null)
            {
				// Digital input, magnetic and movement rows all carry the alert level identifier,
				// so rows are told apart by StrDataName, not by IDetectedUUID.
				d.Add(new AdvertisingValue()
				{
					StrDataValue = ebo.sensor.digitalinput.counter.ToString(),
					StrDataUnit = "",
					StrDataName = KEY_DIGI_IN_COUNTER,
					IDetectedUUID = JalnotorServiceConstant.ID_ALERT_LEVEL_charAC
				});

				d.Add(new AdvertisingValue()
				{
					StrDataValue = ebo.sensor.digitalinput.level.ToString(),
					StrDataUnit = "",
					StrDataName = KEY_DIGI_IN_LEVEL,
					IDetectedUUID = JalnotorServiceConstant.ID_ALERT_LEVEL_charAC
				});
			}

			if (ebo.sensor.digitaloutput != null)
            {
                // Digital output produces one row with an empty value and no IDetectedUUID; the
                // row only shows that the block is present.
                d.Add(new AdvertisingValue()
				{
					StrDataValue = string.Empty,
					StrDataUnit = "",
					StrDataName = KEY_DO
				});
			}

			if (ebo.sensor.temperature != null)
			{
				// Temperature and humidity names are localized at call time, so they follow the
				// current language of LorneLinLocalization.
				d.Add(new AdvertisingValue()
				{
					StrDataValue = ebo.sensor.temperature.value.ToString(),
					StrDataUnit = "°C",
					StrDataName = getKeyTemperature(),
					IDetectedUUID = JalnotorServiceConstant.ID_TEMPERATURE_charAC
				});
			}
						
			if (ebo.sensor.humidity != null)
			{
				d.Add(new AdvertisingValue()
				{
					StrDataValue = ebo.sensor.humidity.value.ToString(),
					StrDataUnit = "%",
					StrDataName = getKeyHumidity(),
					IDetectedUUID = JalnotorServiceConstant.ID_HUMIDITY_charAC
				});
			}

            if (ebo.sensor.magnetic != null)
            {
				d.Add(new AdvertisingValue() 
				{
					StrDataValue = ebo.sensor.magnetic.counter.ToString(),
					StrDataUnit = "",
					StrDataName = KEY_MAG_COUNTER,
					IDetectedUUID = JalnotorServiceConstant.ID_ALERT_LEVEL_charAC
				});

                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.sensor.magnetic.level.ToString(),
                    StrDataUnit = "",
                    StrDataName = KEY_MAG_LEVEL,
                    IDetectedUUID = JalnotorServiceConstant.ID_ALERT_LEVEL_charAC
                });
            }

            if (ebo.sensor.movement != null)
            {
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.sensor.movement.counter.ToString(),
                    StrDataUnit = "",
                    StrDataName = KEY_MOV_COUNTER,
                    IDetectedUUID = JalnotorServiceConstant.ID_ALERT_LEVEL_charAC
                });

                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.sensor.movement.level.ToString(),
                    StrDataUnit = "",
                    StrDataName = KEY_MOV_LEVEL,
                    IDetectedUUID = JalnotorServiceConstant.ID_ALERT_LEVEL_charAC
                });
            }

            if (ebo.sensor.pir != null)
            {
				// PIR entries reuse the rainfall identifier. Proxir, touch and dot reuse the
				// height, altitude and alert notification identifiers, matching the
				// isJalnotorIntegrity, isJalnotorTouch and isJalnotorDot checks.
				d.Add(new AdvertisingValue()
				{
					StrDataValue = ebo.sensor.pir.counter.ToString(),
					StrDataUnit = "",
					StrDataName = KEY_PIR_COUNTER,
					IDetectedUUID = JalnotorServiceConstant.ID_RAINFALL
				});

				d.Add(new AdvertisingValue()
				{
					StrDataValue = ebo.sensor.pir.level.ToString(),
					StrDataUnit = "",
					StrDataName = KEY_PIR_LEVEL,
					IDetectedUUID = JalnotorServiceConstant.ID_RAINFALL
				});
			}

            if (ebo.sensor.proxir != null)
            {
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.sensor.proxir.integrity.ToString(),
                    StrDataUnit = "",
                    StrDataName = KEY_PROXIR_INTEGRITY,
                    IDetectedUUID = JalnotorServiceConstant.ID_HEIGHT_charAC
                });

                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.sensor.proxir.value.ToString(),
                    StrDataUnit = "mm",
                    StrDataName = KEY_PROXIR_DISTANCE,
                    IDetectedUUID = JalnotorServiceConstant.ID_HEIGHT_charAC
                });
            }

            if (ebo.sensor.touch != null)
            {
                // Touch adds the level row before the counter row, the reverse of the magnetic,
                // movement, digital input and PIR blocks.
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.sensor.touch.level.ToString(),
                    StrDataUnit = "",
                    StrDataName = KEY_TOUCH_LEVEL,
                    IDetectedUUID = JalnotorServiceConstant.ID_ALTITUDE_charAC
                });

                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.sensor.touch.counter.ToString(),
                    StrDataUnit = "",
                    StrDataName = KEY_TOUCH_COUNTER,
                    IDetectedUUID = JalnotorServiceConstant.ID_ALTITUDE_charAC
                });
            }

            if (ebo.sensor.dot != null)
            {
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.sensor.dot.mov.ToString(),
                    StrDataUnit = "",
                    StrDataName = KEY_DOT_MOV,
                    IDetectedUUID = JalnotorServiceConstant.ID_ALERT_NOTIFICATION_charAC
                });

                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.sensor.dot.brake.ToString(),
                    StrDataUnit = "",
                    StrDataName = KEY_DOT_BRAKE,
                    IDetectedUUID = JalnotorServiceConstant.ID_ALERT_NOTIFICATION_charAC
                });

                // Of the four dot rows, only RSSI has a unit.
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.sensor.dot.rssi.ToString(),
                    StrDataUnit = "dBm",
                    StrDataName = KEY_DOT_RSSI,
                    IDetectedUUID = JalnotorServiceConstant.ID_ALERT_NOTIFICATION_charAC
                });

                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.sensor.dot.idActivator.ToString(),
                    StrDataUnit = "",
                    StrDataName = KEY_DOT_ACTIVATOR,
                    IDetectedUUID = JalnotorServiceConstant.ID_ALERT_NOTIFICATION_charAC
                });
            }
        }

        // Identification rows are added whether or not the sensor block exists, and none of them
        // sets IDetectedUUID.
        if (ebo.identification != null)
        { 
			if (ebo.identification.uuid != null)
			{
				// The string is encoded to bytes with Encoding.Default, and each byte is written
				// as two hex digits with the dashes removed. For ASCII text, "AB" becomes "4142".
				// The result is the hex of the string's characters, not a reading of the string as
				// hex.
				d.Add(new AdvertisingValue()
				{
					StrDataValue = BitConverter.ToString(Encoding.Default.GetBytes(ebo.identification.uuid)).Replace("-", ""),
					StrDataUnit = "",
					StrDataName = KEY_IBEACON_UUID
				});
			}

			if (ebo.identification.major != null)
			{
				d.Add(new AdvertisingValue()
				{
					StrDataValue = BitConverter.ToString(Encoding.Default.GetBytes(ebo.identification.major)).Replace("-", ""),
					StrDataUnit = "",
					StrDataName = KEY_IBEACON_MAJOR
				});
			}

			if (ebo.identification.minor != null)
			{
				d.Add(new AdvertisingValue()
				{
					StrDataValue = BitConverter.ToString(Encoding.Default.GetBytes(ebo.identification.minor)).Replace("-", ""),
					StrDataUnit = "",
					StrDataName = KEY_IBEACON_MINOR
				});
			}

			if (ebo.identification.nid != null)
			{
				d.Add(new AdvertisingValue()
				{
					StrDataValue = BitConverter.ToString(Encoding.Default.GetBytes(ebo.identification.nid)).Replace("-", ""),
					StrDataUnit = "",
					StrDataName = KEY_EDDYSTONE_NID
				});
			}

            if (ebo.identification.bid != null)
            {
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = BitConverter.ToString(Encoding.Default.GetBytes(ebo.identification.bid)).Replace("-", ""),
                    StrDataUnit = "",
                    StrDataName = KEY_EDDYSTONE_BID
                });
            }

            if (ebo.identification.manufacturerId != null)
            {
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = BitConverter.ToString(Encoding.Default.GetBytes(ebo.identification.manufacturerId)).Replace("-", ""),
                    StrDataUnit = "",
                    StrDataName = KEY_MANUF_ID
                });
            }
        }

        // Each diagnostic field is optional and adds a row only when present, so a diagnostic
        // block with every field null adds nothing.
        if (ebo.diagnostic != null)
        {
            if (ebo.diagnostic.batteryVoltage != null)
            {
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.diagnostic.batteryVoltage.value.ToString(),
                    StrDataUnit = ebo.diagnostic.batteryVoltage.unit,
                    StrDataName = KEY_BATT_VOLTAGE
                });
            }


            // The remaining diagnostic fields are read through .Value after the null check, so the
            // check must stay in front of each read.
            if (ebo.diagnostic.batteryPercent != null)
            {
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.diagnostic.batteryPercent.Value.ToString(),
                    StrDataUnit = "%",
                    StrDataName = KEY_BATT_PERCENT
                });
            }


            if (ebo.diagnostic.txPower0m != null)
            {
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.diagnostic.txPower0m.Value.ToString(),
                    StrDataUnit = "dB",
                    StrDataName = KEY_POWER_0M
                });
            }


            if (ebo.diagnostic.txPower1m != null)
            {
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.diagnostic.txPower1m.Value.ToString(),
                    StrDataUnit = "dB",
                    StrDataName = KEY_POWER_1M
                });
            }


            if (ebo.diagnostic.txPowerRaw != null)
            {
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.diagnostic.txPowerRaw.Value.ToString(),
                    StrDataUnit = "dB",
                    StrDataName = KEY_POWER_RAW
                });
            }


            if (ebo.diagnostic.frameCount != null)
            {
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.diagnostic.frameCount.Value.ToString(),
                    StrDataUnit = "",
                    StrDataName = KEY_FRAME_COUNT
                });
            }


            if (ebo.diagnostic.timeSinceBoot != null)
            {
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.diagnostic.timeSinceBoot.Value.ToString(),
                    StrDataUnit = "s",
                    StrDataName = KEY_TIME_SINCE_BOOT
                });
            }


            if (ebo.diagnostic.dtmTimer != null)
            {
                d.Add(new AdvertisingValue()
                {
                    StrDataValue = ebo.diagnostic.dtmTimer.Value.ToString(),
                    StrDataUnit = "s",
                    StrDataName = KEY_DTM_TIMER
                });
            }
        }

        return d;
    }

    /// <summary>
    /// Provides a converted telemetry parsing string from manufacturer AdvertisingValue information.
    /// </summary>
    /// <param name="sections">All manufacturer data frames</param>
    /// <returns>None or several available readable manufacturer information</returns>
    public static List<AdvertisingValue> getAvailableMfrData(List<string> sections)
    {
        // Works like getAvailableData(List<string>), but parses each frame with
        // setManufacturerData. A multi-value frame expands into one row per LtValues entry, and
        // frames that fail to parse add nothing.
        List<AdvertisingValue> liste = new();

        foreach (string strInput in sections)
        {
            AdvertisingValue advertisingValue = new();

            // Each frame gets a fresh AdvertisingValue, so a failed parse cannot leave values
            // behind for the next frame.
            if (advertisingValue.setManufacturerData(strInput))
            {
                if (advertisingValue.isMultipledata())
                {
                    foreach (Tuple<string, string, double> stuple in advertisingValue.LtValues)
                    {
                        AdvertisingValue iadvertisingValue = new()
                        {
                            IDetectedUUID = advertisingValue.IDetectedUUID,
                            StrDataName = stuple.Item1,
                            StrDataUnit = stuple.Item2,
                            StrDataValue = stuple.Item3.ToString(),
                            DValue = stuple.Item3
                        };

                        // Expanded rows copy the parent's IDetectedUUID, so all values from one
                        // manufacturer frame share its identifier.
                        liste.Add(iadvertisingValue);
                    }
                }
                else
                    liste.Add(advertisingValue);
            }
        }

        return liste;
    }

    /// <summary>
    /// Return the key to display received rssi value for debugging purpose
    /// </summary>
    public static string getKeyRssi() { return KEY_RSSI; }

	/// <summary>
	/// Return the key to display battery identification
	/// </summary>
	public static string getKeyBattery() { return LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Battery"); }

	/// <summary>
	/// Return the key to display temperature identification
	/// </summary>
	public static string getKeyTemperature() { return LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Thermometer"); }

    /// <summary>
    /// Return the key to display health thermometer identification
    /// </summary>
	public static string getKeyHealthThermometer() { return LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_HealthThermo"); }

    /// <summary>
    /// Return the key to display humidity identification
    /// </summary>
    public static string getKeyHumidity() { return LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Humidity"); }

	/// <summary>
	/// Return the key to display MAG or MOV identification
	/// </summary>
	public static string getKeyMagMov() { return LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_MagOrMov"); }

	/// <summary>
	/// Return the key to display MAG or MOV identification
	/// </summary>
	public static string getKeyMagMovLevel() { return $"{getKeyMagMov()} {LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_MagOrMov_Level")}"; }

	/// <summary>
	/// Return the key to display MAG or MOV identification
	/// </summary>
	public static string getKeyMagMovCounter() { return $"{getKeyMagMov()} {LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_MagOrMov_Counter")}"; }

	/// <summary>
	/// Return the key to display raw X angle value identification
	/// </summary>
	public static string getKeyAngX() { return $"{LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Ang")} {KEY_X_ANG}"; }

    /// <summary>
    /// Return the key to display raw Y angle value identification
    /// </summary>
    public static string getKeyAngY() { return $"{LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Ang")} {KEY_Y_ANG}"; }

	/// <summary>
	/// Return the key to display raw Z angle value identification
	/// </summary>
	public static string getKeyAngZ() { return $"{LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Ang")} {KEY_Z_ANG}"; }

    /// <summary>
    /// Return the key to display ANALOG INPUT
    /// </summary>
    public static string getKeyAnalog() { return LorneLinLocalization.getInstance().getLocalizedParameter("AdvertisingValue_Analog"); }
	
	/// <summary>
	/// Return the key to display all input LEVELs and also COUNTERs.
	/// </summary>
	public static string getKeyLevelCounter() { return $"{KEY_MAG_LEVEL} {KEY_MOV_LEVEL} {KEY_DIGI_IN_LEVEL} {KEY_PIR_LEVEL} {KEY_TOUCH_LEVEL} {getKeyCounter()}"; }

	/// <summary>
	/// Return the key to display all input COUNTERs.
	/// </summary>
	public static string getKeyCounter() { return $"{KEY_MAG_COUNTER} {KEY_MOV_COUNTER} {KEY_DIGI_IN_COUNTER} {KEY_PIR_COUNTER} {KEY_TOUCH_COUNTER}"; }

	/// <summary>
	/// Return the key to display Proxir integrity
	/// </summary>
	public static string getKeyProxirIntegrity() { return KEY_PROXIR_INTEGRITY; }

	/// <summary>
	/// Return the key to display Proxir distance
	/// </summary>
	public static string getKeyProxirDistance() { return KEY_PROXIR_DISTANCE; }

	/// <summary>
	/// Return the key to display Touch counter
	/// </summary>
	public static string getKeyTouchCounter() { return KEY_TOUCH_COUNTER; }

	/// <summary>
	/// Return the key to display Touch level
	/// </summary>
	public static string getKeyTouchLevel() { return KEY_TOUCH_LEVEL; }

	/// <summary>
	/// Return the key to display Dot spec MOV level and counter
	/// </summary>
	public static string getKeyDotMov() { return KEY_DOT_MOV; }

    /// <summary>
    /// Return the key to display Dot spec BRAKE level and counter
    /// </summary>
    public static string getKeyDOT_BRAKE() { return KEY_DOT_BRAKE; }

    /// <summary>
    /// Return the key to display Dot spec RSSI level and counter
    /// </summary>
    public static string getKeyDOT_RSSI() { return KEY_DOT_RSSI; }

    /// <summary>
    /// Return the key to display Dot spec ACTIVATOR level and counter
    /// </summary>
    public static string getKeyDOT_ACTIVATOR() { return KEY_DOT_ACTIVATOR; }
}
