/*
 * IsFor picks the data items this builder handles; Create then builds their sensor variable over
 * SDO.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.CanOpen.Variables;

public interface ISpecificVariableConstructor
{
    bool IsFor(IDataItem item);
    ISensorVariable Create(IDataItem item, ISdoService accessor, SensorVariableFactory sensorVariableFactory);
}
