namespace Ralrarex.Common.J1939.Protocol;

/// <summary>
/// The 29-bit identifier of a J1939 frame (J1939-21): priority (bits 26-28), extended data page
/// (25), data page (24), PDU format (16-23), PDU specific (8-15) and source address (0-7). A PDU
/// format below 240 (PDU1) is sent to one node, whose address the PDU specific byte holds; from 240
/// on (PDU2) the frame is a broadcast and the PDU specific byte is part of the parameter group
/// number.
/// </summary>
public class Id
{
    private const uint Pdu2FormatStart = 240;

    public Id(uint idValue)
    {
        IdValue = idValue & 0x1FFFFFFF;
    }

    public enum CommunicationType
    {
        PeerToPeer,
        Broadcast
    }

    public uint IdValue { get; private set; }

    public uint Priority => (IdValue >> 26) & 0x7;

    public uint ExtendedDataPage => (IdValue >> 25) & 0x1;

    public uint DataPage => (IdValue >> 24) & 0x1;

    public uint PduFormat => (IdValue >> 16) & 0xFF;

    /// <summary>
    /// The destination address of a PDU1 frame, the group extension of a PDU2 frame.
    /// </summary>
    public uint PduSpecific => (IdValue >> 8) & 0xFF;

    public byte SourceAddress => (byte)(IdValue & 0xFF);

    public CommunicationType Communication =>
        PduFormat < Pdu2FormatStart ? CommunicationType.PeerToPeer : CommunicationType.Broadcast;

    /// <summary>
    /// The parameter group number: data pages, PDU format and, for PDU2 only, the PDU specific byte.
    /// </summary>
    public uint Pgn => ((ExtendedDataPage << 17) | (DataPage << 16) | (PduFormat << 8)) |
                       (Communication == CommunicationType.Broadcast ? PduSpecific : 0);

    public static Id CreateId(uint pduFormat, uint pduSpecific, uint sourceAddress, uint priority, uint dataPage,
        uint extendedDataPage)
    {
        return new Id(((priority & 0x7) << 26) | ((extendedDataPage & 0x1) << 25) | ((dataPage & 0x1) << 24) |
                      ((pduFormat & 0xFF) << 16) | ((pduSpecific & 0xFF) << 8) | (sourceAddress & 0xFF));
    }

    /// <summary>
    /// For a PDU1 group the destination address goes into the PDU specific byte; a PDU2 group brings
    /// its own and the destination is not used.
    /// </summary>
    public static Id CreateIdFromPgn(uint pgn, uint sourceAddress, uint destinationAddress, uint priority)
    {
        var pduFormat = (pgn >> 8) & 0xFF;
        var pduSpecific = pduFormat < Pdu2FormatStart ? destinationAddress : pgn & 0xFF;
        return CreateId(pduFormat, pduSpecific, sourceAddress, priority, (pgn >> 16) & 0x1, (pgn >> 17) & 0x1);
    }

    public void SetSourceAddress(byte sourceAddress)
    {
        IdValue = (IdValue & 0x1FFFFF00) | sourceAddress;
    }
}
