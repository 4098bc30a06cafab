/*
 * Wraps a LongParameter as the second flow switch point of output 1, using the same builder
 * pattern as switch point 1 with its own variable id.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1.Flow;

public class Output1FlowSetPoint2Parameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IOutput1FlowSetPoint2Parameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The title "Switch point 2" is also used by the temperature switch point, so only the
        // variable id tells the two apart.
        return new LongParameterBuilder<Output1FlowSetPoint2Parameter>()
            .WithVariableId("V_A1_SP2_Flow")
            .WithUnit(Unit.MeterPerSecond)
            .WithTitle("Switch point 2");
    }
}
