/*
 * Wraps a long-valued device parameter as the damping of the current output and provides a builder
 * that binds it to variable "V_Response_delay" at sub-index 12, shown in seconds.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

/// <summary>
/// Only adds the builder; value handling is inherited from the decorator base around the given
/// LongParameter.
/// </summary>
public class OutputDampingParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IOutputDampingParameter
{
    /// <summary>
    /// Returns builder for output damping specialization of parameter
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<OutputDampingParameter>()
        .WithVariableId("V_Response_delay")
        .WithSubIndex(12)
        .WithUnit(Unit.Second)
        .WithFactor(1e-3)
        .WithTitle("Damping I-Out");
}
