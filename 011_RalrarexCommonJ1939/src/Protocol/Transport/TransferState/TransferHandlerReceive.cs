/*
 * Holds one incoming segmented transfer: sender address, announced byte and packet counts, the
 * carried PGN and the data packets collected so far in sequence order.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.J1939.Protocol.Transport.TransferState;

public class TransferHandlerReceive : ITransferHandler
{
    #region Properties

    public byte DeviceAddress { get; set; }
    public TransferState State { get; set; }
    public Pdu Pdu { get; set; }
    public uint Pgn { get; set; }
    public UInt32 NumberOfBytes { get; set; }
    public byte NumberOfPackages { get; set; }
    public List<Pdu> Packets { get; set; }

    #endregion
}
