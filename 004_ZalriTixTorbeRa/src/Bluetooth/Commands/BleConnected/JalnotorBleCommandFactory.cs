/*
 * Builds the lists of BLE commands that a tag offers for a given firmware version string, and
 * prepares them for display as buttons. getCommands picks a base set by testing the version text
 * against fixed version strings and TagBleFactory short versions, then appends extra groups for
 * newer version prefixes. getCommandsPerFamilly passes that list through updateForCommandButtons,
 * which sets a pictogram and two text keys on each command based on its command value, and then
 * groups the commands by family key. getBleCommand searches one version's list and
 * getExistingCommand searches every version from getAllowedVersions. Both search fresh lists from
 * getCommands that have not been through updateForCommandButtons.
 */
using System;
using System.Collections.Generic;

using JalnotorSoftwareCommon.Icons;
using JalnotorSoftwareCommon.Model.Users;

namespace ZalriTix.TorbeRa.Bluetooth.Commands.BleConnected
{
    /// <summary>
    /// Callers reach the one shared instance through getInstance. Every list it hands out is built
    /// from new command objects on each call, so changing a returned command does not change what a
    /// later call returns.
    /// </summary>
    public class JalnotorBleCommandFactory
    {
        /// <summary>
        /// Firmware version strings. getCommands tests the first seven with Contains, not Equals,
        /// so a target such as "v2.1.0-b" still matches KEY_FIRM_210.
        /// </summary>
        public static readonly string KEY_FIRM_100 = "1.0.0";
        public static readonly string KEY_FIRM_200 = "2.0.0";
        public static readonly string KEY_FIRM_210 = "2.1.0";
        public static readonly string KEY_FIRM_211 = "2.1.1";
        public static readonly string KEY_FIRM_212 = "2.1.2";
        public static readonly string KEY_FIRM_220 = "2.2.0";
        public static readonly string KEY_FIRM_230 = "2.3.0";
        public static readonly string KEY_FIRM_300 = "3.0.0";
        public static readonly string KEY_FIRM_301 = "3.0.1";

        /// <summary>
        /// Family keys stored in each command's StrTargetFamilly. getCommandsPerFamilly uses them
        /// as dictionary keys. KEY_OTAP commands are added only for the TagBleFactory version
        /// prefixes.
        /// </summary>
        public static readonly string KEY_COMMANDS = "COMMANDS";
        public static readonly string KEY_DATA_LOGGER_CLASSIC = "DL_CLASSIC";
        public static readonly string KEY_DATA_LOGGER_EN12830 = "DL_EN12830";
        public static readonly string KEY_DIAGS = "DIAGS";
        public static readonly string KEY_OTAP = "OTAP";

        private Dictionary<string, string> m_dictionnaryTranslatedButtonKeys = new Dictionary<string, string>();

        /// <summary>
        /// The private constructor means getInstance is the only way to get an object of this
        /// class.
        /// </summary>
        private JalnotorBleCommandFactory() { }

        /// <summary>
        /// Stays null until the first getInstance call creates the instance.
        /// </summary>
        private static JalnotorBleCommandFactory instance = null;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static JalnotorBleCommandFactory getInstance()
        {
            // The null test runs on every call, but only the first call that sees null constructs
            // the object.
            if (instance == null) { instance = new JalnotorBleCommandFactory(); }
            return instance;
        }

        /// <summary>
        /// Returns a new list of 12 version keys on each call: seven local firmware strings
        /// followed by five TagBleFactory version keys. getExistingCommand walks this order and
        /// returns the first match, so an entry placed earlier wins when several versions define
        /// the same command value.
        /// </summary>
        public List<string> getAllowedVersions()
        {
            // A new list is built every time, so a caller that adds to or removes from the result
            // does not change what later calls return.
            return new List<string>() { KEY_FIRM_100,
                                        KEY_FIRM_200,
                                        KEY_FIRM_210,
                                        KEY_FIRM_211,
                                        KEY_FIRM_212,
                                        KEY_FIRM_220,
                                        KEY_FIRM_230,
                                        TagBleFactory.KEY_VERSION_3_0_0,
                                        TagBleFactory.KEY_VERSION_4_0_0,
                                        TagBleFactory.KEY_VERSION_4_1_0,
                                        TagBleFactory.KEY_VERSION_4_2_0,
                                        TagBleFactory.KEY_VERSION_4_3_0,
                                      };
        }

