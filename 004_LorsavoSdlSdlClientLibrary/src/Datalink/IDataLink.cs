/*
 * Contracts for byte-oriented data links that raise received frames as events; the SDL variant
 * also reports a maximum Emtu value.
 */
using Lorsavo.Sdl.SdlClientLibrary.Datalink.Uart;
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using System;

namespace Lorsavo.Sdl.SdlClientLibrary.Datalink;

public interface IDataLink : IDisposable
{
    event EventHandler<DataLinkFrameReceivedEventArgs>? FrameReceived;

    void Transmit(byte[] data);
}

public interface ISdlDataLink : IDataLink, IDisposable
{
    byte GetMaxEmtu();
}
