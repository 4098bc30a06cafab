/*
 * Holds the state of one segmented transfer: source address, PGN, expected byte and package
 * counts, and collected packets.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.J1939.Protocol.Transport
{
    public class SegmentedTransferHandler
    {
        public byte SourceAddress { get; set; }
        public uint Pgn { get; set; }
        public int NumberOfBytes { get; set; }
        public int NumberOfPackages { get; set; }
        public List<Pdu> Packets { get; set; }
    }
}
