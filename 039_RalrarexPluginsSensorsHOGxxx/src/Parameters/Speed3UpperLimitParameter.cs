/*
 * Defines the speed 3 upper limit as a float device parameter in hertz. It wraps a FloatParameter
 * behind ISpeedUpperLimitParameter, and its static builder supplies the device variable id, the
 * title and the unit.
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

public class Speed3UpperLimitParameter : FloatParameterDecoratorBase, ISpeedUpperLimitParameter
{
    /// <summary>
    /// Only forwards the wrapped FloatParameter to the decorator base; no fields are added.
    /// </summary>
    public Speed3UpperLimitParameter(
        FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Sets no minimum or maximum limit, in the same way as the speed 3 lower limit builder.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new FloatParameterBuilder<Speed3UpperLimitParameter>()
            .WithVariableId("SDL_DID_SPEED3_UPPER_LIMIT")
            .WithTitle("Upper limit")
            .WithUnit(Unit.Hertz);
}
