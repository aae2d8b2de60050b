/*
 * Keeps the user's description, GPS text, information and name in one ServiceInformations object
 * behind a lock. The four properties each read or write one field of that object in place.
 * setUserInformations and getUserInformations instead swap in or hand out a whole object through
 * Clone. Every access takes the same static lock, so no two calls run at once, even on different
 * instances.
 */
using JalnotorCommon;

namespace lanlaZa.Configuration
{
    public class CfgUserInformations
    {
        public static readonly string   KEY_SECTION_USER_INFOS      = "user";
        public static readonly string   KEY_DESCRIPTION              = "description";
        public static readonly string   KEY_INFORMATION              = "information";
        public static readonly string   KEY_GPS                      = "gps";
        public static readonly string   KEY_NAME                     = "name";

        /// <summary>
        /// The lock is static, so all instances share it: a property call on one instance waits for
        /// a call on any other.
        /// </summary>
        private static readonly object  m_Lock                      = new object();
        /// <summary>
        /// Starts as a new ServiceInformations, so the getters have an object to read before
        /// setUserInformations is called.
        /// </summary>
        private ServiceInformations     m_userInformations          = new ServiceInformations();

        public string Description
        {
            get
            {
                lock (CfgUserInformations.m_Lock)
                {
                    return m_userInformations.UserSpecificDescription;
                }
            }

            set
            {
                lock (CfgUserInformations.m_Lock)
                {
                    m_userInformations.UserSpecificDescription = value;
                }
            }
        }

        public string Gps
        {
            get
            {
                lock (CfgUserInformations.m_Lock)
                {
                    return m_userInformations.UserSpecificGpsCoordinate;
                }
            }

            set
            {
                lock (CfgUserInformations.m_Lock)
                {
                    m_userInformations.UserSpecificGpsCoordinate = value;
                }
            }
        }

        public string Informations
        {
            get
            {
                lock (CfgUserInformations.m_Lock)
                {
                    return m_userInformations.UserSpecificInformations;
                }
            }

            set
            {
                lock (CfgUserInformations.m_Lock)
                {
                    m_userInformations.UserSpecificInformations = value;
                }
            }
        }

        public string Name
        {
            get
            {
                lock (CfgUserInformations.m_Lock)
                {
                    return m_userInformations.UserSpecificName;
                }
            }

            set
            {
                lock (CfgUserInformations.m_Lock)
                {
                    m_userInformations.UserSpecificName = value;
                }
            }
        }

        public CfgUserInformations()
        { }

        /// <summary>
        /// Stores what userInfos.Clone() returns instead of the reference passed in. A null
        /// argument throws NullReferenceException inside the lock block, which still releases the
        /// lock.
        /// </summary>
        public void setUserInformations(ServiceInformations userInfos)
        {
            lock (CfgUserInformations.m_Lock)
            {
                m_userInformations = userInfos.Clone();
            }
        }

        /// <summary>
        /// Returns a Clone result rather than the held object, so callers do not get the reference
        /// that the properties guard.
        /// </summary>
        public ServiceInformations getUserInformations()
        {
            lock (CfgUserInformations.m_Lock)
            {
                return m_userInformations.Clone();
            }
        }
    }
}
