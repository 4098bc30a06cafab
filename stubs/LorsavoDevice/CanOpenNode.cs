// Stand-in for a CANopen node (CiA 301) on a CAN bus, at frame level: Receive takes each frame put on
// the bus (11-bit identifier, data), FrameSent carries each frame the node puts on it. It keeps the
// object dictionary of an EDS file it is given (objects by index and sub-index, each with its access
// type, size and default value, "$NODEID" taken for its node ID) and answers SDO uploads and
// downloads from it, expedited and segmented (an abort for an object or sub-index it lacks, an error field entry beyond the number of errors, a read
// of a write-only or a write to a read-only object, a wrong length, a wrong toggle bit). It follows
// NMT commands, sends its boot-up message and its heartbeat (1017h), sends an EMCY when told (and
// keeps it in the pre-defined error field 1003h and the error register 1001h; writing 0 to 1003h
// sub-index 0 clears the field), and transmits its TX PDOs as 1800h-1803h and 1A00h-1A03h configure
// them while operational: event driven ones (transmission type 254, 255) at their event timer, the
// synchronous ones on every n-th SYNC (80h). "save" written to 1010h keeps the current values for
// the next reset; "load" written to 1011h brings the defaults back at the next reset. Frames are
// handled and sent one after another on a thread of its own.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;

namespace LorsavoDevice;

public class CanOpenNode : IDisposable
{
    private const byte BootUp = 0, Stopped = 4, Operational = 5, PreOperational = 127;
    private const uint ObjectMissing = 0x06020000, SubIndexMissing = 0x06090011, ReadOnly = 0x06010002, WriteOnly = 0x06010001;
    private const uint UnknownCommand = 0x05040001, ToggleBit = 0x05030000, WrongLength = 0x06070010, NoData = 0x08000024;

    private readonly BlockingCollection<Action> _work = new();
    private readonly Dictionary<(int, int), Entry> _objects;
    private Dictionary<(int, int), byte[]> _kept;
    private Timer _clock;
    private int _syncCount;
    private DateTime _nextHeartBeat;
    private readonly DateTime[] _nextPdo = new DateTime[4];
    private (int Index, int SubIndex, byte[] Data, int Offset, int Toggle, bool Upload)? _segmented;
    private volatile bool _running;

    public CanOpenNode(string edsPath, byte nodeId)
    {
        NodeId = nodeId;
        _objects = ReadEds(edsPath, nodeId);
        _kept = _objects.ToDictionary(o => o.Key, o => o.Value.Default);
        new Thread(() =>
        {
            foreach (var action in _work.GetConsumingEnumerable())
                action();
        }) { IsBackground = true }.Start();
    }

    /// <summary>
    /// A frame the node puts on the bus: identifier and data.
    /// </summary>
    public event Action<uint, byte[]> FrameSent;

    public byte NodeId { get; }

    /// <summary>
    /// The NMT state as its heartbeat sends it (0 boot-up, 4 stopped, 5 operational, 127
    /// pre-operational).
    /// </summary>
    public byte State { get; private set; } = PreOperational;

    /// <summary>
    /// While set, the node sends no heartbeat.
    /// </summary>
    public bool HeartBeatLost { get; set; }

    /// <summary>
    /// The value of an object (little endian), as a read would give it.
    /// </summary>
    public byte[] this[int index, int subIndex]
    {
        get => _objects[(index, subIndex)].Value;
        set => _work.Add(() => _objects[(index, subIndex)].Value = value);
    }

    /// <summary>
    /// Powers the node on: it sends its boot-up message and starts its clock.
    /// </summary>
    public void Start()
    {
        _running = true;
        _work.Add(Boot);
        _clock = new Timer(_ => _work.Add(Tick), null, 10, 10);
    }

    public void Receive(uint id, byte[] data)
    {
        if (_running)
            _work.Add(() => Handle(id, data));
    }