        /// <summary>
        /// Returns the commands for targetVersion grouped by family key, each command already given
        /// its pictogram and text keys. For example, a version whose base set is the "2.0.0" branch
        /// gives COMMANDS with 8 entries, DL_CLASSIC with 2 and DIAGS with 6, plus anything the
        /// later prefix blocks in getCommands add. A null targetVersion throws from getCommands
        /// before any grouping happens.
        /// </summary>
        public Dictionary<string, List<JalnotorBleCommand>> getCommandsPerFamilly(string targetVersion)
        {
            // A new dictionary is built on each call, so the result shares no lists with earlier
            // calls.
            Dictionary<string, List<JalnotorBleCommand>> m_dicoCmdFamily = new Dictionary<string, List<JalnotorBleCommand>>();

            // Pour chaque commande, je dois connaitre sa famille pour l'ajouter au bon endroit.
            List<JalnotorBleCommand> cmds = getCommands(targetVersion);
            // updateForCommandButtons changes the commands in place and returns the same list, so
            // assigning the result here makes no difference.
            cmds = updateForCommandButtons(cmds);

            // Commands keep the order in which getCommands added them inside each family list,
            // which is the order the buttons of one family are listed in.
            foreach (JalnotorBleCommand bleCmd in cmds)
            {
                // The first command seen for a family creates that family's list. Later commands
                // of the same family are appended to it, so no family key is added twice.
                if (m_dicoCmdFamily.ContainsKey(bleCmd.StrTargetFamilly))
                {
                    m_dicoCmdFamily[bleCmd.StrTargetFamilly].Add(bleCmd);
                }
                else
                {
                    // A new empty list is created for the family, and the command is added on the
                    // next line so the first member is not lost.
                    m_dicoCmdFamily.Add(bleCmd.StrTargetFamilly, new List<JalnotorBleCommand>());
                    m_dicoCmdFamily[bleCmd.StrTargetFamilly].Add(bleCmd);
                }
            }

            // Families with no commands never get a key. A version that yields no commands at all
            // would return an empty dictionary.
            return m_dicoCmdFamily;
        }

        /// <summary>
        ///  Method used to get the command according to the tag version and the current command 
        /// </summary>
        /// <param name="version">Version of the tag measlink. Use method TagBleFactory.getInstance().getVersion() to get it</param>
        /// <param name="strCommand">Command recevived</param>
        /// <returns></returns>
        public JalnotorBleCommand getBleCommand(string version, string strCommand)
        {
            // Stays null when no command matches, and that null is what the caller receives.
            JalnotorBleCommand cmd = null;
            // getCommands returns fresh commands that have not been through
            // updateForCommandButtons, so the StrAssociatedComment being compared is the value the
            // constructor set. The comparison is a case-sensitive ordinal Equals, and a command
            // whose StrAssociatedComment is null would throw here.
            foreach (JalnotorBleCommand bleCmd in getCommands(version))
            {
                // si la commande est celle ci
                if (bleCmd.StrAssociatedComment.Equals(strCommand))
                {
                    // The first match in the order getCommands built the list is the one returned.
                    cmd = bleCmd;
                    // Stops at the first match, so a later command with the same comment is never
                    // returned.
                    break;
                }
            }

            // Returns null for an unknown strCommand or for a version whose list has no match.
            return cmd;
        }

