using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Raised by an <see cref="ITimer"/> each time its interval has passed.
    /// </summary>
    public class ElapsedEventArgs : EventArgs
    {
        public ElapsedEventArgs(DateTime signalTime)
        {
            SignalTime = signalTime;
        }

        public DateTime SignalTime { get; }
    }
}
