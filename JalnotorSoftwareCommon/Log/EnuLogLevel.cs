namespace JalnotorSoftwareCommon.Log
{
    /// <summary>
    /// Level of a log item. The parts spell some levels two ways (Error / ERROR, Info / INFO):
    /// both spellings are kept and each pair shares one value.
    /// </summary>
    public enum EnuLogLevel
    {
        TRACE = 0,
        DEBUG = 1,
        LEVEL_DEBUG = DEBUG,
        Info = 2,
        INFO = Info,
        SYSTEM = 3,
        LOG_WARN = 4,
        Error = 5,
        ERROR = Error,
    }
}
