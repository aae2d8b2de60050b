/*
 * Holds one positioning node: its identity, type and technology, network location, 3D position and
 * floor, plus live battery, sensor value and timestamp. Every property setter raises
 * PropertyChanged, even when the value is unchanged, so bound views refresh. ErtlsCsv covers all
 * fields except Battery, SensorValue, Timestamp and Color.
 */
using lanlaZa.Tools.Serialization.eRTLS;
using lanlaZa.Tools.UI;
using Ertls;
using System;

namespace lanlaZa.Model.eRTLS
{
    public class ErtlsNode : NotifyChangedBase
    {
        #region PRIVATE DATA

        private string m_Id;
        private string m_LocalName;
        private ErtlsNodeType m_NodeType;
        private string m_HostName;
        /// <summary>
        /// Together with Id, NetworkId forms the duplicate-check key for Synovio and Bluetooth51
        /// nodes in ErtlsCsv.Validate, so one address may repeat across networks.
        /// </summary>
        private uint m_NetworkId;
        private double m_PosX;
        private double m_PosY;
        private double m_PosZ;
        private string m_FloorName;
        private double m_Battery;
        private string m_SensorValue;
        private string m_Timestamp;
        /// <summary>
        /// New nodes default to Bluetooth, enabled and an empty color; the other fields start at
        /// null or zero.
        /// </summary>
        private ErtlsTech m_Technology = ErtlsTech.Bluetooth;
        private bool m_IsEnabled = true;
        private string m_Color = string.Empty;

        #endregion PRIVATE DATA

        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; OnPropertyChanged(nameof(Id)); }
        }

        public string LocalName
        {
            get { return m_LocalName; }
            set { m_LocalName = value; OnPropertyChanged(nameof(LocalName)); }
        }

        public ErtlsNodeType NodeType
        {
            get { return m_NodeType; }
            set { m_NodeType = value; OnPropertyChanged(nameof(NodeType)); }
        }

        public ErtlsTech Technology
        {
            get { return m_Technology; }
            set { m_Technology = value; OnPropertyChanged(nameof(Technology)); }
        }

        public string HostName
        {
            get { return m_HostName; }
            set { m_HostName = value; OnPropertyChanged(nameof(HostName)); }
        }

        public uint NetworkId
        {
            get { return m_NetworkId; }
            set { m_NetworkId = value; OnPropertyChanged(nameof(NetworkId)); }
        }

        public double PosX
        {
            get { return m_PosX; }
            set { m_PosX = value; OnPropertyChanged(nameof(PosX)); }
        }

        public double PosY
        {
            get { return m_PosY; }
            set { m_PosY = value; OnPropertyChanged(nameof(PosY)); }
        }

        public double PosZ
        {
            get { return m_PosZ; }
            set { m_PosZ = value; OnPropertyChanged(nameof(PosZ)); }
        }

        public string FloorName
        {
            get { return m_FloorName; }
            set { m_FloorName = value; OnPropertyChanged(nameof(FloorName)); }
        }

        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set { m_IsEnabled = value; OnPropertyChanged(nameof(IsEnabled)); }
        }

        public double Battery
        {
            get { return m_Battery; }
            set { m_Battery = value; OnPropertyChanged(nameof(Battery)); }
        }

        public string SensorValue
        {
            get { return m_SensorValue; }
            set { m_SensorValue = value; OnPropertyChanged(nameof(SensorValue)); }
        }

        public string Timestamp
        {
            get { return m_Timestamp; }
            set { m_Timestamp = value; OnPropertyChanged(nameof(Timestamp)); }
        }

        public string Color
        {
            get { return m_Color; }
            set { m_Color = value; OnPropertyChanged(nameof(Color)); }
        }

        /// <summary>
        /// Needed for object initializers such as the one in ErtlsCsv.TryParseLine, and for
        /// System.Text.Json when ErtlsProject deserializes its node list.
        /// </summary>
        public ErtlsNode() { }

        /// <summary>
        /// Copies every field of the source except Timestamp and Color, so Color keeps its empty
        /// default.
        /// </summary>
        public ErtlsNode(ErtlsNode node)
        {
            Battery = node.Battery;
            SensorValue = node.SensorValue;
            PosX = node.PosX;
            PosY = node.PosY;
            PosZ = node.PosZ;
            FloorName = node.FloorName;
            // The copy is stamped with the current local time as hours, minutes and seconds
            // instead of taking the source's timestamp.
            Timestamp = DateTime.Now.ToString("HH:mm:ss");
            Id = node.Id;
            NodeType = node.NodeType;
            Technology = node.Technology;
            LocalName = node.LocalName;
            HostName = node.HostName;
            NetworkId = node.NetworkId;
            IsEnabled = node.IsEnabled;
        }

        public void Reset()
        {
            // Battery and SensorValue are cleared for every node, while floor and X/Y position are
            // cleared only for BLE tags; PosZ and the identity fields always stay.
            Battery = 0;
            SensorValue = string.Empty;
            if (NodeType == ErtlsNodeType.BleTag)
            {
                FloorName = string.Empty;
                PosX = 0;
                PosY = 0;
            }
        }
    }
}
