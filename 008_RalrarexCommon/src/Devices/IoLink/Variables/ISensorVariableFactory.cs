/*
 * Builds a sensor variable from a data item and its accessor, with overloads for the DataItemBase
 * class and the IDataItem interface.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.IoLink.Variables;

public interface ISensorVariableFactory
{
    ISensorVariable Create(DataItemBase item, IDataItemAccessor accessor);
    ISensorVariable Create(IDataItem item, IDataItemAccessor accessor);
}
