/*
 * Wraps a data-flow client so that its lifetime, timed by ExpirableObject, is extended whenever
 * the client is used. Reading the Client property, receiving data and receiving a command response
 * each reset the expiration timer. Both constructors create the client and then attach the same
 * refresh handlers. DisposeAsync runs the base disposal, detaches those handlers and any others on
 * the client, then shuts the client down in a fixed order: stop acquisition, stop listening,
 * unauthenticate and disconnect.
 */
using JalnotorSoftwareCommon.Tools.LifeCycle;
using System;
using System.Threading.Tasks;

namespace daldeTra.Core.DataFlow.DataFlowBase
{
    public class ExpirableBaseClient : ExpirableObject
    {
        private JalnotorDataFlowBaseClient m_Client;
        public JalnotorDataFlowBaseClient Client
        {
            get
            {
                // Merely fetching the client counts as activity, so callers that keep reading this
                // property keep the object alive.
                base.RefreshExpirationTimer();
                return m_Client;
            }
        }

        public ExpirableBaseClient(TimeSpan lifespan) : base(lifespan)
        {
            m_Client = new JalnotorDataFlowBaseClient();
            HookRefreshHandlers();
        }

        public ExpirableBaseClient(string clientId, TimeSpan lifespan) : base(lifespan)
        {
            m_Client = new JalnotorDataFlowBaseClient(clientId);
            HookRefreshHandlers();
        }

        private void HookRefreshHandlers()
        {
            // Each handler is attached twice, once through the long-term method and once on the
            // event, and DisposeAsync removes both; additions here must be mirrored there.
            m_Client.AddLongTermDataReceivedEventHandler(DataReceived_RefreshExpirationTimer);
            m_Client.evDataReceived += DataReceived_RefreshExpirationTimer;

            m_Client.AddLongTermCmdResponseReceivedEventHandler(CommandResponseReceived_RefreshExpirationTimer);
            m_Client.evCommandResponseReceived += CommandResponseReceived_RefreshExpirationTimer;
        }

        private void DataReceived_RefreshExpirationTimer(object sender, DataReceivedEventArgs args)
        {
            RefreshExpirationTimer();
        }

        private void CommandResponseReceived_RefreshExpirationTimer(object sender, CommandResponseReceivedEventArgs args)
        {
            RefreshExpirationTimer();
        }

        public async override Task DisposeAsync()
        {
            await base.DisposeAsync();

            m_Client.RemoveLongTermDataReceivedEventHandler(DataReceived_RefreshExpirationTimer);
            m_Client.evDataReceived -= DataReceived_RefreshExpirationTimer;
            m_Client.RemoveLongTermCmdResponseReceivedEventHandler(CommandResponseReceived_RefreshExpirationTimer);
            m_Client.evCommandResponseReceived -= CommandResponseReceived_RefreshExpirationTimer;

            m_Client.UnhookCommandResponseReceivedEventHandlers();
            m_Client.UnhookDataReceivedEventHandlers();

            // Each step is awaited before the next, so listening stops only after acquisition has
            // stopped, and disconnecting comes last.
            await m_Client.StopDataAcquisitionAsync();
            await m_Client.StopListeningToCommandResponsesAsync();
            await m_Client.UnauthenticateAsync();
            await m_Client.DisconnectAsync();
        }
    }
}
