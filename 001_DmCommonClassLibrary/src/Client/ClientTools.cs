/*
 * Builds a DmClientInformation that describes the local machine: its machine name, the local IP
 * address from NetworkTools.GetLocalIPAddress, and the software version the caller passes in, with
 * the public key left empty. Both overloads fill the same fields and return a new object on each
 * call.
 */
using DmCommonClassLibrary.Service;
using JalnotorSoftwareCommon.Tools.Network;
using System;

namespace DmCommonClassLibrary.Client
{
    public class ClientTools
    {
        /// <summary>
        /// Return the current device manager client information
        /// </summary>
        /// <param name="strSoftwareVersion"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public static DmClientInformation get(string strSoftwareVersion, EnuServiceMonitoring e)
        {
            // The connection IP address is not set here and keeps its empty default, so getKey on
            // the result ends with a separator and nothing after it.
            DmClientInformation information = new DmClientInformation
            {
                StrDeviceManagerComputerName = System.Environment.MachineName,
                StrComputerNetworkIpAdress = NetworkTools.GetLocalIPAddress(),
                StrDeviceManagerVersion = strSoftwareVersion,
                StrPublicKey = string.Empty
            };
            return information;
        }

        /// <summary>
        /// Return the current device manager client information
        /// </summary>
        /// <param name="strSoftwareVersion"></param>
        /// <returns></returns>
        public static DmClientInformation get(string strSoftwareVersion)
        {
            // Same fields as the other overload; each call returns a separate instance, so callers
            // may change it freely.
            DmClientInformation information = new DmClientInformation
            {
                StrDeviceManagerComputerName = System.Environment.MachineName,
                StrComputerNetworkIpAdress = NetworkTools.GetLocalIPAddress(),
                StrDeviceManagerVersion = strSoftwareVersion,
                StrPublicKey = string.Empty
            };
            return information;
        }
    }
}
