/*
 * Wraps another transport layer without changing its behavior: requests are logged, then
 * forwarded, and the inner layer's events are re-raised after received responses are logged. The
 * constructor subscribes to both inner events, and Dispose removes those subscriptions before
 * disposing the inner layer.
 */
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Logging;
using Lorsavo.Sdl.SdlClientLibrary.Uds;

namespace Lorsavo.Sdl.SdlClientLibrary.Transport;

/// <summary>
/// Logs every request sent and every response received, then passes them on unchanged.
/// </summary>
public class TransportLayerLoggingDecorator : ITransportLayer
{
    private readonly ICommunicationLogger? _logger;
    private readonly ITransportLayer _transportLayer;

    public TransportLayerLoggingDecorator(ITransportLayer transportLayer, ICommunicationLogger? logger)
    {
        _transportLayer = transportLayer;
        _logger = logger;
        _transportLayer.ResponseReceived += TransportLayer_ResponseReceived;
        _transportLayer.StartOfMessageIndication += TransportLayer_StartOfMessageIndication;
    }

    public event EventHandler? StartOfMessageIndication;
    public event EventHandler<ResponseReceivedEventArgs>? ResponseReceived;

    public void Transmit(Request request)
    {
        // Logged before forwarding, so a request appears in the log even when the inner Transmit
        // throws.
        _logger?.Info(LogLayer.Transport, Direction.Tx, request.ToLogMessage());
        _transportLayer.Transmit(request);
    }

    public void Dispose()
    {
        _transportLayer.ResponseReceived -= TransportLayer_ResponseReceived;
        _transportLayer.StartOfMessageIndication -= TransportLayer_StartOfMessageIndication;
        _transportLayer.Dispose();
    }

    private void TransportLayer_StartOfMessageIndication(object? sender, EventArgs e)
    {
        // The inner layer's sender is passed on, so handlers see the wrapped layer, not this
        // decorator, as the source.
        StartOfMessageIndication?.Invoke(sender, e);
    }

    private void TransportLayer_ResponseReceived(object? sender, ResponseReceivedEventArgs e)
    {
        _logger?.Info(LogLayer.Transport, Direction.Rx, e.Response.ToLogMessage());
        ResponseReceived?.Invoke(sender, e);
    }
}
