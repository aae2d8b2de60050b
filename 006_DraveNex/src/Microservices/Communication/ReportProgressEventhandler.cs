/*
 * Handler type that receives the sender and its list of BLE devices.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using System.Collections.Generic;

namespace DraveNex.Microservices.Communication
{
    public delegate void ReportProgressEventhandler(object sender, List<BleDevice> lDevices);
}
