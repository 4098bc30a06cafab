// Stand-in for a Lorsavo device on the SDL UART link (sensor, bootloader or multi adapter): frames
// are 0x89, escaped (payload, CRC-16/CCITT MSB, LSB), 0x89 (0x89 -> 76 74, 0x76 -> 76 77); the
// payload is [EMTU][source][target][transport data] with 16-bit big-endian addresses; transport
// data goes to the device's TransportServer and UdsServer.
namespace LorsavoDevice;

public class SdlUartDevice : SerialLine
{
    private const byte Marker = 0x89;
    private const byte Escape = 0x76;
    private const byte OwnEmtu = 3;
    private readonly List<byte> _line = new();
    private readonly ushort _address;

    private readonly TransportServer _transport;
    private byte _peerEmtu;

    public SdlUartDevice(ushort address, UdsServer server = null)
    {
        _address = address;
        Server = server ?? new UdsServer();
        _transport = new TransportServer(Server, SendNet);
    }

    public UdsServer Server { get; }

    protected override void OnReceived(byte[] bytes)
    {
        lock (_line)
        {
            _line.AddRange(bytes);
            while (_line.Count(b => b == Marker) >= 2)
            {
                int start = _line.IndexOf(Marker);
                int end = _line.IndexOf(Marker, start + 1);
                var frame = Unescape(_line.Skip(start + 1).Take(end - start - 1).ToList());
                _line.RemoveRange(0, end + 1);
                if (frame.Count < 3 || Crc(frame.Take(frame.Count - 2)) != ((frame[^2] << 8) | frame[^1]))
                    continue;
                OnNetMessage(frame.Take(frame.Count - 2).ToArray());
            }
        }
    }

    private void OnNetMessage(byte[] message)
    {
        ushort source = (ushort)((message[1] << 8) | message[2]);
        ushort target = (ushort)((message[3] << 8) | message[4]);
        if (target != _address) return;
        _peerEmtu = message[0];
        _transport.Receive(source, message.Skip(5).ToArray(), 8 << Math.Min(_peerEmtu, OwnEmtu));
    }

    private void SendNet(ushort target, byte[] data)
    {
        var payload = new List<byte> { OwnEmtu, (byte)(_address >> 8), (byte)_address, (byte)(target >> 8), (byte)target };
        payload.AddRange(data);
        ushort crc = Crc(payload);
        payload.Add((byte)(crc >> 8));
        payload.Add((byte)crc);
        var frame = new List<byte> { Marker };
        foreach (var b in payload)
        {
            if (b == Marker) frame.AddRange(new byte[] { Escape, 0x74 });
            else if (b == Escape) frame.AddRange(new byte[] { Escape, 0x77 });
            else frame.Add(b);
        }
        frame.Add(Marker);
        Send(frame.ToArray());
    }

    private static List<byte> Unescape(List<byte> data)
    {
        var result = new List<byte>();
        for (int i = 0; i < data.Count; i++)
            result.Add(data[i] == Escape && i + 1 < data.Count ? (data[++i] == 0x74 ? Marker : Escape) : data[i]);
        return result;
    }

    /// <summary>
    /// CRC-16/CCITT: polynomial 0x1021, start value 0xFFFF, no reflection.
    /// </summary>
    public static ushort Crc(IEnumerable<byte> data)
    {
        ushort crc = 0xFFFF;
        foreach (var b in data)
        {
            crc ^= (ushort)(b << 8);
            for (int i = 0; i < 8; i++)
                crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
        }
        return crc;
    }
}
