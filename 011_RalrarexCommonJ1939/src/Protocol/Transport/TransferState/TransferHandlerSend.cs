/*
 * Tracks one outgoing segmented transfer: its full PDU, handshake state, last sequence number and
 * bytes already sent.
 */
namespace Ralrarex.Common.J1939.Protocol.Transport.TransferState;

public class TransferHandlerSend : ITransferHandler
{
    #region Properties

    public TransferState State { get; set; }
    public Pdu Pdu { get; set; }
    public byte SequenceNumber { get; set; }
    public int DataSent { get; set; }
    #endregion
}
