/*
 * Wraps a string parameter as the serial number through the string decorator base, and offers a
 * static builder template that holds its variable id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <inheritdoc cref="IStringParameter" />
public class SerialNumberParameter : StringParameterDecoratorBase, ISerialNumberParameter
{
    /// <inheritdoc />
    public SerialNumberParameter(StringParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Gets a template of <see cref="IStringParameter"/> with default values.
    /// </summary>
    /// <returns />
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Each call returns a new builder typed on this class, set with the id and title only and
        // with no unit or limits.
        return new StringParameterBuilder<SerialNumberParameter>()
            .WithVariableId("SERIAL_NUMBER")
            .WithTitle("Serial number");
    }
}
