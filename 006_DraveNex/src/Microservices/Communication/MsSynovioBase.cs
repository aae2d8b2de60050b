/*
 * Wraps one gRPC client for the Synovio service and turns its calls into uint result codes, where
 * 0 is success and exceptions become ERR_UNHANDLED_EXCEPTION. connect must run first, because it
 * builds the client that login, logout, getVersion, the data-flow methods and command sending all
 * use. Every one of these except command sending returns ERR_CLIENT_NOT_CONNECTED, or the unknown
 * version, while no client exists. login and logout keep the inherited state field in step with
 * the authentication result. Between a successful start and a successful stop of the data flow,
 * each packet from the client is raised again through evReportData, with this object as sender.
 */
using System;
using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Log;
using RenroRio;

using daldeTra.Core.Synovio.Single.Client;

namespace DraveNex.Microservices.Communication
{
    /// <summary>
    /// Wraps the gRPC client for the Synovio service. Every method reports failure as a uint error
    /// code instead of throwing; 0 means success.
    /// </summary>
    public class MsSynovioBase : MicroserviceBase
    {
        /// <summary>
        /// Null until the first connect. Each connect replaces it, so at most one client is held
        /// and subscribed here at a time.
        /// </summary>
        private RenroRioBase m_client;
        #region events
        /// <summary>
        /// Raised only from M_client_evSynovioDataReceived, so it fires only while that handler is
        /// attached: after a successful start and before a successful stop.
        /// </summary>
        public event ReportSynovioDataEventhandler evReportData;
        #endregion

        #region methods
        public MsSynovioBase(MicroServiceConfig msconfig) : base(msconfig)
        {
        }

        public override uint connect(string hostname, int port)
        {
            uint uiRes = 0;
            try
            {
                // release the previous client before replacing it
                if (m_client != null)
                {
                    // The old client's handler is detached first, so it no longer forwards packets
                    // to evReportData once the client is replaced.
                    m_client.evSynovioDataReceived -= M_client_evSynovioDataReceived;
                    m_client.StopSynovioDataFlow();
                    m_client.disconnect();
                }
                // create new instance of grpc client
                m_client = new RenroRioBase();
                // connect through grpc service defined by IP address and port.
                uiRes = m_client.Connect(hostname, port);

                // Hostname and port are stored only after Connect returns 0. A failed attempt logs
                // the code and leaves the earlier values in place.
                if (uiRes != 0)
                {
                    LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("An error occur during connection : error code {0}", uiRes), EnuLogLevel.Error, EnuLogOrigin.Ms));
                    return uiRes;
                }

                this.hostname = hostname;
                this.port = port;

                LoggerHandler.getInstance().Logger.add(new LogItem("Connection Established", EnuLogLevel.Info, EnuLogOrigin.Ms));
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                // Exceptions from tearing down the old client or from Connect are logged and
                // reported as ERR_UNHANDLED_EXCEPTION.
                uiRes = ErrorServiceHandlerClient.ERR_UNHANDLED_EXCEPTION;
            }

