/*
 * Each test builds library objects, writes them out as XML text or bytes, then reads them back
 * into fresh instances and checks field by field that the values survived. Other checks feed
 * several documents joined into one string to the split and count helpers. The rest reads fixed
 * byte arrays through the frame readers and maps role names to enum values and default ports. No
 * test depends on another's state.
 */
using System;
using System.Collections.Generic;
using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Model.Bluetooth;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;
using Xunit;

namespace Jalnotor.Tests.DmCommon
{
    public class DmCommonTests
    {
        [Fact]
        public void ClientRequestAndServiceResponseRoundTripThroughXml()
        {
            // The request is read back into a fresh instance, so every asserted field, including
            // the version string given to ClientTools.get, must come through the XML text.
            DmClientRequest request = new DmClientRequest
            {
                EServiceFunction = EnuServiceFunction.GetConfiguration,
                ClientInformation = ClientTools.get("1.2.3"),
            };
            DmClientRequest readRequest = new DmClientRequest();
            readRequest.deserialize(request.serialize());
            Assert.Equal(EnuServiceFunction.GetConfiguration, readRequest.EServiceFunction);
            Assert.Equal("1.2.3", readRequest.ClientInformation.StrDeviceManagerVersion);
            // The computer name is not passed in; the test expects ClientTools.get to take it from
            // the machine running the test.
            Assert.Equal(Environment.MachineName, readRequest.ClientInformation.StrDeviceManagerComputerName);
            // A request that never got client information reads back without it.
            readRequest.deserialize(new DmClientRequest().serialize());
            Assert.Null(readRequest.ClientInformation);

            ServiceInformation info = new ServiceInformation
            {
                StrServiceVersion = "2.0",
                LRunningOptions = new List<ServiceTaskInformation> { new ServiceTaskInformation { StrTaskName = "scan", ITaskCommunicationPort = 5000 } },
                StrCfgMqttBrokerHost = "127.0.0.1",
                ICfgMqttBrokerPort = 1883,
                BEnrolled = true,
            };
            // The error is set before writing, so the false BErrorOccurs below is a real check
            // rather than an untouched default.
            info.handleError("broken");
            DmServiceResponse response = new DmServiceResponse { OriginalRequest = request, ServiceInformation = info, StrResponseType = "info" };
            DmServiceResponse read = new DmServiceResponse();
            read.deserialize(response.serialize());

            // Both halves of ServiceInformation come through; the copy constructor drops the error state.
            Assert.Equal("2.0", read.ServiceInformation.StrServiceVersion);
            Assert.Equal("scan", read.ServiceInformation.LRunningOptions[0].StrTaskName);
            Assert.Equal(5000, read.ServiceInformation.LRunningOptions[0].ITaskCommunicationPort);
            Assert.Equal("127.0.0.1", read.ServiceInformation.StrCfgMqttBrokerHost);
            Assert.Equal(1883, read.ServiceInformation.ICfgMqttBrokerPort);
            Assert.True(read.ServiceInformation.BEnrolled);
            Assert.False(read.ServiceInformation.BErrorOccurs);
            Assert.Equal("info", read.StrResponseType);
        }

        [Fact]
        public void MqttObjectsRoundTripAndBadXmlIsRefused()
        {
            MqttReceivedObejct received = new MqttReceivedObejct { Topic = "gw/1", Message = new byte[] { 1, 2, 3 } };
            MqttReceivedObejct copy = new MqttReceivedObejct();
            Assert.True(copy.deserialize(received.serialize()));
            Assert.Equal("gw/1", copy.Topic);
            Assert.Equal(new byte[] { 1, 2, 3 }, copy.Message);
            // Text that is not well-formed XML gives false and leaves Message empty rather than
            // null, since Assert.Empty fails on null.
            Assert.False(copy.deserialize("<nope"));
            Assert.Empty(copy.Message);

            DmClientMqttFunction function = new DmClientMqttFunction { EMqttFunction = EnuMqttFunction.AddTopic, EMqttRole = EnuMqttTopicRole.Subscriber };
            DmClientMqttFunction readFunction = new DmClientMqttFunction();
            Assert.True(readFunction.deserialize(function.serialize()));
            Assert.Equal(EnuMqttTopicRole.Subscriber, readFunction.EMqttRole);
            DmClientMqttFunctionAnswer answer = new DmClientMqttFunctionAnswer(function);
            Assert.True(new DmClientMqttFunctionAnswer().deserialize(answer.serialize()));

            MqttConfigurationObject config = new MqttConfigurationObject { EMqttFunction = EnuMqttFunction.AddTopic, HostConfiguration = new MqttHostConfiguration { StrBrokerHost = "127.0.0.1" } };
            MqttConfigurationObject readConfig = new MqttConfigurationObject();
            readConfig.deserialize(config.serialize());
            Assert.Equal(EnuMqttFunction.AddTopic, readConfig.EMqttFunction);
            Assert.Equal("127.0.0.1", readConfig.HostConfiguration.StrBrokerHost);
            // A configuration and its copy are equal, so a set finds the one by the other.
            HashSet<MqttHostConfiguration> hosts = new HashSet<MqttHostConfiguration> { config.HostConfiguration };
            // HashSet lookup uses GetHashCode and then Equals, so both must agree between a
            // configuration and its copy.
            Assert.Contains(new MqttHostConfiguration(config.HostConfiguration), hosts);
        }

