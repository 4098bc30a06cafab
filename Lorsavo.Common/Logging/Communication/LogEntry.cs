using System;

namespace Lorsavo.Common.Logging.Communication
{
    /// <summary>
    /// One logged communication event.
    /// </summary>
    public class LogEntry
    {
        public DateTime Timestamp { get; set; }
        public LogLevel Level { get; set; }
        public LogLayer Layer { get; set; }
        public Direction Direction { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }

        /// <summary>
        /// One tab-separated line: time, level, layer, direction, message and, if any, the
        /// exception message.
        /// </summary>
        public string ToLogEntry()
        {
            var line = $"{Timestamp:yyyy-MM-dd HH:mm:ss.fff}\t{Level}\t{Layer}\t{Direction}\t{Message}";
            return Exception == null ? line : $"{line}\t{Exception.GetType().Name}: {Exception.Message}";
        }
    }
}