            return uiRes;
        }

        public override uint login()
        {
            // Uses the account constants inherited from the base class.
            return this.login(MAIN_DM_LOGIN, MAIN_DM_PASSWORD);
        }

        public override uint login(string login, string certificate)
        {
            // The checks run in a fixed order. A call with both login and certificate empty
            // reports ERR_INVALID_LOGIN, and empty credentials are rejected before the client is
            // checked.
            if (login == null || login.Equals(string.Empty))
                return ErrorServiceHandlerClient.ERR_INVALID_LOGIN;

            if (certificate == null || certificate.Equals(string.Empty))
                return ErrorServiceHandlerClient.ERR_INVALID_PASSWORD;

            if (m_client == null)
                return ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED;

            try
            {
                uint uiRes = m_client.Authenticate(login, certificate);
                // Any nonzero code, such as a rejected certificate, sets the state to Offline,
                // even if it was Online before.
                if (uiRes == 0)
                    state = MsConnectionState.Online;
                else
                    state = MsConnectionState.Offline;

                return uiRes;
            }
            catch
            {
                // Exceptions are not logged here, and they leave the state as it was.
                return ErrorServiceHandlerClient.ERR_UNHANDLED_EXCEPTION;
            }
        }

        public override uint logout()
        {
            if (m_client == null)
                return ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED;

            try
            {
                uint uiRes = m_client.Unauthenticate();
                // A failed Unauthenticate leaves the state unchanged, so the client can still
                // count as Online.
                if (uiRes == 0)
                    state = MsConnectionState.Offline;

                return uiRes;
            }
            catch
            {
                return ErrorServiceHandlerClient.ERR_UNHANDLED_EXCEPTION;
            }
        }

        /// <summary>
        /// Provides the version of microservice if connected
        /// </summary>
        /// <returns>DM_UNKNOWN_MS_VERSION if m_client = null or the microservice version.</returns>
        public override string getVersion()
        {
            if (m_client == null)
                return DM_UNKNOWN_MS_VERSION;

            try
            {
                RenroRioMicroserviceStatus status = m_client.GetServiceStatus();

                if (status != null)
                    return status.MicroserviceInfos.ServiceVersion;

                return DM_UNKNOWN_MS_VERSION;
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                return DM_UNKNOWN_MS_VERSION;
            }
        }

        public uint StartSynovioDataFlow(string hostname, int port)
        {
            if (m_client == null)
                return ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED;

            try
            {
                uint uiRes = m_client.StartSynovioDataFlow(hostname, port);
                // The handler is attached only after the feed starts, so a failed start delivers
                // no packets. It is removed first, so two starts without a stop keep one handler.
                if (uiRes == 0)
                {
                    m_client.evSynovioDataReceived -= M_client_evSynovioDataReceived;
                    m_client.evSynovioDataReceived += M_client_evSynovioDataReceived;
                }

                return uiRes;
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                return ErrorServiceHandlerClient.ERR_UNHANDLED_EXCEPTION;
            }
        }

        public uint StopSynovioDataFlow()
        {
            if (m_client == null)
                return ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED;

            try
            {
                uint uiRes = m_client.StopSynovioDataFlow();
                // The handler stays attached when the stop fails, so packets keep reaching
                // evReportData until a later stop succeeds.
                if (uiRes == 0)
                    m_client.evSynovioDataReceived -= M_client_evSynovioDataReceived;

                return uiRes;
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                return ErrorServiceHandlerClient.ERR_UNHANDLED_EXCEPTION;
            }
        }

        public uint StopSynovioDataFlow(string strHostname, int iPort)
        {
            if (m_client == null)
                return ErrorServiceHandlerClient.ERR_CLIENT_NOT_CONNECTED;

            try
            {
                uint uiRes = m_client.StopSynovioDataFlow();

                if (uiRes == 0)
                    m_client.evSynovioDataReceived -= M_client_evSynovioDataReceived;

                return uiRes;
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                return ErrorServiceHandlerClient.ERR_UNHANDLED_EXCEPTION;
            }
        }

        public Tuple<uint, string> SendRenroRioCommand(string brokerHostname, uint brokerPort, uint networkId, uint uiAddress, uint sourceEndpoint, uint destinationEndpoint, string command)
        {
            try
            {
                // With no client, this call throws NullReferenceException, and the catch returns
                // ERR_UNHANDLED_EXCEPTION paired with an empty answer string.
                return m_client.SendRenroRioCommand(brokerHostname, brokerPort, networkId, uiAddress, sourceEndpoint, destinationEndpoint, command);
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                return new Tuple<uint, string>(ErrorServiceHandlerClient.ERR_UNHANDLED_EXCEPTION, string.Empty);
            }
        }

        private void M_client_evSynovioDataReceived(object sender, string brokerhostname, RenroRioDataPacket data)
        {
            try
            {
                // The broker hostname from the client event is dropped. Subscribers get only the
                // packet, with this wrapper as sender.
                evReportData?.Invoke(this, data);
            }
            catch (Exception ex)
            {
                // Subscriber exceptions are logged here, so they do not propagate back into the
                // client that raised the packet.
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }
        }
        #endregion
    }
}
