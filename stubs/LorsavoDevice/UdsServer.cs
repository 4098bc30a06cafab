// Stand-in for the diagnostic (UDS) server inside a Lorsavo sensor, bootloader or multi adapter:
// keeps its session, stores the identifiers written to it and the memory downloaded to it, and
// answers reads from what it holds. Its session timing (P2, P2*) is what whoever sets up the device
// gives it. Security access hands out a random seed and refuses every key: the device's key rule is
// in no part. It runs any routine it is asked for, as a device that holds it, and answers its
// results with the record whoever sets up the device gives for it (none by default); the erase
// (0xFF00, its record a logical block or a selector), the check after a download (0xFF01) and the
// reset (0xFF11) also do their work. Link control verifies one of the fixed baud rates and moves
// to it on the transition.
namespace LorsavoDevice;

public class UdsServer
{
    private const byte ProgrammingSession = 0x02;
    private static readonly Dictionary<byte, int> FixedBaudRates = new() { [0x01] = 9600, [0x02] = 19200, [0x03] = 38400, [0x04] = 57600, [0x05] = 115200 };
    private readonly HashSet<ushort> _startedRoutines = new();
    private byte[] _seed;
    private List<byte> _download;
    private byte _nextBlock;
    private int? _verifiedBaudRate;

    public byte Session { get; private set; } = 0x01;
    public ushort P2Ms { get; set; } = 50;
    public ushort P2StarMs { get; set; } = 500;
    public int BaudRate { get; private set; } = 38400;
    public Dictionary<ushort, byte[]> Identifiers { get; } = new();

    /// <summary>
    /// The result record of each routine, answered when its results are requested.
    /// </summary>
    public Dictionary<ushort, byte[]> RoutineResults { get; } = new();

    /// <summary>
    /// Memory by selector (or logical block), as erased and downloaded.
    /// </summary>
    public Dictionary<byte, List<byte>> Memory { get; } = new();

    public byte[] Handle(byte[] request)
    {
        byte sid = request[0];
        switch (sid)
        {
            case 0x10:
                if (request.Length != 2) return Negative(sid, 0x13);
                Session = request[1];
                return new byte[] { 0x50, Session, (byte)(P2Ms >> 8), (byte)P2Ms, (byte)(P2StarMs >> 8), (byte)P2StarMs };
            case 0x11:
                Session = 0x01;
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
                _seed = null;
                return Negative(sid, 0x35);
            case 0x3E:
                return new byte[] { 0x7E, request[1] };
            case 0x31:
            {
                if (request.Length < 4) return Negative(sid, 0x13);
                ushort routine = (ushort)((request[2] << 8) | request[3]);
                if (request[1] is < 0x01 or > 0x03) return Negative(sid, 0x12);
                if (request[1] != 0x01 && !_startedRoutines.Contains(routine)) return Negative(sid, 0x24);
                if (request[1] == 0x01)
                {
                    // The erase needs its record, the check a closed download; the reset ends the
                    // session.
                    if (routine == 0xFF00 && request.Length < 5) return Negative(sid, 0x13);
                    if (routine == 0xFF01 && _download != null) return Negative(sid, 0x24);
                    if (routine == 0xFF00) Memory[request[4]] = new List<byte>();
                    if (routine == 0xFF11) Session = 0x01;
                    _startedRoutines.Add(routine);
                }
                if (request[1] == 0x02) _startedRoutines.Remove(routine);
                var result = request[1] == 0x03 ? RoutineResults.GetValueOrDefault(routine, Array.Empty<byte>()) : Array.Empty<byte>();
                return new byte[] { 0x71, request[1], request[2], request[3] }.Concat(result).ToArray();
            }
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
                switch (request[1] & 0x7F)
                {
                    case 0x01 when request.Length == 3 && FixedBaudRates.TryGetValue(request[2], out var baudRate):
                        _verifiedBaudRate = baudRate;
                        break;
                    case 0x01:
                        return Negative(sid, 0x31);
                    case 0x03 when _verifiedBaudRate != null:
                        BaudRate = _verifiedBaudRate.Value;
                        _verifiedBaudRate = null;
                        break;
                    case 0x03:
                        return Negative(sid, 0x24);
                    default:
                        return Negative(sid, 0x12);
                }
                return new byte[] { 0xC7, request[1] };
            default:
                return Negative(sid, 0x11);
        }
    }

    private static byte[] Negative(byte sid, byte nrc) => new byte[] { 0x7F, sid, nrc };
}
