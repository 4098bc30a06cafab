/*
 * Wraps System.IO.Ports.SerialPort behind ISerialPort and passes settings and calls straight
 * through to the one inner port it creates. The inner DataReceived is raised again as
 * SerialDataReceived with empty arguments, so handlers read the bytes themselves. Read and Write
 * catch IOException and check whether the port name is still listed by the system. If it is not,
 * they raise SerialPortRemoved and then rethrow. Dispose detaches the handler first and then
 * disposes the inner port.
 */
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
        /// <summary>
        /// Created once in the constructor and owned by this instance; Dispose releases it.
        /// </summary>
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
                // Runs before the rethrow, so SerialPortRemoved subscribers learn of the removal
                // before the caller's catch does; the bare throw keeps the original stack.
                CheckRemoved();
                throw;
            }
        }

        /// <summary>
        /// Bytes that BytesToRead already counts are read whatever the read timeout: off Windows,
        /// System.IO.Ports hands each read to an I/O loop whose turn can come later than a short
        /// timeout (the SMI transport's is 10 ms), where Windows returns them at once.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            // Saved before any change so that the finally block restores the caller's timeout,
            // even when Read throws.
            var readTimeout = _serialPort.ReadTimeout;
            try
            {
                // Example: with count 4 and 6 bytes buffered, the read runs with no timeout. With
                // only 2 buffered, the caller's timeout applies, and a TimeoutException is not an
                // IOException, so it skips the removal check.
                if (_serialPort.BytesToRead >= count)
                {
                    _serialPort.ReadTimeout = System.IO.Ports.SerialPort.InfiniteTimeout;
                }

                return _serialPort.Read(buffer, offset, count);
            }
            catch (IOException)
            {
                CheckRemoved();
                throw;
            }
            finally
            {
                _serialPort.ReadTimeout = readTimeout;
            }
        }

        public void DiscardInBuffer() => _serialPort.DiscardInBuffer();

        public void DiscardOutBuffer() => _serialPort.DiscardOutBuffer();

        public void Dispose()
        {
            // Detached before disposing, so the inner port no longer reaches this instance's
            // handler once teardown starts.
            _serialPort.DataReceived -= SerialPort_DataReceived;
            _serialPort.Dispose();
        }

        private void CheckRemoved()
        {
            // A name missing from GetPortNames is taken to mean the device is gone; a name still
            // listed raises nothing and the exception simply goes on.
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
