/*
 * Defines the speed 3 hysteresis as a float device parameter in percent. It wraps a FloatParameter
 * behind ISpeedHysteresisParameter, and its static builder supplies the variable id, the title,
 * the unit and a bounded range.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class Speed3HysteresisMaxParameter : FloatParameterDecoratorBase, ISpeedHysteresisParameter
{
    /// <summary>
    /// Only forwards the wrapped FloatParameter to the decorator base; the class keeps no state of
    /// its own.
    /// </summary>
    public Speed3HysteresisMaxParameter(
        FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Bounds the value to 0 through 50 percent. The title is just "Hysteresis", but the variable
    /// id names the hysteresis maximum, and that is the value this class carries.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new FloatParameterBuilder<Speed3HysteresisMaxParameter>()
            .WithVariableId("SDL_DID_SPEED3_HYSTERESIS_MAX")
            .WithTitle("Hysteresis")
            .WithUnit(Unit.Percentage)
            .WithMinLimit(0)
            .WithMaxLimit(50);
}
