/*
 * Exposes the nominal pole pitch as a float parameter at sub-index 3 of V_Scale, by wrapping a
 * FloatParameter in the float decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Nominal pole pitch
/// </summary>
public class ScaleNominalPolePitchParameter(
    FloatParameter parameter)
    : FloatParameterDecoratorBase(parameter)
    , IScaleNominalPolePitchParameter
{
    /// <summary>
    /// No unit is set here, unlike the outer diameter at sub-index 4 of the same variable.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new FloatParameterBuilder<ScaleNominalPolePitchParameter>()
            .WithVariableId("V_Scale")
            .WithSubIndex(3)
            .WithTitle("Nominal pole pitch");
}
