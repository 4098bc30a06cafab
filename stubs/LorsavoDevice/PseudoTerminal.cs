// Stand-in for the USB serial port through which the program reaches a Lorsavo device: a
// pseudo-terminal of this machine (Linux), which the program opens under its name (/dev/pts/N) as it
// opens a COM port, and whose far end is the device's SerialLine. Bytes pass both ways unchanged.
using System.Runtime.InteropServices;

namespace LorsavoDevice;

public sealed class PseudoTerminal : IDisposable
{
    private const int ReadWrite = 0x2, NoControllingTerminal = 0x100, NonBlocking = 0x800;
    private readonly int _terminal;
    private readonly SerialLine _line;
    private readonly Thread _pump;
    private volatile bool _run = true;

    public PseudoTerminal(SerialLine line)
    {
        _line = line;
        _terminal = posix_openpt(ReadWrite | NoControllingTerminal | NonBlocking);
        if (_terminal < 0 || grantpt(_terminal) != 0 || unlockpt(_terminal) != 0)
            throw new IOException("No pseudo-terminal: error " + Marshal.GetLastPInvokeError());
        Name = Marshal.PtrToStringAnsi(ptsname(_terminal));
        line.Open();
        line.SerialDataReceived += (_, _) =>
        {
            var bytes = new byte[line.BytesToRead];
            write(_terminal, bytes, line.Read(bytes, 0, bytes.Length));
        };
        _pump = new Thread(Pump) { IsBackground = true };
        _pump.Start();
    }

    /// <summary>
    /// The port name the program opens.
    /// </summary>
    public string Name { get; }

    public void Dispose()
    {
        _run = false;
        _pump.Join();
        close(_terminal);
    }

    /// <summary>
    /// Hands what the program writes to the device; while the program has the port closed, reading
    /// fails and the pump waits.
    /// </summary>
    private void Pump()
    {
        var buffer = new byte[4096];
        while (_run)
        {
            var count = (int)read(_terminal, buffer, buffer.Length);
            if (count > 0)
                _line.Write(buffer, 0, count);
            else
                Thread.Sleep(1);
        }
    }

    [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
    [DllImport("libc", SetLastError = true)] private static extern int grantpt(int fd);
    [DllImport("libc", SetLastError = true)] private static extern int unlockpt(int fd);
    [DllImport("libc")] private static extern IntPtr ptsname(int fd);
    [DllImport("libc")] private static extern nint read(int fd, byte[] buffer, nint count);
    [DllImport("libc")] private static extern nint write(int fd, byte[] buffer, nint count);
    [DllImport("libc")] private static extern int close(int fd);
}
