/*
 * Wraps a string parameter as the software version through the string decorator base, and offers a
 * static builder template with its variable id and the title "Software revision".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <inheritdoc cref="IStringParameter" />
public class SoftwareVersionParameter : StringParameterDecoratorBase, ISoftwareVersionParameter
{
    /// <inheritdoc />
    public SoftwareVersionParameter(StringParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Gets a template of <see cref="IStringParameter"/> with default values.
    /// </summary>
    /// <returns />
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Each call makes a fresh builder; this text value gets no unit and no limits.
        return new StringParameterBuilder<SoftwareVersionParameter>()
            .WithVariableId("SW_VERSION")
            .WithTitle("Software revision");
    }
}
