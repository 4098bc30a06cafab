/*
 * Maps a data item's metadata onto calls of the ModBus application layer. ReadVariable and
 * WriteVariable both switch on the item's function code. The holding- and input-register read
 * codes use the dedicated register calls, with the sub code as the address. Any other code goes to
 * SendFunction, with the response size, sub-code flag and byte-order flag taken from the item.
 * SendCommand passes description commands to SendFunction.
 */
using System;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.DeviceDescription.ModBus;
using Ralrarex.Common.Flex.Devices.ModBus.MetaData;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Flex.Protocol.Application.ModBus;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Flex.Devices.ModBus
{
    /// <summary>
    /// Reads and writes ModBus data items through the application layer by their function code:
    /// holding registers (0x03, written with 0x06) and input registers (0x04) by the register
    /// address kept as sub code, any other function as it is described. Values are read in host
    /// byte order and written in line order.
    /// </summary>
    public class DataItemAccessor : IFlexAccessor, ICanSendFlexCommands
    {
        private readonly IModBusApplicationLayer _applicationLayer;
        private readonly ushort _deviceId;

        public DataItemAccessor(IModBusApplicationLayer applicationLayer, ushort deviceId)
        {
            _applicationLayer = applicationLayer;
            _deviceId = deviceId;
        }

        public byte[] ReadVariable(IDataItem item)
        {
            var functionCode = item.GetValue<FunctionCodeMetaData, byte>();
            var subFunctionCode = item.GetValue<SubFunctionCodeMetaData, byte?>();
            var specificIndex = item.GetValue<SpecificResponseByteIndexMetaData, byte?>();
            switch (functionCode)
            {
                case ModBusApplicationLayer.ReadHoldingRegistersFunction:
                    // With a SpecificResponseByteIndex set, only one byte of the register is
                    // returned; see SelectByte.
                    return SelectByte(_applicationLayer.ReadHoldingRegister(RegisterAddress(item, subFunctionCode)), specificIndex);
                case ModBusApplicationLayer.ReadInputRegistersFunction:
                    return SelectByte(_applicationLayer.ReadInputRegister(RegisterAddress(item, subFunctionCode)), specificIndex);
                default:
                    // Null data makes this a plain request. Here the byte index goes to
                    // SendFunction instead of SelectByte.
                    return _applicationLayer.SendFunction(functionCode, subFunctionCode,
                        item.GetValue<ResponseSizeMetaData, byte?>(), null,
                        item.GetValue<ResponseHasSubCodeMetaData, bool>(),
                        item.GetValue<NetworkByteOrderMetaData, bool>(), specificIndex);
            }
        }

        public void WriteVariable(IDataItem item, byte[] data)
        {
            var functionCode = item.GetValue<FunctionCodeMetaData, byte>();
            var subFunctionCode = item.GetValue<SubFunctionCodeMetaData, byte?>();
            switch (functionCode)
            {
                // Holding-register items carry the read code, so that code also selects the write
                // path.
                case ModBusApplicationLayer.ReadHoldingRegistersFunction:
                    _applicationLayer.WriteHoldingRegister(RegisterAddress(item, subFunctionCode), data);
                    break;
                case ModBusApplicationLayer.ReadInputRegistersFunction:
                    throw new InvalidOperationException($"Input register {item.Id} cannot be written.");
                default:
                    // Unlike reading, no specific byte index is passed on a write.
                    _applicationLayer.SendFunction(functionCode, subFunctionCode,
                        item.GetValue<ResponseSizeMetaData, byte?>(), data,
                        item.GetValue<ResponseHasSubCodeMetaData, bool>(),
                        item.GetValue<NetworkByteOrderMetaData, bool>());
                    break;
            }
        }

        public byte[] SendCommand(IFlexCommand flexCommand)
        {
            // A null command also fails the pattern and lands here, with an empty name in the
            // message.
            if (flexCommand is not ModBusCommand command)
            {
                throw new NotSupportedException($"{flexCommand?.Name} is no ModBus command.");
            }

            // Only the command's own fields are passed; the sub-code and byte-order flags are left
            // to SendFunction's defaults.
            return _applicationLayer.SendFunction(command.FunctionCode, command.SubFunctionCode,
                command.ExpectedResponseLength, command.Data);
        }

        private static byte RegisterAddress(IDataItem item, byte? subFunctionCode)
        {
            // A missing sub code throws instead of falling back to address 0.
            return subFunctionCode ?? throw new InvalidOperationException($"{item.Id} has no register address.");
        }

        /// <summary>
        /// The index counts in line order (high byte first) while the register comes back in host
        /// order.
        /// </summary>
        private static byte[] SelectByte(byte[] register, byte? specificIndex)
        {
            // Example: for a two-byte register, index 0 picks register[1] and index 1 picks
            // register[0]. The result is a one-byte array, and an index at or past the length
            // throws.
            return specificIndex.HasValue ? [register[register.Length - 1 - specificIndex.Value]] : register;
        }
    }
}
