/*
 * Wraps a dataflow master client in an ExpirableObject so that use renews its lifetime. Reading
 * Client calls RefreshExpirationTimer, and so does every data or command-response event the client
 * raises. The constructor subscribes the same two handlers twice, once through the long-term
 * handler methods and once through the plain events. DisposeAsync detaches both before shutting
 * the client down.
 */
using JalnotorSoftwareCommon.Tools.LifeCycle;
using ZalriTix.TorbeRa.Interoperability.Model;
using System;
using System.Threading.Tasks;

namespace daldeTra.Core.DataFlow.DataFlowMaster
{
    public class ExpirableMasterClient : ExpirableObject
    {

        #region Props
        private JalnotorDataFlowMasterClient m_Client;
        public JalnotorDataFlowMasterClient Client {
            get {
                // Reading the client counts as activity, so each access renews the lifespan before
                // the client is handed out.
                RefreshExpirationTimer();
                return m_Client; 
            }
        }
        #endregion

        #region Constructor
        public ExpirableMasterClient(string clientId, TimeSpan lifespan) : base(lifespan)
        {
            m_Client = new JalnotorDataFlowMasterClient(clientId);
            // Each handler is attached both through long-term registration and through the event,
            // and DisposeAsync must remove both.
            m_Client.AddLongTermDataReceivedEventHandler(DataReceived_RefreshExpirationTimer);
            m_Client.evDataReceived += DataReceived_RefreshExpirationTimer;

            m_Client.AddLongTermCmdResponseReceivedEventHandler(CommandResponseReceived_RefreshExpirationTimer);
            m_Client.evCommandResponseReceived += CommandResponseReceived_RefreshExpirationTimer;
        }

        private void DataReceived_RefreshExpirationTimer(object sender, DataReceivedEventArgs args) {
            RefreshExpirationTimer();
        }

        private void CommandResponseReceived_RefreshExpirationTimer(object sender, CommandResponseReceivedEventArgs args) {
            RefreshExpirationTimer();
        }
        #endregion

        #region Disposing
        public override async Task DisposeAsync()
        {
            // Base disposal runs first. The client teardown then follows a fixed order: stop
            // acquisition, stop listening, drop the base microservices, unauthenticate,
            // disconnect.
            await base.DisposeAsync();
            m_Client.RemoveLongTermDataReceivedEventHandler(DataReceived_RefreshExpirationTimer);
            m_Client.evDataReceived -= DataReceived_RefreshExpirationTimer;
            m_Client.RemoveLongTermCmdResponseReceivedEventHandler(CommandResponseReceived_RefreshExpirationTimer);
            m_Client.evCommandResponseReceived -= CommandResponseReceived_RefreshExpirationTimer;

            m_Client.UnhookCommandResponseReceivedEventHandlers();
            m_Client.UnhookDataReceivedEventHandlers();

            await m_Client.StopDataAcquisitionAsync(null);
            await m_Client.StopListeningToCommandResponsesAsync();
            await m_Client.RemoveAllBaseMicroservicesAsync();
            await m_Client.UnauthenticateAsync();
            await m_Client.DisconnectAsync();
        }
        #endregion
    }
}