    /// <summary>
    /// Sends an EMCY with the error code, error register and manufacturer-specific bytes; code 0
    /// (error reset) leaves the error field as it is.
    /// </summary>
    public void Emergency(ushort errorCode, byte errorRegister, params byte[] manufacturerSpecific)
    {
        _work.Add(() =>
        {
            if (errorCode != 0 && _objects.TryGetValue((0x1003, 0), out var count))
            {
                var number = (int)Number(count.Value);
                for (var sub = Math.Min(number + 1, MaxSubIndex(0x1003)); sub > 1; sub--)
                    _objects[(0x1003, sub)].Value = _objects[(0x1003, sub - 1)].Value;
                _objects[(0x1003, 1)].Value = BitConverter.GetBytes((uint)errorCode);
                count.Value = new[] { (byte)Math.Min(number + 1, MaxSubIndex(0x1003)) };
            }

            if (_objects.TryGetValue((0x1001, 0), out var register))
                register.Value = new[] { errorRegister };
            var data = new byte[8];
            BitConverter.GetBytes(errorCode).CopyTo(data, 0);
            data[2] = errorRegister;
            manufacturerSpecific.Take(5).ToArray().CopyTo(data, 3);
            Send(CobId(0x1014, 0, 0x80u + NodeId), data);
        });
    }

    public void Dispose()
    {
        _running = false;
        _clock?.Dispose();
        _work.CompleteAdding();
    }

    private void Handle(uint id, byte[] data)
    {
        if (id == 0 && data.Length >= 2 && (data[1] == 0 || data[1] == NodeId))
            Nmt(data[0]);
        else if (id == 0x600u + NodeId && data.Length == 8 && State != Stopped)
            Sdo(data);
        else if (id == CobId(0x1005, 0, 0x80) && State == Operational)
            Sync();
    }

    #region NMT, heartbeat, PDOs

    private void Nmt(byte command)
    {
        switch (command)
        {
            case 0x01: State = Operational; break;
            case 0x02: State = Stopped; break;
            case 0x80: State = PreOperational; break;
            case 0x81:
                foreach (var (key, value) in _kept)
                    _objects[key].Value = value;
                Boot();
                break;
            case 0x82: Boot(); break;
        }
    }

    private void Boot()
    {
        State = PreOperational;
        _segmented = null;
        Send(0x700u + NodeId, new[] { BootUp });
        _nextHeartBeat = DateTime.Now;
    }

    private void Tick()
    {
        if (!_running)
            return;
        var heartBeatTime = _objects.TryGetValue((0x1017, 0), out var heartBeat) ? Number(heartBeat.Value) : 0;
        if (heartBeatTime > 0 && DateTime.Now >= _nextHeartBeat)
        {
            _nextHeartBeat = DateTime.Now.AddMilliseconds(heartBeatTime);
            if (!HeartBeatLost)
                Send(0x700u + NodeId, new[] { State });
        }

        for (var pdo = 0; pdo < 4 && State == Operational; pdo++)
        {
            var eventTimer = _objects.TryGetValue((0x1800 + pdo, 5), out var timer) ? Number(timer.Value) : 0;
            if (TransmissionType(pdo) >= 254 && eventTimer > 0 && DateTime.Now >= _nextPdo[pdo])
            {
                _nextPdo[pdo] = DateTime.Now.AddMilliseconds(eventTimer);
                SendPdo(pdo);
            }
        }
    }

    private void Sync()
    {
        _syncCount++;
        for (var pdo = 0; pdo < 4; pdo++)
        {
            var type = TransmissionType(pdo);
            if (type is >= 1 and <= 240 && _syncCount % (int)type == 0)
                SendPdo(pdo);
        }
    }

    private ulong TransmissionType(int pdo) => _objects.TryGetValue((0x1800 + pdo, 2), out var type) ? Number(type.Value) : 0;

    /// <summary>
    /// The mapped objects' bits one after another, least significant first; not while the COB-ID's
    /// bit 31 marks the PDO invalid.
    /// </summary>
    private void SendPdo(int pdo)
    {
        if (!_objects.TryGetValue((0x1800 + pdo, 1), out var cobId) || (Number(cobId.Value) & 0x80000000) != 0 ||
            !_objects.TryGetValue((0x1A00 + pdo, 0), out var count))
            return;
        var bits = new List<bool>();
        for (var entry = 1; entry <= (int)Number(count.Value); entry++)
        {
            var mapping = Number(_objects[(0x1A00 + pdo, entry)].Value);
            var value = _objects.TryGetValue(((int)(mapping >> 16), (int)(mapping >> 8) & 0xFF), out var mapped) ? Number(mapped.Value) : 0;
            for (var bit = 0; bit < (int)(mapping & 0xFF); bit++)
                bits.Add((value >> bit & 1) == 1);
        }

        var data = new byte[(bits.Count + 7) / 8];
        for (var bit = 0; bit < bits.Count; bit++)
            data[bit / 8] |= (byte)(bits[bit] ? 1 << bit % 8 : 0);
        Send((uint)(Number(cobId.Value) & 0x7FF), data);
    }

    #endregion

    #region SDO

