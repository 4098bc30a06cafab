using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    /// <summary>
    /// Makes the typed variable of an IODD item, read and written through the port's accessor.
    /// Arrays and records have no variable class here and give null, as other unknown kinds.
    /// </summary>
    public class SensorVariableFactory : ISensorVariableFactory
    {
        public ISensorVariable Create(DataItemBase item, IDataItemAccessor accessor)
        {
            return item switch
            {
                BooleanItem booleanItem => new BooleanSensorVariable(booleanItem, accessor),
                FloatItem floatItem => new FloatSensorVariable(floatItem, accessor),
                IntegerItem integerItem => new IntegerSensorVariable(integerItem, accessor),
                OctetStringItem octetStringItem => new OctetStringSensorVariable(octetStringItem, accessor),
                StringItem stringItem => new StringSensorVariable(stringItem, accessor),
                TimeItem timeItem => new TimeSensorVariable(timeItem, accessor),
                TimeSpanItem timeSpanItem => new TimeSpanSensorVariable(timeSpanItem, accessor),
                UIntegerItem uIntegerItem => new UIntegerSensorVariable(uIntegerItem, accessor),
                _ => null,
            };
        }

        public ISensorVariable Create(IDataItem item, IDataItemAccessor accessor)
        {
            return item is DataItemBase dataItem ? Create(dataItem, accessor) : null;
        }
    }
}
