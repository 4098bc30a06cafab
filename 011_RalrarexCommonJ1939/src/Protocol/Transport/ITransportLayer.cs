/*
 * Transmits data given either as an Id with a byte payload or as a ready Pdu, and raises
 * PduReceived for incoming ones.
 */
using System;
using System.Threading.Tasks;

namespace Ralrarex.Common.J1939.Protocol.Transport;

public interface ITransportLayer : IDisposable
{
    event EventHandler<PduReceivedEventArgs>? PduReceived;

    Task Transmit(Id id, byte[] data);

    Task Transmit(Pdu pdu);
}
