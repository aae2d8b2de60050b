using DmCommonClassLibrary.Service;
using DmCommonClassLibrary.Error;
using JalnotorSoftwareCommon.Tools.Serialization;
using System.Linq;

namespace DmCommonClassLibrary.Client
{
    /// <summary>
    /// A server response to device manager client requests
    /// </summary>
    public class DmServiceResponse : XmlSerializableObject
    {
        /// <summary>
        /// Request object
        /// </summary>
        private DmClientRequest m_originalRequest;

        /// <summary>
        /// Response ErrorCode
        /// </summary>
        private int m_iLastErrorCode = ConnectionErrors.ERROR_CONNECTION_OK;

        /// <summary>
        /// Error message if iErrorCode is different from ERROR_CONNECTION_OK
        /// </summary>
        private string m_strLastErrorMessage = string.Empty;

        /// <summary>
        /// Response type that can be used to describe the object in string response
        /// </summary>
        private string m_strResponseType = string.Empty;

        /// <summary>
        /// Device manager service response
        /// It can be a list of Ble device (xml format)
        /// 
        /// </summary>
        private string m_strResponseObject = string.Empty;

        /// <summary>
        /// The service informations. These informations aims to permit the Dm App to know what to do when the DmService send a generic response
        /// </summary>
        private ServiceInformation m_serviceInformation;

        /// <summary>
        /// Starts with ERROR_CONNECTION_OK and no ServiceInformation until one is set or
        /// deserialized.
        /// </summary>
        public DmServiceResponse()
        {

        }

        /// <summary>
        /// Origine client request
        /// </summary>
        public DmClientRequest OriginalRequest
        {
            get { return m_originalRequest; }
            set { m_originalRequest = value; }
        }

        /// <summary>
        /// If an error occurs, return the last error code (ERROR_CONNECTION_OK by default)
        /// </summary>
        public int ILastErrorCode
        {
            get { return m_iLastErrorCode; }
            set { m_iLastErrorCode = value; }
        }

        /// <summary>
        /// If an error occurs, return the last error code message
        /// </summary>
        public string StrLastErrorMessage
        {
            get { return m_strLastErrorMessage; }
            set { m_strLastErrorMessage = value; }
        }

        /// <summary>
        /// The response object type
        /// </summary>
        public string StrResponseType
        {
            get { return m_strResponseType; }
            set { m_strResponseType = value; }
        }

        /// <summary>
        /// The payload is XML text such as concatenated BleDevice elements; StrResponseType tells
        /// how to read it.
        /// </summary>
        public string StrResponseObject
        {
            get { return m_strResponseObject; }
            set { m_strResponseObject = value; }
        }

        public ServiceInformation ServiceInformation
        {
            get { return m_serviceInformation; }
            set { m_serviceInformation = value; }
        }

        /// <summary>
        /// Return the xml serialization of the client request
        /// </summary>
        /// <returns></returns>
        public string serialize()
        {
            return base.serialize(typeof(DmServiceResponse));
        }

        /// <summary>
        /// Deserialize an xml text to the client request object
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public void deserialize(string xml)
        {
            DmServiceResponse clientRequest = (DmServiceResponse)base.deserialized(typeof(DmServiceResponse), xml);
            // The request is taken by reference, not copied.
            this.m_originalRequest = clientRequest.OriginalRequest;
            this.m_iLastErrorCode = clientRequest.ILastErrorCode;
            this.m_strLastErrorMessage = clientRequest.StrLastErrorMessage;
            this.m_strResponseType = clientRequest.StrResponseType;
            this.m_strResponseObject = clientRequest.StrResponseObject;
            // After deserialize ServiceInformation is never null; a missing one becomes an empty
            // default instance.
            if (clientRequest.ServiceInformation != null)
            {
                this.m_serviceInformation = new ServiceInformation(clientRequest.ServiceInformation);
            }
            else
            {
                this.m_serviceInformation = new ServiceInformation();
            }
        }
    }
}
