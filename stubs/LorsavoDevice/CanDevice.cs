// Stand-in for a CAN interface with one Lorsavo device on its bus: the identifier of an SDL CAN
// frame is 0x1AF00000 | EMTU << 16 | source << 8 | target, frames carry 8 data bytes. Frames for
// this device's address go to its TransportServer and UdsServer; its answers come back as received
// frames on a separate thread of their own (not the shared thread pool), one after another.
using Lorsavo.Sdl.SdlClientLibrary.Hardware.Can;
using Lorsavo.Sdl.SdlClientLibrary.Utils.Can;

namespace LorsavoDevice;

public class CanDevice : ICanInterface
{
    private readonly byte _address;
    private readonly TransportServer _transport;
    private Task _events = Task.CompletedTask;

    public CanDevice(byte address, UdsServer server = null)
    {
        _address = address;
        Server = server ?? new UdsServer();
        _transport = new TransportServer(Server, Reply);
    }

    public event EventHandler<CanFrameReceivedEventArgs> CanFrameReceived;

    public UdsServer Server { get; }

    public bool Open() => true;

    public void Dispose() { }

    public void Transmit(uint canId, byte[] data)
    {
        if ((canId & 0xFF) == _address)
            _transport.Receive((ushort)((canId >> 8) & 0xFF), data, 8);
    }

    private void Reply(ushort host, byte[] data)
    {
        var frame = new Frame(0x1AF00000u | (uint)(_address << 8) | host, data.Concat(new byte[Math.Max(0, 8 - data.Length)]).ToArray());
        lock (this)
            _events = _events.ContinueWith(_ => CanFrameReceived?.Invoke(this, new CanFrameReceivedEventArgs(frame)),
                CancellationToken.None, TaskContinuationOptions.LongRunning, TaskScheduler.Default);
    }

    private class Frame : ICanFrame
    {
        public Frame(uint id, byte[] data)
        {
            Id = id;
            Data = data;
        }

        public uint Id { get; }
        public ulong TimestampMicroseconds => 0;
        public int Dlc => Data.Length;
        public byte[] Data { get; }
        public MessageType MessageType => MessageType.Data;
        public ErrorFrameType ErrorType => ErrorFrameType.None;
        public Direction Direction => Direction.Receive;
    }
}
