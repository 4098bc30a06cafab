namespace Lorsavo.Common.Logging.Communication
{
    /// <summary>
    /// Severity of an entry; a logger passes on entries at or above its own level.
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Error
    }
}
