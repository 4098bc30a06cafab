using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

/// <summary>
/// The states of a display notification's colour and indication, as the display parameters of
/// Implementations.Display take them.
/// </summary>
public static class DisplayParameterBuilderExtensions
{
    public static IDeviceParameterBuilder AddDisplayColorParameterStates(this IDeviceParameterBuilder builder)
        => builder.WithStates<DisplayNotificationParameterBase.DisplayColorParameterStates>();

    public static IDeviceParameterBuilder AddDisplayIndicationParameterStates(this IDeviceParameterBuilder builder)
        => builder.WithOverwritingStates(DisplayNotificationIndicatorParameterBase.GetDisplayIndicationStates());
}
