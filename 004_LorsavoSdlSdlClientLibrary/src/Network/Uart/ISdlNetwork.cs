/*
 * Network layer that sends data to a 16-bit target address, raises received messages and reports
 * an MTU per address.
 */
using System;

namespace Lorsavo.Sdl.SdlClientLibrary.Network.Uart;

public interface ISdlNetwork : IDisposable
{
    event EventHandler<NetMessageReceivedEventArgs>? MessageReceived;
    void Transmit(ushort target, byte[] data);

    byte GetMtuFor(ushort address);
}
