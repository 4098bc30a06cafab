/*
 * Marks a transfer's stage; each member is pinned to an explicit numeric value.
 */
namespace Ralrarex.Common.J1939.Protocol.Transport.TransferState;

public enum TransferState
{
    WaitingForClearToSend = 0,
    DataTransfer = 1,
    Completed = 2,
}
