/*
 * Pairs the Pdu being transferred with its current settable TransferState.
 */
namespace Ralrarex.Common.J1939.Protocol.Transport.TransferState;

internal interface ITransferHandler
{
    TransferState State { get; set; }

    Pdu Pdu { get; set; }
}
