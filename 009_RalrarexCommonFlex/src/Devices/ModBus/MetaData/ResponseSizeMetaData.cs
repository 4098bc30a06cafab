/*
 * Holds an optional response size, null when none is set; Value forwards ResponseSize, and the
 * factory copies it onto the register item read for half-register writes.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.ModBus.MetaData
{
    public class ResponseSizeMetaData : IMetaData<byte?>
    {
        public ResponseSizeMetaData(byte? responseSize)
        {
            ResponseSize = responseSize;
        }

        public byte? ResponseSize { get; }

        #region Implementation of IMetaData<out byte?>

        /// <inheritdoc />
        public byte? Value => ResponseSize;

        #endregion
    }
}
