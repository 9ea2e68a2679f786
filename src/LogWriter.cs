/*
 * Sends log messages to the Unity console by severity, through a delegate that the constructor
 * binds to the private Write method. A static lock serializes writes from every instance and
 * thread. Any exception thrown while writing is caught and reported as an error instead of
 * reaching the caller.
 */
using System;

//输出log
public class LogWriter
{
    /// <summary>
    /// Static, so all LogWriter instances share one lock instead of each locking only itself.
    /// </summary>
    private static readonly object _locker = new object();  //全局log锁

    private Action<string, E_LogLevel, bool> _logWriter = null;

    public LogWriter()
    {
        try
        {
            _logWriter = new Action<string, E_LogLevel, bool>(this.Write);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.Message);
        }
    }

    public void Release()
    {

    }

    /// <summary>
    /// Entry point for callers; it invokes the delegate bound in the constructor, which is Write.
    /// </summary>
    public void WriteLog(string msg, E_LogLevel level, bool writeEditorLog)
    {
        _logWriter(msg, level, writeEditorLog);
    }

    private void Write(string msg, E_LogLevel level, bool writeEditorLog)
    {
        lock (_locker)
        {
            try
            {
                // When writeEditorLog is false, nothing is written at all, whatever the level.
                if (writeEditorLog)
                {
                    // DEBUG and INFO share Log, and ERROR, EXCEPTION and CRITICAL share LogError;
                    // any level without a case produces no output.
                    switch (level)
                    {
                        case E_LogLevel.DEBUG:
                        case E_LogLevel.INFO:
                            UnityEngine.Debug.Log(msg);
                            break;
                        case E_LogLevel.WARNING:
                            UnityEngine.Debug.LogWarning(msg);
                            break;
                        case E_LogLevel.ERROR:
                        case E_LogLevel.EXCEPTION:
                        case E_LogLevel.CRITICAL:
                            UnityEngine.Debug.LogError(msg);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e.Message);
            }
        }
    }
}
