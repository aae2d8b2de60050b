using System;
using System.Collections.Generic;
using System.Text;
using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Log;
using static DraveNex.Microservices.Communication.MsCommunication;

namespace DraveNex.Microservices.Communication
{
    /// <summary>
    /// Finds a connected MsSynovioBase by name and forwards calls to it. Every method except
    /// getMicroserviceName assumes setMicroservice has already succeeded.
    /// </summary>
    public class SynovioMicroservice : MsCommunication
    {
        #region members
        MsSynovioBase m_msSynovio;
        #endregion

        #region events
        /// <summary>
        /// Hides the base-class event, so subscribers must hold a SynovioMicroservice reference to
        /// receive packets.
        /// </summary>
        public new event ReportSynovioDataEventhandler evReportdata;
        #endregion
        #region methods
        public SynovioMicroservice() { }

        public SynovioMicroservice(string strMsName) { setMicroservice(strMsName); }

        /// <summary>
        /// Picks the first registered microservice whose Username matches and whose type is
        /// MsSynovioBase. It returns false and leaves the current selection unchanged when nothing
        /// matches.
        /// </summary>
        public override bool setMicroservice(string strMsName)
        {
            List<MicroserviceBase> microservices = MicroserviceConnector.getInstance().get();

            foreach (MicroserviceBase data in microservices)
            {
                if (data.Username.Equals(strMsName) && data is MsSynovioBase)
                {
                    // creation de l'equivalent IMs
                    m_msSynovio = data as MsSynovioBase;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns an empty string when no microservice has been selected.
        /// </summary>
        public override string getMicroserviceName()
        {
            string strName = string.Empty;

            if (m_msSynovio != null)
                strName = m_msSynovio.Username;

            return strName;
        }

        public new Tuple<UInt32, string> sendCommand(
            string brokerHostname, uint brokerPort,
            uint networkId, uint uiAddress,
            uint sourceEndpoint, uint destinationEndpoint, byte[] command)
        {
             // Bytes are decoded as ASCII, so any byte above 0x7F turns into '?'.
             string strCommand = Encoding.ASCII.GetString(command);
            return m_msSynovio.SendRenroRioCommand(brokerHostname, brokerPort, networkId, uiAddress, sourceEndpoint, destinationEndpoint, strCommand);
        }

        public new Tuple<UInt32, string> sendCommand(
            string brokerHostname, uint brokerPort,
            uint networkId, uint uiAddress,
            uint sourceEndpoint, uint destinationEndpoint, string strCommand)
        {
            return m_msSynovio.SendRenroRioCommand(brokerHostname, brokerPort, networkId, uiAddress, sourceEndpoint, destinationEndpoint, strCommand);
        }

        /// <summary>
        /// This adds another subscription on top of the one made inside MsSynovioBase; repeated
        /// starts keep only one subscription at this level.
        /// </summary>
        public new bool startDataFlow(string hostname, int port)
        {
            uint uiRes = m_msSynovio.StartSynovioDataFlow(hostname, port);

            if (uiRes == 0)
            {
                m_msSynovio.evReportData -= M_msSynovio_evReportData;
                m_msSynovio.evReportData += M_msSynovio_evReportData;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Errors are swallowed here; callers cannot tell whether the stop succeeded.
        /// </summary>
        public new void stopDataFlow()
        {
            try
            {
                uint uiRes = m_msSynovio.StopSynovioDataFlow();

                if (uiRes == 0)
                    m_msSynovio.evReportData -= M_msSynovio_evReportData;
            }
            catch { }
        }

        public new void stopDataFlow(string strHostname, int iPort)
        {
            try
            {
                uint uiRes = m_msSynovio.StopSynovioDataFlow(strHostname, iPort);

                if (uiRes == 0)
                    m_msSynovio.evReportData -= M_msSynovio_evReportData;
            }
            catch { }
        }

        /// <summary>
        /// Exceptions from subscribers are discarded without logging.
        /// </summary>
        private void M_msSynovio_evReportData(object sender, RenroRio.RenroRioDataPacket data)
        {
            try
            {
                evReportdata?.Invoke(this, data);
            }
            catch { }
        }
        #endregion
    }
}
