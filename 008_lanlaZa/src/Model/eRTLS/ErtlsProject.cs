/*
 * Holds a positioning project: its identity and owner, read-only users, nodes, floors and one
 * connection setting per microservice. It saves itself as indented JSON. It loads by deserializing
 * into a temporary project and then copying into this instance with UpdateFrom, so existing
 * references and bindings stay valid.
 */
using lanlaZa.Tools.UI;
using jalnotorMicroservicesGrpc.Constant;
using Ertls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.Json;

namespace lanlaZa.Model.eRTLS
{
    public class ErtlsProject : NotifyChangedBase, JalnotorSoftwareCommon.Interfaces.IJson
    {
        #region PRIVATE DATA

        private string m_Name = string.Empty;

        #endregion PRIVATE DATA

        #region PUBLIC METHODS

        public string Id { get; set; }

        public string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string OwnerLogin { get; set; }
        public List<string> ReadonlyUsers { get; set; } = new List<string>();
        public ErtlsTech Technology { get; set; }
        public List<ErtlsNode> Nodes { get; set; } = new List<ErtlsNode>();
        /// <summary>
        /// The defaults preset technology and ports but no hostnames, so IsValid is false for each
        /// one until ServiceHostname is set, and for Synovio also BrokerHostname.
        /// </summary>
        public MicroserviceConfiguration BluetoothMicroservice { get; set; } = new MicroserviceConfiguration()
        {
            Technology = ErtlsTech.Bluetooth,
            ServicePort = JalnotorGrpcConstants.PORT_BLUETOOTH_MASTER_REMOTE_API
        };

        public MicroserviceConfiguration SynovioMicroservice { get; set; } = new MicroserviceConfiguration()
        {
            Technology = ErtlsTech.Synovio,
            ServicePort = JalnotorGrpcConstants.PORT_SYNOVIO_REMOTE_API,
            BrokerPort = JalnotorGrpcConstants.PORT_MQTT_BROKER_REMOTE_API_UNSECURE
        };

        public MicroserviceConfiguration PositioningAnchorMicroservice { get; set; } = new MicroserviceConfiguration()
        {
            Technology = ErtlsTech.Bluetooth51,
            ServicePort = JalnotorGrpcConstants.PORT_POSITIONING_ANCHOR_REMOTE_API
        };

        public ObservableCollection<ErtlsFloor> Floors { get; set; } = new ObservableCollection<ErtlsFloor>();

        public ErtlsProject() { }

        public string toJson()
        {
            return JsonSerializer.Serialize(this, new JsonSerializerOptions() { WriteIndented = true });
        }

        public bool fromJson(string json)
        {
            // Parse errors surface as exceptions from JsonSerializer; the true return does not
            // report them.
            UpdateFrom(JsonSerializer.Deserialize<ErtlsProject>(json));
            return true;
        }

        public void UpdateFrom(ErtlsProject project)
        {
            Id = project.Id;
            OwnerLogin = project.OwnerLogin;
            Name = project.Name;
            // The lists are cleared and refilled in place rather than replaced, so the same
            // collection objects are kept. The nodes and floors added are the other project's
            // instances, not copies.
            ReadonlyUsers.Clear();
            ReadonlyUsers.AddRange(project.ReadonlyUsers);
            Technology = project.Technology;
            Nodes.Clear();
            Nodes.AddRange(project.Nodes);
            Floors.Clear();
            foreach (ErtlsFloor f in project.Floors)
            {
                Floors.Add(f);
            }
            // The three configurations are taken by reference, so later edits made through either
            // project affect both.
            SynovioMicroservice = project.SynovioMicroservice;
            BluetoothMicroservice = project.BluetoothMicroservice;
            PositioningAnchorMicroservice = project.PositioningAnchorMicroservice;
        }

        /// <summary>
        /// Create the list of floors, based on nodes floors.
        /// </summary>
        public void CreateFloors()
        {
            // Existing floors are never rebuilt or merged; the method acts only on an empty list.
            if (Floors.Count > 0)
                return;
            foreach (ErtlsNode node in Nodes)
            {
                // One floor is added per distinct non-empty floor name, in order of first
                // appearance. For example, nodes on A, empty, B and A give floors A then B.
                if (!string.IsNullOrEmpty(node.FloorName)
                    && Floors.Where(f => f.Name == node.FloorName).Count() == 0)
                {
                    Floors.Add(new ErtlsFloor() { Name = node.FloorName });
                }
            }
        }

        public ErtlsFloor GetFloor(string floorName)
        {
            // Returns the first floor whose name matches exactly and case-sensitively, or null if
            // none matches or the lookup throws.
            try
            {
                return Floors.Where(f => f.Name == floorName).FirstOrDefault();
            }
            catch { return null; }
        }

        #endregion PUBLIC METHODS
    }
}
