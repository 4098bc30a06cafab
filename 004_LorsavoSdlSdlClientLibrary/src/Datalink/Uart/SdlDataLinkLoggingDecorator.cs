/*
 * Wraps another SDL data link and logs every transmitted and received frame as a hex string at
 * info level before passing it on. Received frames are re-raised with the inner link's sender.
 * Disposing unsubscribes from the inner link and then disposes it.
 */
using Lorsavo.Common.Logging.Communication;
using System;

namespace Lorsavo.Sdl.SdlClientLibrary.Datalink.Uart;

public class SdlDataLinkLoggingDecorator : ISdlDataLink
{
    private readonly ICommunicationLogger _logger;
    private readonly ISdlDataLink _sdlDataLink;

    public SdlDataLinkLoggingDecorator(ISdlDataLink sdlDataLink, ICommunicationLogger logger)
    {
        _logger = logger;
        _sdlDataLink = sdlDataLink;
        _sdlDataLink.FrameReceived += DataLink_FrameReceived;
    }

    public event EventHandler<DataLinkFrameReceivedEventArgs>? FrameReceived;

    public void Dispose()
    {
        _sdlDataLink.FrameReceived -= DataLink_FrameReceived;
        _sdlDataLink.Dispose();
    }

    public void Transmit(byte[] data)
    {
        // Logged before the transmit call, so a frame whose transmission throws still appears in
        // the log.
        _logger?.Info(LogLayer.Datalink, Direction.Tx, data.ToHexString() ?? "");
        _sdlDataLink.Transmit(data);
    }

    public byte GetMaxEmtu()
    {
        return _sdlDataLink.GetMaxEmtu();
    }

    private void DataLink_FrameReceived(object? sender, DataLinkFrameReceivedEventArgs e)
    {
        _logger?.Info(LogLayer.Datalink, Direction.Rx, e.Frame.ToHexString() ?? "");
        FrameReceived?.Invoke(sender, e);
    }
}
