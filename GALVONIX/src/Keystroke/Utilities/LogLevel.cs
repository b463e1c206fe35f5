namespace Keystroke.Utilities
{
    /// <summary>
    /// Underlying values run from DEBUG = 0 to CRITICAL = 6, following declaration order.
    /// </summary>
    public enum LogLevel
    {
        DEBUG,
        INFO,
        WARNING,
        ERROR,
        FATAL,
        EXCEPTION,
        CRITICAL,
    }
}
