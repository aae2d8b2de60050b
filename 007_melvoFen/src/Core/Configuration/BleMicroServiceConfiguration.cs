/*
 * Loads the service's settings from its INI configuration file into four section objects
 * (authentication, MQTT, log, user details) held by one lazily created, process-wide instance.
 * Construction runs initializeConfiguration once, and update() runs it again later. Under
 * updateLock it calls the four section readers in a fixed order, and it replaces a section's
 * object with a fresh default whenever that reader reports failure. The authentication reader also
 * opens a connection through AuthenticationController when authentication is enabled, so a load
 * can fail on the network as well as on the file. With m_bDebug set, the constructor echoes each
 * new logger item and the loaded settings to the console.
 */
using lanlaZa.Configuration;
using lanlaZa.Controller.Authentication;
using JalnotorSoftwareCommon.Error;
using JalnotorSoftwareCommon.Log;
using JalnotorSoftwareCommon.Tools;
using JalnotorSoftwareCommon.Tools.Files;
using JalnotorSoftwareCommon.Tools.Files.Ini;
using System;

namespace melvoFen.Core.Configuration
{
    public class BleMicroServiceConfiguration
    {
        #region [DECLARATIONS] Config Sections

        public static readonly string SECTION_USER = "user";
        public static readonly string KEY_DEFAULT_USER = "default";

        #endregion

        // service on network part
        private CfgAuthentication m_configAuthentication = new CfgAuthentication();
        /// <summary>
        /// Like m_configAuthentication above, these objects start from their own field defaults and
        /// are swapped for new instances when their reader fails, so a reference taken earlier
        /// through a getter keeps pointing at the old object after such a reset.
        /// </summary>
        private CfgMqtt m_configurationMqtt = new CfgMqtt();
        private CfgLog m_configurationLog = new CfgLog();
        private CfgUserInformations m_userInfos = new CfgUserInformations();

        // this service filesystem
        private JALNOTORSoftwareFileSystem m_BluetoothMicroServiceFileSystem;

        // this service logger manager (the process logger, which GetLogInformations reads)
        private Logger m_logger = LoggerHandler.getInstance().Logger;

        // debug option
        private bool m_bDebug = true;

        #region [DECLARATIONS] Singleton Implemented

        /// <summary>
        /// Created at most once by getInstance, under singletonLock.
        /// </summary>
        private static BleMicroServiceConfiguration instance = null;
        private static readonly object singletonLock = new object();
        /// <summary>
        /// Kept separate from singletonLock so that loads are serialized on their own. Creating the
        /// instance takes singletonLock first and then updateLock inside initializeConfiguration,
        /// always in that order.
        /// </summary>
        private static readonly object updateLock = new object();

        #endregion

        #region [DECLARATIONS] Constants
        
        private const string KEY_MQTT = "mqtt";
        private const string KEY_LOG = "log";

        #endregion

        #region [GETTERS / SETTERS] Service

        public CfgAuthentication ConfigAuthentication
        {
            get
            {
                return m_configAuthentication;
            }
        }

        public CfgMqtt ConfigurationMqtt
        {
            get
            {
                return m_configurationMqtt;
            }
        }

        public CfgLog ConfigurationLog
        {
            get
            {
                return m_configurationLog;
            }
        }

        public CfgUserInformations ConfigUserInfos
        {
            get
            {
                return m_userInfos;
            }
        }

        /// <summary>
        /// Returns the same Logger taken from LoggerHandler when the field was initialized; failed
        /// section reads are recorded on it.
        /// </summary>
        public Logger Logger
        {
            get
            {
                return m_logger;
            }
        }

        #endregion

        #region [DECLARATIONS] Constructors
        /// <summary>
        /// The result of the first load is discarded, so the instance exists even when loading
        /// failed and holds defaults or partly merged values. The debug subscription is made only
        /// after that load, so items logged during it are not echoed by M_logger_evNewLogItemAdded.
        /// </summary>
        private BleMicroServiceConfiguration()
        {
            initializeConfiguration();

            // for debug mode
            if (m_bDebug)
            {
                m_logger.evNewLogItemAdded += M_logger_evNewLogItemAdded;
                printDebugConfiguration();
            }
        }

        #endregion

