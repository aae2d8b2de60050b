/*
 * Describes one task run by a service: its name, option and proxy technology, two IP addresses,
 * communication port, associated hardware and state. The copy constructor and deserialize copy all
 * eight fields, so a copy or a parsed instance matches the source field by field. XML goes through
 * XmlSerializableObject with this type.
 */
using JalnotorSoftwareCommon.Tools.Serialization;
using System;

namespace DmCommonClassLibrary.Service
{
    public class ServiceTaskInformation : XmlSerializableObject
    {
        #region members
        private String m_strTaskName = String.Empty;
        private String m_strTaskIpAdress = String.Empty;
        private String m_strTaskIpRealAddress = String.Empty;
        private String m_strAssociatedHardware = String.Empty;
        /// <summary>
        /// The enum fields start at their zero values until they are set.
        /// </summary>
        private EnuServiceOptions m_eTaskOption;
        private EnuServiceOptions m_eProxyTechno;
        private EnuServiceTaskState m_eTaskStatus;
        private int m_iTaskCommunicationPort = 0;
        #endregion

        #region constructor
        public ServiceTaskInformation()
        {

        }

        /// <summary>
        /// Strings are immutable and the other fields are value types, so copying the fields gives
        /// a fully independent copy.
        /// </summary>
        public ServiceTaskInformation(ServiceTaskInformation si)
        {
            this.m_strTaskName = si.StrTaskName;
            this.m_eTaskOption = si.ETaskOption;
            this.m_eProxyTechno = si.EProxyTechno;
            this.m_strTaskIpAdress = si.StrTaskIpAdress;
            this.m_strTaskIpRealAddress = si.StrTaskIpRealAddress;
            this.m_iTaskCommunicationPort = si.ITaskCommunicationPort;
            this.m_strAssociatedHardware = si.StrAssociatedHardware;
            this.m_eTaskStatus = si.ETaskStatus;
        }
        #endregion

        #region Get and Set
        public String StrTaskName { get => m_strTaskName; set => m_strTaskName = value; }

        public EnuServiceOptions ETaskOption { get => m_eTaskOption; set => m_eTaskOption = value; }

        public string StrTaskIpAdress { get => m_strTaskIpAdress; set => m_strTaskIpAdress = value; }

        public int ITaskCommunicationPort { get => m_iTaskCommunicationPort; set => m_iTaskCommunicationPort = value; }

        public string StrAssociatedHardware { get => m_strAssociatedHardware; set => m_strAssociatedHardware = value; }

        public string StrTaskIpRealAddress { get => m_strTaskIpRealAddress; set => m_strTaskIpRealAddress = value; }
        public EnuServiceTaskState ETaskStatus { get => m_eTaskStatus; set => m_eTaskStatus = value; }

        public EnuServiceOptions EProxyTechno { get => m_eProxyTechno; set => m_eProxyTechno = value; }
        #endregion

        #region methods
        public string serialize()
        {
            return base.serialize(typeof(ServiceTaskInformation));
        }

        public void deserialize(String xml)
        {
            // A failed parse throws out of this method before any field is overwritten.
            ServiceTaskInformation objModelReturn = (ServiceTaskInformation)base.deserialized(typeof(ServiceTaskInformation), xml);
            // Every field is overwritten, so no value from before the call survives a successful
            // deserialize.
            this.m_strTaskName = objModelReturn.StrTaskName;
            this.m_eTaskOption = objModelReturn.ETaskOption;
            this.m_eProxyTechno = objModelReturn.EProxyTechno;
            this.m_strTaskIpAdress = objModelReturn.StrTaskIpAdress;
            this.m_strTaskIpRealAddress = objModelReturn.StrTaskIpRealAddress;
            this.m_iTaskCommunicationPort = objModelReturn.ITaskCommunicationPort;
            this.m_strAssociatedHardware = objModelReturn.StrAssociatedHardware;
            this.m_eTaskStatus = objModelReturn.ETaskStatus;
        }
        #endregion
    }
}
