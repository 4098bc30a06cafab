/*
 * Wraps a FloatParameter in a decorator that exposes the hysteresis width as
 * IHysteresisWidthParameter. Its builder maps the parameter to a sub-index of a device variable
 * and gives it a title and a unit.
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
public class HysteresisWidthParameter : FloatParameterDecoratorBase, IHysteresisWidthParameter
{
    public HysteresisWidthParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Reads sub-index 4 of V_SquarewaveOutput, titled "Hysteresis" and given in millimetres;
        // the builder adds no states or limits.
        return new FloatParameterBuilder<HysteresisWidthParameter>().WithTitle("Hysteresis")
            .WithVariableId("V_SquarewaveOutput")
            .WithSubIndex(4)
            .WithUnit(Unit.Millimeter);
    }
}
