namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

/// <summary>
/// The damping of the switching output, in seconds; the device model names its variable and
/// scaling.
/// </summary>
public class SwitchDampingParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISwitchDampingParameter
{
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<SwitchDampingParameter>()
        .WithUnit(Unit.Second)
        .WithTitle("Switch damping");
}
