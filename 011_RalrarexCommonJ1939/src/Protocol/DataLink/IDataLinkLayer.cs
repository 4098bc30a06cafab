/*
 * Sends PDUs onto the link and raises PduReceived for incoming ones; it can be disposed.
 */
using Ralrarex.Common.J1939.Protocol.Transport;

using System;

namespace Ralrarex.Common.J1939.Protocol.DataLink;

public interface IDataLinkLayer : IDisposable
{
    event EventHandler<PduReceivedEventArgs>? PduReceived;

    void SendPdu(Pdu pdu);
}
