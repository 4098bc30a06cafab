using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Commands;

/// <summary>
/// Wraps a device command via the decorator base; it is no factory-reset command.
/// </summary>
public class AutoZeroCommand : CommandDecoratorBase
{
    public AutoZeroCommand(IDeviceCommand command)
        : base(command)
    {
    }
        
    public static IDeviceCommandBuilder GetBuilder()
    {
        // Binds the command to the device variable whose id is "Auto zero".
        return new DeviceCommandBuilder<AutoZeroCommand>().WithVariableId("Auto zero")
            .WithTitle("Auto zero");
    }
}
