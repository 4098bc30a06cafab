/*
 * Defines the speed 3 lower limit as a float device parameter in hertz. It wraps a FloatParameter
 * and exposes it through ISpeedLowerLimitParameter, and its static builder supplies the device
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

public class Speed3LowerLimitParameter : FloatParameterDecoratorBase, ISpeedLowerLimitParameter
{
    /// <summary>
    /// Only forwards the wrapped FloatParameter to the decorator base; the class adds no fields.
    /// </summary>
    public Speed3LowerLimitParameter(
        FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Sets no minimum or maximum limit here, unlike the hysteresis and delay builders.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new FloatParameterBuilder<Speed3LowerLimitParameter>()
            .WithVariableId("SDL_DID_SPEED3_LOWER_LIMIT")
            .WithTitle("Lower limit")
            .WithUnit(Unit.Hertz);
}
