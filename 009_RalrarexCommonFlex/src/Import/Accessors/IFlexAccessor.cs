/*
 * Reads and writes a data item's value as raw bytes.
 */
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Flex.Import.Accessors
{
    public interface IFlexAccessor
    {
        void WriteVariable(IDataItem item, byte[] data);
        byte[] ReadVariable(IDataItem item);
    }
}
