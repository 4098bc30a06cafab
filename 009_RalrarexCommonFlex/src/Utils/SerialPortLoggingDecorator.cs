/*
 * Wraps an ISerialPort, adds device-layer log entries and forwards every other member unchanged.
 * Settings, state, buffer discards, Close and Dispose pass straight to the wrapped port. Open logs
 * the attempt and any failure. Write and Read log the buffer as hex after the wrapped call
 * returns.
 */
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.Common.Logging.Communication;
using System.IO.Ports;

namespace Ralrarex.Common.Flex.Utils;
public class SerialPortLoggingDecorator : ISerialPort
{
    private readonly ICommunicationLogger _logger;
    private readonly ISerialPort _serialPort;

    public SerialPortLoggingDecorator(ISerialPort serialPort, ICommunicationLogger logger)
    {
        _logger = logger;
        _serialPort = serialPort;
    }

    /// <summary>
    /// Handlers are attached to the wrapped port itself, so they fire with the sender that port
    /// supplies. Removal also goes through the same port.
    /// </summary>
    public event EventHandler<Lorsavo.Common.IO.SerialPorts.SerialDataReceivedEventArgs>? SerialDataReceived
    {
        add { _serialPort.SerialDataReceived += value; }
        remove { _serialPort.SerialDataReceived -= value; }
    }

    public event EventHandler<SerialPortRemovedEventArgs>? SerialPortRemoved
    {
        add { _serialPort.SerialPortRemoved += value; }
        remove { _serialPort.SerialPortRemoved -= value; }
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

    public bool RtsEnable
    {
        get => _serialPort.RtsEnable;
        set => _serialPort.RtsEnable = value;
    }

    public bool CtsHolding => _serialPort.CtsHolding;

    public bool IsOpen => _serialPort.IsOpen;

    public int BytesToRead => _serialPort.BytesToRead;

    public void DiscardOutBuffer()
    {
        _serialPort.DiscardOutBuffer();
    }

    /// <summary>
    /// Only the wrapped port is disposed; the logger is left to whoever supplied it.
    /// </summary>
    public void Dispose()
    {
        _serialPort.Dispose();
    }

    /// <summary>
    /// A failure is logged with its message only and then rethrown with a bare throw, so callers
    /// see the original exception and stack trace.
    /// </summary>
    public void Open()
    {
        try
        {
            _logger.Debug(LogLayer.DEVICE, Direction.OUTPUT, "Opening serial port");
            _serialPort.Open();
        }
        catch (Exception e)
        {
            _logger.Error(LogLayer.DEVICE, Direction.OUTPUT, "Error opening serial port: " + e.Message);
            throw;
        }
    }

    public void Close()
    {
        _serialPort.Close();
    }

    /// <summary>
    /// Logging happens only after Write returns, so a write that throws logs nothing. The hex dump
    /// covers the whole buffer, not just offset to offset + count.
    /// </summary>
    public void Write(byte[] buffer, int offset, int count)
    {
        _serialPort.Write(buffer, offset, count);
        _logger?.Debug(LogLayer.DEVICE, Direction.BUS_MESSAGE, LoggingHelpers.ToHexString(buffer) ?? "");
    }

    /// <summary>
    /// rv is the number of bytes actually read. The logged hex still covers the whole buffer,
    /// including bytes this call did not fill.
    /// </summary>
    public int Read(byte[] buffer, int offset, int count)
    {
        var rv = _serialPort.Read(buffer, offset, count);
        _logger?.Debug(LogLayer.DEVICE, Direction.RESPONSE_MESSAGE, LoggingHelpers.ToHexString(buffer) ?? "");
        return rv;
    }

    public void DiscardInBuffer()
    {
        _serialPort.DiscardInBuffer();
    }
}
