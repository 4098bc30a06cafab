/*
 * Wraps a LongParameter as the second temperature switch point of output 1, and provides a static
 * builder that binds it to a device variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1.Temperature;

public class Output1TemperatureSetPoint2Parameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IOutput1TemperatureSetPoint2Parameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Unlike the flow switch points, this builder has no WithUnit call, so it sets no unit.
        return new LongParameterBuilder<Output1TemperatureSetPoint2Parameter>()
            .WithVariableId("V_A1_SP2_Temperature")
            .WithTitle("Switch point 2");
    }
}
