using System.Collections.Generic;

namespace DraveNex.Microservices.Communication
{
    /// <summary>
    /// The microservice clients created, in their order of creation.
    /// </summary>
    public class MicroserviceConnector
    {
        private static readonly MicroserviceConnector instance = new MicroserviceConnector();
        private readonly List<MicroserviceBase> m_microservices = new List<MicroserviceBase>();

        public static MicroserviceConnector getInstance()
        {
            return instance;
        }

        public void add(MicroserviceBase microservice)
        {
            lock (m_microservices) { m_microservices.Add(microservice); }
        }

        /// <summary>
        /// A copy of the list.
        /// </summary>
        public List<MicroserviceBase> get()
        {
            lock (m_microservices) { return new List<MicroserviceBase>(m_microservices); }
        }
    }
}
