/*
 * Hardware-facing CAN contract: transmit by CAN identifier, raise received frames, open with a
 * boolean result, and dispose.
 */
using Lorsavo.Sdl.SdlClientLibrary.Utils.Can;
using System;

namespace Lorsavo.Sdl.SdlClientLibrary.Hardware.Can;

public interface ICanInterface : IDisposable
{
    event EventHandler<CanFrameReceivedEventArgs>? CanFrameReceived;
    void Transmit(uint canId, byte[] data);

    bool Open();
}
