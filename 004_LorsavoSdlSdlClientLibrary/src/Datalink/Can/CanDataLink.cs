/*
 * Adapts a CAN interface to the CAN data link. Transmits pass straight through, and each received
 * frame is re-raised unchanged through FrameReceived, keeping its original sender. The handler is
 * attached in the constructor and detached in Dispose, and the interface is then disposed here
 * too.
 */
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Hardware.Can;
using Lorsavo.Sdl.SdlClientLibrary.Utils.Can;
using System;

namespace Lorsavo.Sdl.SdlClientLibrary.Datalink.Can;

public class CanDataLink : ICanDataLink
{
    private readonly ICanInterface _canInterface;
    private readonly ICommunicationLogger _logger;

    public CanDataLink(ICanInterface canInterface, ICommunicationLogger logger)
    {
        _canInterface = canInterface;
        _logger = logger;

        _canInterface.CanFrameReceived += CanInterface_OnCanFrameReceived;
    }

    public event EventHandler<CanFrameReceivedEventArgs>? FrameReceived;

    public void Transmit(uint canId, byte[] data)
    {
        _canInterface.Transmit(canId, data);
    }

    public void Dispose()
    {
        _canInterface.CanFrameReceived -= CanInterface_OnCanFrameReceived;

        _canInterface.Dispose();
    }

    public byte GetMaxEmtu()
    {
        // The CAN link reports a maximum Emtu of zero.
        return 0x00;
    }

    private void CanInterface_OnCanFrameReceived(object? sender, CanFrameReceivedEventArgs e)
    {
        FrameReceived?.Invoke(sender, e);
    }
}
