/// <summary>
/// Logging front end: each level goes through LogWriter, which prints only when isShow is set.
/// </summary>
public static class DebugUtil
{
    private static LogWriter logWriter = new LogWriter();

    public static void Debug(string msg, bool isShow = false)
    {
        logWriter.WriteLog(msg, E_LogLevel.DEBUG, isShow);
    }

    public static void Info(string msg, bool isShow = false)
    {
        logWriter.WriteLog(msg, E_LogLevel.INFO, isShow);
    }

    public static void Warning(string msg, bool isShow = false)
    {
        logWriter.WriteLog(msg, E_LogLevel.WARNING, isShow);
    }

    public static void Error(string msg, bool isShow = false)
    {
        logWriter.WriteLog(msg, E_LogLevel.ERROR, isShow);
    }
}
