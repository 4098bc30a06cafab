/*
 * Wraps another network so that each transmission and each received message is logged at the data
 * layer before being passed on. It subscribes to the inner network's received event on
 * construction. On Dispose it unsubscribes and disposes the inner network, so the decorator owns
 * it. Received events are re-raised with the inner sender unchanged.
 */
using System;
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Logging;

namespace Lorsavo.Sdl.SdlClientLibrary.Network.Uart
{
    public class SdlNetworkLoggingDecorator : ISdlNetwork
    {
        private readonly ICommunicationLogger? _logger;
        private readonly ISdlNetwork _sdlNetwork;

        public event EventHandler<NetMessageReceivedEventArgs> MessageReceived;

        public SdlNetworkLoggingDecorator(ISdlNetwork sdlNetwork, ICommunicationLogger? logger)
        {
            _logger = logger;
            _sdlNetwork = sdlNetwork;
            _sdlNetwork.MessageReceived += SdlNetwork_MessageReceived;
        }

        public void Dispose()
        {
            _sdlNetwork.MessageReceived -= SdlNetwork_MessageReceived;
            _sdlNetwork.Dispose();
        }

        public void Transmit(ushort target, byte[] data)
        {
            // The source shown in the log is fixed text, not read from the inner network. The
            // target prints as at least two hex digits.
            _logger?.Info(LogLayer.Data, Direction.Sent, $"src: FE dst: {target:X2}  {Lorsavo.Common.Logging.Communication.LoggingHelpers.ToHexString(data)}");
            _sdlNetwork.Transmit(target, data);
        }

        public byte GetMtuFor(ushort address)
        {
            return _sdlNetwork.GetMtuFor(address);
        }

        private void SdlNetwork_MessageReceived(object sender, NetMessageReceivedEventArgs e)
        {
            _logger?.Info(LogLayer.Data, Direction.Received, e.Message.ToLogMessage());
            MessageReceived?.Invoke(sender, e);
        }
    }
}
