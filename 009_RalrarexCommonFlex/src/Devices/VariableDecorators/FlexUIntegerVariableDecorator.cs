/*
 * Wraps an unsigned-integer sensor variable so it is also an IUIntegerSensorVariable, the type
 * SlimSensor casts its Measurement variable to.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using MoreLinq.Extensions;
using Ralrarex.Common.Flex.Devices;

namespace Ralrarex.Common.Flex.Devices.VariableDecorators
{
    public class FlexUIntegerVariableDecorator : FlexSensorVariableDecorator<ulong?>, IUIntegerSensorVariable
    {
        public FlexUIntegerVariableDecorator(ISensorVariable<ulong?> sensorVariable) : base(sensorVariable)
        {

        }
    }
}
