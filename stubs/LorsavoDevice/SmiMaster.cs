// Stand-in for a Lorsavo USB IO-Link master speaking the Standardized Master Interface (SMI) on
// its serial port. Packets are [client id][port][arg block id, 2][length, 2][arg block], in the
// byte order chosen here; client id 0 marks broadcasts. The master keeps each port's
// configuration, power, subscriptions, output data and on-request (ISDU) data as written and
// answers reads from them; a port's status follows its configured mode and power. A port's input
// data and events come from the device on that port (SetPdIn, RaiseEvent); its input data is
// broadcast only to a subscriber. Switched into DFU mode, the master shows on the USB as a device
// in DFU mode for the update tool (stubs/dfu): a file in the folder that the environment variable
// DFU_STUB_DEVICES names, which the tool removes when it has flashed the master.
namespace LorsavoDevice;

public class SmiMaster : SerialLine
{
    private const ushort Void = 0xFFF0;
    public const string DfuDevicesVariable = "DFU_STUB_DEVICES";
    private readonly bool _littleEndian;
    private readonly List<byte> _line = new();
    private readonly Dictionary<byte, byte[]> _configurations = new();
    private readonly Dictionary<byte, (byte enable, byte[] data)> _outputs = new();
    private readonly Dictionary<byte, byte[]> _inputs = new();
    private readonly Dictionary<(byte port, ushort index, byte subIndex), byte[]> _isdu = new();
    private readonly Dictionary<byte, DateTime> _poweredOffUntil = new();
    private readonly HashSet<byte> _subscribed = new();
    private volatile System.Collections.Immutable.ImmutableList<(byte port, ushort argId)> _acknowledged =
        System.Collections.Immutable.ImmutableList<(byte port, ushort argId)>.Empty;

    public SmiMaster(bool littleEndian = false)
    {
        _littleEndian = littleEndian;
    }

    public bool Active { get; private set; }
    public string FirmwareVersion { get; set; } = "1.0.0";
    public ushort VendorId { get; set; } = 0x0123;
    public byte PortCount { get; set; } = 2;

    /// <summary>
    /// The master's unique id, which its firmware information ends with; none when null.
    /// </summary>
    public uint[] UniqueId { get; set; }

    /// <summary>
    /// The broadcasts the program acknowledged, as (port, arg block id). Replaced whole on each
    /// acknowledgement, as it arrives on the program's receive thread while a test reads it.
    /// </summary>
    public IReadOnlyList<(byte port, ushort argId)> Acknowledged => _acknowledged;

    /// <summary>
    /// The device on the port (1-based) delivers new input data; the master broadcasts it.
    /// </summary>
    public void SetPdIn(byte port, byte[] data)
    {
        _inputs[port] = data;
        if (_subscribed.Contains(port))
            Broadcast(port, Block(0x1001).Append((byte)0x80).Append((byte)data.Length).Concat(data));
    }

    /// <summary>
    /// The device on the port (1-based) reports an IO-Link event.
    /// </summary>
    public void RaiseEvent(byte port, byte qualifier, ushort code)
    {
        Broadcast(port, Block(0xA000).Append(qualifier).Concat(U16(code)));
    }

    protected override void OnReceived(byte[] bytes)
    {
        _line.AddRange(bytes);
        while (_line.Count >= 6 && _line.Count >= 6 + ToU16(_line, 4))
        {
            var packet = _line.Take(6 + ToU16(_line, 4)).ToArray();
            _line.RemoveRange(0, packet.Length);
            byte client = packet[0], port = packet[1];
            ushort expected = ToU16(packet, 2);
            var block = packet.Skip(6).ToArray();
            if (client == 0)
            {
                _acknowledged = _acknowledged.Add((port, expected));
                continue;
            }
            var answer = expected == Void ? Write(port, block) : Read(port, expected, block);
            Send(new[] { client, port }.Concat(U16(expected)).Concat(U16((ushort)answer.Length)).Concat(answer).ToArray());
        }
    }

    private byte[] Write(byte port, byte[] block)
    {
        ushort id = ToU16(block, 0);
        switch (id)
        {
            case 0xBFFA: Active = true; break;
            case 0xBFF8: Active = false; break;
            case 0xBFFE when port == 0 && Environment.GetEnvironmentVariable(DfuDevicesVariable) is { } devices:
                File.WriteAllText(Path.Combine(devices, "SmiMaster"), FirmwareVersion);
                break;
            case 0x8000 when port > 0 && block.Length == 12: _configurations[port] = block; break;
            case 0x1002 when port > 0: _outputs[port] = (block[2], block.Skip(4).Take(block[3]).ToArray()); break;
            case 0x3000 when port > 0: _isdu[(port, ToU16(block, 2), block[4])] = block.Skip(5).ToArray(); break;
            // Power: one-time switch off for the given time, switch off, switch on.
            case 0x7003 when port > 0 && block.Length == 5 && block[2] <= 2:
                _poweredOffUntil[port] = block[2] == 0 ? DateTime.Now.AddMilliseconds(ToU16(block, 3)) : block[2] == 1 ? DateTime.MaxValue : DateTime.MinValue;
                break;
            // Subscription to the services of the bitmap; bit 0 is input data.
            case 0xB002 when port > 0 && block.Length == 7:
                if ((BitConverter.ToUInt32(Order(block.Skip(3).ToArray()).ToArray()) & 1) == 0) break;
                if (block[2] == 1) _subscribed.Add(port);
                else _subscribed.Remove(port);
                break;
            default: return Error(Void, 0x7002);
        }
        return U16(Void).ToArray();
    }

