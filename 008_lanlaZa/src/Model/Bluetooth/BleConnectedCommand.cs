/*
 * Carries one command with its password, argument string and a long-wait flag.
 */
namespace lanlaZa.Model.Bluetooth
{
    public class BleConnectedCommand
    {
        public string command { get; set; }
        public string password { get; set; }
        public string arguments { get; set; }

        public bool isLongWaitCommand { get; set; }
    }
}
