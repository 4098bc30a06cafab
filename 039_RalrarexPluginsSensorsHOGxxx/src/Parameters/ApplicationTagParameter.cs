/*
 * Exposes the device's SDL_DID_APPLICATION_TAG string as a titled parameter; the constructor only
 * hands the wrapped StringParameter to the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// The tag the user gives the encoder in its application.
/// </summary>
public class ApplicationTagParameter : StringParameterDecoratorBase
{
    public ApplicationTagParameter(StringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The builder is generic over this class, so what it builds is an ApplicationTagParameter
        // bound to the tag variable.
        return new StringParameterBuilder<ApplicationTagParameter>()
            .WithVariableId("SDL_DID_APPLICATION_TAG")
            .WithTitle("Application tag");
    }
}
