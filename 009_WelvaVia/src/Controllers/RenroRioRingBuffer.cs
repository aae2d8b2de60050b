/*
 * Keeps one RenroRioDatapacketHandler per session id and expires the ones clients stop using. A
 * timer runs CheckHandlersAreAlive at construction and then hourly. Any handler whose
 * LastAliveTime is more than HANDLER_LIFETIME hours old is stopped and removed. Every read or
 * change of the handler map goes through m_HandlersLock.
 */
using System;
using System.Threading;
using NorteVo.MQTT;
using System.Collections.Generic;

namespace WelvaVia.Controllers
{
    public class RenroRioRingBuffer
    {
        /// <summary>
        /// In hours. Because checks run hourly, a handler goes between 48 and 49 hours after its
        /// last client call. Example: a check 48.5 hours after the last GetLast removes it, while
        /// one 47.5 hours after does not.
        /// </summary>
        public const int HANDLER_LIFETIME = 48;
        private object m_HandlersLock = new object();

        /// <summary>
        /// Kept in a field so the timer stays referenced as long as this object lives.
        /// </summary>
        private Timer m_CheckHandlersTimer;
        private Dictionary<string, RenroRioDatapacketHandler> m_PacketHandlers = new Dictionary<string, RenroRioDatapacketHandler>();

        //==================================================
        /// <summary>
        /// construtor
        /// </summary>
        public RenroRioRingBuffer()
        {
            m_CheckHandlersTimer = new Timer(new TimerCallback(CheckHandlersAreAlive), null, TimeSpan.Zero, TimeSpan.FromHours(1));
        }

        //==================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="ob"></param>
        private void CheckHandlersAreAlive(Object ob)
        {
            List<string> sessionIdsToRemove = new List<string>();
            try
            {
                lock (m_HandlersLock)
                {
                    foreach (string sessionId in m_PacketHandlers.Keys)
                    {
                        if (DateTime.Now - m_PacketHandlers[sessionId].LastAliveTime > TimeSpan.FromHours(HANDLER_LIFETIME))
                        {
                            sessionIdsToRemove.Add(sessionId);
                        }
                    }

                    foreach (string sessionId in sessionIdsToRemove)
                    {
                        // StopListening disconnects the MQTT client before the handler leaves the
                        // map. RemovePacketHandler takes m_HandlersLock again, which a C# lock
                        // allows on the same thread.
                        m_PacketHandlers[sessionId].StopListening();
                        RemovePacketHandler(sessionId);
                    }
                }

                sessionIdsToRemove.Clear();

            }
            catch (Exception e)
            {
                RenroRioStateController.getInstance().Logger.add(new JalnotorSoftwareCommon.Log.LogItem("[RenroRioRingBuffer][CheckHandlersAreAlive] EXCEPTION: " + e.Message));
            }
        }


        //==================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="brokerAddress"></param>
        /// <param name="brokerPort"></param>
        /// <returns></returns>
        public RenroRioDatapacketHandler CreatePacketHandler(string sessionId, string brokerAddress, int brokerPort)
        {
            lock (m_HandlersLock)
            {
                // A duplicate session id throws instead of replacing the handler. The new handler
                // has its own SynovioMqttController and receives nothing until the caller runs
                // StartListening.
                if (m_PacketHandlers.ContainsKey(sessionId))
                {
                    throw new Exception("RenroRioDatapacketHandler with session id key " + sessionId + " already exists)");
                }
                RenroRioDatapacketHandler handler = new RenroRioDatapacketHandler(new SynovioMqttController(brokerAddress, brokerPort));
                m_PacketHandlers.Add(sessionId, handler);
                return handler;
            }
        }


        //==================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sessionId"></param>
        public RenroRioDatapacketHandler GetPacketHandler(string sessionId)
        {
            lock (m_HandlersLock)
            {
                // An unknown id gives null rather than an exception.
                if (m_PacketHandlers.ContainsKey(sessionId))
                {
                    return m_PacketHandlers[sessionId];
                }

                return null;
            }
        }

        //==================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sessionId"></param>
        public void RemovePacketHandler(string sessionId)
        {
            lock (m_HandlersLock)
            {
                // Only removes the handler from the map; unlike the expiry path, it does not call
                // StopListening. An unknown id is ignored.
                if (m_PacketHandlers.ContainsKey(sessionId))
                {
                    m_PacketHandlers.Remove(sessionId, out RenroRioDatapacketHandler handler);
                }
            }
        }
    }
}
