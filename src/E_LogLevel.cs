/// <summary>
/// Log levels of LogWriter, from the least to the most severe.
/// </summary>
public enum E_LogLevel
{
    DEBUG,
    INFO,
    WARNING,
    ERROR,
    EXCEPTION,
    CRITICAL,
}
