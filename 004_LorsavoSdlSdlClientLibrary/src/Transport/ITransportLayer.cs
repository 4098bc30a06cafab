/*
 * Transport layer that sends UDS requests and raises one event at the start of an incoming message
 * and another for a received response.
 */
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using System;

namespace Lorsavo.Sdl.SdlClientLibrary.Transport;

public interface ITransportLayer : IDisposable
{
    void Transmit(Request request);
    event EventHandler? StartOfMessageIndication;
    event EventHandler<ResponseReceivedEventArgs>? ResponseReceived;
}
