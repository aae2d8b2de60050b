namespace ZalriTix.TorbeRa.Bluetooth.Otap
{
    /// <summary>
    /// This Class offers the format of nrfutil command that we want to start.
    /// </summary>
    public class NrfUtilCommandFormatter
    {
        //Main nrfutil command
        private const string COMMAND_NRFUTIL_DFU = "nrfutil dfu ble -ic NRF52 -pkg \"{0}\" -p {1} -n \"{2}\" -f";
        //Reference Tag name
        public const string KEY_OTAP_TAG_NAME = "JALNOTOR OTAP Target";

        /// <summary>
        /// Getter of nrf DFU command formatted to be added to ProcessStartInfo as StringArguments
        /// </summary>
        /// <param name="filepath">the path of the file to start the OTAP</param>
        /// <param name="port_com">the port of com in which you can find the board</param>
        /// <param name="tag_name">the tag that you want to discover</param>
        /// <returns>the string with the command formatted</returns>
        public static string getCommand(string filepath, string port_com, string tag_name = KEY_OTAP_TAG_NAME)
        {
            // Each value is stripped before it is placed in the template, and the tag name is also
            // inside quotes, so it may contain spaces.
            return string.Format(COMMAND_NRFUTIL_DFU, sanitize(filepath), sanitize(port_com), sanitize(tag_name));
        }

        /// <summary>
        /// Removes the characters that would let a value break out of its place in the command line
        /// </summary>
        private static string sanitize(string value)
        {
            if (value == null)
            {
                return null;
            }
            // Quotes, &, |, <, > and ^ are removed so a value cannot close the quoted name or
            // chain another shell command. Spaces are kept, since the package path and the tag name
            // are placed inside quotes.
            return value.Replace("\"", "").Replace("&", "").Replace("|", "").Replace("<", "").Replace(">", "").Replace("^", "");
        }
    }
}
