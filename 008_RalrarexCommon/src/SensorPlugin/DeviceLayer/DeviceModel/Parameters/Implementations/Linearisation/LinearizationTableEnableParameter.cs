/*
 * Wraps a boolean device parameter as the on/off switch of the linearisation table; the static
 * builder supplies the id and title it is created with.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;

/// <summary>
/// Whether the transmitter applies its linearisation table.
/// </summary>
public class LinearizationTableEnableParameter(BooleanParameter parameter) : BooleanParameterDecoratorBase(parameter), ILinearizationTableEnableParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Id repeats the readable title text, unlike the V_ variable ids the other builders use,
        // so the device model must hold a variable of exactly this name.
        return new BoolParameterBuilder<LinearizationTableEnableParameter>
        {
            Id = "Linearisation table enabled", Title = "Linearisation table enabled"
        };
    }
}
