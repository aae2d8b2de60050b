/*
 * Translates a sensor described by `SensorFormats` flags into either a JSON sensor key string or a
 * Telvovo integer format code. `getJsonSensorFromInteroperable` first picks a key table by
 * application group (Bluetooth, Synovio or LoRa), then returns the key of the first flag that
 * matches in a fixed priority order, and for Synovio it also weighs the version string.
 * `getTelvovoSensorFromInteroperable` walks a single priority chain that does not depend on the
 * application. Both mapping methods are static and keep no state, so they can be called without
 * `getInstance`.
 */
using ZalriTix.TorbeRa.Bluetooth;
using Formats = ZalriTix.TorbeRa.Telvovo.Identifiants.ID2s.Formats;
using ZalriTix.TorbeRa.Interoperability.Model;
using ZalriTix.TorbeRa.Synovio;

namespace ZalriTix.TorbeRa.Interoperability;

public class InteroperableSensorFactory
{
    /// <summary>
    /// Cached singleton; it stays null until the first call to `getInstance` and then holds the
    /// same object for later calls.
    /// </summary>
    private static InteroperableSensorFactory instance;

    /// <summary>
    /// Private so that `getInstance` is the only way to get an instance.
    /// </summary>
    private InteroperableSensorFactory()
    {
    }

    /// <summary>
    /// Retourne le singleton de la classe.
    /// </summary>
    /// <returns>Renvoi l'instance singleton de la classe| </returns>
    public static InteroperableSensorFactory getInstance()
    {
        // The instance is created lazily on the first call, and every later call returns that same
        // object.
        if (instance == null)
        {
            instance = new();
        }
        return instance;
    }

