using System;

namespace Lorsavo.Common.IO.SerialPorts
{
    /// <summary>
    /// Carries no data; the bytes are read from the port by the handler.
    /// </summary>
    public class SerialDataReceivedEventArgs : EventArgs
    {
    }
}
