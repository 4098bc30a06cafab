/*
 * Exposes the scale's outer diameter as a float parameter at sub-index 4 of V_Scale, by wrapping a
 * FloatParameter in the float decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Outer diameter
/// </summary>
public class ScaleOuterDiameterParameter(
    FloatParameter parameter)
    : FloatParameterDecoratorBase(parameter)
    , IScaleOuterDiameterParameter
{
    /// <summary>
    /// The value is tagged as millimetres through Unit.Millimeter. The pole pitch and reference
    /// mark builders on the same variable set no unit.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new FloatParameterBuilder<ScaleOuterDiameterParameter>()
            .WithVariableId("V_Scale")
            .WithSubIndex(4)
            .WithUnit(Unit.Millimeter)
            .WithTitle("Outer diameter");
}