    private byte[] Read(byte port, ushort id, byte[] block)
    {
        if (port == 0 && id == 0xB000)
        {
            var strings = new byte[112];
            System.Text.Encoding.ASCII.GetBytes($"{FirmwareVersion}\0{VendorId:X4}\0IO-Link Master\0Stand-in").CopyTo(strings, 0);
            return Block(id).Concat(U32(1)).Concat(new byte[] { 1, 0, 0, 0 }).Concat(U32(0)).Concat(U32(0)).Concat(strings)
                .Concat(UniqueId?.SelectMany(U32) ?? Enumerable.Empty<byte>()).ToArray();
        }
        if (port == 0 && id == 0x0001)
            return Block(id).Concat(U16(VendorId)).Concat(U32(1)).Concat(new byte[] { 0, 0, 0, PortCount }).Concat(new byte[PortCount]).ToArray();
        if (port == 0 || port > PortCount)
            return Error(id, 0x7001);

        _configurations.TryGetValue(port, out var configuration);
        bool poweredOff = _poweredOffUntil.TryGetValue(port, out var until) && DateTime.Now < until;
        // Port modes deactivated, IO-Link manual and autostart, DI and DO give the states
        // deactivated, operate, DI and DO; a revision 1.0 device check gives revision 1.0.
        byte status = poweredOff ? (byte)0xFE : (byte)((configuration?[2] ?? 0) switch { 1 or 2 => 4, 3 => 5, 4 => 6, _ => 1 });
        bool operate = status == 4;
        _inputs.TryGetValue(port, out var input);
        input ??= Array.Empty<byte>();
        var (enable, output) = _outputs.TryGetValue(port, out var o) ? o : ((byte)0, Array.Empty<byte>());
        switch (id)
        {
            case 0x8000:
                return configuration ?? Error(id, 0x7001);
            case 0x9000:
                return Block(id).Concat(new byte[]
                {
                    status, operate ? (byte)0x80 : (byte)0, operate ? (configuration[3] == 1 ? (byte)0x10 : (byte)0x11) : (byte)0,
                    operate ? (byte)2 : (byte)0, configuration?[5] ?? 0, (byte)input.Length, (byte)output.Length
                }).Concat(configuration?.Skip(6).Take(6) ?? new byte[6]).Append((byte)0).ToArray();
            case 0x1003:
                return Block(id).Concat(new[] { operate ? (byte)0x80 : (byte)0, enable, (byte)input.Length }).Concat(input)
                    .Append((byte)output.Length).Concat(output).ToArray();
            case 0x3000 when ToU16(block, 0) == 0x3001:
                // ISDU error 0x8011: index not available.
                return _isdu.TryGetValue((port, ToU16(block, 2), block[4]), out var data)
                    ? Block(0x3001).Concat(block.Skip(2).Take(3)).Concat(data).ToArray()
                    : Error(id, 0x8011);
            default:
                return Error(id, 0x7002);
        }
    }

    private void Broadcast(byte port, IEnumerable<byte> block)
    {
        var b = block.ToArray();
        Send(new byte[] { 0, port }.Concat(U16(ToU16(b, 0))).Concat(U16((ushort)b.Length)).Concat(b).ToArray());
    }

    /// <summary>
    /// Job error block: 0xFFFF, the arg block id asked for, the error code (high byte first).
    /// </summary>
    private byte[] Error(ushort id, ushort code) => U16(0xFFFF).Concat(U16(id)).Concat(new[] { (byte)(code >> 8), (byte)code }).ToArray();

    private IEnumerable<byte> Block(ushort id) => U16(id);

    private IEnumerable<byte> U16(ushort value) => Order(BitConverter.GetBytes(value));

    private IEnumerable<byte> U32(uint value) => Order(BitConverter.GetBytes(value));

    private IEnumerable<byte> Order(byte[] bytes) => BitConverter.IsLittleEndian == _littleEndian ? bytes : bytes.Reverse();

    private ushort ToU16(IList<byte> data, int index)
    {
        var bytes = new[] { data[index], data[index + 1] };
        return BitConverter.ToUInt16(Order(bytes).ToArray());
    }
}
