/*
 * Declares the measured pressure as a long device parameter with its variable id and title. The
 * displayed unit follows PressureUnitParameter, so a change of unit there changes how this value
 * is labelled.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class PressureParameter : LongParameterDecoratorBase
{
    public PressureParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<PressureParameter>()
            .WithVariableId("Pressure")
            .WithTitle("Pressure")
            .WithUnitProvidingParameter<PressureUnitParameter>();
    }
}
