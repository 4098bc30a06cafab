using DbcParserLib;
using DbcParserLib.Model;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.J1939.Protocol;

namespace Ralrarex.Common.J1939.Signals;

/// <summary>
/// Decodes the signals of a device's DBC messages from the frames it sends. A message is matched
/// by its parameter group number; a PDU1 message also by its destination address. Each value is the
/// raw bits scaled by the signal's factor and offset.
/// </summary>
public class SignalInterpreter
{
    private readonly List<MessageTarget> _targets;

    public SignalInterpreter(IDbcContent dbcContent)
    {
        _targets = dbcContent.DbcMessages.GetTransmitMessages()
            .Select(message => new MessageTarget(message, new Id(message.ID)))
            .ToList();
    }

    /// <summary>
    /// The name and physical value of each signal of the messages the frame belongs to; multiplexed
    /// signals are left out.
    /// </summary>
    public IEnumerable<(string Name, double Value)> GetValuesFromCanFrame(Pdu pdu)
    {
        var values = new List<(string Name, double Value)>();
        foreach (var target in _targets.Where(target => target.Matches(pdu.Id)))
        {
            foreach (var signal in target.Message.Signals.Where(signal =>
                         signal.MultiplexingInfo().Role != MultiplexingRole.Multiplexed))
            {
                if (TryReadRawValue(signal, pdu.Data, out var raw))
                {
                    values.Add((signal.Name, signal.Factor * raw + signal.Offset));
                }
            }
        }

        return values;
    }

    /// <summary>
    /// Decodes the named message from frames of the given parameter group (and, for a PDU1 group,
    /// sent to the given destination address) from now on.
    /// </summary>
    public void ChangeSignalPgn(ushort pgn, string messageNameInDbc, byte? pdu1DestinationAddress)
    {
        var target = _targets.FirstOrDefault(t => t.Message.Name == messageNameInDbc)
                     ?? throw new ArgumentException($"The DBC file holds no message {messageNameInDbc}.");
        var id = Id.CreateIdFromPgn(pgn, 0, pdu1DestinationAddress ?? Constants.AddressBroadCast, 0);
        if (id.Communication == Id.CommunicationType.PeerToPeer && (pgn & 0xFF) != 0)
        {
            throw new ArgumentException($"PGN 0x{pgn:X4} is a PDU1 group and must end in 00.");
        }

        target.Pgn = id.Pgn;
        target.DestinationAddress = id.Communication == Id.CommunicationType.PeerToPeer ? (byte?)id.PduSpecific : null;
    }

    /// <summary>
    /// False when the signal's bits reach beyond the frame's data.
    /// </summary>
    private static bool TryReadRawValue(Signal signal, byte[] data, out double value)
    {
        value = 0;
        ulong raw = 0;
        if (signal.ByteOrder == 1)
        {
            // Little endian: bit n of the frame is bit (n % 8) of byte n / 8.
            for (var bit = 0; bit < signal.Length; bit++)
            {
                var position = signal.StartBit + bit;
                if (position / 8 >= data.Length)
                {
                    return false;
                }

                raw |= (ulong)((data[position / 8] >> (position % 8)) & 1) << bit;
            }
        }
        else
        {
            // Big endian: the start bit is the most significant one; the following bits run down
            // within a byte and on to the top bit of the next byte.
            int position = signal.StartBit;
            for (var bit = 0; bit < signal.Length; bit++)
            {
                if (position / 8 >= data.Length)
                {
                    return false;
                }

                raw = (raw << 1) | (ulong)((data[position / 8] >> (position % 8)) & 1);
                position = position % 8 == 0 ? position + 15 : position - 1;
            }
        }

        var signBit = 1UL << (signal.Length - 1);
        value = signal.ValueType switch
        {
            DbcValueType.Signed when signal.Length < 64 && (raw & signBit) != 0 => (long)(raw | ~(signBit | (signBit - 1))),
            DbcValueType.Signed => (long)raw,
            DbcValueType.IEEEFloat => BitConverter.Int32BitsToSingle((int)raw),
            DbcValueType.IEEEDouble => BitConverter.Int64BitsToDouble((long)raw),
            _ => raw
        };
        return true;
    }

    private class MessageTarget
    {
        public MessageTarget(Message message, Id id)
        {
            Message = message;
            Pgn = id.Pgn;
            DestinationAddress = id.Communication == Id.CommunicationType.PeerToPeer ? (byte?)id.PduSpecific : null;
        }

        public Message Message { get; }

        public uint Pgn { get; set; }

        public byte? DestinationAddress { get; set; }

        public bool Matches(Id id)
        {
            return id.Pgn == Pgn && (DestinationAddress == null || id.PduSpecific == DestinationAddress);
        }
    }
}
