using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// The LBFS2's device status as text, calculated from its state word (<see cref="StatesParameter"/>),
/// whose bits the device state group shows one by one. The tree gives no text of the word as a
/// whole, so no calculation is set and the text stays empty.
/// </summary>
public class DeviceStatusCalculatedParameter : CalculatedStringParameterDecoratorBase
{
    public DeviceStatusCalculatedParameter(CalculatedStringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new CalculatedStringParameterBuilder<DeviceStatusCalculatedParameter>()
            .WithSourceParameter<StatesParameter>()
            .WithTitle("Device status");
}