        [Fact]
        public void SeveralDocumentsInOneStringAreSplitAndCounted()
        {
            string one = new MqttReceivedObejct { Topic = "a" }.serialize();
            string two = new MqttReceivedObejct { Topic = "b" }.serialize();
            // Two documents plus a trailing null character give three pieces, so the text after
            // the last document is returned as a piece of its own.
            List<string> pieces = MqttObjectFactory.extractMultipleBleDevice(one + two + "\0");
            Assert.Equal(3, pieces.Count);
            // The third start tag has no body and is not counted, so the result is 2.
            Assert.Equal(2, MqttObjectFactory.quickCountMqttReceivedObject(one + two + "<MqttReceivedObejct"));
            Assert.Equal("ab", MqttObjectFactory.clean("a\0b"));

            string device = new BleDevice { MacAdress = "AA:BB", LocalName = "tag" }.xmlSerialize();
            Assert.True(BluetoothObjectFactory.isXmlBleDeviceObject(device));
            // One trailing space is enough for the text to stop counting as a BleDevice document.
            Assert.False(BluetoothObjectFactory.isXmlBleDeviceObject(device + " "));
            Assert.Equal(2, BluetoothObjectFactory.quickCountBleDevice(device + device));
            List<BleDevice> devices = BleDeviceTools.getFromXml(device + device);
            Assert.Equal(2, devices.Count);
            Assert.Equal("tag", devices[1].LocalName);
        }

        [Fact]
        public void FrameReadersAreBigEndianAndMacAddressesConvert()
        {
            byte[] data = { 0x01, 0x02, 0x00, 0x00, 0x01, 0x00 };
            // Big-endian: bytes 01 02 give 0x0102 = 258, and bytes 00 00 01 00 at offset 2 give
            // 0x00000100 = 256.
            Assert.Equal(258, BleDeviceTools.getShort(data, 0));
            Assert.Equal(256, BleDeviceTools.getInt(data, 2));

            byte[] span = { 0, 0, 0, 1, 0, 0, 0, 2, 0, 0, 0, 3, 0, 0, 0, 4 };
            // The four 32-bit fields read 1, 2, 3 and 4; in this TimeSpan constructor the last
            // argument is microseconds, so the expected span is 1 h 2 min 3 s and 4 µs.
            Assert.Equal(new TimeSpan(0, 1, 2, 3, 0, 4), BleDeviceTools.getTimespan(span, 0));

            // Two string blocks: id, 4-byte big-endian length, value.
            byte[] block = { 0x05, 0, 0, 0, 1, 0x41, 0x05, 0, 0, 0, 1, 0x42 };
            Assert.Equal(new List<string> { "A", "B" }, BleDeviceTools.getListString(block, 0, block.Length));
            // Offset 4 with length 3 needs index 6, one past the end of the 6-byte array.
            Assert.Throws<ArgumentOutOfRangeException>(() => BleDeviceTools.getString(data, 4, 3));

            Assert.Equal(0xAABBCCDDEEFFUL, BleDeviceTools.macAdressHexaToLong("AA:BB:CC:DD:EE:FF"));
            Assert.Equal("AA:BB:CC:DD:EE:FF", BleDeviceTools.macAdressLongToHexa(0xAABBCCDDEEFFUL));
            // Each byte is written as two hex digits, so 0x0A stays "0A" and does not shrink to
            // "A".
            Assert.Equal("0A:BB:CC:DD:EE:FF", BleDeviceTools.macAdressLongToHexa(0x0ABBCCDDEEFFUL));
        }

        [Fact]
        public void MqttRolesPortsAndQos()
        {
            // "Publish" and lowercase "subscriber" both map to a role, while any other text maps
            // to Unknown. Unknown's default port is 0 and Publisher's is 1884.
            Assert.Equal(EnuMqttTopicRole.Publisher, TranslateMqttRole.getMqttRole("Publish"));
            Assert.Equal(EnuMqttTopicRole.Subscriber, TranslateMqttRole.getMqttRole("subscriber"));
            Assert.Equal(EnuMqttTopicRole.Unknown, TranslateMqttRole.getMqttRole("other"));
            Assert.Equal(1884, TranslateMqttRole.getDefaultPort(EnuMqttTopicRole.Publisher));
            Assert.Equal(0, TranslateMqttRole.getDefaultPort(EnuMqttTopicRole.Unknown));
        }
    }
}
