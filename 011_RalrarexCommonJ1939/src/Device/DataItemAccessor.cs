/*
 * Maps data items onto device memory: each item's IndexMetaData integer is the memory address for
 * the application layer's read or write, and AsyncContext.Run blocks until that exchange ends.
 */
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Protocol.Application;
using Ralrarex.Common.MetaData;
using Nito.AsyncEx;

namespace Ralrarex.Common.J1939.Device;

public class DataItemAccessor : IDataItemAccessor
{
    private readonly IApplicationLayer _applicationLayer;

    public DataItemAccessor(IApplicationLayer applicationLayer)
    {
        _applicationLayer = applicationLayer;
    }

    public void WriteVariable(IDataItem item, byte[] data)
    {
        // A negative index wraps on the uint cast, e.g. -1 becomes 0xFFFFFFFF, which DM14Request
        // rejects as out of range.
        AsyncContext.Run(() => _applicationLayer.WriteMemoryByAddress((uint)item.GetValue<IndexMetaData, int>(),
            data));
    }

    public byte[] ReadVariable(IDataItem item)
    {
        return AsyncContext.Run(() => _applicationLayer.ReadMemoryByAddress((uint)item.GetValue<IndexMetaData, int>()));
    }
}
