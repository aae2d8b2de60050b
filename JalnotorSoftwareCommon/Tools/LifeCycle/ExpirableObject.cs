using System;
using System.Threading;
using System.Threading.Tasks;

namespace JalnotorSoftwareCommon.Tools.LifeCycle
{
    /// <summary>
    /// An object that disposes itself when it has not been refreshed for its lifespan.
    /// </summary>
    public class ExpirableObject
    {
        private readonly TimeSpan m_lifespan;
        private readonly Timer m_timer;

        public ExpirableObject(TimeSpan lifespan)
        {
            m_lifespan = lifespan;
            m_timer = new Timer(_ => DisposeAsync(), null, lifespan, Timeout.InfiniteTimeSpan);
        }

        public void RefreshExpirationTimer()
        {
            m_timer.Change(m_lifespan, Timeout.InfiniteTimeSpan);
        }

        public virtual Task DisposeAsync()
        {
            m_timer.Dispose();
            return Task.CompletedTask;
        }
    }
}
