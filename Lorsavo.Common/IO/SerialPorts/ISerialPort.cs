using System;
using System.IO.Ports;

namespace Lorsavo.Common.IO.SerialPorts
{
    /// <summary>
    /// A serial port as the protocol layers see it; implemented over System.IO.Ports by
    /// <see cref="SerialPort"/> and by the decorators that wrap it.
    /// </summary>
    public interface ISerialPort : IDisposable
    {
        /// <summary>
        /// Raised when bytes are waiting in the receive buffer.
        /// </summary>
        event EventHandler<SerialDataReceivedEventArgs> SerialDataReceived;

        /// <summary>
        /// Raised when the device behind the port is gone.
        /// </summary>
        event EventHandler<SerialPortRemovedEventArgs> SerialPortRemoved;

        int BaudRate { get; set; }
        int DataBits { get; set; }
        int ReadTimeout { get; set; }
        StopBits StopBits { get; set; }
        Parity Parity { get; set; }
        bool IsOpen { get; }
        int BytesToRead { get; }
        bool RtsEnable { get; set; }
        bool CtsHolding { get; }

        void Open();
        void Close();
        void Write(byte[] buffer, int offset, int count);
        int Read(byte[] buffer, int offset, int count);
        void DiscardInBuffer();
        void DiscardOutBuffer();
    }
}
