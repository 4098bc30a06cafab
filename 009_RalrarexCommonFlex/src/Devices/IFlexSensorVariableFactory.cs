/*
 * Combines a data item and the accessor that reads and writes it into a sensor variable.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Flex.Devices
{
    public interface IFlexSensorVariableFactory
    {
        ISensorVariable Create(IDataItem item, IFlexAccessor accessor);
    }
}
