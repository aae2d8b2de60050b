/*
 * Process-wide singleton that holds the service's Logger, its authentication settings and a status
 * value. Construction hooks the logger's new-item event so items are echoed to the console when
 * m_bDebug is set. update() builds the service file system, reads authentication settings from the
 * configuration INI file when one exists, connects AuthenticationController, and points the logger
 * at a file in the service's log folder. The status is read and written under a Mutex so callers
 * on different threads do not overlap.
 */
using System;
using System.Threading;
using lanlaZa.Configuration;
using lanlaZa.Controller.Authentication;
using JalnotorSoftwareCommon.Log;
using JalnotorSoftwareCommon.Tools;
using JalnotorSoftwareCommon.Tools.Files.Ini;
using WelvaVia.Model;
namespace WelvaVia.Controllers
{
    public class RenroRioStateController
    {
        #region EXTERNAL_API
        //---------------------------
        /// <summary>
        /// 
        /// </summary>
        public Logger Logger
        {
            get { return m_logger; }
        }

        //---------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        private RenroRioStateController()
        {
            // Field initializers run before this body, so m_logger already exists when its event
            // is hooked.
            initializeDefaultConfiguration();
        }

        //---------------------------
        /// <summary>
        /// returns the single-instance
        /// </summary>
        /// <returns>singleton pattern</returns>
        public static RenroRioStateController getInstance()
        {
            // Creation happens inside the lock, so concurrent first calls share one instance and
            // the constructor runs once.
            lock (padlock)
            {
                if (instance == null)
                {
                    instance = new RenroRioStateController();
                }

                return instance;
            }
        }
        #endregion

        #region INTERNAL CONTROL API
        //---------------------------
        /// <summary>
        /// initilize the default configuration
        /// </summary>
        private void initializeDefaultConfiguration()
        {
            // Console echo starts off, and nothing in this class turns it on.
            m_bDebug = false;

            // events
            m_logger.evNewLogItemAdded += m_logger_evNewLogItemAdded;
        }

