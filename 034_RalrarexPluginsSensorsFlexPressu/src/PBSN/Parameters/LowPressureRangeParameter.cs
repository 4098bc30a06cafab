/*
 * Declares the low pressure full-scale device value as a long parameter with its variable id and
 * title. Its unit is taken from PressureUnitParameter, as with the high full-scale end.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class LowPressureRangeParameter : LongParameterDecoratorBase
{
    public LowPressureRangeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<LowPressureRangeParameter>()
            .WithVariableId("LPFS (Low Pressure Full Scale)")
            .WithTitle("Low signal / Full scale at")
            .WithUnitProvidingParameter<PressureUnitParameter>();
    }
}
