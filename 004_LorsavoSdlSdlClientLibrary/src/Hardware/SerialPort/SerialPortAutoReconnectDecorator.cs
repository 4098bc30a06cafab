/*
 * Wraps an ISerialPort, forwarding every property and event unchanged, and adds reopening after
 * failures. When Read or Write gets an InvalidOperationException, the wrapper logs it, marks the
 * port and rethrows. The next Read or Write then waits one second and tries to open the inner port
 * again. Close and Dispose switch reopening off until Open is called.
 */
using System.IO.Ports;
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.Common.Logging.Communication;

namespace Lorsavo.Sdl.SdlClientLibrary.Hardware.SerialPort;

public class SerialPortAutoReconnectDecorator : ISerialPort
{
    private readonly ICommunicationLogger _logger;

    private readonly ISerialPort _serialPort;
    /// <summary>
    /// Set by a failed Read or Write. Cleared by a successful reopen or by Open.
    /// </summary>
    private bool _gotPortClosedException;
    /// <summary>
    /// Set by Close and Dispose, cleared by Open. While set, TryReOpen does nothing.
    /// </summary>
    private bool _stopTryReopen;

    public SerialPortAutoReconnectDecorator(ISerialPort serialPort, ICommunicationLogger logger)
    {
        _serialPort = serialPort;
        _logger = logger;
    }

    event EventHandler<Lorsavo.Common.IO.SerialPorts.SerialDataReceivedEventArgs> ISerialPort.SerialDataReceived
    {
        add => _serialPort.SerialDataReceived += value;
        remove => _serialPort.SerialDataReceived -= value;
    }

    public event EventHandler<SerialPortRemovedEventArgs> SerialPortRemoved
    {
        add => _serialPort.SerialPortRemoved += value;
        remove => _serialPort.SerialPortRemoved -= value;
    }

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

    public void Open()
    {
        // The flags are cleared only after the inner Open succeeds, which re-enables reopening
        // after Close or Dispose.
        _serialPort.Open();
        _stopTryReopen = false;
        _gotPortClosedException = false;
    }

    public void Close()
    {
        // Setting the stop flag before closing keeps later Reads or Writes from reopening a port
        // closed on purpose.
        _stopTryReopen = true;
        _serialPort.Close();
    }

    public void Write(byte[] buffer, int offset, int count)
    {
        TryReOpen();

        try
        {
            // Only InvalidOperationException marks the port for reopening. The failed write is not
            // retried; it is rethrown once the flag is set. Other exception types pass through
            // without setting it.
            _serialPort.Write(buffer, offset, count);
        }
        catch (InvalidOperationException ioe)
        {
            _logger?.Warning(LogLayer.IO, Direction.Tx, "Error during serial write", ioe);
            _gotPortClosedException = true;
            throw;
        }
    }

    public int Read(byte[] buffer, int offset, int count)
    {
        TryReOpen();

        try
        {
            // Handled the same way as Write: only InvalidOperationException marks the port, and
            // the exception is rethrown.
            var readByteCount = _serialPort.Read(buffer, offset, count);
            return readByteCount;
        }
        catch (InvalidOperationException ex)
        {
            _logger?.Warning(LogLayer.IO, Direction.Rx, "Error during serial read.", ex);
            _gotPortClosedException = true;
            throw;
        }
    }

    public void DiscardInBuffer()
    {
        _serialPort.DiscardInBuffer();
    }

    public void DiscardOutBuffer()
    {
        _serialPort.DiscardOutBuffer();
    }

    public void Dispose()
    {
        _stopTryReopen = true;
        _serialPort?.Dispose();
    }

    /// <summary>
    /// Each call while the port is flagged blocks the caller for one second before Open. A failed
    /// reopen is logged and keeps the flag. The read or write still goes ahead, so the next call
    /// waits and tries again.
    /// </summary>
    private void TryReOpen()
    {
        if (_stopTryReopen)
            return;

        if (_gotPortClosedException)
        {
            Thread.Sleep(1000);
            try
            {
                _serialPort.Open();
                _logger?.Info(LogLayer.IO, Direction.Internal, "Serial port was reopened.");
                _gotPortClosedException = false;
            }
            catch (Exception ex)
            {
                _logger?.Warning(LogLayer.IO, Direction.Internal, "Error during reopening serial port.", ex);
            }
        }
    }
}
