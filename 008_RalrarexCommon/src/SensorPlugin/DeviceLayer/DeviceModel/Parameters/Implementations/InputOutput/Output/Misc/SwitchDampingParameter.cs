namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

/// <summary>
/// The damping of the switching output, in seconds: sub-index 2 of V_Response_delay, the damping
/// of the older OutputDampingParameter, beside the immersion damping of PLPxx (sub-index 1); the
/// device model names its scaling.
/// </summary>
public class SwitchDampingParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISwitchDampingParameter
{
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<SwitchDampingParameter>()
        .WithVariableId("V_Response_delay")
        .WithSubIndex(2)
        .WithUnit(Unit.Second)
        .WithTitle("Switch damping");
}
