/*
 * Turns MQTT node data from one SynovioMqttController into per-node packets that a client collects
 * by polling. StartListening attaches GeneratePacket to evSynovioDataReceived. Each event is
 * converted by payload type into a new packet, which is merged under m_DataPacketLock into the
 * cached reference packet for its network/node pair, or stored as that pair's first one. The
 * resulting packet is queued in m_AvailableDatapackets in place of any earlier entry for the node.
 * GetLast returns clones of queued packets and dequeues them, while reference packets stay and
 * keep the latest location, sensor reading and battery voltage. Client calls refresh
 * LastAliveTime, which RenroRioRingBuffer checks to expire idle handlers.
 */
using RenroRio;
using NorteVo.Model.Synovio;
using NorteVo.Model.Synovio.Payload;
using NorteVo.Model.Synovio.Payload.DataItems;
using NorteVo.MQTT;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelvaVia.Controllers
{
    /// <summary>
    /// Instances are created by RenroRioRingBuffer.CreatePacketHandler, one per session id, and
    /// receive nothing until StartListening is called.
    /// </summary>
    public class RenroRioDatapacketHandler
    {
        /// <summary>
        /// Upper bound shared by m_ReferencePackets and m_AvailableDatapackets. Reaching it evicts
        /// the entry whose TimeStamp parses earliest before the new one is added, so neither
        /// collection grows past 10000 entries.
        /// </summary>
        private const int MAX_PACKETS_NUMBER = 10000;
        /// <summary>
        /// Guards both packet collections. GeneratePacket's merge-and-push and the GetLast and
        /// ClearResults drains all run under it, so a consumer never clones a packet while it is
        /// half merged.
        /// </summary>
        private readonly System.Object m_DataPacketLock = new System.Object();
        private SynovioMqttController m_SynovioMqttController;
        /// <summary>
        /// Latest merged state per node, keyed "networkId/nodeAddress" (network 3, node 42 gives
        /// "3/42"). Entries are the same objects that get queued, and GetLast and ClearResults do
        /// not remove them; the only removal here is size eviction.
        /// </summary>
        private Dictionary<string, RenroRioDataPacket> m_ReferencePackets = new Dictionary<string, RenroRioDataPacket>();
        /// <summary>
        /// Packets waiting for the next GetLast, at most one per node, ordered by each node's
        /// latest update. They are the same objects as in m_ReferencePackets, which is why GetLast
        /// returns clones.
        /// </summary>
        private List<RenroRioDataPacket> m_AvailableDatapackets = new List<RenroRioDataPacket>();
        /// <summary>
        /// Refreshed by StartListening, StopListening, ClearResults and GetLast, but not by
        /// incoming data, so it measures how long ago a client last used the handler.
        /// </summary>
        public DateTime LastAliveTime;

        //==================================================
        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="mqttController"></param>
        public RenroRioDatapacketHandler(SynovioMqttController mqttController)
        {
            m_SynovioMqttController = mqttController;
        }

        //==================================================
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public UInt32 StartListening()
        {
            try
            {
                // Connect comes first, and GeneratePacket is attached before
                // StartListeningToNodeData so the handler is in place when node data is requested.
                // An exception in any step returns ERR_UNHANDLED_EXCEPTION without updating
                // LastAliveTime, and steps already done are not undone.
                m_SynovioMqttController.Connect();
                m_SynovioMqttController.evSynovioDataReceived += GeneratePacket;
                m_SynovioMqttController.StartListeningToNodeData();
                LastAliveTime = DateTime.Now;
                return JalnotorSoftwareCommon.Error.ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception)
            {
                return JalnotorSoftwareCommon.Error.ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
            }
        }

        //==================================================
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public UInt32 StopListening()
        {
            try
            {
                // Disconnects before detaching GeneratePacket. Queued and reference packets are
                // kept, so GetLast still returns what arrived before the stop.
                m_SynovioMqttController.Disconnect();
                m_SynovioMqttController.evSynovioDataReceived -= GeneratePacket;
                LastAliveTime = DateTime.Now;
                return JalnotorSoftwareCommon.Error.ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception)
            {
                return JalnotorSoftwareCommon.Error.ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION;
            }
        }

        //==================================================
        /// <summary>
        /// 
        /// </summary>
        public void ClearResults()
        {
            // Drops only the queued packets. m_ReferencePackets is untouched, so the next packet
            // for a known node is merged into its existing state rather than starting fresh.
            lock (m_DataPacketLock)
            {
                m_AvailableDatapackets.Clear();
            }

            LastAliveTime = DateTime.Now;
        }

        //==================================================
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public List<RenroRio.RenroRioDataPacket> GetLast()
        {
            // Drains the whole queue in its order and returns an empty list, not null, when
            // nothing is queued. Clones are taken inside the lock because GeneratePacket keeps
            // modifying the cached objects when later packets arrive.
            List<RenroRio.RenroRioDataPacket> packetsToReturn = new List<RenroRio.RenroRioDataPacket>();
            lock (m_DataPacketLock)
            {
                foreach (var availableDatapacket in m_AvailableDatapackets)
                {
                    packetsToReturn.Add(availableDatapacket.Clone());
                }

                m_AvailableDatapackets.Clear();
            }

            LastAliveTime = DateTime.Now;
            return packetsToReturn;
        }

        //==================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="maxNumber"></param>
        /// <returns></returns>
        public List<RenroRio.RenroRioDataPacket> GetLast(int maxNumber)
        {
            List<RenroRio.RenroRioDataPacket> packetsToReturn = new List<RenroRio.RenroRioDataPacket>();
            // Returns up to maxNumber packets from the front of the queue, which holds the nodes
            // updated longest ago, and removes them. Removal matches on the
            // "networkId/nodeAddress" key, and PushPacket keeps one entry per node, so exactly the
            // returned packets go. Example: with five queued and maxNumber 2, the first two are
            // returned and three remain; with maxNumber 0 or less the loop breaks at once and
            // nothing is returned or removed.
            List<String> packetsToRemove = new List<String>();
            lock (m_DataPacketLock)
            {
                foreach (var availableDatapacket in m_AvailableDatapackets)
                {
                    if (packetsToRemove.Count >= maxNumber)
                    {
                        break;
                    }

                    packetsToReturn.Add(availableDatapacket.Clone());
                    packetsToRemove.Add(String.Format("{0}/{1}",
                        availableDatapacket.WpNodeItem.NetworkId,
                        availableDatapacket.WpNodeItem.NodeAddress));
                }

                m_AvailableDatapackets.RemoveAll(packet =>
                    packetsToRemove.Contains(String.Format("{0}/{1}",
                        packet.WpNodeItem.NetworkId,
                        packet.WpNodeItem.NodeAddress)));
            }

            LastAliveTime = DateTime.Now;
            return packetsToReturn;
        }

        //==================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="nodeAddress"></param>
        /// <param name="networkId"></param>
        /// <param name="parsedPayload"></param>
        private void GeneratePacket(uint nodeAddress, uint networkId, object parsedPayload)
        {
            // Runs on the thread that raises evSynovioDataReceived. The payload is tested against
            // four types in turn, and only the matching branch fills its part, so a packet carries
            // location data, sensor data or a voltage, with the rest left null or 0.0. A payload
            // of none of these types, or null, still yields a packet whose LastUpdatedDataType is
            // null.
            RenroRioSensorDataItem renroRioSensorDataItem = null;
            RenroRioLocDataItem renroRioLocDataItem = null;

            Double batteryVoltage = 0.0;
            String lastUpdatedDataType = null;

            SynovioLocation synovioLocationModel = parsedPayload as SynovioLocation;
            if (synovioLocationModel != null)
            {
                renroRioLocDataItem = new RenroRioLocDataItem();
                foreach (SynovioLocationDataItem result in synovioLocationModel.LocationResults)
                {
                    // Each result becomes one entry, and every entry takes NetworkId from the
                    // event's networkId. An empty LocationResults gives a location item with no
                    // entries, and that item still replaces the cached one.
                    renroRioLocDataItem.WpLocNodeData.Add(new RenroRioNodeLocData()
                    {
                        NodeAddress = result.node_address,
                        NetworkId = networkId,
                        Rssi = (int)result.rssi
                    });
                }

                lastUpdatedDataType = NorteVoConstant.DATA_TYPE_LOCATION;
            }
            else
            {
                SynovioBatteryVoltage synovioBatteryVoltage = parsedPayload as SynovioBatteryVoltage;
                if (synovioBatteryVoltage != null)
                {
                    // Rounded to two decimals, so 3.0567 becomes 3.06. The sensor and diagnostics
                    // voltages further down are stored unrounded.
                    batteryVoltage = Math.Round(synovioBatteryVoltage.BatVoltResult.battery_voltage, 2);
                    lastUpdatedDataType = NorteVoConstant.DATA_TYPE_BAT_VOLT;
                }
                else
                {
                    SynovioSensorData synovioSensorData = parsedPayload as SynovioSensorData;

                    // Exactly one sub-object is filled, chosen by sensor_type; temperature and
                    // temperature probe both use T. An unlisted sensor_type leaves
                    // renroRioSensorDataItem null, yet the packet is still typed as sensor data
                    // and replaces the cached SynovioSensorData with null.
                    if (synovioSensorData != null)
                    {
                        //fill the sensor payload data
                        if (synovioSensorData.SensorResult.sensor_type == NorteVoConstant.SENSOR_TEMPERATURE ||
                            synovioSensorData.SensorResult.sensor_type == NorteVoConstant.SENSOR_TEMPERATURE_PROBE)
                        {
                            {
                                renroRioSensorDataItem = new RenroRioSensorDataItem()
                                {
                                    SensorType = synovioSensorData.SensorResult.sensor_type,
                                    T = new RenroRioT()
                                    {
                                        Temp = synovioSensorData.SensorResult.temperature
                                    }
                                };
                            }
                        }
                        else if (synovioSensorData.SensorResult.sensor_type == NorteVoConstant.SENSOR_TEMPERATURE_HUMIDITY)
                        {
                            {
                                renroRioSensorDataItem = new RenroRioSensorDataItem()
                                {
                                    SensorType = synovioSensorData.SensorResult.sensor_type,
                                    Rht = new RenroRioRHT()
                                    {
                                        Temp = synovioSensorData.SensorResult.temperature,
                                        Humi = synovioSensorData.SensorResult.humidity
                                    }
                                };
                            }
                        }
                        else if (synovioSensorData.SensorResult.sensor_type == NorteVoConstant.SENSOR_DIGITAL_INPUT)
                        {
                            {
                                renroRioSensorDataItem = new RenroRioSensorDataItem()
                                {
                                    SensorType = synovioSensorData.SensorResult.sensor_type,
                                    Di = new RenroRioDI()
                                    {
                                        DinActCount = synovioSensorData.SensorResult.digit_in_act_counter,
                                        DinAct = synovioSensorData.SensorResult.digit_in_act
                                    }
                                };
                            }
                        }
                        else if (synovioSensorData.SensorResult.sensor_type == NorteVoConstant.SENSOR_DIGITAL_OUTPUT)
                        {
                            {
                                renroRioSensorDataItem = new RenroRioSensorDataItem()
                                {
                                    SensorType = synovioSensorData.SensorResult.sensor_type,
                                    Do = new RenroRioDO()
                                    {
                                        DoutActCount = synovioSensorData.SensorResult.digit_out_act_counter,
                                        DoutAct = synovioSensorData.SensorResult.digit_out_act
                                    }
                                };
                            }
                        }
                        else if (synovioSensorData.SensorResult.sensor_type == NorteVoConstant.SENSOR_ANTI_TEARING)
                        {
                            {
                                renroRioSensorDataItem = new RenroRioSensorDataItem()
                                {
                                    SensorType = synovioSensorData.SensorResult.sensor_type,
                                    At = new RenroRioAT()
                                    {
                                        RemovDetect = synovioSensorData.SensorResult.tag_removed_detect,
                                        RemovDetectCount = synovioSensorData.SensorResult.tag_removed_counter
                                    }
                                };
                            }
                        }
                        else if (synovioSensorData.SensorResult.sensor_type == NorteVoConstant.SENSOR_MAGNETIC_DETECTION)
                        {
                            {
                                renroRioSensorDataItem = new RenroRioSensorDataItem()
                                {
                                    SensorType = synovioSensorData.SensorResult.sensor_type,
                                    Mag = new RenroRioMAG()
                                    {
                                        MagDectect = synovioSensorData.SensorResult.mag_detect,
                                        MagDectectCount = synovioSensorData.SensorResult.mag_detect_counter
                                    }
                                };
                            }
                        }
                        else if (synovioSensorData.SensorResult.sensor_type == NorteVoConstant.SENSOR_MOVEMENT)
                        {
                            {
                                renroRioSensorDataItem = new RenroRioSensorDataItem()
                                {
                                    SensorType = synovioSensorData.SensorResult.sensor_type,
                                    Mov = new RenroRioMOV()
                                    {
                                        MovDectect = synovioSensorData.SensorResult.mov_detect,
                                        MovDectectCount = synovioSensorData.SensorResult.mov_detect_counter
                                    }
                                };
                            }
                        }
                        else if (synovioSensorData.SensorResult.sensor_type == NorteVoConstant.SENSOR_ANGULAR)
                        {
                            {
                                renroRioSensorDataItem = new RenroRioSensorDataItem()
                                {
                                    SensorType = synovioSensorData.SensorResult.sensor_type,
                                    Ang = new RenroRioANG()
                                    {
                                        AngX = synovioSensorData.SensorResult.ang_x,
                                        AngY = synovioSensorData.SensorResult.ang_y,
                                        AngZ = synovioSensorData.SensorResult.ang_z
                                    }
                                };
                            }
                        }
                        else if (synovioSensorData.SensorResult.sensor_type == NorteVoConstant.SENSOR_ANALOG_INPUT)
                        {
                            {
                                renroRioSensorDataItem = new RenroRioSensorDataItem()
                                {
                                    SensorType = synovioSensorData.SensorResult.sensor_type,
                                    Ai = new RenroRioAI()
                                    {
                                        AnalogIn = synovioSensorData.SensorResult.analog_input
                                    }
                                };
                            }
                        }
                        else if (synovioSensorData.SensorResult.sensor_type == NorteVoConstant.SENSOR_PIR)
                        {
                            {
                                renroRioSensorDataItem = new RenroRioSensorDataItem()
                                {
                                    SensorType = synovioSensorData.SensorResult.sensor_type,
                                    Pir = new RenroRioPIR()
                                    {
                                        PirDectect = synovioSensorData.SensorResult.pir_detect,
                                        PirDectectCount = synovioSensorData.SensorResult.pir_detect_counter
                                    }
                                };
                            }
                        }
                        else if (synovioSensorData.SensorResult.sensor_type == NorteVoConstant.SENSOR_TOUCH)
                        {
                            {
                                renroRioSensorDataItem = new RenroRioSensorDataItem()
                                {
                                    SensorType = synovioSensorData.SensorResult.sensor_type,
                                    Touch = new RenroRioTOUCH()
                                    {
                                        TouchDectect = synovioSensorData.SensorResult.touch_detect,
                                        TouchDectectCount = synovioSensorData.SensorResult.touch_detect_counter
                                    }
                                };
                            }
                        }

                        // Every sensor message also sets the voltage. A 0.0 here is passed on, but
                        // the merge step ignores it for nodes already cached.
                        batteryVoltage = synovioSensorData.SensorResult.battery_voltage;
                        lastUpdatedDataType = NorteVoConstant.DATA_TYPE_SENSOR;
                    }
                    else
                    {
                        SynovioDiagnostics diagModel = parsedPayload as SynovioDiagnostics;
                        if (diagModel != null)
                        {
                            // A zero Voltage leaves batteryVoltage at 0.0, which the merge step
                            // treats as no reading.
                            if (diagModel.NodeDiagResults.Voltage != 0)
                            {
                                batteryVoltage = Convert.ToDouble(diagModel.NodeDiagResults.Voltage);
                            }

                            lastUpdatedDataType = NorteVoConstant.DATA_TYPE_DIAGNOSTICS;
                        }
                    }
                }
            }

            // Only the time of day is stored, as "HH:mm:ss". Both eviction paths parse this string
            // back with DateTime.Parse to find the oldest entry.
            DateTime currentTime = DateTime.Now;
            RenroRio.RenroRioDataPacket packetToUpdate = new RenroRioDataPacket()
            {
                TimeStamp = currentTime.ToString("HH:mm:ss"),
                SynovioLocData = renroRioLocDataItem,
                SynovioSensorData = renroRioSensorDataItem,
                LastUpdatedDataType = lastUpdatedDataType,
                VBat = batteryVoltage,
                WpNodeItem = new RenroRioNodeItem()
                {
                    NodeAddress = nodeAddress,
                    NetworkId = networkId
                }
            };

            RenroRioDataPacket cachedRenroRioDataPacket = null;
            // Merging and queuing happen under one lock so the queue and the reference map change
            // together. A null result means the merge threw and has already logged, and the event
            // is then dropped.
            lock (m_DataPacketLock)
            {
                cachedRenroRioDataPacket = CreateOrUpdateReferencePacket(packetToUpdate);
                if (cachedRenroRioDataPacket == null)
                {
                    return;
                }

                PushPacket(cachedRenroRioDataPacket);
            }

            // Logging happens after the lock is released, so writing the log does not hold up
            // GetLast. A packet with CloseStreamingRequest set is logged as an error instead of a
            // scan.
            if (cachedRenroRioDataPacket.CloseStreamingRequest == null)
            {
                RenroRioStateController.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem(String.Format("scanned node: {0} (network {1}), data type: {2}",
                    packetToUpdate.WpNodeItem.NodeAddress, packetToUpdate.WpNodeItem.NetworkId, packetToUpdate.LastUpdatedDataType)));
            }
            else
            {
                RenroRioStateController.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem("Error: " + packetToUpdate.CloseStreamingRequest.Error.LastErrorMessage));
            }
        }
        
        /// <summary>
        /// Must be called with m_DataPacketLock held. It returns the packet itself when the packet
        /// carries a CloseStreamingRequest (it is then not cached) or is the first for its node.
        /// Otherwise it returns the cached reference packet after merging. It returns null when any
        /// step throws, after logging.
        /// </summary>
        private RenroRioDataPacket CreateOrUpdateReferencePacket(RenroRioDataPacket dataPacket)
        {
            try
            {
                if (dataPacket.CloseStreamingRequest != null)
                {
                    // If node with id is deleted lets close streaming on it on all frontends
                    return dataPacket;
                }

                if (m_ReferencePackets.ContainsKey(String.Format("{0}/{1}",
                    dataPacket.WpNodeItem.NetworkId,
                    dataPacket.WpNodeItem.NodeAddress)))
                {
                    //need to assemble new data packet
                    RenroRioDataPacket referencePacket = m_ReferencePackets[String.Format("{0}/{1}",
                        dataPacket.WpNodeItem.NetworkId,
                        dataPacket.WpNodeItem.NodeAddress)];
                    // Only the fields of the arriving data type are merged. Diagnostics and
                    // battery packets set VBat only when above 0.0, location replaces
                    // SynovioLocData, and sensor replaces SynovioSensorData and sets VBat when
                    // above 0.0. Example: a cached VBat of 3.1 stays 3.1 after a diagnostics
                    // packet with VBat 0.0.
                    if (String.Equals(dataPacket.LastUpdatedDataType, NorteVoConstant.DATA_TYPE_DIAGNOSTICS))
                    {
                        if (dataPacket.VBat > 0.0)
                        {
                            referencePacket.VBat = dataPacket.VBat;
                        }
                    }
                    else if (String.Equals(dataPacket.LastUpdatedDataType, NorteVoConstant.DATA_TYPE_BAT_VOLT))
                    {
                        if (dataPacket.VBat > 0.0)
                        {
                            referencePacket.VBat = dataPacket.VBat;
                        }
                    }
                    else if (String.Equals(dataPacket.LastUpdatedDataType, NorteVoConstant.DATA_TYPE_LOCATION))
                    {
                        referencePacket.SynovioLocData = dataPacket.SynovioLocData;
                    }
                    else if (String.Equals(dataPacket.LastUpdatedDataType, NorteVoConstant.DATA_TYPE_SENSOR))
                    {
                        referencePacket.SynovioSensorData = dataPacket.SynovioSensorData;
                        if (dataPacket.VBat > 0.0)
                        {
                            referencePacket.VBat = dataPacket.VBat;
                        }
                    }

                    // These two are always overwritten, including with a null type from an
                    // unrecognized payload, so eviction treats the node as freshly updated.
                    referencePacket.TimeStamp = dataPacket.TimeStamp;
                    referencePacket.LastUpdatedDataType = dataPacket.LastUpdatedDataType;
                    return referencePacket;
                }
                else
                {
                    {
                        // The first packet for a node becomes its reference packet and gets its
                        // name, role and type from GetNodeConfig, which uses only the address.
                        dataPacket.WpNodeItem.LocalName = GetNodeConfig(dataPacket.WpNodeItem.NodeAddress).LocalName;
                        dataPacket.WpNodeItem.NodeRole = GetNodeConfig(dataPacket.WpNodeItem.NodeAddress).NodeRole;
                        dataPacket.WpNodeItem.NodeType = GetNodeConfig(dataPacket.WpNodeItem.NodeAddress).NodeType;
                        // At the cap, the entry whose TimeStamp parses earliest is removed first.
                        // A TimeStamp that fails to parse throws into the catch below, so the new
                        // node is not added.
                        if (m_ReferencePackets.Count >= MAX_PACKETS_NUMBER)
                        {
                            KeyValuePair<string, RenroRioDataPacket> oldestEntry =
                                m_ReferencePackets
                                    .OrderBy(kvp => DateTime.Parse(kvp.Value.TimeStamp))
                                    .FirstOrDefault();

                            if (oldestEntry.Key != null && m_ReferencePackets.ContainsKey(oldestEntry.Key))
                            {
                                m_ReferencePackets.Remove(oldestEntry.Key);
                            }
                        }
                        m_ReferencePackets.Add(String.Format("{0}/{1}",
                            dataPacket.WpNodeItem.NetworkId,
                            dataPacket.WpNodeItem.NodeAddress), dataPacket);
                    }
                    return dataPacket;
                }
            }
            catch (Exception oEx)
            {
                RenroRioStateController.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem("[RenroRioDatapacketHandler][UpdateReferencePacket] " + oEx.Message));
                return null;
            }
        }

        //==================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="packet"></param>
        private void PushPacket(RenroRioDataPacket packet)
        {
            // Removes the node's queued entry before appending, which moves an updated node to the
            // end: a queue of [A, B] plus a new packet for A becomes [B, A]. Caller must hold
            // m_DataPacketLock.
            m_AvailableDatapackets.RemoveAll(p => ((p.WpNodeItem.NodeAddress == packet.WpNodeItem.NodeAddress) && (p.WpNodeItem.NetworkId == packet.WpNodeItem.NetworkId)));

            // At the cap, the queued entry whose TimeStamp parses earliest is dropped to make
            // room.
            if (m_AvailableDatapackets.Count >= MAX_PACKETS_NUMBER)
            {
                RenroRioDataPacket oldestPacket = m_AvailableDatapackets
                    .OrderBy(p => DateTime.Parse(p.TimeStamp))
                    .FirstOrDefault();

                if (oldestPacket != null)
                {
                    m_AvailableDatapackets.Remove(oldestPacket);
                }
            }

            m_AvailableDatapackets.Add(packet);
        }

        //==================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="nodeAddress"></param>
        /// <returns></returns>
        private RenroRioNodeItem GetNodeConfig(UInt32 nodeAddress)
        {
            // Builds a default description from the address alone. Addresses 0 to 9 are sinks
            // named "Sink_0" plus the digit (7 gives "Sink_07"). Larger addresses are nodes named
            // "Tag_" plus the address (42 gives "Tag_42"). NodeRole gets the same value in both
            // branches.
            RenroRioNodeItem configuration = new RenroRioNodeItem();
            if (nodeAddress > 9)
            {
                configuration.NodeRole = "Todo";
                configuration.NodeType = NorteVoConstant.NODE_TYPE_NODE;
                configuration.LocalName = String.Format("Tag_{0}", nodeAddress);
            }
            else
            {
                configuration.NodeRole = "Todo";
                configuration.NodeType = NorteVoConstant.NODE_TYPE_SINK;
                configuration.LocalName = String.Format("Sink_0{0}", nodeAddress);
            }

            return configuration;
        }
    }
}
