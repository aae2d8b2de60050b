/*
 * Stores how to reach one microservice: its technology, service host and port, and optional broker
 * host, port, login and password. Each setter raises PropertyChanged so edits show in bound views.
 * IsValid uses the technology to decide which of these must be filled. ErtlsProject keeps one
 * instance each for Bluetooth, Synovio and Bluetooth51.
 */
using lanlaZa.Tools.UI;
using Ertls;

namespace lanlaZa.Model.eRTLS
{
    ///<summary>
    /// Conatainer for elamicroservice configuration records
    ///</summary>
    public class MicroserviceConfiguration : NotifyChangedBase
    {
        #region PRIVATE DATA

        /// <summary>
        /// Technology selects the IsValid rule, so changing it alone can make a configuration valid
        /// or invalid without touching any other field.
        /// </summary>
        private ErtlsTech m_Technology;
        private string m_ServiceHostname;
        private int m_ServicePort;
        private string m_BrokerHostname;
        private int m_BrokerPort;
        private string m_BrokerLogin;
        private string m_BrokerPassword;

        #endregion PRIVATE DATA

        #region PUBLIC METHODS

        public ErtlsTech Technology
        {
            get { return m_Technology; }
            set { m_Technology = value; OnPropertyChanged(nameof(Technology)); }
        }

        public string ServiceHostname
        {
            get { return m_ServiceHostname; }
            set { m_ServiceHostname = value; OnPropertyChanged(nameof(ServiceHostname)); }
        }

        public int ServicePort
        {
            get { return m_ServicePort; }
            set { m_ServicePort = value; OnPropertyChanged(nameof(ServicePort)); }
        }

        public string BrokerHostname
        {
            get { return m_BrokerHostname; }
            set { m_BrokerHostname = value; OnPropertyChanged(nameof(BrokerHostname)); }
        }

        public int BrokerPort
        {
            get { return m_BrokerPort; }
            set { m_BrokerPort = value; OnPropertyChanged(nameof(BrokerPort)); }
        }

        public string BrokerLogin
        {
            get { return m_BrokerLogin; }
            set { m_BrokerLogin = value; OnPropertyChanged(nameof(BrokerLogin)); }
        }

        public string BrokerPassword
        {
            get { return m_BrokerPassword; }
            set { m_BrokerPassword = value; OnPropertyChanged(nameof(BrokerPassword)); }
        }

        /// <summary>
        /// Bluetooth and Bluetooth51 need a service host and a positive port. Synovio also needs a
        /// broker host and a positive broker port. Any other technology is never valid. Login and
        /// password are not checked.
        /// </summary>
        public bool IsValid()
        {
            // The checks read the backing fields, which hold the last values given to the
            // properties. For example, Synovio with a host, port 50051 and no broker host returns
            // false; adding a broker host and broker port 1883 makes it true.
            if (Technology == ErtlsTech.Bluetooth)
                return !string.IsNullOrEmpty(m_ServiceHostname) && m_ServicePort > 0;
            else if (Technology == ErtlsTech.Synovio)
                return !string.IsNullOrEmpty(m_ServiceHostname) && m_ServicePort > 0
                    && !string.IsNullOrEmpty(m_BrokerHostname) && m_BrokerPort > 0;
            else if (Technology == ErtlsTech.Bluetooth51)
                return !string.IsNullOrEmpty(m_ServiceHostname) && m_ServicePort > 0;
            return false;
        }

        #endregion PUBLIC METHODS
    }
}
