/*
 * Serial transport that sends whole frames and reassembles incoming ones on a background task
 * started by Open. Each incoming frame has a six-byte header whose last two bytes give the payload
 * length. Complete frames are raised through PacketReceived on that task. Send, Open, Close and
 * the reader all lock on the serial port object, so a write never falls between the header read
 * and payload read of one frame. Close and Dispose end the reader loop by clearing _run.
 */
using System.Diagnostics;
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Transport;

public class Transport : ITransport
{
    /// <summary>
    /// Used only when Open creates the port from a connection name.
    /// </summary>
    private const int Baudrate = 256000;
    private readonly string _connectionName;
    private readonly ICommunicationLogger? _logger;
    private ISerialPort _serialPort;
    private readonly IBitConverter _bitConverter;
    private Task _task;
    /// <summary>
    /// Loop flag shared with the reader task. DoListen sets it on entry, and Close and Dispose
    /// clear it.
    /// </summary>
    private bool _run = true;


    /// <param name="connectionName">maybe "COM3"...</param>
    public Transport(string connectionName, IBitConverter bitConverter, ICommunicationLogger? logger = null)
    {
        _connectionName = connectionName;
        _bitConverter = bitConverter;
        _logger = logger;
    }

    /// <summary>
    /// Wraps an existing port. Open keeps that port's settings and only opens it.
    /// </summary>
    public Transport(ISerialPort serialPort, IBitConverter bitConverter, ICommunicationLogger? logger = null)
    {
        _serialPort = serialPort;
        _bitConverter = bitConverter;
        _logger = logger;
    }

    public event EventHandler<byte[]> PacketReceived;

    public bool IsOpen => _serialPort is {IsOpen : true};
    public void Dispose()
    {
        _run = false;
        _serialPort?.Close();
        (_serialPort as IDisposable)?.Dispose();
    }

    public void Send(byte[] data)
    {
        // Locking on the port means Send throws when no port exists yet, which is the case before
        // Open with the name-based constructor.
        lock (_serialPort)
        {
            // Drops any bytes still pending from an earlier write before this frame is written.
            _serialPort.DiscardOutBuffer();
            _logger?.Debug(LogLayer.Transport, Direction.Tx, $"Send {data.ToHexString()}");
            _serialPort.Write(data, 0, data.Length);
        }
    }

    public void Open()
    {
        // An open port returns here, so no second reader task is started.
        if (IsOpen)
            return;

        if (_serialPort == null)
        {
            _serialPort = new SerialPort(_connectionName);
            _serialPort.BaudRate = Baudrate;
        }

        lock (_serialPort)
        {
            _logger?.Debug(LogLayer.Transport, Direction.None, "Open serial port ");
            _serialPort.Open();
        }

        //starting backgrund task to read serial port
        _task = Task.Run(() =>
        {
            // An exception from the reader is logged and ends the task, and nothing restarts it.
            try
            {
                DoListen();
            }
            catch (Exception e)
            {
                _logger?.Error(LogLayer.Transport, Direction.None, e.Message, e);
            }
        });
    }

    public void Close()
    {
        _run = false;
        // Waits at most 100 ms for the reader to leave its loop. The task is disposed only if it
        // finished within that wait.
        _task?.Wait(100);
        if (_task is {IsCompleted: true})
            _task.Dispose();

        lock (_serialPort)
        {
            try
            {
                _logger?.Debug(LogLayer.Transport, Direction.None, "Close serial port");
                _serialPort.Close();
            }
            catch (Exception e)
            {
                _logger?.Error(LogLayer.Transport, Direction.None, "Could not close connection with port", e);
            }
        }
    }


    /// <summary>
    /// Reads continously from the serial port.
    /// Minimum transfer data is expected. Call Close() to stop thread
    /// </summary>
    public void DoListen()
    {
        // The loop runs until a later Close or Dispose clears the flag.
        _run = true;
        while (_run)
        {
            if (!_run) continue;

            byte[] fullEthernetPacket = null;
            var byteCntToRead = new byte[6];
            var packetLen = 0;
            lock (_serialPort)
            {
                //read the data length from serial port
                _serialPort.ReadTimeout = 10;
                try
                {
                    // The header is read only once all six bytes are buffered. With a big-endian
                    // converter, bytes 4–5 of 00 0A mean 10 more bytes. Read errors leave
                    // packetLen at 0, and the loop simply tries again.
                    if (_serialPort.BytesToRead >= byteCntToRead.Length)
                    {
                        _serialPort.Read(byteCntToRead, 0, byteCntToRead.Length);
                        packetLen = _bitConverter.ToUInt16(byteCntToRead, 4);
                    }
                }
                catch (Exception)
                {
                    //do nothing
                }

                if (packetLen > 0)
                {
                    var sw = Stopwatch.StartNew();
                    // Polls every 10 ms for up to 100 ms while holding the lock, so a Send from
                    // another thread waits meanwhile.
                    while (_serialPort.BytesToRead < packetLen && sw.ElapsedMilliseconds < 100)
                        System.Threading.Thread.Sleep(10);

                    if (_serialPort.BytesToRead >= packetLen)
                    {
                        // The frame handed on is header plus payload, for example 6 + 10 = 16
                        // bytes.
                        fullEthernetPacket = new byte[packetLen + byteCntToRead.Length];
                        Array.Copy(byteCntToRead, fullEthernetPacket, byteCntToRead.Length);
                        _serialPort.Read(fullEthernetPacket, byteCntToRead.Length, packetLen);
                    }
                    else
                    {
                        // When the payload is short, the header already read is lost and any
                        // buffered bytes are discarded too. Reading starts again from whatever
                        // arrives next.
                        _serialPort.DiscardInBuffer();
                        _logger?.Error(LogLayer.Transport, Direction.Rx, "Too less bytes received");
                    }
                }
            }

            // The event is raised after the lock is released, so handlers do not hold up Send
            // calls from other threads. When nothing was read, the loop sleeps 2 ms before polling
            // again.
            if (packetLen > 0 && fullEthernetPacket != null)
                PacketReceived?.Invoke(this, fullEthernetPacket);
            else
                System.Threading.Thread.Sleep(2);
        }

        _logger?.Debug(LogLayer.Transport, Direction.None, "Exit task");
    }
}
