/*
 * Exposes the resolution in pulses per revolution as a long parameter whose builder limits values
 * to 1 through 32767.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class HogResolutionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IHogResolutionParameter
{
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<HogResolutionParameter>()
        .WithVariableId("SDL_DID_RESOLUTION")
        .WithTitle("Resolution (ppr)")
        .WithMaxLimit(32767*1)
        .WithMinLimit(1*1)
        .WithUnit(Unit.PulsesPerRevolution);
}