    private void Sdo(byte[] request)
    {
        var command = request[0] >> 5;
        var index = request[1] | request[2] << 8;
        var subIndex = (int)request[3];
        switch (command)
        {
            case 2: // initiate upload
                _segmented = null;
                if (Find(index, subIndex, out var entry, out var abort) && !entry.Readable)
                    abort = WriteOnly;
                else if (abort == 0 && index == 0x1003 && subIndex > (int)Number(_objects[(0x1003, 0)].Value))
                    abort = NoData;
                if (abort != 0)
                {
                    Abort(index, subIndex, abort);
                    return;
                }

                if (entry.Value.Length <= 4)
                {
                    var response = new byte[8];
                    response[0] = (byte)(0x43 | (4 - entry.Value.Length) << 2);
                    Array.Copy(request, 1, response, 1, 3);
                    entry.Value.CopyTo(response, 4);
                    SdoResponse(response);
                    return;
                }

                _segmented = (index, subIndex, entry.Value, 0, 0, true);
                SdoResponse(new byte[] { 0x41, request[1], request[2], request[3] }.Concat(BitConverter.GetBytes(entry.Value.Length)).ToArray());
                return;
            case 3 when _segmented is { Upload: true } upload: // upload segment
                var toggle = request[0] >> 4 & 1;
                if (toggle != upload.Toggle)
                {
                    Abort(upload.Index, upload.SubIndex, ToggleBit);
                    return;
                }

                var chunk = upload.Data.Skip(upload.Offset).Take(7).ToArray();
                var last = upload.Offset + 7 >= upload.Data.Length;
                _segmented = last ? null : upload with { Offset = upload.Offset + 7, Toggle = toggle ^ 1 };
                SdoResponse(new[] { (byte)(toggle << 4 | (7 - chunk.Length) << 1 | (last ? 1 : 0)) }.Concat(chunk).Concat(new byte[7 - chunk.Length]).ToArray());
                return;
            case 1: // initiate download
                _segmented = null;
                if (Find(index, subIndex, out _, out abort) && !_objects[(index, subIndex)].Writable)
                    abort = ReadOnly;
                if (abort != 0)
                {
                    Abort(index, subIndex, abort);
                    return;
                }

                if ((request[0] & 0x02) != 0)
                {
                    var length = (request[0] & 0x01) != 0 ? 4 - (request[0] >> 2 & 0x03) : 4;
                    if (Write(index, subIndex, request.Skip(4).Take(length).ToArray()))
                        SdoResponse(new byte[] { 0x60, request[1], request[2], request[3], 0, 0, 0, 0 });
                    return;
                }

                _segmented = (index, subIndex, Array.Empty<byte>(), 0, 0, false);
                SdoResponse(new byte[] { 0x60, request[1], request[2], request[3], 0, 0, 0, 0 });
                return;
            case 0 when _segmented is { Upload: false } download: // download segment
                toggle = request[0] >> 4 & 1;
                if (toggle != download.Toggle)
                {
                    Abort(download.Index, download.SubIndex, ToggleBit);
                    return;
                }

                var data = download.Data.Concat(request.Skip(1).Take(7 - (request[0] >> 1 & 0x07))).ToArray();
                _segmented = download with { Data = data, Toggle = toggle ^ 1 };
                if ((request[0] & 0x01) != 0)
                {
                    _segmented = null;
                    if (!Write(download.Index, download.SubIndex, data))
                        return;
                }

                SdoResponse(new byte[] { (byte)(0x20 | toggle << 4), 0, 0, 0, 0, 0, 0, 0 });
                return;
            case 4: // abort from the client
                _segmented = null;
                return;
            default:
                Abort(index, subIndex, UnknownCommand);
                return;
        }
    }

    private bool Find(int index, int subIndex, out Entry entry, out uint abort)
    {
        abort = _objects.TryGetValue((index, subIndex), out entry) ? 0
            : _objects.Keys.Any(k => k.Item1 == index) ? SubIndexMissing : ObjectMissing;
        return abort == 0;
    }

