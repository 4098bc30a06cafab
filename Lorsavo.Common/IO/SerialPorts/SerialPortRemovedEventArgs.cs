using System;

namespace Lorsavo.Common.IO.SerialPorts
{
    /// <summary>
    /// Names the port whose device was removed.
    /// </summary>
    public class SerialPortRemovedEventArgs : EventArgs
    {
        public SerialPortRemovedEventArgs(string portName)
        {
            PortName = portName;
        }

        public string PortName { get; }
    }
}
