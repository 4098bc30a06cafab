/*
 * Sends SMI requests identified by client id, port and expected ArgBlockId, and raises unsolicited
 * packets as BroadcastPacketReceived.
 */
using System;


namespace Lorsavo.Smi.SmiClientLibrary.Protocol
{
    public interface ISmiProtocol : IDisposable
    {
        event EventHandler<SmiResponse> BroadcastPacketReceived;

        void SendResponse(byte clientId, byte port, ushort refArgBlockId, byte[] argBlockBytes);

        SmiResponse RequestSmiService(byte clientId, byte port, ushort expArgBlockId, byte[] argBlockBytes = null, int timeout = 6000);
    }
}