        #region [DECLARATIONS] Implements Singleton
        /// <summary>
        /// The check and the creation both happen inside the lock, so concurrent first callers all
        /// receive the single instance; every call pays for taking the lock.
        /// </summary>
        public static BleMicroServiceConfiguration getInstance()
        {
            lock (singletonLock)
            {
                if (instance == null)
                {
                    instance = new BleMicroServiceConfiguration();
                }
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Rereads the file over the values already held. String and port keys missing from the
        /// file keep their current values, while log settings and the authentication enable flag
        /// are recomputed. When authentication is enabled, it also connects again.
        /// </summary>
        public bool update()
        {
            return initializeConfiguration();
        }

        #region [DECLARATIONS] Private methods

        /// <summary>
        /// Merges the authentication keys and then, if authentication is enabled, connects. Any
        /// exception from the parser or the connection is logged and turns into false, and the
        /// caller then discards the merged values by resetting the object.
        /// </summary>
        private bool updateAuthenticationConfig(InifileParser iniconfig)
        {
            try
            {
                string host = iniconfig.get(CfgService.KEY_SECTION_AUTHENTICATION, CfgService.KEY_HOST);
                string login = iniconfig.get(CfgService.KEY_SECTION_AUTHENTICATION, CfgService.KEY_LOGIN);
                string password = iniconfig.get(CfgService.KEY_SECTION_AUTHENTICATION, CfgService.KEY_PASSWORD);

                m_configAuthentication.host = host ?? m_configAuthentication.host;
                m_configAuthentication.login = login ?? m_configAuthentication.login;
                m_configAuthentication.password = password ?? m_configAuthentication.password;

                bool? bEnable = iniconfig.getBoolean(CfgService.KEY_SECTION_AUTHENTICATION, CfgService.KEY_ENABLE);
                int? _port= iniconfig.getInteger(CfgService.KEY_SECTION_AUTHENTICATION, CfgService.KEY_PORT);

                // Unlike the other keys, a missing enable key does not keep the held value; it
                // becomes true. Example: a file without the key enables authentication and
                // triggers a connection, even if an earlier load had set it to false.
                m_configAuthentication.enable = bEnable ?? true;
                m_configAuthentication.port = _port ?? m_configAuthentication.port;

                // When enabled, success here requires both a readable section and a connection result of ERR_OK;
                // the connection uses the merged host and port, so a missing key falls back to the
                // value already held.
                return !m_configAuthentication.enable || AuthenticationController.getInstance().connect(m_configAuthentication.host, m_configAuthentication.port) == ErrorServiceHandlerBase.ERR_OK;
            }
            catch (Exception e)
            {
                m_logger.add(new LogItem(e));
            }
            return false;
        }
        /// <summary>
        /// Succeeds whenever reading raises no exception, even if the section or its keys are
        /// absent. Example: with no port key on the first load, port stays at the CfgMqtt default
        /// of 8883.
        /// </summary>
        private bool updateMqttConfig(InifileParser iniconfig)
        {
            try
            {
                string hostname = iniconfig.get(CfgMqtt.KEY_SECTION_MQTT, CfgMqtt.KEY_MQTT_HOSTNAME);
                string user = iniconfig.get(CfgMqtt.KEY_SECTION_MQTT, CfgMqtt.KEY_MQTT_USER);
                string passwd = iniconfig.get(CfgMqtt.KEY_SECTION_MQTT, CfgMqtt.KEY_MQTT_PASSWORD);

                m_configurationMqtt.hostname = hostname ?? m_configurationMqtt.hostname;
                m_configurationMqtt.mqttuser = user ?? m_configurationMqtt.mqttuser;
                m_configurationMqtt.mqttpassword= passwd ?? m_configurationMqtt.mqttpassword;

                int? port = iniconfig.getInteger(CfgMqtt.KEY_SECTION_MQTT, CfgMqtt.KEY_MQTT_PORT);
                m_configurationMqtt.port = port ?? m_configurationMqtt.port;
            }
            catch (Exception e)
            {
                m_logger.add(new LogItem(e));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Log settings do not merge with earlier values.
        /// </summary>
        private bool updateLogConfig(InifileParser iniconfig)
        {
            try
            {
                bool? bEnable = iniconfig.getBoolean(CfgLog.KEY_SECTION_LOG,  CfgLog.KEY_LOG_ENABLE);
                int? level = iniconfig.getInteger(CfgLog.KEY_SECTION_LOG, CfgLog.KEY_LOG_LEVEL);

                // GetValueOrDefault turns a missing key into false for enable and 0 for level,
                // whatever the previous load had set.
                m_configurationLog.enable = bEnable.GetValueOrDefault();
                m_configurationLog.level = level.GetValueOrDefault();

                return true;
            }
            catch (Exception e)
            {
                m_logger.add(new LogItem(e));
                return false;
            }
        }

        /// <summary>
        /// Each of the four strings keeps its held value when its key is absent; success only means
        /// that no exception was raised.
        /// </summary>
        private bool updateUserSpecific(InifileParser iniconfig)
        {
            try
            {
                string descirption = iniconfig.get(CfgUserInformations.KEY_SECTION_USER_INFOS, CfgUserInformations.KEY_DESCRIPTION);
                string gps = iniconfig.get(CfgUserInformations.KEY_SECTION_USER_INFOS, CfgUserInformations.KEY_GPS);
                string info = iniconfig.get(CfgUserInformations.KEY_SECTION_USER_INFOS, CfgUserInformations.KEY_INFORMATION);
                string name = iniconfig.get(CfgUserInformations.KEY_SECTION_USER_INFOS, CfgUserInformations.KEY_NAME);

                m_userInfos.Description = descirption ?? m_userInfos.Description;
                m_userInfos.Gps = gps ?? m_userInfos.Gps;
                m_userInfos.Informations = info ?? m_userInfos.Informations;
                m_userInfos.Name = name ?? m_userInfos.Name;

                return true;
            }
            catch (Exception e)
            {
                m_logger.add(new LogItem(e));
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the file system is initialized and all four section readers
        /// succeed.
        /// </summary>
        private bool initializeConfiguration()
        {
            try
            {
                m_BluetoothMicroServiceFileSystem = JALNOTORFileSystem.getInstance().BluetoothMicroServiceFileSystem;

                // Written on every load, not only in debug mode. If the file system is missing,
                // the dereference throws here and the catch below logs it and returns false.
                Console.WriteLine(new LogItem("Root Configuration Folder : " + m_BluetoothMicroServiceFileSystem.AppRoot, EnuLogLevel.DEBUG).getLine());

                bool bResult = false;
                lock (updateLock)
                {
                    // If the file system is not initialized, the method returns false before any
                    // reader runs, so every section keeps its current object and values.
                    if (m_BluetoothMicroServiceFileSystem.IsInitialized)
                    {
                        // services config
                        InifileParser serviceConfiguration = new InifileParser(m_BluetoothMicroServiceFileSystem.AppConfigurationFile);

                        // init auth config
                        bool bInitAuth = updateAuthenticationConfig(serviceConfiguration);
                        // Resetting also drops any values this reader had merged before failing,
                        // so a later update merges over class defaults instead of the previous
                        // file values.
                        if (!bInitAuth)
                        {
                            m_configAuthentication = new CfgAuthentication();
                        }

                        // init mqtt config
                        bool bInitMqtt = updateMqttConfig(serviceConfiguration);
                        if (!bInitMqtt)
                        {
                            m_configurationMqtt = new CfgMqtt();
                        }

                        // init log config
                        bool bInitLog = updateLogConfig(serviceConfiguration);
                        if (!bInitLog)
                        {
                            m_configurationLog = new CfgLog();
                        }

                        // init user infos
                        bool bInitUserInfos = updateUserSpecific(serviceConfiguration);
                        if (bInitUserInfos == false)
                        {
                            m_userInfos = new CfgUserInformations();
                        }

                        // Each reader has already run and stored its result before this line, so a
                        // failure in an early section never stops later sections from loading.
                        // Example: a refused connection resets authentication to defaults, while
                        // MQTT, log and user values still load and the overall result is false.
                        bResult = bInitAuth && bInitMqtt && bInitLog && bInitUserInfos;
                    }
                    else
                    {
                        // Returning from inside the lock statement still releases updateLock.
                        return false;
                    }
                }
                return bResult;
            }
            catch (Exception e)
            {
                m_logger.add(new LogItem(e));
            }

            return false;
        }

        /// <summary>
        /// Subscribed only in debug mode; it writes every item added to the logger to the console
        /// as it arrives.
        /// </summary>
        private void M_logger_evNewLogItemAdded(object sender, LogItem item)
        {
            Console.WriteLine(item.getLine());
        }

        //Just used in debug option, to see configuration paramters
        private void printDebugConfiguration()
        {
            // Output goes straight to the console rather than through m_logger, so the log level
            // settings do not filter it.
            if (m_configAuthentication != null && m_configurationMqtt != null && m_configurationLog != null)
            {
                Console.WriteLine(new LogItem("[Config]\t[authentication] === SECTION === ", EnuLogLevel.SYSTEM).getLine());
                Console.WriteLine(new LogItem($"[Config]\t[authentication] enable : {m_configAuthentication.enable}", EnuLogLevel.SYSTEM).getLine());
                Console.WriteLine(new LogItem("[Config]\t[authentication] host : " + m_configAuthentication.host, EnuLogLevel.SYSTEM).getLine());
                Console.WriteLine(new LogItem($"[Config]\t[authentication] port : {m_configAuthentication.port}", EnuLogLevel.SYSTEM).getLine());
                if (m_configAuthentication.login != null) Console.WriteLine(new LogItem("[Config]\t[authentication] login : " + m_configAuthentication.login, EnuLogLevel.SYSTEM).getLine());
                // Passwords are shown only as a mask. The authentication login and password lines
                // appear only when a value is set, while the MQTT password line below always
                // prints, even when the password is empty.
                if (m_configAuthentication.password != null) Console.WriteLine(new LogItem("[Config]\t[authentication] password : ********", EnuLogLevel.SYSTEM).getLine());


                Console.WriteLine(new LogItem("[Config]\t[mqtt] === SECTION === ", EnuLogLevel.SYSTEM).getLine());
                Console.WriteLine(new LogItem("[Config]\t[mqtt] host : " + m_configurationMqtt.hostname, EnuLogLevel.SYSTEM).getLine());
                Console.WriteLine(new LogItem($"[Config]\t[mqtt] port : {m_configurationMqtt.port}", EnuLogLevel.SYSTEM).getLine());
                Console.WriteLine(new LogItem("[Config]\t[mqtt] user : " + m_configurationMqtt.mqttuser, EnuLogLevel.SYSTEM).getLine());
                Console.WriteLine(new LogItem("[Config]\t[mqtt] password : ********", EnuLogLevel.SYSTEM).getLine());

                Console.WriteLine(new LogItem("[Config]\t[log] === SECTION === ", EnuLogLevel.SYSTEM).getLine());
                Console.WriteLine(new LogItem($"[Config]\t[log] enable : {m_configurationLog.enable}", EnuLogLevel.SYSTEM).getLine());
                Console.WriteLine(new LogItem($"[Config]\t[log] level : {m_configurationLog.level}", EnuLogLevel.SYSTEM).getLine());

                Console.WriteLine(new LogItem("[Config]\t[user] === SECTION === ", EnuLogLevel.SYSTEM).getLine());
                Console.WriteLine(new LogItem("[Config]\t[user] description : " + m_userInfos.Description, EnuLogLevel.SYSTEM).getLine());
                Console.WriteLine(new LogItem("[Config]\t[user] information : " + m_userInfos.Informations, EnuLogLevel.SYSTEM).getLine());
                Console.WriteLine(new LogItem("[Config]\t[user] name : " + m_userInfos.Name, EnuLogLevel.SYSTEM).getLine());
                Console.WriteLine(new LogItem("[Config]\t[user] gps : " + m_userInfos.Gps, EnuLogLevel.SYSTEM).getLine());
            }
        }
        #endregion
    }
    /// <summary>
    /// Holds the MQTT connection settings together with the section and key names that
    /// updateMqttConfig reads them by. Its field initializers are the values in force when the file
    /// lacks a key on the first load or after a failed read resets the object.
    /// </summary>
    public class CfgMqtt
    {
        public static readonly string KEY_SECTION_MQTT = "mqtt";
        public static readonly string KEY_MQTT_HOSTNAME = "hostname";
        public static readonly string KEY_MQTT_PORT = "port";
        public static readonly string KEY_MQTT_USER = "mqttuser";
        public static readonly string KEY_MQTT_PASSWORD = "mqttpassword";
        /// <summary>
        /// Defaults to the local host on port 8883 with an empty user and password until the file
        /// supplies values.
        /// </summary>
        public string hostname = "127.0.0.1";
        public int port = 8883;
        public string mqttuser = String.Empty;
        public string mqttpassword = String.Empty;
    }
}
