using System;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
	public class MicroserviceInfos
	{
		/// <summary>
		/// Name of the microservice
		/// </summary>
		public string name { get; set; }

		/// <summary>
		/// Guid that identifies the microservice
		/// </summary>
		public string microserviceGuid { get; set; }

		public string hostname { get; set; }

		public int port { get; set; }

		public MicroserviceInfos() { }

		/// <summary>
		/// Copies all four fields. They are strings and an int, so nothing mutable is shared. other
		/// must not be null.
		/// </summary>
		public MicroserviceInfos(MicroserviceInfos other)
		{
			name = other.name;
			microserviceGuid = other.microserviceGuid;
			hostname = other.hostname;
			port = other.port;
		}
	}
}
