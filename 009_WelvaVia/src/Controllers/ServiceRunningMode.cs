/*
 * Process-wide singleton holding a cancellation-pending flag, an is-alive flag and the
 * RunAsConsole setting. Both flags are read and written under one Mutex, while RunAsConsole is a
 * plain public field outside it.
 */
using System.Threading;
namespace WelvaVia.Controllers
{
    /// <summary>
    /// Service run mode
    /// </summary>
    public class ServiceRunningMode
    {
        //---------------------
        private ServiceRunningMode()
        {
        }

        //---------------------
        public static ServiceRunningMode getInstance()
        {
            // Unlike RenroRioStateController, this check is not locked; a compare-exchange
            // makes concurrent first calls share one instance.
            if (instance == null)
            {
                // A thread that loses the race discards its new object, and every caller returns
                // the stored one.
                Interlocked.CompareExchange(ref instance, new ServiceRunningMode(), null);
            }
            return instance;
        }

        public bool getCancellationPending()
        {
            bool result = false;
            // WaitOne blocks until the mutex is free; the false default is returned only if it
            // reports failure.
            if (m_mutex.WaitOne())
            {
                result = m_cancellationPending;
                m_mutex.ReleaseMutex();
            }
            return result;
        }

        public void setCancellationPending(bool value)
        {
            if (m_mutex.WaitOne())
            {
                m_cancellationPending = value;
                m_mutex.ReleaseMutex();
            }
        }

        public bool getIsAlive()
        {
            bool result = false;
            if (m_mutex.WaitOne())
            {
                result = m_isAlive;
                m_mutex.ReleaseMutex();
            }
            return result;
        }

        public void setIsAlive(bool value)
        {
            if (m_mutex.WaitOne())
            {
                m_isAlive = value;
                m_mutex.ReleaseMutex();
            }
        }

        #region PRIVATE VARIABLE
        private static ServiceRunningMode instance;
        #endregion


        #region PUBLIC VARIABLE
        //---------------------
        // running mode or debug mode
        public bool RunAsConsole = false;
        #endregion

        #region PRIVATE VARIABLE
        /// <summary>
        /// Both flags start false, so the getters report false until a setter is called.
        /// </summary>
        private bool m_cancellationPending = false;
        private bool m_isAlive = false;
        private Mutex m_mutex = new Mutex();
        #endregion
    }
}
