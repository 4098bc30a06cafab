/*
 * Holds a ModBus function code byte; Value simply forwards to FunctionCode, and the factory copies
 * this code onto the register item it reads for half-register writes.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.ModBus.MetaData
{
    public class FunctionCodeMetaData : IMetaData<byte>
    {
        public FunctionCodeMetaData(byte functionCode)
        {
            FunctionCode = functionCode;
        }

        #region Implementation of IMetaData<out byte>

        /// <inheritdoc />
        public byte Value => FunctionCode;

        #endregion

        public byte FunctionCode { get; }
    }
}
