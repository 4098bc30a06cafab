/*
 * Wraps a long parameter through the long decorator base for the revolution threshold interface,
 * and offers a static builder template with its variable id and the title shown as "Revolution
 * count".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <inheritdoc cref="IRevolutionTresholdParameter" />
public class RevolutionTresholdParameter : LongParameterDecoratorBase, IRevolutionTresholdParameter
{
    /// <inheritdoc />
    public RevolutionTresholdParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Gets a template of <see cref="IRevolutionTresholdParameter"/> with default values.
    /// </summary>
    /// <returns />
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Only the id and title are set, so no unit or range applies to this value; each call
        // makes a new builder.
        return new LongParameterBuilder<RevolutionTresholdParameter>()
            .WithVariableId("SDL_DID_EVENTS_REVOLUTION")
            .WithTitle("Revolution count");
    }
}
