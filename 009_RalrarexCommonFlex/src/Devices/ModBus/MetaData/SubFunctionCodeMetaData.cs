/*
 * Holds an optional sub-function code; Value and SubFunctionCode return the same byte?, which the
 * factory copies onto the register item it reads for half-register writes.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.ModBus.MetaData
{
    public class SubFunctionCodeMetaData : IMetaData<byte?>
    {
        public SubFunctionCodeMetaData(byte? subFunctionCode)
        {
            SubFunctionCode = subFunctionCode;
        }

        #region Implementation of IMetaData<out byte?>

        /// <inheritdoc />
        public byte? Value => SubFunctionCode;

        #endregion

        public byte? SubFunctionCode { get; }
    }
}
