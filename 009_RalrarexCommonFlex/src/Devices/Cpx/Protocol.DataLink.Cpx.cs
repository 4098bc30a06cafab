/*
 * Connects CPX data items to the CPX protocol by command id. Reads of a record's child use the
 * parent record's command id, so the whole record reply comes back and the child's value is picked
 * out later by its own id. Writes use the item's own id, with "S1R" and "S2R" shortened to their
 * first two characters.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Flex.Protocol.DataLink.Cpx;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Flex.Devices.Cpx
{
    public class DataItemAccessor : IFlexAccessor
    {
        private readonly ICpxProtocol _cpxProtocol;

        public DataItemAccessor(ICpxProtocol cpxProtocol)
        {
            _cpxProtocol = cpxProtocol;
        }

        public void WriteVariable(IDataItem item, byte[] data)
        {
            var commandId = item.GetValue<MetaData.CpxCommandIdMetaData, string>();
            if (commandId is "S1R" or "S2R")
            {
                commandId = commandId.Substring(0, 2);
            }
            _cpxProtocol.WriteVariable(commandId, data);
        }

        public byte[] ReadVariable(IDataItem item)
        {
            var commandId = MapNameToCommand(item);
            return _cpxProtocol.ReadVariable(commandId);
        }

        private static string MapNameToCommand(IDataItem item)
        {
            var commandId = item.GetValue<MetaData.CpxCommandIdMetaData, string>();
            // Only a composite parent swaps in its own id. A non-composite parent is ignored.
            if (item.ParentItem is ICompositeDataItem)
            {
                commandId = item.ParentItem.GetValue<MetaData.CpxCommandIdMetaData, string>();
            }

            return commandId;
        }
    }
}
