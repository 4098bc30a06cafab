using System;

namespace Lorsavo.Common.Logging.Communication
{
    /// <summary>
    /// Logs what passes through a protocol layer, tagged with layer and direction.
    /// </summary>
    public interface ICommunicationLogger
    {
        void Debug(LogLayer layer, Direction direction, string message);
        void Info(LogLayer layer, Direction direction, string message);
        void Warning(LogLayer layer, Direction direction, string message, Exception exception = null);
        void Error(LogLayer layer, Direction direction, string message, Exception exception = null);
    }
}
