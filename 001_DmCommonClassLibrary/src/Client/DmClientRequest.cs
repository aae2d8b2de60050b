/*
 * Builds the request a client sends to the device manager service: which service function to run,
 * for which service application, a configuration payload held as a string, and the caller's
 * DmClientInformation. It travels as XML through XmlSerializableObject. deserialize reads into a
 * temporary instance and copies its fields into this one, making its own copy of the client
 * information.
 */
using DmCommonClassLibrary.Service;
using JalnotorSoftwareCommon.Tools.Serialization;

namespace DmCommonClassLibrary.Client
{
    public class DmClientRequest : XmlSerializableObject
    {
        private EnuServiceFunction m_eServiceFunction;
        private EnuServiceApplications m_eServiceApplication;
        /// <summary>
        /// Defaults to empty rather than null for requests that carry no configuration.
        /// </summary>
        private string m_strConfigurationObject = string.Empty;

        /// <summary>
        /// Device manager client additional informations
        /// </summary>
        private DmClientInformation m_clientInformation = null;

        public DmClientRequest()
        {

        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="request"></param>
        public DmClientRequest(DmClientRequest request)
        {
            this.m_eServiceFunction = request.EServiceFunction;
            this.m_eServiceApplication = request.EServiceApplication;
            // Precondition: request.ClientInformation must be non-null, because the
            // DmClientInformation copy constructor reads its properties. This gives the new
            // request its own instance, so later edits to the source's client information do not
            // reach it.
            this.m_clientInformation = new DmClientInformation(request.ClientInformation);
            // Strings are immutable, so sharing the source's value here is equivalent to copying
            // it.
            this.m_strConfigurationObject = request.StrConfigurationObject;
        }

        public EnuServiceFunction EServiceFunction
        {
            get { return m_eServiceFunction; }
            set { m_eServiceFunction = value; }
        }

        public EnuServiceApplications EServiceApplication
        {
            get { return m_eServiceApplication; }
            set { m_eServiceApplication = value; }
        }

        public DmClientInformation ClientInformation
        {
            get { return m_clientInformation; }
            set { m_clientInformation = value; }
        }

        public string StrConfigurationObject { get => m_strConfigurationObject; set => m_strConfigurationObject = value; }

        /// <summary>
        /// Return the xml serialization of the object
        /// </summary>
        /// <returns></returns>
        public string serialize()
        {
            return base.serialize(typeof(DmClientRequest));
        }

        /// <summary>
        /// Deserialize the object
        /// </summary>
        /// <param name="xml"></param>
        public void deserialize(string xml)
        {
            // A request deserialized without ClientInformation keeps it null.
            DmClientRequest request = (DmClientRequest)base.deserialized(typeof(DmClientRequest), xml);
            this.m_eServiceFunction = request.EServiceFunction;
            this.m_eServiceApplication = request.EServiceApplication;
            // Client information is copied only when present.
            this.m_clientInformation = request.ClientInformation == null ? null : new DmClientInformation(request.ClientInformation);
            this.m_strConfigurationObject = request.StrConfigurationObject;
        }
    }
}
