using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Flex.Protocol.DataLink.ModBus;

namespace Ralrarex.Common.Flex.Protocol.Application.ModBus
{
    /// <summary>
    /// ModBus requests of a Flex sensor: holding registers are read with 0x03 and written with 0x06,
    /// input registers read with 0x04, each one 16-bit register at the given address; other
    /// functions are sent as [function][sub code][data] and answered as
    /// [function][sub code, if the response has one][data]. Values come back in host byte order
    /// (the line's big-endian order reversed) unless the caller asks for the line's order.
    /// </summary>
    public class ModBusApplicationLayer : IModBusApplicationLayer
    {
        public const byte ReadHoldingRegistersFunction = 0x03;
        public const byte ReadInputRegistersFunction = 0x04;
        public const byte WriteSingleRegisterFunction = 0x06;
        private const int RequestTimeoutMs = 1000;

        private readonly IModBusDataLinkLayer _dataLink;

        public ModBusApplicationLayer(IModBusDataLinkLayer dataLink)
        {
            _dataLink = dataLink;
        }

        public byte[] ReadHoldingRegister(byte registerAddress)
        {
            return ReadRegister(ReadHoldingRegistersFunction, registerAddress);
        }

        public byte[] ReadInputRegister(byte registerAddress)
        {
            return ReadRegister(ReadInputRegistersFunction, registerAddress);
        }

        /// <summary>
        /// data is the register's two bytes in line order (high byte first); the device's echo of
        /// them is returned.
        /// </summary>
        public byte[] WriteHoldingRegister(byte registerAddress, byte[] data)
        {
            if (data.Length != 2)
            {
                throw new ArgumentException($"A register holds 2 bytes, got {data.Length}.");
            }

            var response = _dataLink.Transmit([WriteSingleRegisterFunction, 0x00, registerAddress, data[0], data[1]], 8, RequestTimeoutMs);
            return response.Skip(3).ToArray();
        }

        public byte[] SendFunction(byte functionCode, byte? subFunctionCode, byte? expectedResponseFrameLength, byte[]? data = null,
            bool responseHasSubCode = false, bool isNetworkByteOrder = true, byte? specificResponseByteIndex = null)
        {
            var request = new List<byte> { functionCode };
            if (subFunctionCode.HasValue)
            {
                request.Add(subFunctionCode.Value);
            }

            request.AddRange(data ?? Array.Empty<byte>());
            var response = _dataLink.Transmit(request.ToArray(), expectedResponseFrameLength, RequestTimeoutMs);
            var payload = response.Skip(responseHasSubCode ? 2 : 1).ToArray();
            return Select(payload, isNetworkByteOrder, specificResponseByteIndex);
        }

        public void Dispose()
        {
            _dataLink.Dispose();
        }

        private byte[] ReadRegister(byte functionCode, byte registerAddress)
        {
            // Response PDU: [function][byte count 2][high][low].
            var response = _dataLink.Transmit([functionCode, 0x00, registerAddress, 0x00, 0x01], 7, RequestTimeoutMs);
            return Select(response.Skip(2).ToArray(), true, null);
        }

        /// <summary>
        /// The byte index counts in line order; a single selected byte needs no reordering.
        /// </summary>
        private static byte[] Select(byte[] payload, bool isNetworkByteOrder, byte? specificResponseByteIndex)
        {
            if (specificResponseByteIndex.HasValue)
            {
                return [payload[specificResponseByteIndex.Value]];
            }

            return isNetworkByteOrder ? payload.Reverse().ToArray() : payload;
        }
    }
}
