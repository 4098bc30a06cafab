using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.RR30.Commands;

/// <summary>
/// Loads the "Tracking slow" application specific profile. The system command values are chosen here: the
/// profiles take the vendor-specific values from 160 on, in the order the predefined profiles group
/// lists them.
/// </summary>
public class TrackingSlowASPCommand : CommandDecoratorBase, ITrackingSlowASPCommand
{
    public TrackingSlowASPCommand(IDeviceCommand command) : base(command)
    {
    }

    public static IDeviceCommandBuilder GetBuilder()
    {
        return new DeviceCommandBuilder<TrackingSlowASPCommand>()
            .WithTitle("Tracking slow")
            .WithValue(168)
            .WithVariableId("V_SystemCommand");
    }
}
