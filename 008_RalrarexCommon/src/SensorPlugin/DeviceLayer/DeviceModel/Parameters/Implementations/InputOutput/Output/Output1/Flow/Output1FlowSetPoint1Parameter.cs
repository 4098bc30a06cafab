/*
 * Wraps a LongParameter as the first flow switch point of output 1, and provides a static builder
 * that binds it to a device variable with a metres-per-second unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1.Flow;

public class Output1FlowSetPoint1Parameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IOutput1FlowSetPoint1Parameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The fluent calls set the variable id, the unit and the title in turn, and return the
        // configured builder as an IDeviceParameterBuilder.
        return new LongParameterBuilder<Output1FlowSetPoint1Parameter>()
            .WithVariableId("V_A1_SP1_Flow")
            .WithUnit(Unit.MeterPerSecond)
            .WithTitle("Switch point 1");
    }
}
