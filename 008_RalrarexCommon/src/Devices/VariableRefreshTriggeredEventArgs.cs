using System;
using System.Threading;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Asks the listeners to read the sensor's variables again; the token is cancelled when the
    /// sensor goes away before the refresh is done.
    /// </summary>
    public class VariableRefreshTriggeredEventArgs : EventArgs
    {
        public VariableRefreshTriggeredEventArgs(CancellationToken cancellationToken)
        {
            CancellationToken = cancellationToken;
        }

        public CancellationToken CancellationToken { get; }
    }
}
