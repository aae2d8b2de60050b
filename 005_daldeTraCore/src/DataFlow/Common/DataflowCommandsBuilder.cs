using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using JalnotorDataFlowBase;
using JalnotorDataFlowMaster;

namespace daldeTra.Core.DataFlow.Common
{
    /// <summary>
    /// Gathers commands for Bluetooth devices (one request per MAC address) and Synovio nodes, and
    /// builds the send-commands request of a data-flow base or master. The client sets BaseRequest
    /// (and the master's targets). Each command gets a request id, by which its response comes back.
    /// </summary>
    public class DataflowCommandsBuilder
    {
        private readonly List<SynovioCommandRequest> m_SynovioRequests = new List<SynovioCommandRequest>();
        private readonly List<BluetoothCommandsRequest> m_BluetoothRequests = new List<BluetoothCommandsRequest>();

        /// <summary>
        /// Adds a command for the device of that MAC address; returns its request id (a new one
        /// when none is given).
        /// </summary>
        public string AddBluetoothCommand(string macAddress, byte[] command, bool isTelvovo = false, string commandRequestId = null)
        {
            string requestId = string.IsNullOrEmpty(commandRequestId) ? Guid.NewGuid().ToString() : commandRequestId;
            BluetoothCommandsRequest request = m_BluetoothRequests.FirstOrDefault(r => r.TargetMacAddress == macAddress);
            if (request == null)
            {
                request = new BluetoothCommandsRequest { TargetMacAddress = macAddress };
                m_BluetoothRequests.Add(request);
            }
            request.Commands.Add(new BluetoothCommandArguments { CommandRequestId = requestId, IsTelvovo = isTelvovo, Command = ByteString.CopyFrom(command) });
            return requestId;
        }

        /// <summary>
        /// Adds a command for the Synovio node networkId/destinationAddress, sent through that MQTT
        /// broker; returns its request id (a new one when none is given).
        /// </summary>
        public string AddSynovioCommand(string mqttBrokerHostname, int mqttBrokerPort, uint networkId, uint destinationAddress, byte[] command, bool isTelvovo = false, string commandRequestId = null)
        {
            string requestId = string.IsNullOrEmpty(commandRequestId) ? Guid.NewGuid().ToString() : commandRequestId;
            m_SynovioRequests.Add(new SynovioCommandRequest
            {
                MqttBrokerConfiguration = new MqttBrokerConfiguration { Hostname = mqttBrokerHostname, Port = mqttBrokerPort },
                CommandRequestId = requestId,
                NetworkId = networkId,
                DestinationAddress = destinationAddress,
                IsTelvovo = isTelvovo,
                Command = ByteString.CopyFrom(command)
            });
            return requestId;
        }

        public JalnotorBaseCommandsRequest BuildBase()
        {
            JalnotorBaseCommandsRequest request = new JalnotorBaseCommandsRequest();
            request.SynovioRequests.AddRange(m_SynovioRequests.Select(r => r.Clone()));
            request.BluetoothRequests.AddRange(m_BluetoothRequests.Select(r => r.Clone()));
            return request;
        }

        public JalnotorMasterCommandsRequest BuildMaster()
        {
            JalnotorMasterCommandsRequest request = new JalnotorMasterCommandsRequest();
            request.SynovioRequests.AddRange(m_SynovioRequests.Select(r => r.Clone()));
            request.BluetoothRequests.AddRange(m_BluetoothRequests.Select(r => r.Clone()));
            return request;
        }
    }
}