        //---------------------------
        /// <summary>
        /// 
        /// </summary>
        /// <param name="iniconfig"></param>
        /// <returns></returns>
        private bool updateAuthenticationConfig(InifileParser iniconfig)
        {
            try
            {
                // Returns false without touching the settings when the parser did not initialize.
                if (iniconfig.BIsInitialized)
                {
                    //Authentication
                    m_configAuthentication.host = iniconfig.get(CfgAuthentication.KEY_SECTION_AUTHENTICATION, CfgAuthentication.KEY_HOST);
                    m_configAuthentication.login = iniconfig.get(CfgAuthentication.KEY_SECTION_AUTHENTICATION, CfgAuthentication.KEY_LOGIN);
                    m_configAuthentication.password = iniconfig.get(CfgAuthentication.KEY_SECTION_AUTHENTICATION, CfgAuthentication.KEY_PASSWORD);
                    bool? benable = iniconfig.getBoolean(CfgAuthentication.KEY_SECTION_AUTHENTICATION, CfgAuthentication.KEY_ENABLE);
                    int? bport = iniconfig.getInteger(CfgAuthentication.KEY_SECTION_AUTHENTICATION, CfgAuthentication.KEY_PORT);
                    // A missing enable key defaults to true. A missing port keeps the current
                    // value, which is the CfgAuthentication default unless an earlier update set
                    // it.
                    m_configAuthentication.enable = (benable.HasValue ? benable.Value : true);
                    m_configAuthentication.port = (bport.HasValue ? bport.Value : m_configAuthentication.port);

                    // Connects whenever the file was read, using the values just loaded. Any
                    // exception, from reading or connecting, is logged and returns false, and the
                    // caller then replaces the settings with new defaults, discarding values
                    // already read.
                    AuthenticationController.getInstance().connect(m_configAuthentication.host, m_configAuthentication.port);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                m_logger.add(new LogItem(exp));
                return false;
            }
        }

        //---------------------------
        /// <summary>
        /// Writes each new log item to the console in debug mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="item"></param>
        private void m_logger_evNewLogItemAdded(object sender, LogItem item)
        {
            if(m_bDebug)
            {
                Console.WriteLine(item.getLine());
            }
        }

        //---------------------------
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private bool initializeConfiguration()
        {
            // default result
            try
            {
                // initialize the filesystem
                m_SynovioMicroServiceFileSystem = new JALNOTORSoftwareFileSystem(JALNOTORFileSystem.getInstance().getSynovioServiceFolder());

                bool bResult = false;

                // The result is true whenever the file system initializes, whether or not the INI
                // file exists or its authentication settings load.
                if (m_SynovioMicroServiceFileSystem.IsInitialized)
                {
                    //----------------
                    string configurationFilePath = m_SynovioMicroServiceFileSystem.AppConfigurationFile;

                    // A missing file only logs an info line, and authentication keeps its current
                    // values.
                    if (System.IO.File.Exists(configurationFilePath))
                    {
                        InifileParser iniparser = new InifileParser(configurationFilePath);

                        // try to get the authentication settings
                        if (!updateAuthenticationConfig(iniparser))
                        {
                            //init if error
                            m_configAuthentication = new CfgAuthentication();
                        }
                        
                    }
                    else
                    {
                        Logger.add(new LogItem("configuration.ini file doesn't exist now, but maybe later.", EnuLogLevel.INFO));
                    }


                    //Set the logger
                    m_logfilepath = m_SynovioMicroServiceFileSystem.AppLogFolder + "/renrorio.log";
                    // The log file is set after the INI step on each successful update.
                    Logger.setAutoFlush(true, m_logfilepath);
                    Logger.add(new LogItem("Root Configuration Folder : " + m_SynovioMicroServiceFileSystem.AppRoot, EnuLogLevel.INFO));
                    Logger.add(new LogItem("Output logfile : " + m_logfilepath, EnuLogLevel.INFO));

                    bResult = true;
                }
                else
                {
                    // error, we cannot get the filesystem architecture
                    Logger.add(new LogItem("The File System cannot be initialized.", EnuLogLevel.ERROR));
                }

                return bResult;
            }
            catch (Exception exp)
            {
                Logger.add(new LogItem(exp));
                return false;
            }
        }

        //---------------------------
        /// <summary>
        /// return true of false if the configuration is correctly updated
        /// </summary>
        /// <returns></returns>
        public bool update()
        {
            try
            {
                // Can be called more than once; each call rebuilds the file system object and
                // reads the INI file again.
                return initializeConfiguration();
            }
            catch (Exception exp)
            {
                m_logger.add(exp);
                return false;
            }
        }
        #endregion

        #region PROTECTED INTERNAL SINGLETON
        //---------------------------
        /// <summary>
        /// This is the usual way to prevent multiple instanciations of the singleton object
        /// </summary>
        private static readonly object padlock = new object();

        /// <summary>
        /// unique instance
        /// </summary>
        private static RenroRioStateController instance = null;
        #endregion

        #region PROTECTED INTERNAL VARIABLES

        /// <summary>
        /// the configurations
        /// </summary>
        private CfgAuthentication m_configAuthentication = new CfgAuthentication();

        /// <summary>
        /// contains the log item
        /// </summary>
        private Logger m_logger = new Logger();

        /// <summary>
        /// default constant
        /// </summary>
        private const string WP_SERVICE_LOGFILE = "renrorio.log";
        #endregion

        #region PUBLIC EXTERNAL VARIABLES
        /// <summary>
        /// 
        /// </summary>
        private SynovioServiceState m_status = SynovioServiceState.pending;

        /// <summary>
        /// A mutex for status protection
        /// </summary>
        private Mutex m_mutex = new Mutex();
        #endregion

        #region PROTECTED VARIABLES
        /// <summary>
        /// Set false at construction. When true, every new log item is also written to the console.
        /// </summary>
        private bool m_bDebug;
        private string m_logfilepath = string.Empty;
        /// <summary>
        /// Assigned only by initializeConfiguration, so it is null until update() has run.
        /// </summary>
        private JALNOTORSoftwareFileSystem m_SynovioMicroServiceFileSystem;
        #endregion

        #region GETTERS AND SETTERS
        /// <summary>
        /// Blocks in WaitOne until the mutex is free, and returns unknown only if WaitOne reports
        /// false. Until setStatus is called, the status is pending.
        /// </summary>
        public SynovioServiceState getStatus()
        {
            SynovioServiceState state = SynovioServiceState.unknown;
            if (m_mutex.WaitOne())
            {
                state = m_status;
                m_mutex.ReleaseMutex();
            }

            return state;
        }

        /// <summary>
        /// Takes the same mutex as getStatus, so a reader never sees a write in progress.
        /// </summary>
        public void setStatus(SynovioServiceState status)
        {
            if (m_mutex.WaitOne())
            {
                m_status = status;
                m_mutex.ReleaseMutex();
            }
        }

        #endregion
    }
}