        /// <summary>
        /// Changes each command in the given list in place, setting Picto, StrAssociatedComment and
        /// StrAssociatedExplanation according to StrCommandValue, and returns the same list object.
        /// Only the first matching branch applies. Commands with no branch, such as the three added
        /// only for the 4.3.0 prefix, keep the values their constructor gave them.
        /// </summary>
        public List<JalnotorBleCommand> updateForCommandButtons(List<JalnotorBleCommand> commands)
        {
            // On attribut des variables qui rendent la commande plus parlantes
            // L'utilisateur va voir des boutons avec un picto associé comenté
            foreach (JalnotorBleCommand bleCmd in commands)
            {
                // The try sits inside the loop, so an exception for one command, such as a null
                // StrCommandValue making Equals throw, skips only that command and the rest are
                // still processed.
                try
                {
                    // The UART reboot value and the string reboot value (next branch) get the same
                    // pictogram and keys. The base sets of the "2.0.0" branch and of the later
                    // firmware branch therefore show the same reboot button.
                    if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_REBOOT_UART_CMD))
                    {
                        bleCmd.Picto = SegeoPictogram.DisableUpdates;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnReboot_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnReboot_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TAG_REBOOT_STR))
                    {
                        // Uses the same keys as the UART reboot branch above, so both reboot
                        // variants look the same to the user.
                        bleCmd.Picto = SegeoPictogram.DisableUpdates;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnReboot_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnReboot_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_RAZ_COUNT_UART_CMD))
                    {
                        // The counter reset command appears in both the "2.0.0" base set and the
                        // later firmware base set, and this single branch serves both.
                        bleCmd.Picto = SegeoPictogram.ResetDevice;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnRazCount_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnRazCount_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TOR_ON_UART_CMD))
                    {
                        // The ON and OFF variants use a pictogram and its mirrored form, so the
                        // pair looks like a matching set of buttons.
                        bleCmd.Picto = SegeoPictogram.ChromeBackContrast;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnTorOn_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnTorOn_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TOR_OFF_UART_CMD))
                    {
                        bleCmd.Picto = SegeoPictogram.ChromeBackContrastMirrored;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnTorOff_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnTorOff_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TOR_ON_UART_STR))
                    {
                        // The string form of TOR on from the later firmware set gets the same keys
                        // and pictogram as the UART form used by "2.0.0".
                        bleCmd.Picto = SegeoPictogram.ChromeBackContrast;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnTorOn_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnTorOn_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TOR_OFF_UART_STR))
                    {
                        // Mirrors the string TOR on branch, as the UART OFF branch mirrors the
                        // UART ON branch.
                        bleCmd.Picto = SegeoPictogram.ChromeBackContrastMirrored;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnTorOff_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnTorOff_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_BUZZED_OFF))
                    {
                        // The buzzer and LED pairs exist in every base set of getCommands, so
                        // these four branches apply to every version.
                        bleCmd.Picto = SegeoPictogram.Mute;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnBuzzerMute_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnBuzzerMute_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_BUZZED_ON))
                    {
                        bleCmd.Picto = SegeoPictogram.Volume;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnBuzzer_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnBuzzer_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_LED_OFF))
                    {
                        bleCmd.Picto = SegeoPictogram.RingerSilent;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnLED_Off_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnLED_Off_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_LED_ON))
                    {
                        bleCmd.Picto = SegeoPictogram.LEDLight;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnLED_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnLED_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.NFC_DISABLE_TAG_STR))
                    {
                        // The disable-tag and release commands are added only in the later
                        // firmware base set.
                        bleCmd.Picto = SegeoPictogram.PowerButton;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnTagDisable_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnTagDisable_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_NFC_RELASE_PWD_STR))
                    {
                        bleCmd.Picto = SegeoPictogram.Unlock;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnTagUnlock_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnTagUnlock_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_DATA_LOGGER_GET))
                    {
                        // Three different command values share these "Connected" keys and the Down
                        // pictogram: the classic logger get, READ_DATA_STR and the UART log
                        // string. In each version they show as the same button.
                        bleCmd.Picto = SegeoPictogram.Down;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnConnected_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnConnected_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.READ_DATA_STR))
                    {
                        // READ_DATA_STR belongs to the EN12830 family but uses the same keys as
                        // the classic logger download.
                        bleCmd.Picto = SegeoPictogram.Down;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnConnected_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnConnected_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_LOG_UART_STR))
                    {
                        // The UART log string is the later firmware version's counterpart of
                        // COMMAND_DATA_LOGGER_GET and shows the same button.
                        bleCmd.Picto = SegeoPictogram.Down;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnConnected_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnConnected_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_RST_LOG_UART_STR))
                    {
                        // The clear-logger keys are shared by the UART reset string here and the
                        // classic logger reset in the next branch.
                        bleCmd.Picto = SegeoPictogram.Delete;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnClearDataLogger_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnClearDataLogger_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_DATA_LOGGER_RESET))
                    {
                        // Used by the "2.0.0" base set and by the fallback base set, which both
                        // add COMMAND_DATA_LOGGER_RESET.
                        bleCmd.Picto = SegeoPictogram.Delete;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnClearDataLogger_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnClearDataLogger_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_HW_ID_CMD))
                    {
                        // The five diagnostic branches here and below cover the DIAGS family that
                        // the first two base sets in getCommands add.
                        bleCmd.Picto = SegeoPictogram.ProvisioningPackage;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnDiagHardVersion_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnDiagHardVersion_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_FW_ID_CMD))
                    {
                        bleCmd.Picto = SegeoPictogram.ThisPC;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnDiagFrimware_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnDiagFrimware_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_HW_CMD))
                    {
                        bleCmd.Picto = SegeoPictogram.SmartcardVirtual;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnDiagHardware_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnDiagHardware_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_FORMATS_CMD))
                    {
                        bleCmd.Picto = SegeoPictogram.Processing;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnDiagFormat_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnDiagFormat_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_SERIAL_CMD))
                    {
                        bleCmd.Picto = SegeoPictogram.PlayerSettings;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnDiagSerial_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnDiagSerial_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_VOLTAGE_CMD))
                    {
                        // The CMD form of voltage is added in the "2.0.0" set and the STR form in
                        // the later firmware set. Both map to Battery4 with the same keys.
                        bleCmd.Picto = SegeoPictogram.Battery4;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnDiagVoltage_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnDiagVoltage_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.COMMAND_VOLTAGE_STR))
                    {
                        // Same result as the voltage CMD branch above, for the string form.
                        bleCmd.Picto = SegeoPictogram.Battery4;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnDiagVoltage_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnDiagVoltage_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.READ_CALIB_COEF_STR))
                    {
                        // The calibration branches match only commands from the later firmware
                        // base set, where they are filed under KEY_DATA_LOGGER_EN12830.
                        bleCmd.Picto = SegeoPictogram.AreaChart;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnReadCalibration_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnReadCalibration_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.SET_CALIB_COEF_STR))
                    {
                        // The three-coefficient set gets its own keys, different from the
                        // single-coefficient A, B and C branches below.
                        bleCmd.Picto = SegeoPictogram.Egaliseur;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnSetCalibration3Coeff_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnSetCalibration3Coeff_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.SET_CALIB_COEF_A_STR))
                    {
                        // Coefficients A and B use letter pictograms, while coefficient C uses
                        // PageLeft.
                        bleCmd.Picto = SegeoPictogram.ButtonA;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnSetCalibrationA_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnSetCalibrationA_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.SET_CALIB_COEF_B_STR))
                    {
                        bleCmd.Picto = SegeoPictogram.ButtonB;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnSetCalibrationB_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnSetCalibrationB_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.SET_CALIB_COEF_C_STR))
                    {
                        bleCmd.Picto = SegeoPictogram.PageLeft;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnSetCalibrationC_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnSetCalibrationC_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.DATALOGGER_START_STR))
                    {
                        // The start and stop logger commands share the EN12830 family with
                        // READ_DATA_STR.
                        bleCmd.Picto = SegeoPictogram.PlayBadge12;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnStartDatalogger_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnStartDatalogger_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.DATALOGGER_STOP_STR))
                    {
                        bleCmd.Picto = SegeoPictogram.ChromeMaximize;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnStopDatalogger_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnStopDatalogger_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.READ_START_DATE_STR))
                    {
                        bleCmd.Picto = SegeoPictogram.DateTime;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnReadStartDate_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnReadStartDate_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.SET_CALIB_EN_STR))
                    {
                        // Enabling calibration and reading its state have separate keys. The read
                        // uses the "ReadState" keys rather than a calibration-named pair.
                        bleCmd.Picto = SegeoPictogram.OpenPaneMirrored;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnSetCalibrationEnable_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnSetCalibrationEnable_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.READ_CALIB_EN_STR))
                    {
                        bleCmd.Picto = SegeoPictogram.ClosePaneMirrored;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnReadState_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnReadState_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.READ_REPORT_VAL_STR))
                    {
                        // The two report reads differ only in pictogram and in keys, with "Cal"
                        // for values and "Res" for results.
                        bleCmd.Picto = SegeoPictogram.ObjetReportDocument;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnReadReportCal_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnReadReportCal_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.READ_REPORT_RES_STR))
                    {
                        bleCmd.Picto = SegeoPictogram.Printer3D;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnReadReportRes_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnReadReportRes_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.START_LED_ALARM))
                    {
                        // The four alarm branches match only commands added by the 4.2.0 and 4.3.0
                        // prefix block in getCommands.
                        bleCmd.Picto = SegeoPictogram.Brightness;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnStartLedAlarm_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnStartLedAlarm_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.STOP_LED_ALARM))
                    {
                        bleCmd.Picto = SegeoPictogram.QuietHours;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnStopLedAlarm_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnStopLedAlarm_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.GET_ALARM_TIME_LEFT))
                    {
                        bleCmd.Picto = SegeoPictogram.Light;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnGetAlarmTimeLeft_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnGetAlarmTimeLeft_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.GET_ALARM_TOTAL_TIME))
                    {
                        bleCmd.Picto = SegeoPictogram.CalendarSolid;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnGetAlarmTotalTime_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnGetAlarmTotalTime_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.TAG_DFU_VERSION))
                    {
                        // The three DFU branches apply to the KEY_OTAP commands added for the
                        // TagBleFactory version prefixes.
                        bleCmd.Picto = SegeoPictogram.Puzzle;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnDfuVersion_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnDfuVersion_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.TAG_DFU_MODE_ON))
                    {
                        bleCmd.Picto = SegeoPictogram.NewWindow;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnDfuModeOn_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnDfuModeOn_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.TAG_DFU_CODE_SIZE))
                    {
                        bleCmd.Picto = SegeoPictogram.Code;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnDfuCodeSize_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnDfuCodeSize_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.LOG_SET_CURR_DATE))
                    {
                        // This branch and the next three cover the block that getCommands adds for
                        // the 4.0.0 to 4.3.0 prefixes.
                        bleCmd.Picto = SegeoPictogram.Calendar;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnLogSetCurrDate_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnLogSetCurrDate_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.LOG_SP_DL))
                    {
                        bleCmd.Picto = SegeoPictogram.Download;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnLogSpDl_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnLogSpDl_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.LOG_SP_DL_DATE))
                    {
                        bleCmd.Picto = SegeoPictogram.ResizeTouchLarger;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnLogSpDlDate_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnLogSpDlDate_TooltipSubTitle";
                    }
                    else if (bleCmd.StrCommandValue.Equals(JalnotorBleAvailableCommand.READ_SP_DATA))
                    {
                        // READ_SP_DATA uses the same Download pictogram as LOG_SP_DL but has its
                        // own text keys, so the two buttons differ only by their text.
                        bleCmd.Picto = SegeoPictogram.Download;
                        bleCmd.StrAssociatedComment = "ViewTagInformations_btnReadSpData_TooltipTitle";
                        bleCmd.StrAssociatedExplanation = "ViewTagInformations_btnReadSpData_TooltipSubTitle";
                    }
                }
                catch (Exception ex)
                {
                    // The exception is caught so the loop can move on to the next command. The
                    // current command keeps whatever fields were set before the failure.
                    string err = ex.Message;
                }
            }

            // Returns the list it was given, now changed in place.
            return commands;
        }

        /// <summary>
        /// Searches the command lists of every version from getAllowedVersions, in that order, for
        /// a command whose StrCommandValue equals strCommand. It returns the first match or null.
        /// The returned command has not been through updateForCommandButtons, and a null strCommand
        /// throws on the first comparison.
        /// </summary>
        public JalnotorBleCommand getExistingCommand(string strCommand)
        {
            List<JalnotorBleCommand> lstBleCmd = new List<JalnotorBleCommand>();
            Dictionary<string, JalnotorBleCommand> existingCmds = new Dictionary<string, JalnotorBleCommand>();

            // On regarde dans toutes les versions des manager
            foreach (string version in getAllowedVersions())
            {
                lstBleCmd.Clear();

                // getCommands builds a new list for each version, so this search creates objects
                // on every call.
                foreach (JalnotorBleCommand bleCmd in getCommands(version))
                {
                    // Case-sensitive ordinal comparison against the raw command value, not against
                    // the display keys.
                    if(strCommand.Equals(bleCmd.StrCommandValue))
                    {
                        // Returns as soon as a match is found, so later versions are not searched
                        // and the version order decides which command object is returned.
                        return bleCmd;
                    }
                }
            }
            // Reached only when no allowed version defines strCommand.
            return null;
        }
        public List<JalnotorBleCommand> getExistingCommands(string strCommand)
        {
            List<JalnotorBleCommand> lstBleCmd = new List<JalnotorBleCommand>();
            Dictionary<string, JalnotorBleCommand> existingCmds = new Dictionary<string, JalnotorBleCommand>();

            return lstBleCmd;
        }

        /// <summary>
        /// Builds a new command list for targetVersion. Exactly one of three base sets is chosen
        /// first, and the tests are checked in order. A string containing "2.0.0" takes the first
        /// set even if it also fits the second, and anything matching neither takes the fallback.
        /// After that, four independent prefix blocks may each append more commands. A null
        /// targetVersion throws on the first Contains.
        /// </summary>
        public List<JalnotorBleCommand> getCommands(string targetVersion)
        {
            // A new list on every call. Callers such as updateForCommandButtons change these
            // objects without affecting other callers.
            List<JalnotorBleCommand> cmds = new List<JalnotorBleCommand>();

            // Substring test. Because it comes first, a target such as "2.0.0" never reaches the
            // later firmware branch below.
            if (targetVersion.Contains(KEY_FIRM_200))
            {
                // In the first two base sets, the ON forms of LED, buzzer and TOR pass true as the
                // last flag while their OFF forms pass false. In the fallback set all of them pass
                // false.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_LED_ON, KEY_COMMANDS, false, false, true));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_LED_OFF, KEY_COMMANDS, false, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_BUZZED_ON, KEY_COMMANDS, false, false, true));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_BUZZED_OFF, KEY_COMMANDS, false, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TOR_ON_UART_CMD, KEY_COMMANDS, false, false, true));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TOR_OFF_UART_CMD, KEY_COMMANDS, false, false, false));
                // Some entries pass EnuUserType.NONE as a sixth argument and others use the
                // five-argument constructor. The counter reset and reboot here take the
                // six-argument form.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_RAZ_COUNT_UART_CMD, KEY_COMMANDS, false, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_REBOOT_UART_CMD, KEY_COMMANDS, false, false, false, EnuUserType.NONE));
                // The classic logger get and reset sit in the DL_CLASSIC family. The later
                // firmware set uses the UART log strings in that family instead.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_DATA_LOGGER_GET, KEY_DATA_LOGGER_CLASSIC, false, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_DATA_LOGGER_RESET, KEY_DATA_LOGGER_CLASSIC, false, false, false));
                // The six diagnostic commands fill KEY_DIAGS. Together with the 8 COMMANDS and 2
                // DL_CLASSIC entries, this branch totals 16 before any prefix block is added.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_HW_CMD, KEY_DIAGS, false, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_FORMATS_CMD, KEY_DIAGS, false, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_SERIAL_CMD, KEY_DIAGS, false, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_HW_ID_CMD, KEY_DIAGS, false, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_FW_ID_CMD, KEY_DIAGS, false, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_VOLTAGE_CMD, KEY_DIAGS, false, false, false, EnuUserType.NONE));
            }
            else if (targetVersion.Contains(KEY_FIRM_210) ||
                     targetVersion.Contains(KEY_FIRM_211) ||
                     targetVersion.Contains(KEY_FIRM_212) ||
                     targetVersion.Contains(KEY_FIRM_220) ||
                     targetVersion.Contains(KEY_FIRM_230) ||
                     targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_3_0_0)) ||
                     targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_0_0)) ||
                     targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_1_0)) ||
                     targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_2_0)) ||
                     targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_3_0)))
            {
                // Second base set, used for the later firmware strings and for the five
                // TagBleFactory short-version prefixes. It adds 31 commands: 10 COMMANDS, 2
                // DL_CLASSIC, 13 DL_EN12830 and 6 DIAGS.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_LED_ON, KEY_COMMANDS, false, false, true));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_LED_OFF, KEY_COMMANDS, false, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_BUZZED_ON, KEY_COMMANDS, false, false, true));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_BUZZED_OFF, KEY_COMMANDS, false, false, false));
                // TOR on and off use the string forms here, not the UART CMD forms of the "2.0.0"
                // set. updateForCommandButtons maps both forms to the same buttons.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TOR_ON_UART_STR, KEY_COMMANDS, false, false, true));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TOR_OFF_UART_STR, KEY_COMMANDS, false, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_RAZ_COUNT_UART_CMD, KEY_COMMANDS, false, false, false, EnuUserType.NONE));
                // The string reboot replaces the UART reboot of the first set and passes true as
                // its first flag.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TAG_REBOOT_STR, KEY_COMMANDS, true, false, false, EnuUserType.NONE));
                // The release command is the only entry in getCommands that passes true as the
                // second flag.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_NFC_RELASE_PWD_STR, KEY_COMMANDS, false, true, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.NFC_DISABLE_TAG_STR, KEY_COMMANDS, true, false, false, EnuUserType.NONE));
                
                // Log read and reset for this set use the UART strings, filed under
                // KEY_DATA_LOGGER_CLASSIC.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_LOG_UART_STR, KEY_DATA_LOGGER_CLASSIC, false, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_RST_LOG_UART_STR, KEY_DATA_LOGGER_CLASSIC, false, false, false));
               
                // The five calibration coefficient commands all go to KEY_DATA_LOGGER_EN12830 with
                // the first flag true. The four set commands also pass true as the last flag.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.READ_CALIB_COEF_STR, KEY_DATA_LOGGER_EN12830, true, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.SET_CALIB_COEF_STR, KEY_DATA_LOGGER_EN12830, true, false, true, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.SET_CALIB_COEF_A_STR, KEY_DATA_LOGGER_EN12830, true, false, true, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.SET_CALIB_COEF_B_STR, KEY_DATA_LOGGER_EN12830, true, false, true, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.SET_CALIB_COEF_C_STR, KEY_DATA_LOGGER_EN12830, true, false, true, EnuUserType.NONE));

                // Logger start passes true as the last flag, while the data read and the stop pass
                // false.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.DATALOGGER_START_STR, KEY_DATA_LOGGER_EN12830, true, false, true));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.READ_DATA_STR, KEY_DATA_LOGGER_EN12830, true, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.DATALOGGER_STOP_STR, KEY_DATA_LOGGER_EN12830, true, false, false));

                // This entry and the four below complete the 13 EN12830 commands of this base set.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.READ_START_DATE_STR, KEY_DATA_LOGGER_EN12830, true, false, false, EnuUserType.NONE));

                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.SET_CALIB_EN_STR, KEY_DATA_LOGGER_EN12830, true, false, true, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.READ_CALIB_EN_STR, KEY_DATA_LOGGER_EN12830, true, false, false, EnuUserType.NONE));

                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.READ_REPORT_VAL_STR, KEY_DATA_LOGGER_EN12830, true, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.READ_REPORT_RES_STR, KEY_DATA_LOGGER_EN12830, true, false, false, EnuUserType.NONE));

                // Same diagnostic set as the "2.0.0" branch, except that voltage uses the string
                // form on the last line.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_HW_CMD, KEY_DIAGS, false, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_FORMATS_CMD, KEY_DIAGS, false, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_SERIAL_CMD, KEY_DIAGS, false, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_HW_ID_CMD, KEY_DIAGS, false, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_TAG_DIAG_FW_ID_CMD, KEY_DIAGS, false, false, false, EnuUserType.NONE));
                // The string voltage form here, paired with the CMD form in the first set, lets
                // updateForCommandButtons give both the same button.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_VOLTAGE_STR, KEY_DIAGS, false, false, false, EnuUserType.NONE));
            }
            else
            {
                // Fallback for any version that matches neither earlier test. It contains only six
                // commands: two classic logger commands first, then the LED and buzzer pairs.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_DATA_LOGGER_GET, KEY_DATA_LOGGER_CLASSIC, false, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_DATA_LOGGER_RESET, KEY_DATA_LOGGER_CLASSIC, false, false, false));
                // Unlike the first two sets, the LED and buzzer ON entries here pass false as the
                // last flag.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_LED_ON, KEY_COMMANDS, false, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_LED_OFF, KEY_COMMANDS, false, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_BUZZED_ON, KEY_COMMANDS, false, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.COMMAND_BUZZED_OFF, KEY_COMMANDS, false, false, false));
            }


            // The prefix blocks are separate ifs, not else-ifs, so one version can collect several
            // of them. A 4.3.0-prefixed version passes all four.
            if (targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_3_0_0)) ||
                targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_0_0)) ||
                targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_1_0)) ||
                targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_2_0)) ||
                targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_3_0)))
            {
                // Three OTAP commands for any of the five TagBleFactory prefixes, each with the
                // first flag true and EnuUserType.NONE.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.TAG_DFU_CODE_SIZE, KEY_OTAP, true, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.TAG_DFU_MODE_ON, KEY_OTAP, true, false, false, EnuUserType.NONE));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.TAG_DFU_VERSION, KEY_OTAP, true, false, false, EnuUserType.NONE));
            }

            // The alarm commands are added only for the 4.2.0 and 4.3.0 prefixes and are filed
            // under KEY_COMMANDS next to the base buttons.
            if (targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_2_0)) ||
                targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_3_0)))
            {
                // Only the alarm start passes true as the last flag. The time-total read is the
                // only one of the four with EnuUserType.NONE.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.START_LED_ALARM, KEY_COMMANDS, false, false, true));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.STOP_LED_ALARM, KEY_COMMANDS, false, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.GET_ALARM_TIME_LEFT, KEY_COMMANDS, false, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.GET_ALARM_TOTAL_TIME, KEY_COMMANDS, false, false, false, EnuUserType.NONE));
            }

            // Extra logging commands for the 4.0.0 to 4.3.0 prefixes. The 3.0.0 prefix gets OTAP
            // but not this block.
            if (targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_0_0)) ||
                targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_1_0)) ||
                targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_2_0)) ||
                targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_3_0)))
            {
                // Three of these go to the classic family and all pass true as the last flag.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.LOG_SET_CURR_DATE, KEY_DATA_LOGGER_CLASSIC, false, false, true));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.LOG_SP_DL, KEY_DATA_LOGGER_CLASSIC, false, false, true));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.LOG_SP_DL_DATE, KEY_DATA_LOGGER_CLASSIC, false, false, true));
                // READ_SP_DATA is filed under EN12830, not classic, and passes true for both its
                // first and last flags.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.READ_SP_DATA, KEY_DATA_LOGGER_EN12830, true, false, true));
            }

            // Only the 4.3.0 prefix gets these three additional EN12830 commands.
            if (targetVersion.StartsWith(TagBleFactory.getInstance().getShortVersionForDummyBussinesMagager(TagBleFactory.KEY_VERSION_4_3_0)))
            {
                // These three values have no branch in updateForCommandButtons, so in the grouped
                // output they keep the text the constructor set.
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.READ_NEXT_DATA, KEY_DATA_LOGGER_EN12830, true, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.READ_AVAILABLE_DATA, KEY_DATA_LOGGER_EN12830, true, false, false));
                cmds.Add(new JalnotorBleCommand(JalnotorBleAvailableCommand.RESET_AVAILABILITY_FLAG, KEY_DATA_LOGGER_EN12830, true, false, false));
            }

            // For example, a version starting with the 4.3.0 short version and containing no
            // "2.0.0" gets 31 base commands plus 3, 4, 4 and 3 from the prefix blocks, 45 in all:
            // 14 COMMANDS, 5 DL_CLASSIC, 17 DL_EN12830, 6 DIAGS and 3 OTAP.
            return cmds;
        }
    }
}
