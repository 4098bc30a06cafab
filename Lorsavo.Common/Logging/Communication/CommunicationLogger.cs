/*
 * Fans log calls out to a list of targets. The four level methods funnel into one private Log,
 * which drops entries below the threshold, stamps the rest with local time and passes the same
 * entry object to each target in the order the targets were added. One lock guards the list, so
 * adding targets, logging and disposing can come from different threads.
 */
using System;
using System.Collections.Generic;

namespace Lorsavo.Common.Logging.Communication
{
    /// <summary>
    /// Hands each entry at or above <see cref="LogLevel"/> to every added target. Disposing it
    /// disposes the targets that are disposable.
    /// </summary>
    public class CommunicationLogger : ICommunicationLogger, IDisposable
    {
        /// <summary>
        /// Held while the targets run, so a slow target delays every thread that logs.
        /// </summary>
        private readonly object _lock = new();
        private readonly List<ILoggingTarget> _targets = new();

        public LogLevel LogLevel { get; set; } = LogLevel.Debug;

        public void AddTarget(ILoggingTarget target)
        {
            lock (_lock)
            {
                _targets.Add(target);
            }
        }

        public void Debug(LogLayer layer, Direction direction, string message) => Log(LogLevel.Debug, layer, direction, message, null);

        public void Info(LogLayer layer, Direction direction, string message) => Log(LogLevel.Info, layer, direction, message, null);

        public void Warning(LogLayer layer, Direction direction, string message, Exception exception = null) => Log(LogLevel.Warning, layer, direction, message, exception);

        public void Error(LogLayer layer, Direction direction, string message, Exception exception = null) => Log(LogLevel.Error, layer, direction, message, exception);

        public void Dispose()
        {
            lock (_lock)
            {
                foreach (var target in _targets)
                {
                    (target as IDisposable)?.Dispose();
                }
                // After Dispose the list is empty, so later entries reach no target.
                _targets.Clear();
            }
        }

        private void Log(LogLevel level, LogLayer layer, Direction direction, string message, Exception exception)
        {
            // Enum order sets the threshold: with LogLevel set to Warning, Info (1) is below
            // Warning (2) and is dropped, while Error (3) passes; the default Debug lets
            // everything through.
            if (level < LogLevel)
                return;

            var entry = new LogEntry
            {
                Timestamp = DateTime.Now,
                Level = level,
                Layer = layer,
                Direction = direction,
                Message = message,
                Exception = exception
            };
            // Targets are called under the lock so that entries from several threads do not mix.
            lock (_lock)
            {
                foreach (var target in _targets)
                {
                    target.Log(entry);
                }
            }
        }
    }
}
