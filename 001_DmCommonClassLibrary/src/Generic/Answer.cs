/*
 * Generic XML-serializable result with three separate flags (error, exception, success) and an
 * exception message. The Exception constructor sets only the exception flag and copies ex.Message,
 * leaving BSuccess and BIsError false.
 */
using JalnotorSoftwareCommon.Tools.Serialization;
using System;

namespace DmCommonClassLibrary.Generic
{
    /// <summary>
    /// Generic answer (to be extended)
    /// </summary>
    public class Answer : XmlSerializableObject
    {
        private bool m_bIsError;

        private bool m_bExceptionOccurs;

        private bool m_bSuccess;

        private string m_strExceptionMessage = string.Empty;

        public Answer()
        {

        }

        public Answer(Exception ex)
        {
            this.m_bExceptionOccurs = true;
            // A null ex throws here when its Message is read.
            this.m_strExceptionMessage = ex.Message;
        }
        public bool BIsError
        {
            get { return m_bIsError; }
            set { m_bIsError = value; }
        }

        public bool BExceptionOccurs
        {
            get { return m_bExceptionOccurs; }
            set { m_bExceptionOccurs = value; }
        }

        public bool BSuccess
        {
            get { return m_bSuccess; }
            set { m_bSuccess = value; }
        }

        public string StrExceptionMessage
        {
            get { return m_strExceptionMessage; }
            set { m_strExceptionMessage = value; }
        }


        /// <summary>
        /// Reads and writes the same field as StrExceptionMessage, so setting either one changes
        /// both.
        /// </summary>
        public string StrExceptionMessage1 { get => m_strExceptionMessage; set => m_strExceptionMessage = value; }
    }
}
