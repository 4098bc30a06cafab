// Stand-in for a J1939 node (an ECU) on a CAN bus, at frame level: Receive takes each frame put on
// the bus (29-bit identifier, data), FrameSent carries each frame the node puts on it. It claims its
// address with its NAME (J1939-81), answers requests for parameter groups from what it holds (more
// than 8 bytes through the transport protocol, J1939-21), broadcasts DM1 with its active trouble
// codes and its cyclic parameter groups once a cycle (J1939-73), and serves DM14 memory access
// with DM15/DM16 from the objects it keeps by address. The key of a memory access is the seed it
// handed out, returned byte for byte. Frames are handled and sent one after another on a thread of
// its own.
using System.Collections.Concurrent;

namespace LorsavoDevice;

public class J1939Node : IDisposable
{
    private const byte GlobalAddress = 0xFF;
    private const byte NullAddress = 0xFE;
    private const uint RequestPgn = 0xEA00;
    private const uint AcknowledgmentPgn = 0xE800;
    private const uint AddressClaimPgn = 0xEE00;
    private const uint TpConnectionPgn = 0xEC00;
    private const uint TpDataPgn = 0xEB00;
    private const uint Dm1Pgn = 0xFECA;
    private const uint Dm14Pgn = 0xD900;
    private const uint Dm15Pgn = 0xD800;
    private const uint Dm16Pgn = 0xD700;
    private const byte Rts = 0x10, Cts = 0x11, EndOfMessageAck = 0x13, Bam = 0x20;
    private const byte Read = 1, Write = 2, OperationCompleted = 4;
    private const byte Proceed = 0, Completed = 4, Failed = 5;

    /// <summary>
    /// The node's own error indicators in a failed DM15.
    /// </summary>
    private const uint ErrorInvalidKey = 0x000001, ErrorUnknownAddress = 0x000002;

    private readonly BlockingCollection<Action> _work = new();
    private readonly Random _random = new();
    private Timer _cycle;
    private Dm14Access _access;
    private Outgoing _outgoing;
    private Incoming _incoming;
    private volatile bool _running;

