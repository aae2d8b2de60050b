using JalnotorSoftwareCommon.Tools.Serialization;
using DmCommonClassLibrary.Service;

namespace DmCommonClassLibrary.Client
{
    public class DmClientInformation : XmlSerializableObject
    {
        /// <summary>
        /// Separator used by getKey; a name or address containing ";" makes the key ambiguous.
        /// </summary>
        private const string KEY_SEP = ";";

        /// <summary>
        /// Not copied by the copy constructor or by deserialize, so it is lost on both paths.
        /// </summary>
        private EnuServiceMonitoring m_e_DEPRECATED_Mode_Monitoring;


        /// <summary>
        /// the current DmClient version that try t access the serivce
        /// </summary>
        private string m_strDeviceManagerVersion = string.Empty;

        /// <summary>
        /// The DM client computer name
        /// </summary>
        private string m_strDeviceManagerComputerName = string.Empty;

        /// <summary>
        /// the DM client computer network ip address
        /// </summary>
        private string m_strComputerNetworkIpAdress = string.Empty;

        /// <summary>
        /// the Device manager connection ip address to the service
        /// </summary>
        private string m_strDeviceManagerConnectionIpAdress = string.Empty;

        /// <summary>
        /// The DmClient public key
        /// </summary>
        private string m_strPublicKey = string.Empty;

        public DmClientInformation()
        {

        }


        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="infos"></param>
        public DmClientInformation(DmClientInformation infos)
        {
            // infos must not be null. Strings are shared, which is fine because they are
            // immutable.
            this.m_strDeviceManagerVersion = infos.StrDeviceManagerVersion;
            this.m_strDeviceManagerComputerName = infos.StrDeviceManagerComputerName;
            this.m_strComputerNetworkIpAdress = infos.StrComputerNetworkIpAdress;
            this.m_strDeviceManagerConnectionIpAdress = infos.StrDeviceManagerConnectionIpAdress;
            this.m_strPublicKey = infos.StrPublicKey;
        }

        /// <summary>
        /// Public read/write properties are what the XML serializer writes and reads.
        /// </summary>
        public string StrDeviceManagerVersion
        {
            get { return m_strDeviceManagerVersion; }
            set { m_strDeviceManagerVersion = value; }
        }

        public string StrDeviceManagerComputerName
        {
            get { return m_strDeviceManagerComputerName; }
            set { m_strDeviceManagerComputerName = value; }
        }

        public string StrComputerNetworkIpAdress
        {
            get { return m_strComputerNetworkIpAdress; }
            set { m_strComputerNetworkIpAdress = value; }
        }

        public string StrDeviceManagerConnectionIpAdress
        {
            get { return m_strDeviceManagerConnectionIpAdress; }
            set { m_strDeviceManagerConnectionIpAdress = value; }
        }

        public string StrPublicKey
        {
            get { return m_strPublicKey; }
            set { m_strPublicKey = value; }
        }

        /// <summary>
        /// Serialized with the rest, but deserialize does not copy it back into this instance.
        /// </summary>
        public EnuServiceMonitoring E_DEPRECATED_Mode_Monitoring
        {
            get { return m_e_DEPRECATED_Mode_Monitoring; }
            set { m_e_DEPRECATED_Mode_Monitoring = value; }
        }

        /// <summary>
        /// Return the xml serialization of the object
        /// </summary>
        /// <returns></returns>
        public string serialize()
        {
            return base.serialize(typeof(DmClientInformation));
        }

        /// <summary>
        /// Deserialize the object
        /// </summary>
        /// <param name="xml"></param>
        public void deserialize(string xml)
        {
            // Copies the fields from a fresh instance because deserializing cannot replace "this";
            // a field added here must also be added to the copy constructor.
            DmClientInformation info = (DmClientInformation)base.deserialized(typeof(DmClientInformation), xml);
            this.m_strDeviceManagerVersion = info.StrDeviceManagerVersion;
            this.m_strDeviceManagerComputerName = info.StrDeviceManagerComputerName;
            this.m_strComputerNetworkIpAdress = info.StrComputerNetworkIpAdress;
            this.m_strDeviceManagerConnectionIpAdress = info.StrDeviceManagerConnectionIpAdress;
            this.m_strPublicKey = info.StrPublicKey;
        }

        /// <summary>
        /// Retreive client information to create an informative text
        /// </summary>
        /// <returns></returns>
        public string getKey()
        {
            return m_strDeviceManagerComputerName + KEY_SEP + this.StrComputerNetworkIpAdress + KEY_SEP + this.StrDeviceManagerConnectionIpAdress;
        }
    }
}
