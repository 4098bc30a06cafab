using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;

/// <summary>
/// The IO-Link application reset: system command 129 (0x81) on V_SystemCommand.
/// </summary>
public class ApplicationResetCommand(IDeviceCommand command) : CommandDecoratorBase(command), IApplicationResetCommand, IBasicResetCommand
{
    public static IDeviceCommandBuilder GetBuilder()
    {
        return new DeviceCommandBuilder<ApplicationResetCommand>()
            .WithTitle("Application reset")
            .WithValue(129)
            .WithVariableId("V_SystemCommand")
            .WithUserNotify();
    }
}
