/*
 * Forwards every ISerialPort member to the wrapped port unchanged and adds log entries around
 * Open, Write and Read. Traffic is logged as the hex string of the buffer, with Tx for writes and
 * Rx for reads. Close, the discard methods and Dispose are not logged.
 */
using System.IO.Ports;
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.Common.Logging.Communication;

namespace Lorsavo.Sdl.SdlClientLibrary.Hardware.SerialPort;

public class SerialPortLoggingDecorator : ISerialPort
{
    private readonly ICommunicationLogger _logger;

    private readonly ISerialPort _serialPort;

    public SerialPortLoggingDecorator(ISerialPort serialPort, ICommunicationLogger logger)
    {
        _logger = logger;
        _serialPort = serialPort;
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

    public Parity Parity
    {
        get => _serialPort.Parity;
        set => _serialPort.Parity = value;
    }

    public StopBits StopBits
    {
        get => _serialPort.StopBits;
        set => _serialPort.StopBits = value;
    }

    public bool IsOpen => _serialPort.IsOpen;
    public int BytesToRead => _serialPort.BytesToRead;

    public bool RtsEnable
    {
        get => _serialPort.RtsEnable;
        set => _serialPort.RtsEnable = value;
    }

    public bool CtsHolding => _serialPort.CtsHolding;

    /// <summary>
    /// Open calls the logger without a null check, unlike the other members, so it needs a logger.
    /// On failure, it logs only the exception message as an error and rethrows.
    /// </summary>
    public void Open()
    {
        try
        {
            _logger.Info(LogLayer.IO, Direction.Internal, "Opening serial port");
            _serialPort.Open();
        }
        catch (Exception e)
        {
            _logger.Error(LogLayer.IO, Direction.Internal, "Error opening serial port: " + e.Message, null);
            throw;
        }
    }

    public void Close()
    {
        _serialPort.Close();
    }

    public void Write(byte[] buffer, int offset, int count)
    {
        // The log entry follows the call, so nothing is logged when the write throws.
        _serialPort.Write(buffer, offset, count);
        _logger?.Info(LogLayer.IO, Direction.Tx, buffer.ToHexString() ?? "");
    }

    public int Read(byte[] buffer, int offset, int count)
    {
        // The count from the inner port is returned unchanged; a read that throws produces no log
        // entry.
        int readByteCount = _serialPort.Read(buffer, offset, count);
        _logger?.Info(LogLayer.IO, Direction.Rx, buffer.ToHexString() ?? "");
        return readByteCount;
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
        _serialPort?.Dispose();
    }
}
