/*
 * Writes each entry's ToLogEntry text as one line to standard output.
 */
using Lorsavo.Common.Logging.Communication;

namespace Lorsavo.Sdl.SdlClientLibrary.Logging.Targets;

public class ConsoleLogger : ILoggingTarget
{
    public void Log(LogEntry log)
    {
        Console.WriteLine(log.ToLogEntry());
    }
}
