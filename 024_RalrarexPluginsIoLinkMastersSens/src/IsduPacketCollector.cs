using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Plugins.IoLinkMasters.SensControl;

/// <summary>
/// Joins the fragments of one Isdu reply. Each fragment is a whole packet [command, length, data]
/// whose data starts with the six-byte Isdu header [status, index low, index high, sub-index,
/// fragment number, more]: fragments are numbered from 0 and "more" is 0 on the last one. The
/// combined packet carries the first fragment's header, with fragment number and "more" at 0, and
/// the values of all fragments in order.
/// </summary>
internal class IsduPacketCollector
{
    private const int HeaderLength = 2 + 6;
    private const int FragmentNumberPosition = 6;
    private const int MorePosition = 7;

    private readonly byte[] _header;
    private readonly List<byte> _value = new List<byte>();
    private int _nextFragment;

    private IsduPacketCollector(byte[] firstPacket)
    {
        _header = firstPacket.Take(HeaderLength).ToArray();
        _header[FragmentNumberPosition] = 0;
        _header[MorePosition] = 0;
        AddPacket(firstPacket);
    }

    public bool IsComplete { get; private set; }

    /// <summary>
    /// The packet must be the first fragment of a reply.
    /// </summary>
    public static IsduPacketCollector Create(byte[] packet)
    {
        Check(packet);
        return new IsduPacketCollector(packet);
    }

    /// <summary>
    /// The packet must be the next fragment of the same index and sub-index.
    /// </summary>
    public void AddPacket(byte[] packet)
    {
        Check(packet);
        if (IsComplete)
        {
            throw new TransportException("Isdu fragment after the last one.", packet);
        }

        if (packet[FragmentNumberPosition] != _nextFragment)
        {
            throw new TransportException($"Isdu fragment {packet[FragmentNumberPosition]} received, expected {_nextFragment}.", packet);
        }

        if (!packet.Skip(3).Take(3).SequenceEqual(_header.Skip(3).Take(3)))
        {
            throw new TransportException("Isdu fragment of another index received.", packet);
        }

        _value.AddRange(packet.Skip(HeaderLength));
        _nextFragment++;
        IsComplete = packet[MorePosition] == 0;
    }

    public byte[] CreateCombinedPacket()
    {
        var length = HeaderLength + _value.Count;
        if (length > byte.MaxValue)
        {
            throw new TransportException($"Combined Isdu reply of {length} bytes is too long.");
        }

        var packet = _header.Concat(_value).ToArray();
        packet[1] = (byte)length;
        return packet;
    }

    private static void Check(byte[] packet)
    {
        if (packet == null || packet.Length < HeaderLength || packet[1] != packet.Length)
        {
            throw new TransportException("Invalid Isdu fragment.", packet);
        }
    }
}
