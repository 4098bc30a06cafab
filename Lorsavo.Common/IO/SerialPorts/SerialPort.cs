using System;
using System.IO;
using System.IO.Ports;
using System.Linq;

namespace Lorsavo.Common.IO.SerialPorts
{
    /// <summary>
    /// ISerialPort over System.IO.Ports. A read or write that fails while the port name has
    /// vanished from the system raises SerialPortRemoved before the exception goes on.
    /// </summary>
    public class SerialPort : ISerialPort
    {
        private readonly System.IO.Ports.SerialPort _serialPort;

        public SerialPort(string portName)
        {
            _serialPort = new System.IO.Ports.SerialPort(portName);
            _serialPort.DataReceived += SerialPort_DataReceived;
        }

        public event EventHandler<SerialDataReceivedEventArgs> SerialDataReceived;
        public event EventHandler<SerialPortRemovedEventArgs> SerialPortRemoved;

        public int BaudRate
        {
            get => _serialPort.BaudRate;
            set => _serialPort.BaudRate = value;
        }

        public int DataBits
        {
            get => _serialPort.DataBits;
            set => _serialPort.DataBits = value;
        }

        public int ReadTimeout
        {
            get => _serialPort.ReadTimeout;
            set => _serialPort.ReadTimeout = value;
        }

        public StopBits StopBits
        {
            get => _serialPort.StopBits;
            set => _serialPort.StopBits = value;
        }

        public Parity Parity
        {
            get => _serialPort.Parity;
            set => _serialPort.Parity = value;
        }

        public bool IsOpen => _serialPort.IsOpen;
        public int BytesToRead => _serialPort.BytesToRead;

        public bool RtsEnable
        {
            get => _serialPort.RtsEnable;
            set => _serialPort.RtsEnable = value;
        }

        public bool CtsHolding => _serialPort.CtsHolding;

        public void Open() => _serialPort.Open();

        public void Close() => _serialPort.Close();

        public void Write(byte[] buffer, int offset, int count)
        {
            try
            {
                _serialPort.Write(buffer, offset, count);
            }
            catch (IOException)
            {
                CheckRemoved();
                throw;
            }
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            try
            {
                return _serialPort.Read(buffer, offset, count);
            }
            catch (IOException)
            {
                CheckRemoved();
                throw;
            }
        }

        public void DiscardInBuffer() => _serialPort.DiscardInBuffer();

        public void DiscardOutBuffer() => _serialPort.DiscardOutBuffer();

        public void Dispose()
        {
            _serialPort.DataReceived -= SerialPort_DataReceived;
            _serialPort.Dispose();
        }

        private void CheckRemoved()
        {
            if (!System.IO.Ports.SerialPort.GetPortNames().Contains(_serialPort.PortName))
            {
                SerialPortRemoved?.Invoke(this, new SerialPortRemovedEventArgs(_serialPort.PortName));
            }
        }

        private void SerialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            SerialDataReceived?.Invoke(this, new SerialDataReceivedEventArgs());
        }
    }
}
