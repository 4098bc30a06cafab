/*
 * Sends request bytes to the application or the bootloader and delivers incoming frames through
 * FrameReceived.
 */
using System;
using Ralrarex.Common.Flex.Protocol.DataLink.FlexCom;

namespace Ralrarex.Common.Flex.Protocol.DataLink.ConfigBus
{
    public interface IConfigBusDataLink : IDisposable
    {
        event EventHandler<FrameReceivedEventArgs>? FrameReceived;
        void TransmitToApp(byte[] request);
        void TransmitToBootloader(byte[] data);
    }
}
