/*
 * Wraps a FloatParameter in a decorator that exposes the interpolation factor as
 * IInterpolatorFactorFloatParameter. Its builder maps the parameter to a device variable's
 * sub-index and gives it a title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// This is an implementation of a generic, writable <see cref="IFloatParameter"/>.
/// </summary>
public class InterpolatorFactorFloatParameter : FloatParameterDecoratorBase, IInterpolatorFactorFloatParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Reads sub-index 1 of V_Interpolation, titled "Factor"; no unit, states or limits are
        // set, so the value is shown as a plain number.
        return new FloatParameterBuilder<InterpolatorFactorFloatParameter>()
            .WithVariableId("V_Interpolation")
            .WithSubIndex(1)
            .WithTitle("Factor");
    }

    public InterpolatorFactorFloatParameter(FloatParameter parameter) : base(parameter)
    {
    }
}
