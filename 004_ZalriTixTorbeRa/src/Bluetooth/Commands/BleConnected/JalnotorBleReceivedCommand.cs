/*
 * Classifies one text answer from a reader and turns it into a diagnostic object held in
 * objFromCommand. setRawCommand checks for the wrong-command key first and otherwise tries each
 * diagnostic matcher. The matchers share one convention: "\r\n" becomes ';', the text is split on
 * ';', and getSplittedInformations reads 'key:value' pairs at fixed positions. Callers then read
 * BValidCommand and cast ObjFromCommand to the class they expect. Flags are only ever set to true,
 * so reusing an instance carries earlier results forward.
 */
using ZalriTix.TorbeRa.Bluetooth.Commands.BleConnected.Diagnostic;

namespace ZalriTix.TorbeRa.Bluetooth.Commands.BleConnected
{
    public class JalnotorBleReceivedCommand
    {
        private const string CR_JUMP = "\r\n";
        //
        private bool bValidCommand = false;
        private bool bIsRealWrongCommand = false;
        private object objFromCommand;

        //wrong command = incomplete command ? maybe more pdu after ?
        public bool BValidCommand { get => bValidCommand; }
        //really wrong command means that the tag answered that the message was malformed
        public bool BIsRealWrongCommand => bIsRealWrongCommand;
        public object ObjFromCommand => objFromCommand;

        //
        public JalnotorBleReceivedCommand()
        {

        }

        //parse to find out which answer we got
        public void setRawCommand(string input)
        {
       
            // With the wrong-command key present no diagnostic matcher runs and objFromCommand
            // keeps its previous value. Otherwise '|=' does not short-circuit, so every matcher
            // runs and each one that recognises the text overwrites objFromCommand, the firmware
            // matcher last.
            if (!matchWrongCommand(input))
            {
                //hardware answers from diag
                bool matched = matchDiagHardware(input);
                    
                //spn+pcb number from diag
                matched |= matchDiagSerial(input);
                
                //pdu managment
                matched |= matchFormatsAvailable(input);
                
                //if nothing else worked
                matched |= matchDiagFirmware(input);

                // Text no matcher recognises leaves BValidCommand as it was, false on a new
                // instance.
                if (matched)
                {
                    bValidCommand = true;
                }
            }
        }

        //
        private bool matchWrongCommand(string input)
        {
            //the tag can return an answer if a message was corrupted in the air for example
            if (input.Contains(JalnotorBleAvailableCommand.KEY_WRONG_COMMAND))
            {
                // A rejected message also counts as valid, so callers tell it apart from a parsed
                // answer only through BIsRealWrongCommand; objFromCommand is left unchanged.
                bValidCommand = true;
                bIsRealWrongCommand = true;
                return true;
            }
            return false;
        }

        //extracting firmware v
        private bool matchDiagFirmware(string input)
        {
            if (input.Contains(JalnotorBleAvailableCommand.KEY_DIAG_FW_INFO))
            {
                // Piece 0 is the answer key line; pieces 1 and 2 are read as 'key:value' for
                // version and option. A piece whose key differs yields an empty string. With fewer
                // than three pieces the object is still stored with both fields null and true is
                // returned.
                string[] splitted = input.Replace(CR_JUMP, ";").Split(';');
                BluetoothDiagFirmware o = new BluetoothDiagFirmware();
                if (splitted.Length >= 3)
                {
                    o.version = getSplittedInformations(splitted[1], JalnotorBleAvailableCommand.KEY_DIAG_FW_VERSION);
                    o.opt = getSplittedInformations(splitted[2], JalnotorBleAvailableCommand.KEY_DIAG_FW_OPT);
                }
                this.objFromCommand = o;
                return true;
            }

            return false;
        }

        //extracting hardware version
        private bool matchDiagHardware(string input)
        {
            // Two answers fill the same class: the data answer sets led and buzzer, the info
            // answer sets version and product, and the other pair stays null. When the text holds
            // the data key the info key is not checked.
            if (input.Contains(JalnotorBleAvailableCommand.KEY_DIAG_HW_DATA))
            {
                //its a line feed char
                string[] splitted = input.Replace(CR_JUMP, ";").Split(';');
                BluetoothDiagHardware o = new BluetoothDiagHardware();
                if (splitted.Length >= 3)
                {
                    o.led = getSplittedInformations(splitted[1], JalnotorBleAvailableCommand.KEY_DIAG_HW_LED);
                    o.buzzer = getSplittedInformations(splitted[2], JalnotorBleAvailableCommand.KEY_DIAG_HW_BUZZER);
                }
                this.objFromCommand = o;
                return true;
            }

            if (input.Contains(JalnotorBleAvailableCommand.KEY_DIAG_HW_INFO))
            {
                //its a line feed char
                string[] splitted = input.Replace(CR_JUMP, ";").Split(';');
                BluetoothDiagHardware o = new BluetoothDiagHardware();
                if (splitted.Length >= 3)
                {
                    o.version = getSplittedInformations(splitted[1], JalnotorBleAvailableCommand.KEY_DIAG_HW_VERSION);
                    o.product = getSplittedInformations(splitted[2], JalnotorBleAvailableCommand.KEY_DIAG_HW_PRODUCT);
                }
                this.objFromCommand = o;
                return true;
            }

            return false;
        }

