/*
 * Defines the speed 2 upper limit as a float device parameter in hertz. It wraps a FloatParameter
 * and exposes it through ISpeedUpperLimitParameter, and its static builder carries the device
 * variable id, the title and the unit.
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

public class Speed2UpperLimitParameter : FloatParameterDecoratorBase, ISpeedUpperLimitParameter
{
    /// <summary>
    /// Only forwards the wrapped FloatParameter to the decorator base; the class keeps no state of
    /// its own.
    /// </summary>
    public Speed2UpperLimitParameter(
        FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Sets no minimum or maximum limit, unlike the speed 3 hysteresis and delay builders, which
    /// set both.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new FloatParameterBuilder<Speed2UpperLimitParameter>()
            .WithVariableId("SDL_DID_SPEED2_UPPER_LIMIT")
            .WithTitle("Upper limit")
            .WithUnit(Unit.Hertz);
}
