/*
 * Declares the high pressure full-scale device value as a long parameter with its variable id and
 * title. The displayed unit is taken from PressureUnitParameter instead of being fixed here.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class HighPressureRangeParameter : LongParameterDecoratorBase
{
    public HighPressureRangeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<HighPressureRangeParameter>()
            .WithVariableId("HPFS (High Pressure Full Scale)")
            .WithTitle("High signal / Full scale at")
            .WithUnitProvidingParameter<PressureUnitParameter>();
    }
}