        //extracting serial number of the reader
        private bool matchDiagSerial(string input)
        {
            // Piece 1 gives the serial number and piece 2 the command number, with the same empty
            // and null rules as the firmware answer.
            if (input.Contains(JalnotorBleAvailableCommand.KEY_DIAG_PROD_DATA))
            {
                //its a line feed char
                string[] splitted = input.Replace(CR_JUMP, ";").Split(';');
                BluetoothDiagProduction o = new BluetoothDiagProduction();
                if (splitted.Length >= 3)
                {
                    o.sn = getSplittedInformations(splitted[1], JalnotorBleAvailableCommand.KEY_DIAG_PROD_SN);
                    o.cmd_number = getSplittedInformations(splitted[2], JalnotorBleAvailableCommand.KEY_DIAG_PROD_CMD);
                }


                this.objFromCommand = o;
                return true;
            }
            return false;
        }

        //extracting pdu messages
        private bool matchFormatsAvailable(string input)
        {
            if (input.Contains(JalnotorBleAvailableCommand.KEY_DIAG_FORMAT_CURR))
            {//le 1er message PDU de l'offre logger classic

                //its a line feed char
                string[] splitted = input.Replace(CR_JUMP, ";").Split(';');
                BluetoothDiagFormats o = new BluetoothDiagFormats();
                //first we take the current  format
                if (splitted.Length >= 1)
                {
                    // Piece 0 must begin with the key exactly, since getSplittedInformations
                    // compares the text before the first ':'; anything earlier on that line makes
                    // the value empty.
                    o.currentFormat = getSplittedInformations(splitted[0], JalnotorBleAvailableCommand.KEY_DIAG_FORMAT_CURR);
                   
                    if (input.Contains(JalnotorBleAvailableCommand.KEY_DIAG_FORMAT_AVAI))
                    {
                        o.bAnotherInfosAvailable = true;
                    }
                }
                //Other formats
                if (input.Contains(JalnotorBleAvailableCommand.KEY_DIAG_FORMAT_AVAI) && (splitted.Length >= 2))
                {
                    // Piece 1 holds the list after its key, comma separated, and empty entries are
                    // skipped, so 'F2,F3,' gives F2 and F3. bAnotherInfosAvailable is set whenever
                    // the available key appears, even if the list ends up empty.
                    foreach (string item in getSplittedInformations(splitted[1], JalnotorBleAvailableCommand.KEY_DIAG_FORMAT_AVAI).Split(','))
                    {
                        if (!item.Equals(""))
                        { //remove false answers
                            o.availableFormats.Add(item.Replace(";", ""));
                        }
                    }
                }
                this.objFromCommand = o;
                
                return true;
            }
            else if (input.Contains(JalnotorBleAvailableCommand.KEY_DIAG_FORMAT_LINE_JUMP) && !input.Contains("/") && !input.Contains(":") && !input.Contains("\n") && !input.Equals(JalnotorBleAvailableCommand.KEY_EN_DOWNLOAD_START)
                         && !input.Equals(JalnotorBleAvailableCommand.KEY_EN_DOWNLOAD_END))
            {//le deuxieme message PDU de l'offre logger classic

                //its a line feed char
                //prise en compte du 0 final
                string[] splitted = input.Replace(CR_JUMP, ";").Replace("\0", "").Split('-');
                
                // A follow-up list is recognised by the line-jump key with no '/', ':' or '\n',
                // and by not being exactly the en12830 download start or end text, so data-logger
                // lines containing ':' are not taken for a format list. NUL characters are
                // removed, the text is split on '-', and empty pieces such as one after a trailing
                // '-' are skipped. currentFormat stays null and bAnotherInfosAvailable stays
                // false.
                BluetoothDiagFormats o = new BluetoothDiagFormats();
                if (splitted.Length >= 1)
                {
                    foreach (string item in splitted)
                    {
                        if (!item.Equals(""))
                        { //remove false answers
                            o.availableFormats.Add(item.Replace(";", ""));
                        }
                    }
                }
                this.objFromCommand = o;
             
                return true;
            }
            return false;
        }

        /// <summary>
        /// Splits on every ':' and returns the second piece only when the first equals key exactly.
        /// So ('ver:1.2', 'ver') gives '1.2', ('ver:1:2', 'ver') gives '1', and a different key
        /// gives an empty string. Null input falls into the catch and also gives an empty string.
        /// </summary>
        private string getSplittedInformations(string input, string key)
        {
            try
            {
                string[] splittedInf = input.Split(':');
                if ((splittedInf.Length > 1) && key.Equals(splittedInf[0]))
                {
                    return splittedInf[1];
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                return string.Empty;
            }
        }

    }
}
