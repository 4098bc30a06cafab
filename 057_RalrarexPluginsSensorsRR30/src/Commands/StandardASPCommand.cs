using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.RR30.Commands;

/// <summary>
/// Loads the "Standard" application specific profile. The system command values are chosen here: the
/// profiles take the vendor-specific values from 160 on, in the order the predefined profiles group
/// lists them.
/// </summary>
public class StandardASPCommand : CommandDecoratorBase, IStandardASPCommand
{
    public StandardASPCommand(IDeviceCommand command) : base(command)
    {
    }

    public static IDeviceCommandBuilder GetBuilder()
    {
        return new DeviceCommandBuilder<StandardASPCommand>()
            .WithTitle("Standard")
            .WithValue(160)
            .WithVariableId("V_SystemCommand");
    }
}
