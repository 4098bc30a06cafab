using System.Linq;
using Ralrarex.Common.Devices.CanOpen.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    /// <summary>
    /// Makes the typed variable of an IODD item, read and written through the port's accessor.
    /// An array or record gives a composite variable of its members' variables, each addressed by
    /// its sub-index ("&lt;id&gt;_SubIndex&lt;n&gt;"); other unknown kinds give null.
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
                CompositeItem compositeItem => new CompositeSensorVariable(compositeItem, compositeItem.Items.Select(i => Create(i, accessor)).Where(v => v != null)),
                _ => null,
            };
        }

        public ISensorVariable Create(IDataItem item, IDataItemAccessor accessor)
        {
            return item is DataItemBase dataItem ? Create(dataItem, accessor) : null;
        }
    }
}