    public J1939Node(ulong name, byte address)
    {
        Name = name;
        Address = address;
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

    /// <summary>
    /// The 64-bit NAME, sent least significant byte first.
    /// </summary>
    public ulong Name { get; }

    /// <summary>
    /// The address the node holds; the null address 0xFE once it lost it to a node of lower NAME.
    /// </summary>
    public byte Address { get; private set; }

    /// <summary>
    /// The data of the parameter groups the node answers requests for, by PGN.
    /// </summary>
    public ConcurrentDictionary<uint, byte[]> Pgns { get; } = new();

    /// <summary>
    /// Parameter groups of Pgns sent to the global address once a cycle.
    /// </summary>
    public ConcurrentBag<uint> CyclicPgns { get; } = new();

    /// <summary>
    /// The objects DM14 reads and writes, by address.
    /// </summary>
    public ConcurrentDictionary<uint, byte[]> Memory { get; } = new();

    /// <summary>
    /// Active trouble codes: SPN, failure mode and occurrence count.
    /// </summary>
    public ConcurrentQueue<(uint Spn, byte Fmi, byte Count)> ActiveDtcs { get; } = new();

    public int CycleMs { get; set; } = 1000;

    /// <summary>
    /// Powers the node on: it claims its address and starts its cycle.
    /// </summary>
    public void Start()
    {
        _running = true;
        _work.Add(SendAddressClaim);
        _cycle = new Timer(_ => _work.Add(SendCycle), null, CycleMs, CycleMs);
    }

    /// <summary>
    /// Powers the node off: it sends nothing and takes no frame from then on.
    /// </summary>
    public void Stop()
    {
        _running = false;
        _cycle?.Dispose();
    }

    public void Receive(uint id, byte[] data)
    {
        if (_running)
            _work.Add(() => Handle(id & 0x1FFFFFFF, data));
    }

    public void Dispose()
    {
        Stop();
        _work.CompleteAdding();
    }

    private void Handle(uint id, byte[] data)
    {
        if (!_running)
            return;

        var pduFormat = (id >> 16) & 0xFF;
        var pduSpecific = (byte)(id >> 8);
        var source = (byte)id;
        var pgn = (id >> 8) & (pduFormat < 240 ? 0x3FF00u : 0x3FFFFu);
        if (pgn == AddressClaimPgn)
        {
            HandleAddressClaim(source, data);
            return;
        }

        if (Address == NullAddress || pduFormat < 240 && pduSpecific != Address && pduSpecific != GlobalAddress)
            return;

        switch (pgn)
        {
            case TpConnectionPgn:
                HandleConnection(source, data);
                break;
            case TpDataPgn:
                HandleData(source, data);
                break;
            default:
                HandleMessage(pgn, source, pduSpecific == GlobalAddress, data);
                break;
        }
    }

    private void HandleMessage(uint pgn, byte source, bool global, byte[] data)
    {
        switch (pgn)
        {
            case RequestPgn when data.Length >= 3:
                HandleRequest(data[0] | (uint)data[1] << 8 | (uint)data[2] << 16, source, global);
                break;
            case Dm14Pgn when data.Length >= 8:
                HandleDm14(source, data);
                break;
            case Dm16Pgn:
                HandleDm16(source, data);
                break;
        }
    }

    #region Address claim and requests

    private void HandleAddressClaim(byte source, byte[] data)
    {
        if (source != Address || data.Length < 8 || Address == NullAddress)
            return;

        // Another node claims this address: the lower NAME keeps it.
        if (BitConverter.ToUInt64(data, 0) < Name)
        {
            Address = NullAddress;
        }

        SendAddressClaim();
    }

    private void SendAddressClaim()
    {
        Send(AddressClaimPgn, GlobalAddress, BitConverter.GetBytes(Name));
    }

    private void HandleRequest(uint pgn, byte requester, bool global)
    {
        if (pgn == AddressClaimPgn)
        {
            SendAddressClaim();
            return;
        }

        if (Pgns.TryGetValue(pgn, out var data))
        {
            SendMessage(pgn, global ? GlobalAddress : requester, data);
        }
        else if (!global)
        {
            // Negative acknowledgment: the node does not hold this parameter group.
            Send(AcknowledgmentPgn, GlobalAddress,
                new byte[] { 1, 0xFF, 0xFF, 0xFF, requester, (byte)pgn, (byte)(pgn >> 8), (byte)(pgn >> 16) });
        }
    }

    private void SendCycle()
    {
        if (!_running)
            return;

        var dtcs = ActiveDtcs.ToArray();
        var dm1 = new List<byte> { (byte)(dtcs.Length > 0 ? 0x04 : 0x00), 0xFF };
        foreach (var (spn, fmi, count) in dtcs)
            dm1.AddRange(new[] { (byte)spn, (byte)(spn >> 8), (byte)((spn >> 16) << 5 | fmi & 0x1Fu), (byte)(count & 0x7F) });
        if (dtcs.Length == 0)
            dm1.AddRange(new byte[] { 0, 0, 0, 0 });
        while (dm1.Count < 8)
            dm1.Add(0xFF);
        SendMessage(Dm1Pgn, GlobalAddress, dm1.ToArray());

        foreach (var pgn in CyclicPgns)
            if (Pgns.TryGetValue(pgn, out var data))
                SendMessage(pgn, GlobalAddress, data);
    }

    #endregion

    #region Memory access (DM14, DM15, DM16)

    private void HandleDm14(byte tool, byte[] data)
    {
        var command = (byte)((data[1] >> 1) & 0x7);
        var address = data[2] | (uint)data[3] << 8 | (uint)data[4] << 16;
        var key = (ushort)(data[6] | data[7] << 8);

        if (command == OperationCompleted)
        {
            _access = null;
            return;
        }

        if (command != Read && command != Write)
            return;

        if (_access == null || _access.Command != command || _access.Address != address)
        {
            // A new access: the node hands out a seed, which comes back as the key.
            _access = new Dm14Access(command, address, (ushort)_random.Next(1, 0xFFFF));
            SendDm15(tool, Proceed, seed: _access.Seed);
            return;
        }

        if (key != _access.Seed)
        {
            _access = null;
            SendDm15(tool, Failed, ErrorInvalidKey);
            return;
        }

        if (command == Write)
        {
            _access.Granted = true;
            SendDm15(tool, Proceed);
            return;
        }

        if (!Memory.TryGetValue(address, out var value))
        {
            _access = null;
            SendDm15(tool, Failed, ErrorUnknownAddress);
            return;
        }

        SendDm15(tool, Proceed, length: value.Length);
        var frame = new List<byte> { (byte)value.Length };
        frame.AddRange(value);
        while (frame.Count < 8)
            frame.Add(0xFF);
        SendMessage(Dm16Pgn, tool, frame.ToArray(), () => SendDm15(tool, Completed));
    }

    private void HandleDm16(byte tool, byte[] data)
    {
        if (_access is not { Command: Write, Granted: true } || data.Length == 0)
            return;

        Memory[_access.Address] = data.Skip(1).Take(data[0]).ToArray();
        SendDm15(tool, Completed);
    }

    private void SendDm15(byte tool, byte status, uint error = 0xFFFFFF, ushort seed = 0xFFFF, int length = 0)
    {
        Send(Dm15Pgn, tool, new[]
        {
            (byte)length, (byte)((length >> 8) << 5 | 0x10 | status << 1 | 1),
            (byte)error, (byte)(error >> 8), (byte)(error >> 16), (byte)(status == Failed ? 0x06 : 0xFF),
            (byte)seed, (byte)(seed >> 8)
        });
    }

    #endregion

    #region Transport protocol

    /// <summary>
    /// Sends a message in one frame, or in packets: announced to all (BAM) or to one node after
    /// its clear to send. Then runs the continuation.
    /// </summary>
    private void SendMessage(uint pgn, byte destination, byte[] data, Action then = null)
    {
        if (data.Length <= 8)
        {
            Send(pgn, destination, data);
            then?.Invoke();
            return;
        }

        var packets = (byte)((data.Length + 6) / 7);
        var announce = new[] { Rts, (byte)data.Length, (byte)(data.Length >> 8), packets, (byte)0xFF, (byte)pgn, (byte)(pgn >> 8), (byte)(pgn >> 16) };
        if (destination == GlobalAddress)
        {
            announce[0] = Bam;
            Send(TpConnectionPgn, GlobalAddress, announce);
            SendPackets(GlobalAddress, data, 1, packets);
            then?.Invoke();
            return;
        }

        _outgoing = new Outgoing(destination, data, then);
        Send(TpConnectionPgn, destination, announce);
    }

    private void SendPackets(byte destination, byte[] data, int first, int count)
    {
        for (var sequence = first; sequence < first + count && (sequence - 1) * 7 < data.Length; sequence++)
        {
            var packet = new List<byte> { (byte)sequence };
            packet.AddRange(data.Skip((sequence - 1) * 7).Take(7));
            while (packet.Count < 8)
                packet.Add(0xFF);
            Send(TpDataPgn, destination, packet.ToArray());
        }
    }

    private void HandleConnection(byte source, byte[] data)
    {
        if (data.Length < 8)
            return;

        switch (data[0])
        {
            case Rts:
                _incoming = new Incoming(source, data[1] | data[2] << 8, data[3], data[5] | (uint)data[6] << 8 | (uint)data[7] << 16);
                Send(TpConnectionPgn, source, new byte[] { Cts, data[3], 1, 0xFF, 0xFF, data[5], data[6], data[7] });
                break;
            case Cts when _outgoing?.Destination == source:
                SendPackets(source, _outgoing.Data, data[2], data[1]);
                break;
            case EndOfMessageAck when _outgoing?.Destination == source:
                var done = _outgoing.Then;
                _outgoing = null;
                done?.Invoke();
                break;
        }
    }

    private void HandleData(byte source, byte[] data)
    {
        if (_incoming?.Source != source || data.Length == 0 || data[0] != _incoming.Received + 1)
            return;

        _incoming.Data.AddRange(data.Skip(1));
        _incoming.Received++;
        if (_incoming.Received < _incoming.Packets)
            return;

        var message = _incoming;
        _incoming = null;
        Send(TpConnectionPgn, source, new byte[] { EndOfMessageAck, (byte)message.Size, (byte)(message.Size >> 8), message.Packets, 0xFF, (byte)message.Pgn, (byte)(message.Pgn >> 8), (byte)(message.Pgn >> 16) });
        HandleMessage(message.Pgn, source, false, message.Data.Take(message.Size).ToArray());
    }

    #endregion

    /// <summary>
    /// One frame at priority 6; a PDU1 group goes to the destination, a PDU2 group to all.
    /// </summary>
    private void Send(uint pgn, byte destination, byte[] data)
    {
        var pduFormat = (pgn >> 8) & 0xFF;
        var pduSpecific = pduFormat < 240 ? destination : pgn & 0xFF;
        FrameSent?.Invoke(0x18000000u | (pgn & 0x30000) << 8 | pduFormat << 16 | pduSpecific << 8 | Address, data);
    }

    private class Dm14Access(byte command, uint address, ushort seed)
    {
        public byte Command { get; } = command;
        public uint Address { get; } = address;
        public ushort Seed { get; } = seed;
        public bool Granted { get; set; }
    }

    private class Outgoing(byte destination, byte[] data, Action then)
    {
        public byte Destination { get; } = destination;
        public byte[] Data { get; } = data;
        public Action Then { get; } = then;
    }

    private class Incoming(byte source, int size, byte packets, uint pgn)
    {
        public byte Source { get; } = source;
        public int Size { get; } = size;
        public byte Packets { get; } = packets;
        public uint Pgn { get; } = pgn;
        public int Received { get; set; }
        public List<byte> Data { get; } = new();
    }
}
