namespace Ralrarex.Common.J1939.Protocol;

/// <summary>
/// One protocol data unit: an identifier with its data, up to 8 bytes in a single frame or up to
/// 1785 bytes carried by the transport protocol, and the time it was received.
/// </summary>
public class Pdu
{
    public Pdu(Id id, byte[] data)
        : this(id, data, DateTime.Now)
    {
    }

    public Pdu(Id id, byte[] data, DateTime timeStamp)
    {
        Id = id;
        Data = data;
        TimeStamp = timeStamp;
    }

    public Id Id { get; }

    public byte[] Data { get; }

    public DateTime TimeStamp { get; }

    public uint Pgn => Id.Pgn;

    public byte SourceAddress => Id.SourceAddress;

    public void SetSourceAddress(byte sourceAddress)
    {
        Id.SetSourceAddress(sourceAddress);
    }
}