    /// <summary>
    /// Stores a written value: "save" to 1010h keeps the current values, "load" to 1011h brings
    /// the defaults back, both at the next reset; 0 to 1003h sub-index 0 clears the error field.
    /// </summary>
    private bool Write(int index, int subIndex, byte[] data)
    {
        var entry = _objects[(index, subIndex)];
        var text = Encoding.ASCII.GetString(data);
        if (index == 0x1010 && text == "save")
        {
            _kept = _objects.ToDictionary(o => o.Key, o => o.Value.Value);
            return true;
        }

        if (index == 0x1011 && text == "load")
        {
            _kept = _objects.ToDictionary(o => o.Key, o => o.Value.Default);
            return true;
        }

        if (index is 0x1010 or 0x1011 || entry.Size > 0 && data.Length != entry.Size || index == 0x1003 && (subIndex != 0 || data[0] != 0))
        {
            Abort(index, subIndex, index is 0x1010 or 0x1011 or 0x1003 ? 0x08000020 : WrongLength);
            return false;
        }

        entry.Value = data;
        return true;
    }

    private void Abort(int index, int subIndex, uint code)
    {
        _segmented = null;
        SdoResponse(new byte[] { 0x80, (byte)index, (byte)(index >> 8), (byte)subIndex }.Concat(BitConverter.GetBytes(code)).ToArray());
    }

    private void SdoResponse(byte[] data) => Send(0x580u + NodeId, data);

    #endregion

    private void Send(uint id, byte[] data)
    {
        if (_running)
            FrameSent?.Invoke(id, data);
    }

    private uint CobId(int index, int subIndex, uint fallback) =>
        _objects.TryGetValue((index, subIndex), out var entry) ? (uint)Number(entry.Value) & 0x7FF : fallback;

    private int MaxSubIndex(int index) => _objects.Keys.Where(k => k.Item1 == index).Max(k => k.Item2);

    private static ulong Number(byte[] data)
    {
        ulong value = 0;
        for (var i = Math.Min(data.Length, 8) - 1; i >= 0; i--)
            value = value << 8 | data[i];
        return value;
    }

    #region EDS

    private static readonly Dictionary<int, int> Sizes = new()
    {
        [0x01] = 1, [0x02] = 1, [0x03] = 2, [0x04] = 4, [0x05] = 1, [0x06] = 2, [0x07] = 4, [0x08] = 4, [0x10] = 3, [0x11] = 8,
        [0x15] = 8, [0x16] = 3, [0x1B] = 8,
    };

    /// <summary>
    /// The variables of an EDS: each section "[XXXX]" or "[XXXXsubN]" that has a data type.
    /// </summary>
    private static Dictionary<(int, int), Entry> ReadEds(string path, byte nodeId)
    {
        var objects = new Dictionary<(int, int), Entry>();
        string section = null;
        var keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var line in File.ReadLines(path).Select(l => l.Trim()).Append("[]"))
        {
            if (line.StartsWith('[') && line.EndsWith(']'))
            {
                if (section != null && keys.TryGetValue("DataType", out var dataType))
                {
                    var parts = section.ToLowerInvariant().Split("sub");
                    var type = (int)Parse(dataType, nodeId);
                    var size = Sizes.GetValueOrDefault(type);
                    var access = keys.GetValueOrDefault("AccessType", "rw").ToLowerInvariant();
                    var text = keys.GetValueOrDefault("DefaultValue", "0");
                    var value = size == 0 ? Encoding.UTF8.GetBytes(text) : BitConverter.GetBytes(Parse(text, nodeId)).Take(size).ToArray();
                    objects[(int.Parse(parts[0], NumberStyles.HexNumber), parts.Length > 1 ? int.Parse(parts[1], NumberStyles.HexNumber) : 0)] =
                        new Entry(value, size, access != "wo", access is "rw" or "wo" or "rww" or "rwr");
                }

                section = line[1..^1];
                keys.Clear();
            }
            else if (line.IndexOf('=') is var equals and > 0 && !line.StartsWith(';'))
            {
                keys[line[..equals].Trim()] = line[(equals + 1)..].Trim();
            }
        }

        return objects;
    }

    private static ulong Parse(string text, byte nodeId)
    {
        ulong value = 0;
        foreach (var term in text.Split('+', StringSplitOptions.TrimEntries))
        {
            value += term.Equals("$NODEID", StringComparison.OrdinalIgnoreCase) ? nodeId
                : term.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? ulong.Parse(term[2..], NumberStyles.HexNumber)
                : (ulong)long.Parse(term, CultureInfo.InvariantCulture);
        }

        return value;
    }

    private sealed class Entry
    {
        public Entry(byte[] value, int size, bool readable, bool writable)
        {
            Value = Default = value;
            Size = size;
            Readable = readable;
            Writable = writable;
        }

        public byte[] Value { get; set; }
        public byte[] Default { get; }
        public int Size { get; }
        public bool Readable { get; }
        public bool Writable { get; }
    }

    #endregion
}
