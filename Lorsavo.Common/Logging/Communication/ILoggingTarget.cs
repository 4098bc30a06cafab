namespace Lorsavo.Common.Logging.Communication
{
    /// <summary>
    /// Receives every entry a communication logger lets through.
    /// </summary>
    public interface ILoggingTarget
    {
        void Log(LogEntry logEntry);
    }
}
