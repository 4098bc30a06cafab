// Stand-in for a Flex sensor that speaks ModBus RTU on its serial line (a device): it keeps
// holding registers (read 0x03, written 0x06) and input registers (read 0x04) of 16 bits and
// answers each request frame [address][function][data][CRC-16 low, high] addressed to it. A
// register it does not hold answers exception 0x02, an unknown function exception 0x01, a frame
// with a wrong CRC gets no answer.
namespace LorsavoDevice;

public class FlexModBusSensor : SerialLine
{
    private readonly byte _address;
    private readonly object _frame = new();

    public FlexModBusSensor(byte address = 1)
    {
        _address = address;
    }

    public Dictionary<ushort, ushort> HoldingRegisters { get; } = new();
    public Dictionary<ushort, ushort> InputRegisters { get; } = new();

    /// <summary>
    /// Each request frame the sensor took, without its CRC.
    /// </summary>
    public List<byte[]> Requests { get; } = new();

    /// <summary>
    /// Holding register values a factory reset restores; a write of a value other than 0 to the
    /// reset register restores them.
    /// </summary>
    public Dictionary<ushort, ushort> FactoryValues { get; } = new();

    public ushort? ResetRegister { get; set; }

    /// <summary>
    /// Puts a text into consecutive holding registers, two characters a register, the first one in
    /// the low byte (as the program writes texts).
    /// </summary>
    public void SetText(ushort firstRegister, string text, int registers)
    {
        var bytes = System.Text.Encoding.ASCII.GetBytes(text.PadRight(registers * 2, '\0'));
        for (var i = 0; i < registers; i++)
        {
            HoldingRegisters[(ushort)(firstRegister + i)] = (ushort)(bytes[2 * i + 1] << 8 | bytes[2 * i]);
        }
    }

    /// <summary>
    /// Each write of the program is one frame (RTU frames are parted by silence on the line).
    /// </summary>
    protected override void OnReceived(byte[] bytes)
    {
        lock (_frame)
        {
            Answer(bytes);
        }
    }

    private void Answer(byte[] frame)
    {
        var crc = Crc(frame, frame.Length - 2);
        if (frame.Length < 4 || frame[^2] != (byte)crc || frame[^1] != (byte)(crc >> 8) || frame[0] != _address)
        {
            return;
        }

        Requests.Add(frame.Take(frame.Length - 2).ToArray());
        var function = frame[1];
        if (function is not (0x03 or 0x04 or 0x06))
        {
            Reply(function | 0x80, 0x01);
            return;
        }

        if (frame.Length != 8)
        {
            Reply(function | 0x80, 0x03);
            return;
        }

        var register = (ushort)(frame[2] << 8 | frame[3]);
        var value = (ushort)(frame[4] << 8 | frame[5]);
        switch (function)
        {
            case 0x03:
            case 0x04:
                var table = function == 0x03 ? HoldingRegisters : InputRegisters;
                var data = new List<byte> { function, (byte)(2 * value) };
                for (var i = 0; i < value; i++)
                {
                    if (!table.TryGetValue((ushort)(register + i), out var content))
                    {
                        Reply(function | 0x80, 0x02);
                        return;
                    }

                    data.Add((byte)(content >> 8));
                    data.Add((byte)content);
                }

                Reply(data.ToArray());
                return;
            case 0x06:
                if (!HoldingRegisters.ContainsKey(register))
                {
                    Reply(function | 0x80, 0x02);
                    return;
                }

                HoldingRegisters[register] = value;
                if (register == ResetRegister && value != 0)
                {
                    foreach (var factoryValue in FactoryValues)
                        HoldingRegisters[factoryValue.Key] = factoryValue.Value;
                }

                Reply(frame.Skip(1).Take(5).ToArray());
                return;
            default:
                Reply(function | 0x80, 0x01);
                return;
        }
    }

    private void Reply(int function, byte exceptionCode) => Reply(new[] { (byte)function, exceptionCode });

    private void Reply(byte[] pdu)
    {
        var frame = new List<byte> { _address };
        frame.AddRange(pdu);
        var crc = Crc(frame.ToArray(), frame.Count);
        frame.Add((byte)crc);
        frame.Add((byte)(crc >> 8));
        Send(frame.ToArray());
    }

    private static ushort Crc(byte[] data, int count)
    {
        ushort crc = 0xFFFF;
        for (var i = 0; i < count; i++)
        {
            crc ^= data[i];
            for (var bit = 0; bit < 8; bit++)
                crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
        }

        return crc;
    }
}
