/*
 * Describes the state of a service: version, host name and addresses, public key, allowed port,
 * monitoring mode, the options it offers, the tasks it runs and the last error. It moves to and
 * from XML through XmlSerializableObject, and both the copy constructor and deserialize end by
 * calling copyMqttConfiguration with the source object. handleException, handleError and
 * clearError set or reset the error flag and the message together, which keeps them in step.
 */
using JalnotorSoftwareCommon.Tools.Serialization;
using System;
using System.Collections.Generic;

namespace DmCommonClassLibrary.Service
{
    public partial class ServiceInformation : XmlSerializableObject
    {
        #region members
        private String m_strServiceVersion = String.Empty;
        private String m_strServiceComputerName = String.Empty;
        private String m_strServiceComputerIpAdress = String.Empty;
        private String m_strCommunicationIpAdress = String.Empty;
        private String m_strPublicKey = String.Empty;
        private int m_iServiceAllowedCommunicationPort = 0;
        private EnuServiceMonitoring m_eMonitoringMode;
        private bool m_bErrorOccurs = false;
        private List<EnuServiceOptions> m_lAvailableOptions = new List<EnuServiceOptions>();
        private List<ServiceTaskInformation> m_lRunningOptions = new List<ServiceTaskInformation>();
        private String m_strLastErrorOccured = String.Empty;
        #endregion

        #region constructor
        public ServiceInformation()
        {

        }

        /// <summary>
        /// The error flag and the last error message are not copied, so a copy starts without an
        /// error.
        /// </summary>
        public ServiceInformation(ServiceInformation si)
        {
            this.m_strServiceVersion = si.StrServiceVersion;
            this.m_strServiceComputerName = si.StrServiceComputerName;
            this.m_strServiceComputerIpAdress = si.StrServiceComputerIpAdress;
            this.m_strCommunicationIpAdress = si.StrCommunicationIpAdress;
            this.m_strPublicKey = si.StrPublicKey;
            this.m_iServiceAllowedCommunicationPort = si.IServiceAllowedCommunicationPort;
            this.m_eMonitoringMode = si.EMonitoringMode;

            this.m_lAvailableOptions.Clear();
            this.m_lRunningOptions.Clear();
            foreach (var availableTask in si.LAvailableOptions)
            {
                // Option values are enums, so they are copied as they are.
                this.m_lAvailableOptions.Add(availableTask);
            }

            foreach (var runningTask in si.LRunningOptions)
            {
                // Each running task is copied through its own copy constructor, so the copy and
                // the source never share task objects.
                this.m_lRunningOptions.Add(new ServiceTaskInformation(runningTask));
            }
            copyMqttConfiguration(si);
        }
        #endregion

        #region Get and Set
        public String StrServiceVersion { get => m_strServiceVersion; set => m_strServiceVersion = value; }

        public string StrServiceComputerName { get => m_strServiceComputerName; set => m_strServiceComputerName = value; }

        public string StrServiceComputerIpAdress { get => m_strServiceComputerIpAdress; set => m_strServiceComputerIpAdress = value; }

        public string StrCommunicationIpAdress { get => m_strCommunicationIpAdress; set => m_strCommunicationIpAdress = value; }

        public string StrPublicKey { get => m_strPublicKey; set => m_strPublicKey = value; }

        public int IServiceAllowedCommunicationPort { get => m_iServiceAllowedCommunicationPort; set => m_iServiceAllowedCommunicationPort = value; }

        public EnuServiceMonitoring EMonitoringMode { get => m_eMonitoringMode; set => m_eMonitoringMode = value; }

        public List<EnuServiceOptions> LAvailableOptions { get => m_lAvailableOptions; set => m_lAvailableOptions = value; }

        public List<ServiceTaskInformation> LRunningOptions { get => m_lRunningOptions; set => m_lRunningOptions = value; }

        public bool BErrorOccurs { get => m_bErrorOccurs; set => m_bErrorOccurs = value; }

        public string StrLastErrorOccured { get => m_strLastErrorOccured; set => m_strLastErrorOccured = value; }
        #endregion

        #region methods
        public string serialize()
        {
            return base.serialize(typeof(ServiceInformation));
        }

        public void deserialize(String xml)
        {
            // A failed parse throws out of this method before any field changes.
            ServiceInformation objModelReturn = (ServiceInformation)base.deserialized(typeof(ServiceInformation), xml);
            // As in the copy constructor, the error flag and message keep their current values.
            this.m_strServiceVersion = objModelReturn.StrServiceVersion;
            this.m_strServiceComputerName = objModelReturn.StrServiceComputerName;
            this.m_strServiceComputerIpAdress = objModelReturn.StrServiceComputerIpAdress;
            this.m_strCommunicationIpAdress = objModelReturn.StrCommunicationIpAdress;
            this.m_strPublicKey = objModelReturn.StrPublicKey;
            this.m_iServiceAllowedCommunicationPort = objModelReturn.IServiceAllowedCommunicationPort;
            this.m_eMonitoringMode = objModelReturn.EMonitoringMode;

            // The lists are cleared first so that a repeated deserialize replaces entries instead
            // of appending to them.
            this.m_lAvailableOptions.Clear();
            this.m_lRunningOptions.Clear();
            foreach (var availableTask in objModelReturn.LAvailableOptions)
            {
                this.m_lAvailableOptions.Add(availableTask);
            }

            foreach (var runningTask in objModelReturn.LRunningOptions)
            {
                // The parsed task objects are added as they are, unlike in the copy constructor,
                // which copies each one.
                this.m_lRunningOptions.Add(runningTask);
            }
            copyMqttConfiguration(objModelReturn);
        }

        public void handleException(Exception ex)
        {
            this.m_bErrorOccurs = true;
            // Only the exception's message is kept; its type and stack trace are not stored.
            this.m_strLastErrorOccured = ex.Message;
        }

        public void handleError(String errorMessage)
        {
            this.m_bErrorOccurs = true;
            this.m_strLastErrorOccured = errorMessage;
        }

        public void clearError()
        {
            this.m_bErrorOccurs = false;
            this.m_strLastErrorOccured = String.Empty;
        }
        #endregion
    }
}
