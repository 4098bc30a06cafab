/*
 * Exposes whether the scale has a reference mark as a boolean parameter at sub-index 2 of V_Scale,
 * by wrapping a BooleanParameter in the boolean decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Reference mark
/// </summary>
public class ScaleReferenceMarkParameter(
    BooleanParameter parameter)
    : BooleanParameterDecoratorBase(parameter)
    , IScaleReferenceMarkParameter
{
    /// <summary>
    /// Builds a true/false flag with no state table and no unit, only an address and a title.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new BoolParameterBuilder<ScaleReferenceMarkParameter>()
            .WithVariableId("V_Scale")
            .WithSubIndex(2)
            .WithTitle("Reference mark");
}
