// Stand-in for the serial line between this program and a Lorsavo device or adapter: the far end
// of an ISerialPort. Bytes the program writes go to the device (OnReceived); bytes the device
// sends wait in a buffer for the program to read, announced by SerialDataReceived on a separate
// thread of its own (not the shared thread pool, which a loaded test run can hold back for
// seconds), one event after another, as a real port does.
using System.IO.Ports;
using Lorsavo.Common.IO.SerialPorts;

namespace LorsavoDevice;

public abstract class SerialLine : ISerialPort
{
    private readonly object _lock = new();
    private readonly List<byte> _toHost = new();
    private Task _events = Task.CompletedTask;

    public event EventHandler<Lorsavo.Common.IO.SerialPorts.SerialDataReceivedEventArgs> SerialDataReceived;
    public event EventHandler<SerialPortRemovedEventArgs> SerialPortRemoved;

    public int BaudRate { get; set; } = 9600;
    public int DataBits { get; set; } = 8;
    public int ReadTimeout { get; set; }
    public StopBits StopBits { get; set; } = StopBits.One;
    public Parity Parity { get; set; }
    public bool IsOpen { get; private set; }
    public bool RtsEnable { get; set; }
    public bool CtsHolding => true;

    public int BytesToRead
    {
        get { lock (_lock) return _toHost.Count; }
    }

    public void Open() => IsOpen = true;
    public void Close() => IsOpen = false;
    public void Dispose() => IsOpen = false;
    public void DiscardOutBuffer() { }

    public void DiscardInBuffer()
    {
        lock (_lock) _toHost.Clear();
    }

    public void Write(byte[] buffer, int offset, int count)
    {
        if (!IsOpen)
            throw new InvalidOperationException("The port is closed.");
        OnReceived(buffer.Skip(offset).Take(count).ToArray());
    }

    public int Read(byte[] buffer, int offset, int count)
    {
        lock (_lock)
        {
            int n = Math.Min(count, _toHost.Count);
            _toHost.CopyTo(0, buffer, offset, n);
            _toHost.RemoveRange(0, n);
            return n;
        }
    }

    /// <summary>
    /// The device sends bytes to the program.
    /// </summary>
    protected void Send(byte[] bytes)
    {
        lock (_lock)
        {
            _toHost.AddRange(bytes);
            _events = _events.ContinueWith(_ => SerialDataReceived?.Invoke(this, new Lorsavo.Common.IO.SerialPorts.SerialDataReceivedEventArgs()),
                CancellationToken.None, TaskContinuationOptions.LongRunning, TaskScheduler.Default);
        }
    }

    /// <summary>
    /// The device receives the bytes of one write of the program.
    /// </summary>
    protected abstract void OnReceived(byte[] bytes);
}