    /// <summary>
    /// Retourne la clef du capteur Json à partir du capteur interopérable.
    /// </summary>
    /// <param name="iSensor">Capteur interopérable.</param>
    /// <param name="techno">Application utilisée pour interpréter le capteur.</param>
    /// <param name="version">Version de l'application utilisée pour interpréter le capteur (version stackbrm au moment de la lecture)</param>
    /// <returns>Renvoi la clef du capteur Json</returns>
    public static string getJsonSensorFromInteroperable(int iSensor, ApplicationInfo techno, string version)
    {
        // The integer is turned into text and parsed back as a `SensorFormats` value; if parsing
        // fails, every branch is skipped and the method returns `string.Empty`.
        if (Enum.TryParse(iSensor.ToString(), out SensorFormats sensor))
        {
            // These four Bluetooth applications share one key table. Only the first matching flag
            // counts, so a value with several flags yields a single key, chosen by the order
            // below.
            if (techno.Equals(ApplicationInfo.bluetoothApp1) || techno.Equals(ApplicationInfo.bluetoothApp400S132) || techno.Equals(ApplicationInfo.bluetoothAppS132) || techno.Equals(ApplicationInfo.bluetoothApp2))
            {
                if (sensor.HasFlag(SensorFormats.Id))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_ID;
                }
                else if (sensor.HasFlag(SensorFormats.T | SensorFormats.RH))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_RHT;
                }
                else if (sensor.HasFlag(SensorFormats.T))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_T;
                }
                else if (sensor.HasFlag(SensorFormats.MAG))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MAG;
                }
                else if (sensor.HasFlag(SensorFormats.MOV))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MOV;
                }
                else if (sensor.HasFlag(SensorFormats.ANG))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_ANG;
                }
                else if (sensor.HasFlag(SensorFormats.iBeacon))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IBEACON;
                }
                else if (sensor.HasFlag(SensorFormats.Eddystone))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_EDDYSTONE;
                }
                else if (sensor.HasFlag(SensorFormats.DigiIn))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IN_DI;
                }
                else if (sensor.HasFlag(SensorFormats.DigiOut))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_OUT_DO;
                }
                else if (sensor.HasFlag(SensorFormats.AnalogIn))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IN_AN;
                }
                else if (sensor.HasFlag(SensorFormats.PIR))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_PIR;
                }
                else if (sensor.HasFlag(SensorFormats.TEN))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_T_EN;
                }
                else if (sensor.HasFlag(SensorFormats.TD))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_TD;
                }
                else if (sensor.HasFlag(SensorFormats.TProbe))
                {
                    return TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_T_PROBE;
                }
            }
            else if (techno.Equals(ApplicationInfo.synovioApp1) || techno.Equals(ApplicationInfo.synovioAppStack4) || techno.Equals(ApplicationInfo.synovioAppStack5) || techno.Equals(ApplicationInfo.synovioAppStack54))
            {
                // In the Synovio group, the `None` test picks one of three keys by version:
                // `KEY_VERSION_2_1_0` gives NO_SENSOR, `KEY_VERSION_2_0_0` gives NA, and any other
                // version gives ID.
                if (sensor.HasFlag(SensorFormats.None) && version.Equals(TagWleFactory.KEY_VERSION_2_1_0))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_NO_SENSOR;
                }
                else if (sensor.HasFlag(SensorFormats.None) && version.Equals(TagWleFactory.KEY_VERSION_2_0_0))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_NA;
                }
                else if (sensor.HasFlag(SensorFormats.None))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_ID;
                }
                else if (sensor.HasFlag(SensorFormats.T | SensorFormats.RH))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_RHT;
                }
                else if (sensor.HasFlag(SensorFormats.T))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_T;
                }
                else if (sensor.HasFlag(SensorFormats.MAG))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MAG;
                }
                else if (sensor.HasFlag(SensorFormats.MOV))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_MOV;
                }
                else if (sensor.HasFlag(SensorFormats.ANG))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_ANG;
                }
                else if (sensor.HasFlag(SensorFormats.DigiIn))
                {
                    // Both 2.x versions use the DI_200 key. For other versions this branch returns
                    // nothing and control falls to the separate `if` below, because the else-if
                    // chain is broken here.
                    if (version.Equals(TagWleFactory.KEY_VERSION_2_1_0) || version.Equals(TagWleFactory.KEY_VERSION_2_0_0))
                    {
                        return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_DI_200;
                    }
                }

                // This point is reached only when no earlier flag matched. A DigiIn sensor with,
                // say, `KEY_VERSION_2_0_0` has already returned DI_200 above, so here it gets the
                // IN_DI key; this also holds when DigiOut is set as well.
                if (sensor.HasFlag(SensorFormats.DigiIn))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IN_DI;
                }
                else if (sensor.HasFlag(SensorFormats.DigiOut))
                {
                    // DigiOut follows the same two-step pattern as DigiIn: the 2.x versions return
                    // DO_200 here, and other versions fall through to the OUT_DO test below.
                    if (version.Equals(TagWleFactory.KEY_VERSION_2_1_0) || version.Equals(TagWleFactory.KEY_VERSION_2_0_0))
                    {
                        return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_DO_200;
                    }
                }

                if (sensor.HasFlag(SensorFormats.DigiOut))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_OUT_DO;
                }
                else if (sensor.HasFlag(SensorFormats.AnalogIn))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_AI;
                }
                else if (sensor.HasFlag(SensorFormats.PIR))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_PIR;
                }
                else if (sensor.HasFlag(SensorFormats.TProbe))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_T_PROBE;
                }
                else if (sensor.HasFlag(SensorFormats.TOUCH))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_TOUCH;
                }
                else if (sensor.HasFlag(SensorFormats.AT))
                {
                    return TagWleFormatTranslate.STR_OFFICIAL_FIRM_KEY_AT;
                }
            }
            else if (techno.Equals(ApplicationInfo.loraApp1))
            {
                if (sensor.HasFlag(SensorFormats.T | SensorFormats.RH))
                {
                    return TorbeRa.Lora.TagLoraFormatTranslate.STR_OFFICIAL_FIRM_KEY_RHT;
                }
                else if (sensor.HasFlag(SensorFormats.T))
                {
                    return TorbeRa.Lora.TagLoraFormatTranslate.STR_OFFICIAL_FIRM_KEY_T;
                }
                else if (sensor.HasFlag(SensorFormats.MAG))
                {
                    return TorbeRa.Lora.TagLoraFormatTranslate.STR_OFFICIAL_FIRM_KEY_MAG;
                }
                else if (sensor.HasFlag(SensorFormats.MOV))
                {
                    return TorbeRa.Lora.TagLoraFormatTranslate.STR_OFFICIAL_FIRM_KEY_MOV;
                }
                else if (sensor.HasFlag(SensorFormats.ANG))
                {
                    return TorbeRa.Lora.TagLoraFormatTranslate.STR_OFFICIAL_FIRM_KEY_ANG;
                }
                else if (sensor.HasFlag(SensorFormats.LUX))
                {
                    return TorbeRa.Lora.TagLoraFormatTranslate.STR_OFFICIAL_FIRM_KEY_LUX;
                }
                else if (sensor.HasFlag(SensorFormats.GPS))
                {
                    return TorbeRa.Lora.TagLoraFormatTranslate.STR_OFFICIAL_FIRM_KEY_GPS;
                }
            }
        }

        // Reached when the parse fails, when the application is in none of the three groups, or
        // when no flag in the chosen table matches. In these cases callers receive an empty
        // string, not null.
        return string.Empty;
    }

    /// <summary>
    /// Retourne la clef du capteur Telvovo à partir du capteur interopérable.
    /// </summary>
    /// <param name="sensor">Capteur interopérable</param>
    /// <param name="techno">Application utilisée pour interpréter le capteur.</param>
    /// <param name="version">Version de l'application utilisée pour interpréter le capteur (version Synovio, Bluetooth Télétransmission, etc...)</param>
    /// <returns>Renvoi la clef du capteur Telvovo</returns>
    public static int getTelvovoSensorFromInteroperable(SensorFormats sensor, ApplicationInfo techno, string version)
    {
        // The Telvovo mapping uses one chain for every application and version: `None` is tested
        // first, then `Id`, then the same priority order as the JSON mapping, ending with TOUCH,
        // PROXIR and DOT.
        if (sensor.HasFlag(SensorFormats.None))
        {
            return Formats.FORMAT_NONE;
        }
        else if (sensor.HasFlag(SensorFormats.Id))
        {
            return Formats.FORMAT_ID;
        }
        else if (sensor.HasFlag(SensorFormats.T | SensorFormats.RH))
        {
            return Formats.FORMAT_RHT;
        }
        else if (sensor.HasFlag(SensorFormats.T))
        {
            return Formats.FORMAT_T;
        }
        else if (sensor.HasFlag(SensorFormats.MAG))
        {
            return Formats.FORMAT_MAG;
        }
        else if (sensor.HasFlag(SensorFormats.MOV))
        {
            return Formats.FORMAT_MOV;
        }
        else if (sensor.HasFlag(SensorFormats.ANG))
        {
            return Formats.FORMAT_ANG;
        }
        else if (sensor.HasFlag(SensorFormats.iBeacon))
        {
            return Formats.FORMAT_IBEACON;
        }
        else if (sensor.HasFlag(SensorFormats.Eddystone))
        {
            return Formats.FORMAT_EDDYSTONE;
        }
        else if (sensor.HasFlag(SensorFormats.DigiIn))
        {
            return Formats.FORMAT_DIGI_IN;
        }
        else if (sensor.HasFlag(SensorFormats.DigiOut))
        {
            return Formats.FORMAT_DIGI_OUT;
        }
        else if (sensor.HasFlag(SensorFormats.AnalogIn))
        {
            return Formats.FORMAT_ANALOG_IN;
        }
        else if (sensor.HasFlag(SensorFormats.PIR))
        {
            return Formats.FORMAT_PIR;
        }
        else if (sensor.HasFlag(SensorFormats.TEN))
        {
            return Formats.FORMAT_T_EN;
        }
        else if (sensor.HasFlag(SensorFormats.TD))
        {
            return Formats.FORMAT_TD;
        }
        else if (sensor.HasFlag(SensorFormats.TProbe))
        {
            return Formats.FORMAT_TF_EN;
        }
        else if (sensor.HasFlag(SensorFormats.TOUCH))
        {
            return Formats.FORMAT_TOUCH;
        }
        else if (sensor.HasFlag(SensorFormats.PROXIR))
        {
            return Formats.FORMAT_PROXIR;
        }
        else if (sensor.HasFlag(SensorFormats.DOT))
        {
            return Formats.FORMAT_DOT;
        }

        // When no flag matches, the method returns `FORMAT_NONE`, the same code the first branch
        // returns.
        return Formats.FORMAT_NONE;
    }
}
