/*
 * Appends each entry's ToLogEntry text as an ASCII line to LogFileName, so characters outside
 * ASCII are written as ?. The writer opens on the first Log with AutoFlush, and entries are
 * dropped while LogFileName is null or empty.
 */
using System.Text;
using Lorsavo.Common.Logging.Communication;

namespace Lorsavo.Sdl.SdlClientLibrary.Logging.Targets;

public class FileLogger : ILoggingTarget, IDisposable
{
    public string LogFileName { get; set; }

    private StreamWriter _logFileStreamWriter;

    public void Dispose()
    {
        if (_logFileStreamWriter is not null)
            _logFileStreamWriter.Dispose();
    }

    public void Log(LogEntry log)
    {
        var sw = GetLogStream();
        sw?.WriteLine(log.ToLogEntry());
    }

    private StreamWriter GetLogStream()
    {
        if (string.IsNullOrEmpty(LogFileName))
            return null;

        // The writer is cached after the first open, so changing LogFileName later keeps writing
        // to the first file.
        if (_logFileStreamWriter == null)
        {
            _logFileStreamWriter = new StreamWriter(LogFileName, true, Encoding.ASCII);
            _logFileStreamWriter.AutoFlush = true;
        }

        return _logFileStreamWriter;
    }
}
