/*
 * Wraps the long variable with id Zero offset pressure under the title Zero offset value. Its unit
 * comes from PressureUnitParameter, so the value is expressed in whichever unit that parameter
 * currently selects.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class ZeroOffsetPressureParameter : LongParameterDecoratorBase
{
    public ZeroOffsetPressureParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ZeroOffsetPressureParameter>().WithVariableId("Zero offset pressure")
            .WithTitle("Zero offset value")
            .WithUnitProvidingParameter<PressureUnitParameter>();
    }
}
