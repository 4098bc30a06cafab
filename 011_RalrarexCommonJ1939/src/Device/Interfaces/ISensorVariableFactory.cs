using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.J1939.Device.Interfaces;

public interface ISensorVariableFactory
{
    /// <summary>
    /// Null when no variable is made for the item's type.
    /// </summary>
    ISensorVariable Create(IDataItem item, IDataItemAccessor accessor);
}
