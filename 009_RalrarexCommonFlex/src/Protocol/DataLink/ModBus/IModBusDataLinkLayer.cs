/*
 * Disposable Modbus data-link contract whose Transmit sends a PDU and returns response bytes.
 */
using System;

namespace Ralrarex.Common.Flex.Protocol.DataLink.ModBus;

public interface IModBusDataLinkLayer : IDisposable
{
    byte[] Transmit(
        byte[] pdu,
        byte? expectedResponseFrameLength,
        int requestTimeoutMs
    );
}
