/*
 * Holds the raw damping time in milliseconds under the variable id "DampingTimeMS", which its
 * builder limits to 0 to 30000. The damping enabled, possible and calculated parameters read and
 * write its Value, treating 0 as off and 0xFFFF as not supported.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class DampingTimeParameter : LongParameterDecoratorBase
{
    public DampingTimeParameter(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<DampingTimeParameter>()
            .WithVariableId("DampingTimeMS")
            .WithTitle("Damping")
            .WithUnit(Unit.Millisecond)
            .WithMinLimit(0)
            .WithMaxLimit(30000);
    }
}
