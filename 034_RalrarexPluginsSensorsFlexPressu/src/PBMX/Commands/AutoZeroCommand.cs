using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Commands;

/// <summary>
/// Wraps a device command via the decorator base and is marked as a factory-reset command.
/// </summary>
public class AutoZeroCommand : CommandDecoratorBase, IFactoryResetCommand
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
