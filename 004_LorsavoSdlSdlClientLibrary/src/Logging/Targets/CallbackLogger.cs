/*
 * Hands each log entry to the delegate given at construction; with a null delegate, Log does
 * nothing.
 */
using Lorsavo.Common.Logging.Communication;

namespace Lorsavo.Sdl.SdlClientLibrary.Logging.Targets;

public class CallbackLogger : ILoggingTarget
{
    private readonly Action<LogEntry> _logAction;

    public CallbackLogger(Action<LogEntry> logAction)
    {
        _logAction = logAction;
    }

    public void Log(LogEntry logEntry)
    {
        _logAction?.Invoke(logEntry);
    }
}
