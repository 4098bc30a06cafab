// Stand-in for the diagnostic (UDS) server inside a Lorsavo sensor, bootloader or multi adapter:
// keeps its session, stores the identifiers written to it and the memory downloaded to it, and
// answers reads from what it holds. Security access hands out a random seed and accepts the key
// that KeyFromSeed (the device's secret rule, set by whoever sets up the device) gives for it.
namespace LorsavoDevice;

public class UdsServer
{
    private const byte ProgrammingSession = 0x02;
    private byte[] _seed;
    private List<byte> _download;
    private byte _nextBlock;

    public byte Session { get; private set; } = 0x01;
    public bool Unlocked { get; private set; }
    public Dictionary<ushort, byte[]> Identifiers { get; } = new();

    /// <summary>
    /// Memory by selector (or logical block), as erased and downloaded.
    /// </summary>
    public Dictionary<byte, List<byte>> Memory { get; } = new();

    public Func<byte[], byte[]> KeyFromSeed { get; set; }

    public byte[] Handle(byte[] request)
    {
        byte sid = request[0];
        switch (sid)
        {
            case 0x10:
                if (request.Length != 2) return Negative(sid, 0x13);
                Session = request[1];
                return new byte[] { 0x50, Session, 0x00, 0x32, 0x01, 0xF4 };
            case 0x11:
                Session = 0x01;
                Unlocked = false;
                return new byte[] { 0x51, request[1], 0x00 };
            case 0x22:
            {
                ushort did = (ushort)((request[1] << 8) | request[2]);
                if (did == 0xF186) return new byte[] { 0x62, request[1], request[2], Session };
                return Identifiers.TryGetValue(did, out var value)
                    ? new byte[] { 0x62, request[1], request[2] }.Concat(value).ToArray()
                    : Negative(sid, 0x31);
            }
            case 0x2E:
                Identifiers[(ushort)((request[1] << 8) | request[2])] = request.Skip(3).ToArray();
                return new byte[] { 0x6E, request[1], request[2] };
            case 0x27:
                if ((request[1] & 1) == 1)
                {
                    _seed = Guid.NewGuid().ToByteArray().Take(4).ToArray();
                    return new byte[] { 0x67, request[1] }.Concat(_seed).ToArray();
                }
                if (_seed == null) return Negative(sid, 0x24);
                var expected = KeyFromSeed?.Invoke(_seed);
                _seed = null;
                if (expected == null || !expected.SequenceEqual(request.Skip(2))) return Negative(sid, 0x35);
                Unlocked = true;
                return new byte[] { 0x67, request[1] };
            case 0x3E:
                return new byte[] { 0x7E, request[1] };
            case 0x31:
                // Routine 0xFF00 erases: its record is a logical block, or a selector with address
                // and size.
                if (request[2] == 0xFF && request[3] == 0x00)
                    Memory[request[4]] = new List<byte>();
                return new byte[] { 0x71, request[1], request[2], request[3] };
            case 0x34:
                if (Session != ProgrammingSession) return Negative(sid, 0x22);
                _download = Memory[request[3]] = new List<byte>();
                _nextBlock = 1;
                // Blocks of up to 0x0102 bytes, counter included.
                return new byte[] { 0x74, 0x20, 0x01, 0x02 };
            case 0x36:
                if (_download == null) return Negative(sid, 0x24);
                if (request[1] != _nextBlock) return Negative(sid, 0x73);
                _download.AddRange(request.Skip(2));
                _nextBlock++;
                return new byte[] { 0x76, request[1] };
            case 0x37:
                if (_download == null) return Negative(sid, 0x24);
                _download = null;
                return new byte[] { 0x77 };
            case 0x87:
                return new byte[] { 0xC7, request[1] };
            default:
                return Negative(sid, 0x11);
        }
    }

    private static byte[] Negative(byte sid, byte nrc) => new byte[] { 0x7F, sid, nrc };
}
