using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace JalnotorSoftwareCommon.Tools.Network
{
    public class NetworkTools
    {
        /// <summary>
        /// The first IPv4 address of this machine's host name, else the loopback address.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            IPAddress address = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            return (address ?? IPAddress.Loopback).ToString();
        }
    }
}
