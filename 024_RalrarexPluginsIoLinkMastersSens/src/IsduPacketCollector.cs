using System;

namespace Ralrarex.Plugins.IoLinkMasters.SensControl;

/// <summary>
/// Takes the packets of one Isdu reply, a whole packet [command, length, data] whose data start with
/// the six-byte Isdu header. How the device marks a reply that comes in several packets is not in
/// the code (README), so each packet is taken as a whole reply and none is joined.
/// </summary>
internal class IsduPacketCollector
{
    private const int HeaderLength = 2 + 6;

    private readonly byte[] _packet;

    private IsduPacketCollector(byte[] packet)
    {
        _packet = packet;
    }

    public bool IsComplete => true;

    public static IsduPacketCollector Create(byte[] packet)
    {
        if (packet == null || packet.Length < HeaderLength || packet[1] != packet.Length)
        {
            throw new TransportException("Invalid Isdu packet.", packet);
        }

        return new IsduPacketCollector(packet);
    }

    public void AddPacket(byte[] packet)
    {
        throw new NotSupportedException("The fragments of an Isdu reply are not known here.");
    }

    public byte[] CreateCombinedPacket()
    {
        return _packet;
    }
}
