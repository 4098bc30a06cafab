/*
 * Reads and writes ModBus registers by one-byte address, and sends any function code through
 * SendFunction. Its optional arguments mirror IModBusVariable, with network byte order on by
 * default.
 */
using System;

namespace Ralrarex.Common.Flex.Protocol.Application.ModBus
{
    public interface IModBusApplicationLayer : IDisposable
    {
        byte[] ReadHoldingRegister(byte registerAddress);
        byte[] ReadInputRegister(byte registerAddress);
        byte[] WriteHoldingRegister(byte registerAddress, byte[] data);

        byte[] SendFunction(byte functionCode, byte? subFunctionCode, byte? expectedResponseFrameLength, byte[]? data = null, bool responseHasSubCode = false,
            bool isNetworkByteOrder = true, byte? specificResponseByteIndex = null);
    }
}
